/*
 * Declares empty marker interfaces, one interface with the four flag properties that Entity also
 * has, a type enum, and an immutable record of a deleted row.
 */
namespace ZentaLor.Data
{
    public interface IID { }
    public interface AlertIID { }
    public interface IIDEntity { }
    public interface IBaseEntity { }
    public interface IEntityInfo { }
    public interface IIdentity { }
    public interface IGuid { }
    public interface IClasseur { }
    public interface IJournal { }
    public interface IArchiveWithForeignKey_01 { }
    public interface IDeletedRowTrace { }

    public interface IBaseDataObject
    {
        bool Cloturee { get; set; }
        bool Obsolete { get; set; }
        bool Desactivee { get; set; }
        bool Confirmed { get; set; }
    }

    public enum EntityType
    {
        Transport = 64
    }

    /// <summary>
    /// What is kept of a deleted row: its table, its ID and the two captions that name it.
    /// </summary>
    public class DeletedRowTrace
    {
        /// <summary>
        /// The properties have no setters, so a trace cannot change after it is constructed.
        /// </summary>
        public DeletedRowTrace(byte tableID, int id, string caption1, string caption2)
        {
            TableID = tableID;
            ID = id;
            Caption1 = caption1;
            Caption2 = caption2;
        }

        public byte TableID { get; }
        public int ID { get; }
        public string Caption1 { get; }
        public string Caption2 { get; }
    }
}
