namespace ZentaLor.Tiers
{
    /// <summary>
    /// A tier's base relation; 0 means the relation is not loaded.
    /// </summary>
    public enum TypeTier
    {
        Fournisseur = 1,
        Client,
        Vendeur,
        Salarie,
        Patron,
        Actionnaire,
        ClientIndirect
    }
}
