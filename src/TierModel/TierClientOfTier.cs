using System;
using ZentaLor.Data;
using ZentaLor.Data.Core;
using ZentaLor.Data.Schema;

namespace ZentaLor.Data.Models.TierModel
{
    [TableIDEntity(57)]
    [SupportChangesAlertingEntity]
    public class TierClientOfTier : BaseEntity, IID
    {
        /// <summary>
        /// Runs once, before the first instance or static member is used, so the repository entry
        /// under this key is filled before any row work starts.
        /// </summary>
        static TierClientOfTier()
        {
            TablesMetaInfoRepository.Default["TierClientOfTier"].Command = DbFactory.Default.CreateRowCommand<TierClientOfTier>();
            TablesMetaInfoRepository.Default["TierClientOfTier"].Schema = DbFactory.Default.CreateSchema<TierClientOfTier>();
        }

        #region Properties...
        private int _ID;
        [PrimaryKey(AutoGenerate = true)]
        public int ID
        {
            get
            {
                return _ID;
            }
            set
            {
                SetPropertyValue("ID", ref _ID, value);
            }
        }


        private string _guid;
        [System.ComponentModel.DataAnnotations.MaxLength(32)]
        public string Guid
        {
            get
            {
                return _guid;
            }
            set
            {
                // Returns early on an equal value, so SetPropertyValue is skipped; the ID,
                // AgentCreationID, ResponsableID and TierID setters have no such check.
                if (_guid == value) { return; }
                SetPropertyValue("Guid", ref _guid, value);
            }
        }


        /// <summary>
        /// Initialized to the local time when the instance is built, so a new record has a
        /// timestamp without being assigned one.
        /// </summary>
        private DateTime _dateCreation = DateTime.Now;
        public DateTime DateCreation
        {
            get
            {
                return _dateCreation;
            }
            set
            {
                if (_dateCreation == value) { return; }
                SetPropertyValue("DateCreation", ref _dateCreation, value);
            }
        }


        private int _agentCreationID;
        public int AgentCreationID
        {
            get
            {
                return _agentCreationID;
            }
            set
            {
                SetPropertyValue("AgentCreationID", ref _agentCreationID, value);
            }
        }

        private int _responsableID;
        [System.ComponentModel.DataAnnotations.Required]
        [Indexed]
        public int ResponsableID
        {
            get
            {
                return _responsableID;
            }
            set
            {
                SetPropertyValue("ResponsableID", ref _responsableID, value);
            }
        }

        private int _tierID;
        [System.ComponentModel.DataAnnotations.Required]
        [Indexed]
        public int TierID
        {
            get
            {
                return _tierID;
            }
            set
            {
                SetPropertyValue("TierID", ref _tierID, value);
            }
        }
        #endregion
    }
}
