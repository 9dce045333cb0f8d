/*
 * Declares persisted entities that extend a balance record with stock-correction quantities, lot
 * data, instalment amounts and per-package quantities, a trace row, and one unpersisted print
 * wrapper. Each persisted class has a static constructor that registers its row command and schema
 * in TablesMetaInfoRepository.Default under its class name, so this happens once, before the type
 * is first used. Every persisted setter returns early when the new value equals the stored one, so
 * SetPropertyValue runs only on an actual change. The van entity does not store its total
 * quantity; it computes it from five stored quantity fields.
 */
using ZentaLor.Data.Core;
using ZentaLor.Data.Schema;
using System;
using System.Linq.Expressions;
using System.Data.Common;

using ZentaLor.Root;
using ZentaLor.Data.Models;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using System.Windows.Interop;
using System.Net.NetworkInformation;
using System.IO.Compression;
using Newtonsoft.Json;
namespace ZentaLor.Data.Models.BalanceModel
{
    /// <summary>
    /// Flattens the quantities of the inherited CorrectionStock member into top-level properties
    /// for printing. The two getters read through CorrectionStock on every call, so they show its
    /// current values rather than a copy taken earlier.
    /// </summary>
    public class BalanceExtCorrectionStockSpeForPrinting : Balance {
        public decimal CorrectionStock_Qte {
            get { return CorrectionStock.Qte; }
        }
        public decimal CorrectionStock_PreviousQte {
            get { return CorrectionStock.PreviousQte; }
        }
        /// <summary>
        /// Plain auto-properties with no change notification, unlike the persisted entities below;
        /// nothing in this class fills them, so the caller sets them.
        /// </summary>
        public string CorrectionStock_QteExpression { get; set; }
        public string CorrectionStock_PreviousQteExpression { get; set; }
    }

    /// <summary>
    /// Table id 58. Its ID key has no AutoGenerate flag, unlike BalanceExtNumLot, so the key value
    /// comes from whoever sets ID.
    /// </summary>
    [TableIDEntity(58)]
    public class BalanceExtCorrectionStock : BaseEntity, IID
    {
        /// <summary>
        /// The command is created before the schema, and both go into the same repository entry.
        /// Looking the entry up by nameof keeps the key in step with the class name.
        /// </summary>
        static BalanceExtCorrectionStock() { TablesMetaInfoRepository.Default[nameof(BalanceExtCorrectionStock)].Command = DbFactory.Default.CreateRowCommand<BalanceExtCorrectionStock>();TablesMetaInfoRepository.Default[nameof(BalanceExtCorrectionStock)].Schema = DbFactory.Default.CreateSchema<BalanceExtCorrectionStock>(); }


        private int _ID;
        private decimal _qte;
        private decimal _previousQte;
        [PrimaryKey]
        public int ID { get { return _ID; } set { if (_ID == value) return; SetPropertyValue(nameof(ID), ref _ID, value); } }
        /// <summary>
        /// Qte and PreviousQte are stored unrounded, unlike the van and stock-point quantities,
        /// which round to three decimals.
        /// </summary>
        public decimal Qte { get { return _qte; } set { if (_qte == value) return; SetPropertyValue(nameof(Qte), ref _qte, value); } }
        public decimal PreviousQte { get { return _previousQte; } set { if (_previousQte == value) return; SetPropertyValue(nameof(PreviousQte), ref _previousQte, value); } }
    }





    /// <summary>
    /// Table id 63. ID is flagged AutoGenerate, and ArticleID starts at 0 here rather than -1 as in
    /// the trace and stock entities.
    /// </summary>
    [TableIDEntity(63)]
    public class BalanceExtNumLot : BaseEntity, IID
    {
        static BalanceExtNumLot() { TablesMetaInfoRepository.Default[nameof(BalanceExtNumLot)].Command = DbFactory.Default.CreateRowCommand<BalanceExtNumLot>();TablesMetaInfoRepository.Default[nameof(BalanceExtNumLot)].Schema = DbFactory.Default.CreateSchema<BalanceExtNumLot>(); }


        private int _ID;
        private int _articleID;
        [MaxLength(30)]
        private string _numLot;
        private decimal _ppa;
        private int _datePeremption;
        [PrimaryKey(AutoGenerate = true)]
        public int ID { get { return _ID; } set { if (_ID == value) return; SetPropertyValue(nameof(ID), ref _ID, value); } }
        public int ArticleID { get { return _articleID; } set { if (_articleID == value) return; SetPropertyValue(nameof(ArticleID), ref _articleID, value); } }
        public string NumLot { get { return _numLot; } set { if (_numLot == value) return; SetPropertyValue(nameof(NumLot), ref _numLot, value); } }
        public decimal PPA { get { return _ppa; } set { if (_ppa == value) return; SetPropertyValue(nameof(PPA), ref _ppa, value); } }
        public int DatePeremption { get { return _datePeremption; } set { if (_datePeremption == value) return; SetPropertyValue(nameof(DatePeremption), ref _datePeremption, value); } }
    }





    /// <summary>
    /// Table id 52. The four amounts are independent stored values: no setter derives
    /// MontantEcheance from PrixVente, MontantAvance or NbEcheances, so any relation between them
    /// is kept outside this class.
    /// </summary>
    [TableIDEntity(52)]
    public class BalanceExtFacilite : BaseEntity, IID
    {
        #region Static
        static BalanceExtFacilite() { TablesMetaInfoRepository.Default[nameof(BalanceExtFacilite)].Command = DbFactory.Default.CreateRowCommand<BalanceExtFacilite>(); TablesMetaInfoRepository.Default[nameof(BalanceExtFacilite)].Schema = DbFactory.Default.CreateSchema<BalanceExtFacilite>(); }

        #endregion
        #region Fields
        private int _ID;
        private decimal _prixVente;
        private decimal _montantAvance;
        private int _nbEcheances;
        private decimal _montantEcheance;
        #endregion

        #region Propreties
        [PrimaryKey]
        public int ID { get { return _ID; } set { if (_ID == value) return; SetPropertyValue(nameof(ID), ref _ID, value); } }
        public decimal PrixVente { get { return _prixVente; } set { if (_prixVente == value) return; SetPropertyValue(nameof(PrixVente), ref _prixVente, value); } }
       public decimal MontantAvance { get { return _montantAvance; } set { if (_montantAvance == value) return; SetPropertyValue(nameof(MontantAvance), ref _montantAvance, value); } }
        /// <summary>
        /// NbEcheances has no range check, so 0 or a negative count is stored as given.
        /// </summary>
        public int NbEcheances { get { return _nbEcheances; } set { if (_nbEcheances == value) return; SetPropertyValue(nameof(NbEcheances), ref _nbEcheances, value); } }
     public decimal MontantEcheance { get { return _montantEcheance; } set { if (_montantEcheance == value) return; SetPropertyValue(nameof(MontantEcheance), ref _montantEcheance, value); } }
        #endregion

    }






    /// <summary>
    /// Table id 51. Implements IQte by computing Qte from palettes, units and pieces together with
    /// the two conversion ratios.
    /// </summary>
    [TableIDEntity(51)]
    public class BalanceExtVan : BaseEntity, ZentaLor.Qte.IQte, IID
    {
        #region Static
        static BalanceExtVan() { TablesMetaInfoRepository.Default[nameof(BalanceExtVan)].Command = DbFactory.Default.CreateRowCommand<BalanceExtVan>(); TablesMetaInfoRepository.Default[nameof(BalanceExtVan)].Schema = DbFactory.Default.CreateSchema<BalanceExtVan>(); }

        #endregion
        /// <summary>
        /// Both ratios start at 1, matching their DefaultValue("1"), so a freshly constructed
        /// object already holds the declared default.
        /// </summary>
        private decimal _qtePieceParUnite = decimal.One;
        private decimal _qteUniteParPalette = decimal.One;
        #region Fields       
        private int _ID;
        private decimal _stockDisponible;
        private decimal _qteUnite;
        private decimal _qtePiece;
        private decimal _qtePalette;
        #endregion

        #region Propreties
        #region PrimaryKey
        [PrimaryKey]
        public int ID { get { return _ID; } set { if (_ID == value) return; SetPropertyValue(nameof(ID), ref _ID, value); } }
        #endregion
        #region IQte
        /// <summary>
        /// Qte is recomputed by QteHelper.Default.GetQte on every read from the backing fields, in
        /// this order: palette, units per palette, unit, pieces per unit, piece. The setter
        /// discards its value, so writes through IQte have no effect, and Qte changes only when one
        /// of its components changes.
        /// </summary>
        public decimal Qte { get => ZentaLor.Qte.QteHelper.Default.GetQte(_qtePalette, _qteUniteParPalette, _qteUnite, _qtePieceParUnite, _qtePiece); set { } }
        #endregion       
        [DefaultValue("0")]
        [Required]
        [DecimalFormat(3)]
        public decimal StockDisponible { get => _stockDisponible; set { if (value == _stockDisponible) return; SetPropertyValue(nameof(StockDisponible), ref _stockDisponible, Math.Round(value, 3)); } }

        [DefaultValue("0")]
        [Required]
        [DecimalFormat(3)]
        public decimal QteUnite { get => _qteUnite; set { if (value == _qteUnite) return; SetPropertyValue(nameof(QteUnite), ref _qteUnite, Math.Round(value, 3)); } }
        [DefaultValue("0")]
        [Required]
        [DecimalFormat(3)]
        public decimal QtePiece { get => _qtePiece; set { if (value == _qtePiece) return; SetPropertyValue(nameof(QtePiece), ref _qtePiece, Math.Round(value, 3)); } }
        [DefaultValue("0")]
        [Required]
        [DecimalFormat(3)]
        public decimal QtePalette { get => _qtePalette; set { if (value == _qtePalette) return; SetPropertyValue(nameof(QtePalette), ref _qtePalette, Math.Round(value, 3)); } }
        /// <summary>
        /// No setter here limits the two ratios. A written value is only rounded to three decimals,
        /// and GetQte uses it on the next Qte read.
        /// </summary>
        [DefaultValue("1")]
        [Required]
        [DecimalFormat(3)]
        public decimal QtePieceParUnite { get => _qtePieceParUnite; set { if (value == _qtePieceParUnite) return; SetPropertyValue(nameof(QtePieceParUnite), ref _qtePieceParUnite, Math.Round(value, 3)); } }
          [DefaultValue("1")]
        [Required]
        [DecimalFormat(3)]
        public decimal QteUniteParPalette { get => _qteUniteParPalette; set { if (value == _qteUniteParPalette) return; SetPropertyValue(nameof(QteUniteParPalette), ref _qteUniteParPalette, Math.Round(value, 3)); } }







        #endregion

    }








    /// <summary>
    /// Table id 50. Derives from LiteEntityAuto instead of BaseEntity and declares no ID property
    /// of its own.
    /// </summary>
    [TableIDEntity(50)]
    public class TraceBalance:LiteEntityAuto
    {
        #region Static
        static TraceBalance() { TablesMetaInfoRepository.Default[nameof(TraceBalance)].Command = DbFactory.Default.CreateRowCommand<TraceBalance>(); TablesMetaInfoRepository.Default[nameof(TraceBalance)].Schema = DbFactory.Default.CreateSchema<TraceBalance>(); }

        #endregion
        #region Fields
        /// <summary>
        /// ArticleID, MagasinID, DocumentID and AgentID start at -1, matching their
        /// DefaultValue("-1"); the byte fields start at 0, matching DefaultValue("0").
        /// </summary>
        private int _articleID = -1;
        private int _magasinID = -1;
        private byte _balanceRecordInfo;
        private decimal _qte;
        private decimal _prix;
        private byte _typePrix;
        private byte _detectedMontant;
        private int _documentID = -1;
        private int _agentID = -1;
        private byte _action;
        private string _guid;
        /// <summary>
        /// Each new instance is stamped with the local time of its construction until DateCreation
        /// is overwritten.
        /// </summary>
        private DateTime _dateCreation = DateTime.Now;
        #endregion

        #region Propreties
        [DefaultValue("0")]
        [Required]
        public byte BalanceRecordInfo { get => _balanceRecordInfo; set { if (value == _balanceRecordInfo) return; SetPropertyValue(nameof(BalanceRecordInfo), ref _balanceRecordInfo, value); } }
        [DefaultValue("-1")]
        [Required]
        public int ArticleID { get => _articleID; set { if (value == _articleID) return; SetPropertyValue(nameof(ArticleID), ref _articleID, value); } }
        [DefaultValue("-1")]
        [Required]
        public int MagasinID { get => _magasinID; set { if (value == _magasinID) return; SetPropertyValue(nameof(MagasinID), ref _magasinID, value); } }
        [DefaultValue("0")]
        [Required]
        public decimal Qte { get => _qte; set { if (value == _qte) return; SetPropertyValue(nameof(Qte), ref _qte, value); } }

        [DefaultValue("0")]
        [Required]
        public decimal Prix { get => _prix; set { if (value == _prix) return; SetPropertyValue(nameof(Prix), ref _prix, value); } }
        [DefaultValue("0")]
        [Required]
        public byte TypePrix { get => _typePrix; set { if (value == _typePrix) return; SetPropertyValue(nameof(TypePrix), ref _typePrix, value); } }
        [DefaultValue("0")]
        [Required]
        public byte DetectedMontant { get => _detectedMontant; set { if (value == _detectedMontant) return; SetPropertyValue(nameof(DetectedMontant), ref _detectedMontant, value); } }

        /// <summary>
        /// DocumentID and AgentID are the only Indexed columns in this class.
        /// </summary>
        [DefaultValue("-1")]
        [Required]
        [Indexed]
        public int DocumentID { get => _documentID; set { if (value == _documentID) return; SetPropertyValue(nameof(DocumentID), ref _documentID, value); } }
        [DefaultValue("-1")]
        [Required]
        [Indexed]
        public int AgentID { get => _agentID; set { if (value == _agentID) return; SetPropertyValue(nameof(AgentID), ref _agentID, value); } }
        [DefaultValue("0")]
        [Required]
        public byte Action { get => _action; set { if (value == _action) return; SetPropertyValue(nameof(Action), ref _action, value); } }
        /// <summary>
        /// Guid is Required but has neither an initializer nor a DefaultValue, so a new instance
        /// holds null until it is set.
        /// </summary>
        [Required]
        public string Guid { get => _guid; set { if (value == _guid) return; SetPropertyValue(nameof(Guid), ref _guid, value); } }

        [Required]
        public DateTime DateCreation { get => _dateCreation; set { if (value == _dateCreation) return; SetPropertyValue(nameof(DateCreation), ref _dateCreation, value); } }



        #endregion


    }
}
