/*
 * Maps an instalment row that keeps a linked Journal record in step with itself. On save,
 * BeforeSave checks whether the row is settled with a nonzero Montant. If so, it loads or creates
 * the Journal, copies tier, document, amount, date and caisse into it, saves it in the caller's
 * unit of work and stores its ID. Otherwise it deletes any linked Journal and resets JournalID to
 * -1. AfterLoad fills CaisseID from the linked Journal row. Display properties derive their values
 * from Montant against MontantPrevue, and a group of unmapped properties forwards to the Journal
 * property.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using ZentaLor.Root;
using ZentaLor.Root.Properties;
using ZentaLor.Data.Core;
using ZentaLor.Data.Schema;
using System.ComponentModel;
using ZentaLor.Data.Models;
using Newtonsoft.Json;
using ZentaLor.Data.Models.TiersModel;

namespace ZentaLor.Data.Models.JournalModel
{
    [TableIDEntity(55)]
    public class JournalExtEcheance : BaseEntity, IID, IIDEntity, IBaseEntity, IBaseDataObject, IEntityInfo, IIdentity, IGuid
    {

        static JournalExtEcheance()
        {
            TablesMetaInfoRepository.Default["JournalExtEcheance"].Command = DbFactory.Default.CreateRowCommand<JournalExtEcheance>();
            TablesMetaInfoRepository.Default["JournalExtEcheance"].Schema = DbFactory.Default.CreateSchema<JournalExtEcheance>();
        }
       
        #region Fields
        private int _ID;
        private int _V;
        private byte _typeEcheance;
        private int _tierID;
        private byte _modeFacilite;
        private decimal _montantPrevue;
        private decimal _montant;
        private byte _position;
        private string _numCheque;
        private bool _chequeRedu;
        private string _observation;
        /// <summary>
        /// -1 means no link. BeforeSave and AfterLoad test JournalID against zero to decide whether
        /// a linked journal exists.
        /// </summary>
        private int _documentID = -1;
        private int _journalID = -1;
        private DateTime _datePrevue = DateTime.Now;
        private DateTime _dateOperation = DateTime.Now;
        private int _caisseID = -1;
        #endregion

        [JsonIgnore]
        [NotMapped]
        public bool Editable { get; set; } = true;

        /// <summary>
        /// Reads the caisse of the linked journal after the base load. It writes the backing field
        /// directly, so SetPropertyValue is not called. The query is skipped when JournalID is not
        /// positive or when cnx is null.
        /// </summary>
        protected override void AfterLoad(UnitOfWork cnx)
        {
            base.AfterLoad(cnx);
            if (JournalID <= 0)
                return;

            if (cnx != null)
                _caisseID = cnx.ExecuteScalar<int>(String.Format("SELECT ISNULL((SELECT CaisseID FROM Journal WHERE ID = {0}), -1)", JournalID));
        }

        protected override void BeforeSave(UnitOfWork uow)
        {
            // The else branch runs only when Regularisee is true and Montant is nonzero. A settled
            // row with Montant 0 still takes this first branch and loses its journal.
            if (!_regularisee || Montant == 0)
            {
                if (JournalID > 0)
                {
                    // The lookup and delete use the caller's uow, so the delete is committed with
                    // this row.
                    var j = uow.Query<Journal>(string.Format("SELECT * FROM JournalInfo INF JOIN Journal T ON T.ID =INF.ID WHERE T.ID ={0}", JournalID)).FirstOrDefault();
                    if (j != null)
                    {//Delete
                        j.MarkAsDelete();
                        EntityHelper.Save(j, uow);
                    }
                    // Reset even when no matching journal was found, so the saved row never keeps
                    // a link to a journal that the query could not find.
                    JournalID = -1;
                }
            }
            else
            {
                // The existing journal is read through a separate unit of work that is opened and
                // disposed here. The later save uses the caller's uow. When JournalID is -1, the
                // query matches nothing and a new Journal is created below.
                using (UnitOfWork unit = new UnitOfWork())
                {
                    unit.Open();
                    this.Journal = unit.Query<Journal>(string.Format("SELECT * FROM JournalInfo INF JOIN Journal T ON T.ID =INF.ID WHERE T.ID = {0}", JournalID)).FirstOrDefault();
                }
                if (this.Journal == null)
                    this.Journal = new Journal();
                else
                    this.Journal.AcceptChanges();
                
                this.Journal.TierID = TierID;
                this.Journal.DocumentID = DocumentID;
                this.Journal.TypeDocument = (byte)Document.TypeDocument.Comptable;
                // Only the sign of Montant is tested here, and zero cannot reach this point. For
                // example, 150 gives Versement and -150 gives Depense.
                if (_montant>0)
                    this.Journal.SubTypeDocument = (byte)Compta.TypeOperation.Versement;
                else
                    this.Journal.SubTypeDocument = (byte)Compta.TypeOperation.Depense;
                // The signed Montant is copied as is, so a Depense journal carries a negative
                // Versement.
                this.Journal.Versement = Montant;
                this.Journal.DateOperation = DateOperation;
                this.Journal.CaisseID = CaisseID;
                EntityHelper.Save(this.Journal, uow);
                // Read after the save, so the row points to the journal just written in uow.
                JournalID = this.Journal.ID;
            }
            // Called last, after JournalID holds its final value for this save.
            base.BeforeSave(uow);
        }


        [PrimaryKey(true)]
        public int ID
        {
            get { return _ID; }
            set { SetPropertyValue<int>("ID", ref _ID, value); }
        }

        [DefaultValue(0), Required]
        public int V
        {
            get { return _V; }
            set { SetPropertyValue<int>("V", ref _V, value); }
        }

        [DefaultValue(0), Required]
        public byte TypeEcheance
        {
            get { return _typeEcheance; }
            set { SetPropertyValue<byte>("TypeEcheance", ref _typeEcheance, value); }
        }

        public int TierID
        {
            get { return _tierID; }
            set { SetPropertyValue<int>("TierID", ref _tierID, value); }
        }

        public int DocumentID
        {
            get { return _documentID; }
            set { SetPropertyValue<int>("DocumentID", ref _documentID, value); }
        }

        public int JournalID
        {
            get { return _journalID; }
            set { SetPropertyValue<int>("JournalID", ref _journalID, value); }
        }

        [DefaultValue("0"), Required]
        public byte ModeFacilite
        {
            get { return _modeFacilite; }
            set { SetPropertyValue<byte>("ModeFacilite", ref _modeFacilite, value); }
        }

        public DateTime DatePrevue 
        {
            get { return _datePrevue; }
            set { SetPropertyValue<DateTime>("DatePrevue", ref _datePrevue, value); }
        }

        [Required]
        public DateTime DateOperation 
        {
            get { return _dateOperation; }
            set { SetPropertyValue<DateTime>("DateOperation", ref _dateOperation, value); }
        }

        private bool _regularisee;
        [DefaultValue(false), Required]
        public bool Regularisee 
        {
            get { return _regularisee; }
            set { SetPropertyValue<bool>("Regularisee", ref _regularisee, value); }
        }

        [DefaultValue("0"), Required]
        public decimal MontantPrevue
        {
            get { return _montantPrevue; }
            set { SetPropertyValue<decimal>("MontantPrevue", ref _montantPrevue, value); }
        }

        [DefaultValue("0"), Required]
        public decimal Montant
        {
            get { return _montant; }
            set { SetPropertyValue<decimal>("Montant", ref _montant, value); }
        }

        [DefaultValue("0"), Required]
        public byte Position
        {
            get { return _position; }
            set { SetPropertyValue<byte>("Position", ref _position, value); }
        }

        [MaxLength(30)]
        public string NumCheque
        {
            get { return _numCheque; }
            set { SetPropertyValue<string>("NumCheque", ref _numCheque, value); }
        }

        public bool ChequeRedu
        {
            get { return _chequeRedu; }
            set { SetPropertyValue<bool>("ChequeRedu", ref _chequeRedu, value); }
        }

        [MaxLength(50)]
        public string Observation
        {
            get { return _observation; }
            set { SetPropertyValue<string>("Observation", ref _observation, value); }
        }

        [NotMapped]
        public string Reste
        {
            get
            {
                // Only settled rows show a difference. With MontantPrevue 100, Montant 80 gives
                // "-20.00" and Montant 120 gives "+20.00". Equal amounts and unsettled rows both
                // give "-". The N2 format follows the current culture, including group separators.
                if (!Regularisee) return "-";
                if (MontantPrevue > Montant) return "-" + (MontantPrevue - Montant).ToString("N2");
                if (MontantPrevue < Montant) return "+" + (Montant - MontantPrevue).ToString("N2");
                return "-";
            }
        }

        [NotMapped]
        public string AncienNouveauSoldeExp { get; set; }

        [NotMapped]
        public string VersementLevel { get; set; }

        [JsonIgnore]
        [NotMapped]
        public Journal Parrent { get; set; }

        [JsonIgnore]
        [NotMapped]
        public Journal Journal { get; set; }

        [JsonIgnore]
        [NotMapped]
        public byte[] FaciliteStat
        {
            get
            {
                // The order of the tests matters. With MontantPrevue 0 and Montant 0, the equality
                // test wins and returns VersementEcheance_16. With MontantPrevue 50 and Montant 0,
                // the result is Stock_Alert, not Stock_Notif, because the zero test comes first.
                // Rows that are not settled get null.
                if (this._regularisee && this._montant == this._montantPrevue)
                    return ImagesBytes.VersementEcheance_16;
                else if (this._regularisee && this._montant == 0)
                    return ImagesBytes.Stock_Alert;
                else if (this._regularisee && this._montant < this._montantPrevue)
                    return ImagesBytes.Stock_Notif;
                else if (this._regularisee && this._montant > this._montantPrevue)
                    return ImagesBytes.Stock_Ok;
                else
                    return null;
            }
        }
        
        #region Caisse
        public int CaisseID
        {
            get { return _caisseID; }
            // SetPropertyValue is called only when the value differs from the current one.
            set { if (value!= _caisseID ) SetPropertyValue<int>("CaisseID", ref _caisseID, value); }
        }
        #endregion

        #region From journal
        [JsonIgnore]
        [NotMapped]
        public string Guid
        {
            get { return (this.Journal == null) ? string.Empty : this.Journal.Guid; }
            set { if (this.Journal != null) this.Journal.Guid = value; }
        }

        [JsonIgnore]
        [NotMapped]
        public bool Cloturee
        {
            get { return (this.Journal == null) ? false : this.Journal.Cloturee; }
            set { if (this.Journal != null) this.Journal.Cloturee = value; }
        }

        [JsonIgnore]
        [NotMapped]
        public bool Obsolete
        {
            get { return (this.Journal == null) ? false : this.Journal.Obsolete; }
            set { if (this.Journal != null) this.Journal.Obsolete = value; }
        }

        [JsonIgnore]
        [NotMapped]
        public bool Desactivee
        {
            get { return (this.Journal == null) ? false : this.Journal.Desactivee; }
            set { if (this.Journal != null) this.Journal.Desactivee = value; }
        }

        [JsonIgnore]
        [NotMapped]
        public bool Confirmed
        {
            get { return (this.Journal == null) ? false : this.Journal.Confirmed; }
            set { if (this.Journal != null) this.Journal.Confirmed = value; }
        }


        [JsonIgnore]
        [NotMapped]
        public DateTime DateCreation
        {
            // The fallback is DateTime.Now taken on each read, so two reads without a Journal
            // return different times.
            get { return (this.Journal == null) ? DateTime.Now : this.Journal.DateCreation; }
            set { if (this.Journal != null) this.Journal.DateCreation = value; }
        }

        [JsonIgnore]
        [NotMapped]
        public DateTime DateDernModification
        {
            get { return (this.Journal == null) ? DateTime.Now : this.Journal.DateDernModification; }
            set { if (this.Journal != null) this.Journal.DateDernModification = value; }
        }

        [JsonIgnore]
        [NotMapped]
        public int AgentCreationID
        {
            // The fallback reads Settings.CurrentAgent.ID on every get.
            get { return (this.Journal == null) ? Settings.CurrentAgent.ID : this.Journal.AgentCreationID; }
            set { if (this.Journal != null) this.Journal.AgentCreationID = value; }
        }

        [JsonIgnore]
        [NotMapped]
        public int AgentDernModificationID
        {
            get { return (this.Journal == null) ? Settings.CurrentAgent.ID : this.Journal.AgentDernModificationID; }
            set { if (this.Journal != null) this.Journal.AgentDernModificationID = value; }
        }

        [JsonIgnore]
        [NotMapped]
        public string TxtArticlesList { get; set; }

        [JsonIgnore]
        [NotMapped]
        public string TxtCaisse { get; set; }

        [JsonIgnore]
        [NotMapped]
        public bool CanRemoveRegularisee { get; set; }

        [JsonIgnore]
        [NotMapped]
        public int ReportingOrder { get; set; }

        #region Extended Methods
        public Journal ToJournal()
        {
            // Fills a fresh Journal. Nothing is saved here.
            return ToJournal(new Journal());
        }

        /// <summary>
        /// Overwrites the listed fields on the given journal and returns that same instance. It
        /// always sets the Versement sub type, whatever the sign of Montant, unlike BeforeSave.
        /// Both agent IDs are set to the current agent.
        /// </summary>
        public Journal ToJournal(Journal j)
        {
            j.AgentCreationID = Settings.CurrentAgent.ID;
            j.AgentDernModificationID = Settings.CurrentAgent.ID;
            j.DateOperation = DateOperation;
            j.TierID = TierID;
            j.DocumentID = DocumentID;
            j.TypeDocument = (byte)Document.TypeDocument.Comptable;
            j.SubTypeDocument = (byte)Compta.TypeOperation.Versement;
            j.CaisseID = CaisseID;
            j.Versement = Montant;
            return j;
        }
        #endregion
        #endregion
    }
}
