namespace ZentaLor.Root.Autorisations
{
    public class AutorisationOption<T>
    {
        public T Value { get; set; }
    }

    /// <summary>
    /// An agent's permissions, kept as JSON in Agent.Rights.
    /// </summary>
    public class AgentAutorisation
    {
        public int ID { get; set; }
        public AutorisationOption<string> LoginOption { get; set; } = new AutorisationOption<string>();
        public AutorisationOption<int> CaisseIDOption { get; set; } = new AutorisationOption<int>();
    }
}
