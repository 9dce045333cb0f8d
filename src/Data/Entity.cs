/*
 * Gives entities the common columns that TableMap puts in the Info table, with ID as the key of
 * both tables. Light rows get a single table with a generated key. These setters go straight to
 * SetPropertyValue, so assigning an unchanged value still turns an unchanged row into a modified
 * one.
 */
using System;
using ZentaLor.Data.Schema;

namespace ZentaLor.Data
{
    /// <summary>
    /// Entity whose common columns live in the table &lt;Type&gt;Info, keyed by the same ID as its
    /// own table &lt;Type&gt;.
    /// </summary>
    public abstract class Entity : BaseEntity
    {
        /// <summary>
        /// Stays -1 until the insert into the Info table returns the generated key. RowCommand
        /// writes that key back through this setter before it inserts into the type's own table.
        /// </summary>
        private int _ID = -1;
        private string _guid;
        private bool _cloturee;
        private bool _obsolete;
        private bool _desactivee;
        private bool _confirmed;
        /// <summary>
        /// Both dates take the time of construction; a loaded row gets the stored values through
        /// the setters instead.
        /// </summary>
        private DateTime _dateCreation = DateTime.Now;
        private DateTime _dateDernModification = DateTime.Now;
        private int _agentCreationID = -1;
        private int _agentDernModificationID = -1;

        [PrimaryKey(AutoGenerate = true)]
        public int ID { get { return _ID; } set { SetPropertyValue(nameof(ID), ref _ID, value); } }
        public string Guid { get { return _guid; } set { SetPropertyValue(nameof(Guid), ref _guid, value); } }
        public bool Cloturee { get { return _cloturee; } set { SetPropertyValue(nameof(Cloturee), ref _cloturee, value); } }
        public bool Obsolete { get { return _obsolete; } set { SetPropertyValue(nameof(Obsolete), ref _obsolete, value); } }
        public bool Desactivee { get { return _desactivee; } set { SetPropertyValue(nameof(Desactivee), ref _desactivee, value); } }
        public bool Confirmed { get { return _confirmed; } set { SetPropertyValue(nameof(Confirmed), ref _confirmed, value); } }
        public DateTime DateCreation { get { return _dateCreation; } set { SetPropertyValue(nameof(DateCreation), ref _dateCreation, value); } }
        public DateTime DateDernModification { get { return _dateDernModification; } set { SetPropertyValue(nameof(DateDernModification), ref _dateDernModification, value); } }
        public int AgentCreationID { get { return _agentCreationID; } set { SetPropertyValue(nameof(AgentCreationID), ref _agentCreationID, value); } }
        public int AgentDernModificationID { get { return _agentDernModificationID; } set { SetPropertyValue(nameof(AgentDernModificationID), ref _agentDernModificationID, value); } }

        /// <summary>
        /// Overriding DisplayName also changes DisplayNameAr unless that one is overridden too.
        /// Neither has a setter, so neither becomes a column.
        /// </summary>
        public virtual string DisplayName => ToString();
        public virtual string DisplayNameAr => DisplayName;
    }

    /// <summary>
    /// Light row with a generated integer ID and a single table.
    /// </summary>
    public abstract class LiteEntityAuto : BaseEntity
    {
        private int _ID;

        /// <summary>
        /// Starts at 0. The single table gets a serial key, the insert leaves ID out, and the value
        /// from RETURNING is set here.
        /// </summary>
        [PrimaryKey(AutoGenerate = true)]
        public int ID { get { return _ID; } set { SetPropertyValue(nameof(ID), ref _ID, value); } }
    }
}
