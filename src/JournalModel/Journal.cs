/*
 * Holds one journal row: a dated operation tying Vente, Versement, Achat, Reglement, Charge and
 * Service amounts to a tier, a cash box and a document. Setters pass changes to SetPropertyValue
 * from Entity, and the money setters round the value first. AfterLoad and ChangesAccepted copy the
 * base amounts, TierID and CaisseID into Old_ properties, which BaseInfoHasChanged and AfterSave
 * compare against. BeforeSave copies identity and dates onto the attached Paie. AfterSave posts
 * tier and cash entries through TmpSoldeHelper and TmpCaisseHelper, then saves Paie and the
 * échéance children, passing deletion on to them.
 */
using Newtonsoft.Json;
using ZentaLor.Data.Core;
using ZentaLor.Data.Models.ArticleModel;
using ZentaLor.Data.Models.CaisseModel;
using ZentaLor.Data.Models.TierModel;
using ZentaLor.Data.Schema;
using ZentaLor.Documents;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZentaLor.Data.Models.JournalModel
{
    /// <summary>
    /// Mapped properties share one shape: the setter returns early when the new value equals the
    /// stored one, and otherwise hands the field by ref to SetPropertyValue, so an unchanged
    /// assignment never reaches SetPropertyValue.
    /// </summary>
    [TableIDEntity(7)]
    [SupportChangesAlertingEntity]
    [SupportArchivingEntity]
    public class Journal : Entity, IBaseDataObject, IJournal, IArchiveWithForeignKey_01
    {
        //============= db columns ========================
        #region Properties
        [Required]
        [DefaultValue("255")]
        [Indexed]
        public Byte TypeDocument
        {
            get { return _typeDocument; }
            set
            {
                if (_typeDocument == value)
                    return; // No change
                SetPropertyValue(nameof(TypeDocument), ref _typeDocument, value);
            }
        }
        /// <summary>
        /// Starts at 255 rather than 0, matching the DefaultValue attribute above; TypeDocumentIcon
        /// looks up the icon by this byte together with SubTypeDocument.
        /// </summary>
        private Byte _typeDocument = 255;

        [Required]
        [DefaultValue("0")]
        [Indexed]
        public Byte SubTypeDocument
        {
            get { return _subtypeDocument; }
            set
            {
                if (_subtypeDocument == value)
                    return; // No change
                SetPropertyValue(nameof(SubTypeDocument), ref _subtypeDocument, value);
            }
        }

        private Byte _subtypeDocument;

        [Required]
        [Indexed]
        public DateTime DateOperation
        {
            get { return _dateOperation; }
            set
            {
                if (_dateOperation == value)
                    return; // No change
                SetPropertyValue(nameof(DateOperation), ref _dateOperation, value);
            }
        }
        /// <summary>
        /// Captured once when the object is built, so a journal created now and saved later keeps
        /// its construction time unless DateOperation is assigned; BeforeSave also copies this
        /// value onto Paie.
        /// </summary>
        private DateTime _dateOperation = DateTime.Now;

        [MaxLength(20)]
        public string CodeOperation
        {
            get { return _codeOperation; }
            set
            {
                if (_codeOperation == value)
                    return; // No change
                SetPropertyValue(nameof(CodeOperation), ref _codeOperation, value);
            }
        }
        private string _codeOperation;

        [MaxLength(20)]
        public string CodeBar
        {
            get { return _codeBar; }
            set
            {
                if (_codeBar == value)
                    return; // No change
                SetPropertyValue(nameof(CodeBar), ref _codeBar, value);
            }
        }
        private string _codeBar;

        [Required]
        [DefaultValue("1")]
        public bool InfJournal
        {
            get { return _infJournal; }
            set
            {
                if (_infJournal == value)
                    return; // No change
                SetPropertyValue(nameof(InfJournal), ref _infJournal, value);
            }
        }
        /// <summary>
        /// Starts true, while InfTier and InfIndirectTier start false; each initializer agrees with
        /// its DefaultValue attribute.
        /// </summary>
        private bool _infJournal = true;

        [Required]
        [DefaultValue("-1")]
        [Indexed]
        public Int32 TierID
        {
            get { return _tierID; }
            set
            {
                if (_tierID == value)
                    return; // No change
                SetPropertyValue(nameof(TierID), ref _tierID, value);
            }
        }
        /// <summary>
        /// -1 marks no tier. AfterSave posts a tier entry only when TierID is above 0, so both -1
        /// and 0 skip TmpSoldeHelper. Old_TierID also starts at -1, so a fresh object reports no
        /// tier change until TierID is set.
        /// </summary>
        private Int32 _tierID = -1;

        [Required]
        [DefaultValue("0")]
        public bool InfTier
        {
            get { return _infTier; }
            set
            {
                if (_infTier == value)
                    return; // No change
                SetPropertyValue(nameof(InfTier), ref _infTier, value);
            }
        }
        private bool _infTier;

        [Required]
        [DefaultValue("-1")]
        public Int32 IndirectTierID
        {
            get { return _indirectTierID; }
            set
            {
                if (_indirectTierID == value)
                    return; // No change
                SetPropertyValue(nameof(IndirectTierID), ref _indirectTierID, value);
            }
        }
        private Int32 _indirectTierID = -1;

        [Required]
        [DefaultValue("0")]
        public bool InfIndirectTier
        {
            get { return _infIndirectTier; }
            set
            {
                if (_infIndirectTier == value)
                    return; // No change
                SetPropertyValue(nameof(InfIndirectTier), ref _infIndirectTier, value);
            }
        }
        private bool _infIndirectTier;

        [Required]
        [DefaultValue("-1")]
        public Int32 DocumentID
        {
            get { return _documentID; }
            set
            {
                if (_documentID == value)
                    return; // No change
                SetPropertyValue(nameof(DocumentID), ref _documentID, value);
            }
        }
        private Int32 _documentID = -1;

        [Required]
        [DefaultValue("0")]
        public decimal Vente
        {
            get { return _vente; }
            set
            {
                if (_vente == value)
                    return; // No change
                // The guard compares the raw input with the stored, already rounded value, so an
                // input that differs only past NbrDigitRound digits still reaches
                // SetPropertyValue, which receives the rounded value. With 2 digits, 10.456 is
                // stored as 10.46, and Math.Round's default to-even rule stores 10.125 as 10.12.
                // The other decimal amounts below round the same way.
                SetPropertyValue(nameof(Vente), ref _vente, Math.Round(value, Common.BaseUtils.NbrDigitRound));
            }
        }
        private decimal _vente;

        [Required]
        [DefaultValue("0")]
        public decimal Versement
        {
            get { return _versement; }
            set
            {
                if (_versement == value)
                    return; // No change
                SetPropertyValue(nameof(Versement), ref _versement, Math.Round(value, Common.BaseUtils.NbrDigitRound));
            }
        }
        private decimal _versement;

        [Required]
        [DefaultValue("0")]
        public bool M { get => _m; set => SetPropertyValue(nameof(M), ref _m, value); }
        private bool _m;

        [Required]
        [DefaultValue("0")]
        public decimal Achat
        {
            get { return _achat; }
            set
            {
                if (_achat == value)
                    return; // No change
                SetPropertyValue(nameof(Achat), ref _achat, Math.Round(value, Common.BaseUtils.NbrDigitRound));
            }
        }
        private decimal _achat;

        [Required]
        [DefaultValue("0")]
        public decimal Reglement
        {
            get { return _reglement; }
            set
            {
                if (_reglement == value)
                    return; // No change
                SetPropertyValue(nameof(Reglement), ref _reglement, Math.Round(value, Common.BaseUtils.NbrDigitRound));
            }
        }
        private decimal _reglement;

        [Required]
        [DefaultValue("0")]
        public decimal Charge
        {
            get { return _charge; }
            set
            {
                if (_charge == value)
                    return; // No change
                SetPropertyValue(nameof(Charge), ref _charge, Math.Round(value, Common.BaseUtils.NbrDigitRound));
            }
        }
        private decimal _charge;

        [Required]
        [DefaultValue("-1")]
        public Int32 TypeChargeID
        {
            get { return _typeChargeID; }
            set
            {
                if (_typeChargeID == value)
                    return; // No change
                SetPropertyValue(nameof(TypeChargeID), ref _typeChargeID, value);
            }
        }
        private Int32 _typeChargeID = -1;

        [Required]
        [DefaultValue("0")]
        public decimal Service
        {
            get { return _service; }
            set
            {
                if (_service == value)
                    return; // No change
                SetPropertyValue(nameof(Service), ref _service, Math.Round(value, Common.BaseUtils.NbrDigitRound));
            }
        }
        private decimal _service;

        [Required]
        [DefaultValue("-1")]
        public Int32 TypeServiceID
        {
            get { return _typeServiceID; }
            set
            {
                if (_typeServiceID == value)
                    return; // No change
                SetPropertyValue(nameof(TypeServiceID), ref _typeServiceID, value);
            }
        }
        private Int32 _typeServiceID = -1;

        [Required]
        [DefaultValue("-1")]
        public Int32 ModePaiementID
        {
            get { return _modePaiementID; }
            set
            {
                if (_modePaiementID == value)
                    return; // No change
                SetPropertyValue(nameof(ModePaiementID), ref _modePaiementID, value);
            }
        }
        private Int32 _modePaiementID = -1;

        [Required]
        [DefaultValue("-1")]
        [Indexed]
        public Int32 CaisseID
        {
            get { return _caisseID; }
            set
            {
                if (_caisseID == value)
                    return; // No change
                // Changing CaisseID alone is enough for AfterSave to post a cash entry, because
                // AfterSave compares it with Old_CaisseID; BaseInfoHasChanged does not check it.
                SetPropertyValue(nameof(CaisseID), ref _caisseID, value);
            }
        }
        private Int32 _caisseID = -1;

        [Required]
        [DefaultValue("-1")]
        public Int32 CaisseAdvID
        {
            get { return _caisseAdvID; }
            set
            {
                if (_caisseAdvID == value)
                    return; // No change
                SetPropertyValue(nameof(CaisseAdvID), ref _caisseAdvID, value);
            }
        }
        private Int32 _caisseAdvID = -1;

        [Required]
        [DefaultValue("0")]
        public bool Validee
        {
            get { return _validee; }
            set
            {
                if (_validee == value)
                    return; // No change
                SetPropertyValue(nameof(Validee), ref _validee, value);
            }
        }
        private bool _validee;

        [Required]
        [DefaultValueCurrentDate]
        public DateTime DateValidation
        {
            get { return _dateValidation; }
            set
            {
                if (_dateValidation == value)
                    return; // No change
                // Like DateOperation, defaults to the construction time, and it is not tied to
                // Validee: setting Validee leaves this date as it is.
                SetPropertyValue(nameof(DateValidation), ref _dateValidation, value);
            }
        }
        private DateTime _dateValidation = DateTime.Now;

        [MaxLength(50)]
        public string Observation
        {
            get { return _observation; }
            set
            {
                if (_observation == value)
                    return; // No change
                SetPropertyValue(nameof(Observation), ref _observation, value);
            }
        }
        private string _observation;

        [Required]
        [DefaultValue("0")]
        public decimal RemiseVenteGlobale
        {
            get { return _remiseVenteGlobale; }
            set
            {
                if (_remiseVenteGlobale == value)
                    return; // No change
                SetPropertyValue(nameof(RemiseVenteGlobale), ref _remiseVenteGlobale, Math.Round(value, Common.BaseUtils.NbrDigitRound));
            }
        }
        private decimal _remiseVenteGlobale;

        [Required]
        [DefaultValue("0")]
        public decimal RemiseVenteDetail
        {
            get { return _remiseVenteDetail; }
            set
            {
                if (_remiseVenteDetail == value)
                    return; // No change
                SetPropertyValue(nameof(RemiseVenteDetail), ref _remiseVenteDetail, Math.Round(value, Common.BaseUtils.NbrDigitRound));
            }
        }
        private decimal _remiseVenteDetail;

        [Required]
        [DefaultValue("0")]
        public decimal RemiseGlobale
        {
            get { return _remiseGlobale; }
            set
            {
                if (_remiseGlobale == value)
                    return; // No change
                SetPropertyValue(nameof(RemiseGlobale), ref _remiseGlobale, Math.Round(value, Common.BaseUtils.NbrDigitRound));
            }
        }
        private decimal _remiseGlobale;

        [Required]
        [DefaultValue("0")]
        public decimal RemiseDetail
        {
            get { return _remiseDetail; }
            set
            {
                if (_remiseDetail == value)
                    return; // No change
                SetPropertyValue(nameof(RemiseDetail), ref _remiseDetail, Math.Round(value, Common.BaseUtils.NbrDigitRound));
            }
        }
        private decimal _remiseDetail;

        [Required]
        [DefaultValue("-1")]
        public Int32 JournalAdvID
        {
            get => _journalAdvID;
            set => SetPropertyValue(nameof(JournalAdvID), ref _journalAdvID, value);
        }
        private Int32 _journalAdvID = -1;

        #endregion //Properties

        #region Navigation Properties
        //================ ChildCollection Navigation Properties ========
        public Paie Paie;
        
        /// <summary>
        /// Neither mapped nor serialized. When null, AfterSave skips it; when set, AfterSave saves
        /// each item with this journal's DocumentID.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore, NotMapped]
        public List<JournalExtEcheance> EcheancesChildCollection { get; set; }
        //================ END ChildCollection Navigation Properties ====
        
        //================ Calculated Properties (NotMapped) ============
        [Newtonsoft.Json.JsonIgnore, NotMapped]
        public string TxtArticlesList { get; set; }

        #endregion //Navigation Properties

        #region Alerting management

        /// <summary>
        /// Old value of Tier to be used when the property TierID is changed.
        /// User this property under WhenChanged, make computation and update Old_ValueName = This_ValueName after.
        /// </summary>
        [NotMapped]
        public Int32 Old_TierID { get; set; } = -1;

        /// <summary>
        /// Reports whether TierID or any of the six base amounts differs from its Old_ snapshot,
        /// returning at the first difference; CaisseID is not checked. Example: after load, Vente
        /// is 100 and Old_Vente is 100; setting Vente to 120 makes this true until ChangesAccepted
        /// copies 120 into Old_Vente. A new object holding only defaults yields false, since every
        /// Old_ default equals its field's default.
        /// </summary>
        [NotMapped]
        public bool BaseInfoHasChanged
        {
            get
            {
                //From here, exit by returning true when any base info change, for better performances.
                if (Old_TierID != TierID)
                    return true;
                if (Old_Vente != Vente)
                    return true;
                if (Old_Versement != Versement)
                    return true;
                if (Old_Achat != Achat)
                    return true;
                if (Old_Reglement != Reglement)
                    return true;
                if (Old_Charge != Charge)
                    return true;
                if (Old_Service != Service)
                    return true;

                return false;
            }
        }

        //============ Old Properties ============
        [NotMapped]
        public decimal Old_Vente { get; set; }

        [NotMapped]
        public decimal Old_Versement { get; set; }

        [NotMapped]
        public decimal Old_Achat { get; set; }

        [NotMapped]
        public decimal Old_Reglement { get; set; }

        [NotMapped]
        public decimal Old_Charge { get; set; }

        [NotMapped]
        public decimal Old_Service { get; set; }

        /// <summary>
        /// Old value of Caisse to be used when the property CaisseID is changed.
        /// User this property under WhenChanged, make computation and update Old_ValueName = This_ValueName after.
        /// </summary>
        [NotMapped]
        public Int32 Old_CaisseID { get; set; } = -1;

        #endregion //Alerting management

        #region Computed properties
        /// <summary>
        /// Looks up the entry for the TypeDocument and SubTypeDocument pair in
        /// TypeDocumentProvider.Instance and returns its Image bytes; the lookup runs again on
        /// every read.
        /// </summary>
        [NotMapped]
        public byte[] TypeDocumentIcon
        {
            get
            {
                if (_typeDocument < 0)
                    return null;

                return ZentaLor.Documents.TypeDocumentProvider.Instance[_typeDocument, _subtypeDocument].Image;
            }
        }

        [NotMapped]
        public DateTime LastUnpayedEcheanceDate { get; set; }
        #endregion

        #region Archiving Management
        /// <summary>
        /// Returns TierID as the key required by IArchiveWithForeignKey_01.
        /// </summary>
        [NotMapped]
        public Int32 ForeignKeyID => TierID;
        #endregion

        #region Helpers
        //================ Non Persiited Helper Properties ==============
        [NotMapped]
        public string Tier { get; set; }

        [NotMapped]
        public string Caisse { get; set; }

        [NotMapped]
        public string CaisseAdv { get; set; }

        [NotMapped]
        public string Agent { get; set; }

        [NotMapped]
        public string txtTypeCharge { get; set; }

        [NotMapped]
        public string TypeService { get; set; }

        /// <summary>
        /// Not a column. The setter has no equality guard and calls AlertChanges directly instead
        /// of SetPropertyValue, so every assignment, even of the same text, goes through
        /// AlertChanges.
        /// </summary>
        [NotMapped]
        public string AncienNouveauSoldeExp
        {
            get { return _ancienNouveauSoldeExp; }
            set
            {
                _ancienNouveauSoldeExp = value;
                AlertChanges(nameof(AncienNouveauSoldeExp));
            }
        }
        private string _ancienNouveauSoldeExp;

        /// <summary>
        /// Unlike AncienNouveauSoldeExp, AncienSolde and NouveauSolde are plain auto-properties
        /// that call nothing on assignment.
        /// </summary>
        [NotMapped]
        public decimal AncienSolde { get; set; }

        [NotMapped]
        public decimal NouveauSolde { get; set; }

        //============ Xpo Overriden methods =============================
        static Journal()
        {
            // Runs once, before the first use of Journal, and stores a row command and a schema
            // built from this type under the Journal entry of TablesMetaInfoRepository.Default.
            TablesMetaInfoRepository.Default[nameof(Journal)].Command = DbFactory.Default.CreateRowCommand<Journal>();
            TablesMetaInfoRepository.Default[nameof(Journal)].Schema = DbFactory.Default.CreateSchema<Journal>();
        }

        /// <summary>
        /// Takes the change snapshot right after the row is read, so BaseInfoHasChanged starts
        /// false and the later comparisons measure only edits made since the load.
        /// </summary>
        protected override void AfterLoad(UnitOfWork uow)
        {
            //Update old values
            Old_TierID = TierID;
            Old_Vente = Vente;
            Old_Versement = Versement;
            Old_Achat = Achat;
            Old_Reglement = Reglement;
            Old_Charge = Charge;
            Old_Service = Service;
            Old_CaisseID = CaisseID;
        }

        /// <summary>
        /// Repeats the AfterLoad snapshot once changes are accepted, which makes the saved values
        /// the new baseline. A field added to BaseInfoHasChanged or to AfterSave's test needs its
        /// Old_ copy in both methods.
        /// </summary>
        protected override void ChangesAccepted()
        {
            //Update old values
            Old_TierID = TierID;
            Old_Vente = Vente;
            Old_Versement = Versement;
            Old_Achat = Achat;
            Old_Reglement = Reglement;
            Old_Charge = Charge;
            Old_Service = Service;
            Old_CaisseID = CaisseID;
        }

        /// <summary>
        /// Runs before the row is written and pushes this journal's ID, TierID, DateOperation and
        /// both audit dates onto the attached Paie, so Paie carries them when AfterSave saves it.
        /// Nothing happens when Paie is null.
        /// </summary>
        protected override void BeforeSave(UnitOfWork cnx)
        {
            if (Paie != null)
            {
                Paie.JournalID = this.ID;
                Paie.TierID = this.TierID;
                Paie.DateOperation = this.DateOperation;
                Paie.DateCreation = this.DateCreation;
                Paie.DateDernModification = this.DateDernModification;

                // Deleting the journal marks its Paie for deletion too; Paie itself is saved
                // later, in AfterSave.
                if (this.Stat == EntityStat.Deleted)
                {
                    Paie.MarkAsDelete();
                }
            }
        }

        /// <summary>
        /// Runs after the row is written, in this order: tier entry, cash entry, Paie, then
        /// échéances. The cash test compares against the Old_ snapshot, so it detects a change only
        /// if ChangesAccepted has not yet refreshed that snapshot.
        /// </summary>
        protected override void AfterSave(UnitOfWork uow)
        {
            #region Operations effecting balances

            //Tier Operation
            if (this.TierID > 0)
            {
                // Called on every save when a tier is set, whether or not any amount or the tier
                // changed, and for deleted rows as well.
                TmpSoldeHelper.InsertTmpSolde(uow, this);
            }

            //Caisse Operation
            if (Versement != Old_Versement || Reglement != Old_Reglement || Service != Old_Service || Charge != Old_Charge || CaisseID != Old_CaisseID || Stat == EntityStat.Deleted)
            {
                // Posted only when Versement, Reglement, Service, Charge or CaisseID differs from
                // the snapshot, or when the journal is deleted. A change to Vente or Achat alone
                // posts no cash entry: Versement going from 0 to 50 posts one, while Vente going
                // from 0 to 50 does not.
                TmpCaisseHelper.InsertTmpCaisse(uow, this);
            }
            #endregion

            // JournalID and TierID are copied again here, after the journal row is written, and
            // Paie is then saved in the same unit of work, after the balance entries.
            if (Paie != null)
            {
                Paie.JournalID = this.ID;
                Paie.TierID = this.TierID;
                Paie.Save(uow);
            }

            // Each child gets this journal's DocumentID rather than its ID, is marked for deletion
            // when the journal is deleted, and is then saved in the same unit of work; an empty
            // list saves nothing.
            if(EcheancesChildCollection != null)
            {
                foreach(var ech in EcheancesChildCollection)
                {
                    ech.DocumentID = this.DocumentID;

                    if (this.Stat == EntityStat.Deleted)
                    {
                        ech.MarkAsDelete();
                    }

                    ech.Save(uow);
                }
            }
        }
        #endregion
    }
}
