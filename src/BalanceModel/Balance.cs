/*
 * Models one stored document line for an article: the ids of its document, article and store, a
 * quantity split into palettes, units and pieces, a price, a discount, a VAT rate and flag bits.
 * Mapped properties store a value through SetPropertyValue only when it differs from the current
 * one, and Prix, Remise and the quantities also round it. The Edited* properties are the editing
 * entry points: they check fractional input, Globals.MAX_QTE and the stock control mode, then
 * raise a message and reject, adjust or flag the value. MontantHT, Montant and MontantTVA are
 * recomputed on each read from TypePrix, the discount mode and the quantities. After a save, the
 * optional van and instalment extensions are saved under the same ID, and the old-value snapshots
 * are refreshed on load and when changes are accepted.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Media;
using Newtonsoft.Json;
using ZentaLor.Common;
using ZentaLor.Core;
using ZentaLor.Core.Date;
using ZentaLor.Data.Core;
using ZentaLor.Data.Models.ArticleModel;
using ZentaLor.Data.Models.Facilites;
using ZentaLor.Data.Schema;
using ZentaLor.Documents;
using ZentaLor.Messaging;
using ZentaLor.Qte;
using ZentaLor.Root;
using ZentaLor.Root.Helper;
using ZentaLor.Root.Properties.Settings;

namespace ZentaLor.Data.Models.BalanceModel
{
	/// <summary>
	/// Besides the mapped columns, the class carries many NotMapped, JsonIgnore values such as
	/// prices, stock figures and labels that callers fill in for editing and display. Several
	/// Edited* setters write the quantity backing fields directly, so those writes skip the
	/// rounding and the checks in the mapped setters.
	/// </summary>
	[TableIDEntity(6)]
	public class Balance : Entity, IBaseDataObject, IQte, IArticleSelection
	{
		private string _numLot;

		private decimal _ppa;

		private byte _balanceRecordInfo;

		private decimal _prix;

		private decimal _prixRef;

		private byte _typePrix;

		private decimal _remise;

		private decimal _remise_P;

		private decimal _qtePiece;

		private decimal _qteUnite;

		private decimal _qtePalette;

		private decimal _detectedMontant;

		private decimal _tVA;

		private short _infStock;

		private string _editedQteExpression;

		/// <summary>
		/// When true, EditedQteResteExpression returns "0" instead of an empty string when the van
		/// remainder builds an empty expression.
		/// </summary>
		public bool Set_0_WhenEditedQteResteExpressionIsNull;

		private string _editedQteResteExpression;

		/// <summary>
		/// True while Prix was derived from a per-unit amount typed into EditedUnitePrice.
		/// EditedUnitePrice then returns _detectedMontant as typed, not a value rebuilt from Prix.
		/// It is set by that setter and by AfterLoad, and cleared by EditedPrix.
		/// </summary>
		private bool priceFromMontantUnit;

		/// <summary>
		/// -1 is the "not set" value for each id field, matching their DefaultValue("-1")
		/// attributes.
		/// </summary>
		private int _tierID = -1;

		private int _documentID = -1;

		private DateTime _dateDocument = DateTime.Now;

		/// <summary>
		/// byte.MaxValue matches the DefaultValue("255") declared on TypeDocument.
		/// </summary>
		private byte _typeDocument = byte.MaxValue;

		private int _articleID = -1;

		private int _magasinID = -1;

		/// <summary>
		/// Both per-unit and per-palette factors start at one. Their setters also turn zero into
		/// one, so quantity products and the division in EditedUnitePrice never get a zero factor.
		/// </summary>
		private decimal _qtePieceParUnite = decimal.One;

		private decimal _qteUniteParPalette = decimal.One;

		private int _datePeremption = 501231;

		private int _numLotID = -1;

		private int _masterID = -1;

		private decimal _nouveauPrixVente = 0.00m;

		private decimal _nouveauPrixVenteGros = 0.00m;

		private decimal _nouveauPrixVenteSpecial = 0.00m;

		private decimal _nouveauPrixVenteCarton = 0.00m;

		private decimal _prixVente = 0.00m;

		private decimal _nouveauRemiseMaxMontant = 0.00m;

		[JsonIgnore]
		[NotMapped]
		public bool LoadingMode { get; set; } = true;


		/// <summary>
		/// MagasinID_OldValue, NumLotID_OldValue, InfStock_OldValue and Qte_OldValue hold the
		/// values seen at load time or at the last accepted change. They are refreshed in AfterLoad
		/// and ChangesAccepted and stay -1 (or zero for Qte) on a line that was never loaded.
		/// </summary>
		[JsonIgnore]
		[NotMapped]
		public int MagasinID_OldValue { get; set; } = -1;


		[JsonIgnore]
		[NotMapped]
		public int NumLotID_OldValue { get; set; } = -1;


		[JsonIgnore]
		[NotMapped]
		public short InfStock_OldValue { get; set; } = -1;


		[JsonIgnore]
		[NotMapped]
		public decimal Qte_OldValue { get; set; }

		/// <summary>
		/// Each flag property reads one bit of BalanceRecordInfo. Its setter assigns
		/// BalanceRecordInfo the byte that BitwiseHelper.GetValue builds from the current byte, the
		/// flag mask and the bool, so the write goes through the BalanceRecordInfo setter and its
		/// change check.
		/// </summary>
		[JsonIgnore]
		[NotMapped]
		public bool UniteGratuite
		{
			get
			{
				return (BalanceRecordInfo & (int)BalanceRecordOptions.UniteGratuit) != 0;
			}
			set
			{
				BalanceRecordInfo = BitwiseHelper.GetValue(BalanceRecordInfo, (byte)BalanceRecordOptions.UniteGratuit, value);
			}
		}

		[JsonIgnore]
		[NotMapped]
		public bool Retour
		{
			get
			{
				return (BalanceRecordInfo & (int)BalanceRecordOptions.Retour) != 0;
			}
			set
			{
				BalanceRecordInfo = BitwiseHelper.GetValue(BalanceRecordInfo, (byte)BalanceRecordOptions.Retour, value);
			}
		}

		/// <summary>
		/// Selects the discount that MontantHT applies in the price-type modes: Remise_P as a
		/// percentage when true, Remise as a per-unit amount when false. EditedRemise clears it and
		/// EditedRemise_P sets it.
		/// </summary>
		[NotMapped]
		[JsonIgnore]
		public bool RemiseEnPourcentage
		{
			get
			{
				return (BalanceRecordInfo & (int)BalanceRecordOptions.RemiseEnPourcentage) != 0;
			}
			set
			{
				BalanceRecordInfo = BitwiseHelper.GetValue(BalanceRecordInfo, (byte)BalanceRecordOptions.RemiseEnPourcentage, value);
			}
		}

		[JsonIgnore]
		[NotMapped]
		public bool QteChanged
		{
			get
			{
				return (BalanceRecordInfo & (int)BalanceRecordOptions.QteChanged) != 0;
			}
			set
			{
				BalanceRecordInfo = BitwiseHelper.GetValue(BalanceRecordInfo, (byte)BalanceRecordOptions.QteChanged, value);
			}
		}

		[JsonIgnore]
		[NotMapped]
		public bool PrixChanged
		{
			get
			{
				return (BalanceRecordInfo & (int)BalanceRecordOptions.PrixChanged) != 0;
			}
			set
			{
				BalanceRecordInfo = BitwiseHelper.GetValue(BalanceRecordInfo, (byte)BalanceRecordOptions.PrixChanged, value);
			}
		}

		[JsonIgnore]
		[NotMapped]
		public bool RemiseAppliquee
		{
			get
			{
				return (BalanceRecordInfo & (int)BalanceRecordOptions.RemiseAppliquee) != 0;
			}
			set
			{
				BalanceRecordInfo = BitwiseHelper.GetValue(BalanceRecordInfo, (byte)BalanceRecordOptions.RemiseAppliquee, value);
			}
		}

		/// <summary>
		/// When false and MachineSettings.IgnoreQtePieceCanSplited is false, the Edited quantity
		/// setters reject fractional values with ArticleDontAcceptVracQte. EditedQtePiece also
		/// rounds its result up to a whole number.
		/// </summary>
		[JsonIgnore]
		[NotMapped]
		public bool QteCanSplited
		{
			get
			{
				return (BalanceRecordInfo & (int)BalanceRecordOptions.QteCanSplited) != 0;
			}
			set
			{
				BalanceRecordInfo = BitwiseHelper.GetValue(BalanceRecordInfo, (byte)BalanceRecordOptions.QteCanSplited, value);
			}
		}

		[NotMapped]
		[JsonIgnore]
		public byte ErrorPosition { get; set; }

		[NotMapped]
		[JsonIgnore]
		public decimal QtePieceStockDisponible;

		[NotMapped]
		[JsonIgnore]
		public decimal QteUniteStockDisponible;

		[NotMapped]
		[JsonIgnore]
		public decimal QtePaletteStockDisponible;

		[NotMapped]
		[JsonIgnore]
		public string NumLot
		{
			get
			{
				return _numLot;
			}
			set
			{
				_numLot = value;
			}
		}

		[NotMapped]
		[JsonIgnore]
		public decimal PPA
		{
			get
			{
				return _ppa;
			}
			set
			{
				_ppa = value;
			}
		}

		/// <summary>
		/// Optional instalment data. When it is null, the EditedFacilite* getters return zero and
		/// their setters do nothing. AfterSave stores it under this line's ID.
		/// </summary>
		public BalanceExtFacilite ExtFacilite { get; set; }

		/// <summary>
		/// The setter builds a FaciliteValueValidator from the four current instalment values and
		/// applies the new price to it. Only if the validator reports the set valid are the
		/// advance, instalment count and instalment amount copied back. The price also goes
		/// straight into _prix and _prixVente, bypassing the Prix setter's rounding and
		/// SetPropertyValue. An invalid combination leaves everything unchanged.
		/// </summary>
		[JsonIgnore]
		[CloneIgnore]
		[NotMapped]
		public decimal EditedFacilitePrixVente
		{
			get
			{
				if (ExtFacilite == null)
				{
					return 0m;
				}
				return ExtFacilite.PrixVente;
			}
			set
			{
				if (ExtFacilite == null)
				{
					return;
				}
				if (ExtFacilite.PrixVente == value)
				{
					return;
				}
				FaciliteValueValidator faciliteValueValidator = new FaciliteValueValidator(ExtFacilite.PrixVente, ExtFacilite.MontantAvance, ExtFacilite.NbEcheances, ExtFacilite.MontantEcheance);
				faciliteValueValidator.PrixVente = value;
				if (faciliteValueValidator.isValid())
				{
					ExtFacilite.PrixVente = value;
					ExtFacilite.MontantAvance = faciliteValueValidator.MontantAvance;
					ExtFacilite.NbEcheances = faciliteValueValidator.NbEcheances;
					ExtFacilite.MontantEcheance = faciliteValueValidator.MontantEcheance;
					_prix = value;
					_prixVente = value;
					AlertChanges("EditedFacilitePrixVente");
				}
			}
		}

		/// <summary>
		/// Same validator pattern as the price. The price is left alone here, and the advance,
		/// count and instalment amount are taken from the validator, which may have recomputed
		/// them. There is no early return for an unchanged value, so the same advance is validated
		/// again.
		/// </summary>
		[JsonIgnore]
		[CloneIgnore]
		[NotMapped]
		public decimal EditedFaciliteMontantAvance
		{
			get
			{
				if (ExtFacilite == null)
				{
					return 0m;
				}
				return ExtFacilite.MontantAvance;
			}
			set
			{
				if (ExtFacilite != null)
				{
					FaciliteValueValidator faciliteValueValidator = new FaciliteValueValidator(ExtFacilite.PrixVente, ExtFacilite.MontantAvance, ExtFacilite.NbEcheances, ExtFacilite.MontantEcheance);
					faciliteValueValidator.MontantAvance = value;
					if (faciliteValueValidator.isValid())
					{
						ExtFacilite.MontantAvance = faciliteValueValidator.MontantAvance;
						ExtFacilite.NbEcheances = faciliteValueValidator.NbEcheances;
						ExtFacilite.MontantEcheance = faciliteValueValidator.MontantEcheance;
						AlertChanges("EditedFaciliteMontantAvance");
					}
				}
			}
		}

		/// <summary>
		/// A changed instalment count is run through the validator, and its advance, count and
		/// instalment amount are copied back only when valid.
		/// </summary>
		[JsonIgnore]
		[CloneIgnore]
		[NotMapped]
		public int EditedFaciliteNbEcheances
		{
			get
			{
				if (ExtFacilite == null)
				{
					return 0;
				}
				return ExtFacilite.NbEcheances;
			}
			set
			{
				if (ExtFacilite == null)
				{
					return;
				}
				if (ExtFacilite.NbEcheances == value)
				{
					return;
				}
				FaciliteValueValidator faciliteValueValidator = new FaciliteValueValidator(ExtFacilite.PrixVente, ExtFacilite.MontantAvance, ExtFacilite.NbEcheances, ExtFacilite.MontantEcheance);
				faciliteValueValidator.NbEcheances = value;
				if (faciliteValueValidator.isValid())
				{
					ExtFacilite.MontantAvance = faciliteValueValidator.MontantAvance;
					ExtFacilite.NbEcheances = faciliteValueValidator.NbEcheances;
					ExtFacilite.MontantEcheance = faciliteValueValidator.MontantEcheance;
					AlertChanges("EditedFaciliteNbEcheances");
				}
			}
		}

		/// <summary>
		/// A changed instalment amount is validated the same way. On success the validator's
		/// advance, count and amount replace the stored ones.
		/// </summary>
		[CloneIgnore]
		[NotMapped]
		[JsonIgnore]
		public decimal EditedFaciliteMontantEcheance
		{
			get
			{
				if (ExtFacilite == null)
				{
					return 0m;
				}
				return ExtFacilite.MontantEcheance;
			}
			set
			{
				if (ExtFacilite != null)
				{
					if (ExtFacilite.MontantEcheance == value)
					{
						return;
					}
					FaciliteValueValidator faciliteValueValidator = new FaciliteValueValidator(ExtFacilite.PrixVente, ExtFacilite.MontantAvance, ExtFacilite.NbEcheances, ExtFacilite.MontantEcheance);
					faciliteValueValidator.MontantEcheance = value;
					if (faciliteValueValidator.isValid())
					{
						ExtFacilite.MontantAvance = faciliteValueValidator.MontantAvance;
						ExtFacilite.NbEcheances = faciliteValueValidator.NbEcheances;
						ExtFacilite.MontantEcheance = faciliteValueValidator.MontantEcheance;
						AlertChanges("EditedFaciliteMontantEcheance");
					}
				}
			}
		}

		/// <summary>
		/// Van extension that holds the remaining quantity split. The QteReste* properties read it,
		/// return zero when it is null, and drop writes when it is null.
		/// </summary>
		public BalanceExtVan ExtVan { get; set; }

		/// <summary>
		/// Combines the van's palette, unit and piece counts with this line's per-palette and
		/// per-unit factors.
		/// </summary>
		[JsonIgnore]
		[NotMapped]
		public decimal QteReste
		{
			get
			{
				if (ExtVan != null)
				{
					return QteHelper.Default.GetQte(ExtVan.QtePalette, QteUniteParPalette, ExtVan.QteUnite, QtePieceParUnite, ExtVan.QtePiece);
				}
				return 0m;
			}
		}

		/// <summary>
		/// Text of QteReste; values assigned to it are discarded.
		/// </summary>
		[NotMapped]
		[JsonIgnore]
		public string QteDechargee
		{
			get
			{
				return QteReste.ToString();
			}
			set
			{
			}
		}

		/// <summary>
		/// Clear_EditedQteExpression zeroes the van split through these three setters.
		/// </summary>
		[NotMapped]
		[JsonIgnore]
		public decimal QteRestePalette
		{
			get
			{
				if (ExtVan != null)
				{
					return ExtVan.QtePalette;
				}
				return 0m;
			}
			set
			{
				if (ExtVan != null)
				{
					ExtVan.QtePalette = value;
				}
			}
		}

		[NotMapped]
		[JsonIgnore]
		public decimal QteResteUnite
		{
			get
			{
				if (ExtVan != null)
				{
					return ExtVan.QteUnite;
				}
				return 0m;
			}
			set
			{
				if (ExtVan != null)
				{
					ExtVan.QteUnite = value;
				}
			}
		}

		[JsonIgnore]
		[NotMapped]
		public decimal QteRestePiece
		{
			get
			{
				if (ExtVan != null)
				{
					return ExtVan.QtePiece;
				}
				return 0m;
			}
			set
			{
				if (ExtVan != null)
				{
					ExtVan.QtePiece = value;
				}
			}
		}

		[JsonIgnore]
		public BalanceExtCorrectionStock CorrectionStock { get; set; }

		/// <summary>
		/// Flag byte read and written by all seven bool flag properties above.
		/// </summary>
		[DefaultValue("0")]
		[Required]
		public byte BalanceRecordInfo
		{
			get
			{
				return _balanceRecordInfo;
			}
			set
			{
				if (_balanceRecordInfo != value)
				{
					SetPropertyValue("BalanceRecordInfo", ref _balanceRecordInfo, value);
				}
			}
		}

		/// <summary>
		/// Like the other mapped id and type setters, this calls SetPropertyValue only when the
		/// value differs, so assigning the current value does nothing.
		/// </summary>
		[DefaultValue("-1")]
		[Indexed]
		[Required]
		public int TierID
		{
			get
			{
				return _tierID;
			}
			set
			{
				if (_tierID != value)
				{
					SetPropertyValue("TierID", ref _tierID, value);
				}
			}
		}

		[Required]
		[Indexed]
		[DefaultValue("-1")]
		public int DocumentID
		{
			get
			{
				return _documentID;
			}
			set
			{
				if (_documentID != value)
				{
					SetPropertyValue("DocumentID", ref _documentID, value);
				}
			}
		}

		[Required]
		public DateTime DateDocument
		{
			get
			{
				return _dateDocument;
			}
			set
			{
				if (_dateDocument != value)
				{
					SetPropertyValue("DateDocument", ref _dateDocument, value);
				}
			}
		}

		[Required]
		[DefaultValue("255")]
		[Indexed]
		public byte TypeDocument
		{
			get
			{
				return _typeDocument;
			}
			set
			{
				if (_typeDocument != value)
				{
					SetPropertyValue("TypeDocument", ref _typeDocument, value);
				}
			}
		}

		[DefaultValue("-1")]
		[Required]
		[Indexed]
		public int ArticleID
		{
			get
			{
				return _articleID;
			}
			set
			{
				if (_articleID != value)
				{
					SetPropertyValue("ArticleID", ref _articleID, value);
				}
			}
		}

		[DefaultValue("-1")]
		[Indexed]
		[Required]
		public int MagasinID
		{
			get
			{
				return _magasinID;
			}
			set
			{
				if (_magasinID != value)
				{
					SetPropertyValue("MagasinID", ref _magasinID, value);
				}
			}
		}

		/// <summary>
		/// With Globals.GlobalConfigs.Round2DigitPrix the value is stored rounded to 2 digits. The
		/// equality test uses the unrounded input: with 10.00 stored, assigning 10.004 still calls
		/// SetPropertyValue with 10.00.
		/// </summary>
		[DefaultValue("0")]
		[Required]
		public decimal Prix
		{
			get
			{
				return _prix;
			}
			set
			{
				if (_prix == value)
				{
					return;
				}
				if (Globals.GlobalConfigs.Round2DigitPrix)
				{
					SetPropertyValue("Prix", ref _prix, Math.Round(value, 2));
				}
				else
				{
					SetPropertyValue("Prix", ref _prix, value);
				}
			}
		}

		/// <summary>
		/// Always rounded to 2 digits, whatever the global rounding setting.
		/// </summary>
		[Required]
		[DefaultValue("0")]
		public decimal PrixRef
		{
			get
			{
				return _prixRef;
			}
			set
			{
				if (_prixRef != value)
				{
					SetPropertyValue("PrixRef", ref _prixRef, Math.Round(value, 2));
				}
			}
		}

		/// <summary>
		/// Raw byte of ZentaLor.Documents.TypePrix. It picks the MontantHT formula and decides
		/// whether pieces or units are the edited quantity in QtePiece and Supp_EditedQte.
		/// </summary>
		[DefaultValue("0")]
		[Required]
		public byte TypePrix
		{
			get
			{
				return _typePrix;
			}
			set
			{
				if (_typePrix != value)
				{
					SetPropertyValue("TypePrix", ref _typePrix, value);
				}
			}
		}

		/// <summary>
		/// Per-unit discount amount, subtracted from Prix (and from DetectedMontant in the amount
		/// types) when RemiseEnPourcentage is false. It is rounded like Prix.
		/// </summary>
		[Required]
		[DefaultValue("0")]
		public decimal Remise
		{
			get
			{
				return _remise;
			}
			set
			{
				if (_remise == value)
				{
					return;
				}
				if (Globals.GlobalConfigs.Round2DigitPrix)
				{
					SetPropertyValue("Remise", ref _remise, Math.Round(value, 2));
				}
				else
				{
					SetPropertyValue("Remise", ref _remise, value);
				}
			}
		}

		/// <summary>
		/// Clamped to 0..100, then rounded to 2 digits: 120 becomes 100 and -5 becomes 0. The clamp
		/// runs only when the value differs from the stored one.
		/// </summary>
		[DecimalFormat(4, 2)]
		[DefaultValue("0")]
		[Required]
		public decimal Remise_P
		{
			get
			{
				return _remise_P;
			}
			set
			{
				if (_remise_P != value)
				{
					if (value > 100m)
					{
						value = 100m;
					}
					if (value < 0m)
					{
						value = 0m;
					}
					SetPropertyValue("Remise_P", ref _remise_P, Math.Round(value, 2));
				}
			}
		}

		/// <summary>
		/// Always recomputed from the palette, unit and piece split through QteHelper. Assignments
		/// are ignored, so callers change the split fields instead.
		/// </summary>
		[DecimalFormat(3)]
		[Required]
		[DefaultValue("0")]
		public decimal Qte
		{
			get
			{
				return QteHelper.Default.GetQte(_qtePalette, _qteUniteParPalette, _qteUnite, _qtePieceParUnite, _qtePiece);
			}
			set
			{
			}
		}

		private QteMode AcceptedQteMode { get; set; }

		/// <summary>
		/// Under TypePrixU or TypePrixGros only units are accepted: any non-zero piece count is
		/// forced to zero and OnlyQteUniteAccepted is raised. Unlike the other quantity setters,
		/// there is no equality check, so SetPropertyValue is reached on every assignment.
		/// </summary>
		[Required]
		[DecimalFormat(3)]
		[DefaultValue("0")]
		public decimal QtePiece
		{
			get
			{
				return _qtePiece;
			}
			set
			{
				TypePrix typePrix = (TypePrix)_typePrix;
				if ((typePrix == ZentaLor.Documents.TypePrix.TypePrixU || typePrix == ZentaLor.Documents.TypePrix.TypePrixGros) && value != 0m)
				{
					_qtePiece = 0m;
					value = 0m;
					MessageViewer.RaiseError("", Msg.OnlyQteUniteAccepted);
				}
				SetPropertyValue("QtePiece", ref _qtePiece, Math.Round(value, 3));
			}
		}

		[Required]
		[DecimalFormat(3)]
		[DefaultValue("0")]
		public decimal QteUnite
		{
			get
			{
				return _qteUnite;
			}
			set
			{
				if (_qteUnite != value)
				{
					SetPropertyValue("QteUnite", ref _qteUnite, Math.Round(value, 3));
				}
			}
		}

		[Required]
		[DecimalFormat(3)]
		[DefaultValue("0")]
		public decimal QtePalette
		{
			get
			{
				return _qtePalette;
			}
			set
			{
				if (_qtePalette != value)
				{
					SetPropertyValue("QtePalette", ref _qtePalette, Math.Round(value, 3));
				}
			}
		}

		/// <summary>
		/// Zero becomes one. NewPieceParUnite receives the unrounded input while the field gets it
		/// rounded to 3 digits, so 12.3456 leaves NewPieceParUnite at 12.3456 and QtePieceParUnite
		/// at 12.346.
		/// </summary>
		[DecimalFormat(3)]
		[Required]
		[DefaultValue("1")]
		public decimal QtePieceParUnite
		{
			get
			{
				return _qtePieceParUnite;
			}
			set
			{
				if (_qtePieceParUnite == value)
				{
					return;
				}
				if (value == 0m)
				{
					value = decimal.One;
				}
				NewPieceParUnite = value;
				SetPropertyValue("QtePieceParUnite", ref _qtePieceParUnite, Math.Round(value, 3));
			}
		}

		/// <summary>
		/// Zero becomes one so that quantity products keep a non-zero palette factor. The value is
		/// stored rounded to 3 digits.
		/// </summary>
		[Required]
		[DecimalFormat(3)]
		[DefaultValue("1")]
		public decimal QteUniteParPalette
		{
			get
			{
				return _qteUniteParPalette;
			}
			set
			{
				if (_qteUniteParPalette != value)
				{
					if (value == 0m)
					{
						value = decimal.One;
					}
					SetPropertyValue("QteUniteParPalette", ref _qteUniteParPalette, Math.Round(value, 3));
				}
			}
		}

		/// <summary>
		/// Amount used instead of Prix by TypePrixMontant (an amount for the whole line) and
		/// TypePrixMontantU (an amount per unit). EditedUnitePrice writes its backing field
		/// directly.
		/// </summary>
		[Required]
		[DefaultValue("0")]
		public decimal DetectedMontant
		{
			get
			{
				return _detectedMontant;
			}
			set
			{
				if (_detectedMontant != value)
				{
					SetPropertyValue("DetectedMontant", ref _detectedMontant, Math.Round(value, 2));
				}
			}
		}

		/// <summary>
		/// Net amount before VAT. Price types multiply the discounted price by Qte, QteUnite or
		/// QtePalette: Prix 10 with Remise_P 15 as a percentage and Qte 4 gives 10 × 0.85 × 4 = 34.
		/// TypePrixMontant is DetectedMontant - Remise. TypePrixMontantU takes the discount from
		/// both terms: DetectedMontant 120, Remise 2, QteUnite 2, Prix 10, QtePiece 3 gives 118 × 2
		/// + 8 × 3 = 260. The amount types ignore the percentage flag.
		/// </summary>
		[NotMapped]
		public decimal MontantHT
		{
			get
			{
				// Only the final product is rounded; intermediate values keep full precision.
				if (Globals.GlobalConfigs.Round2DigitPrix)
				{
					switch ((TypePrix)_typePrix)
					{
					case ZentaLor.Documents.TypePrix.Defaut:
					case ZentaLor.Documents.TypePrix.TypePrix1:
					case ZentaLor.Documents.TypePrix.TypePrix2:
					case ZentaLor.Documents.TypePrix.TypePrix3:
						if (RemiseEnPourcentage)
						{
							return Math.Round(Prix * (decimal.One - Remise_P / 100m) * Qte, 2);
						}
						return Math.Round((Prix - Remise) * Qte, 2);
					case ZentaLor.Documents.TypePrix.TypePrixU:
						if (RemiseEnPourcentage)
						{
							return Math.Round(Prix * (decimal.One - Remise_P / 100m) * QteUnite, 2);
						}
						return Math.Round((Prix - Remise) * QteUnite, 2);
					case ZentaLor.Documents.TypePrix.TypePrixGros:
						if (RemiseEnPourcentage)
						{
							return Math.Round(Prix * (decimal.One - Remise_P / 100m) * QtePalette, 2);
						}
						return Math.Round((Prix - Remise) * QtePalette, 2);
					case ZentaLor.Documents.TypePrix.TypePrixMontant:
						return Math.Round(DetectedMontant - Remise, 2);
					case ZentaLor.Documents.TypePrix.TypePrixMontantU:
						return Math.Round((DetectedMontant - Remise) * QteUnite + (Prix - Remise) * QtePiece, 2);
					}
				}
				else
				{
					switch ((TypePrix)_typePrix)
					{
					case ZentaLor.Documents.TypePrix.Defaut:
					case ZentaLor.Documents.TypePrix.TypePrix1:
					case ZentaLor.Documents.TypePrix.TypePrix2:
					case ZentaLor.Documents.TypePrix.TypePrix3:
						if (RemiseEnPourcentage)
						{
							return Prix * (decimal.One - Remise_P / 100m) * Qte;
						}
						return (Prix - Remise) * Qte;
					case ZentaLor.Documents.TypePrix.TypePrixU:
						if (RemiseEnPourcentage)
						{
							return Prix * (decimal.One - Remise_P / 100m) * QteUnite;
						}
						return (Prix - Remise) * QteUnite;
					case ZentaLor.Documents.TypePrix.TypePrixGros:
						if (RemiseEnPourcentage)
						{
							return Prix * (decimal.One - Remise_P / 100m) * QtePalette;
						}
						return (Prix - Remise) * QtePalette;
					case ZentaLor.Documents.TypePrix.TypePrixMontant:
						return DetectedMontant - Remise;
					case ZentaLor.Documents.TypePrix.TypePrixMontantU:
						return (DetectedMontant - Remise) * QteUnite + (Prix - Remise) * QtePiece;
					}
				}
				// Reached when _typePrix matches none of the listed types, in either rounding
				// branch.
				throw new Exception("Type de prix est incorrect");
			}
		}

		/// <summary>
		/// Derived on every read from two recomputed values, so it follows any change to price,
		/// discount, quantity or TVA.
		/// </summary>
		[NotMapped]
		public decimal MontantTVA => Montant - MontantHT;

		/// <summary>
		/// MontantHT × (1 + TVA/100). For example, 34 at TVA 19 gives 40.46.
		/// </summary>
		[NotMapped]
		public decimal Montant
		{
			get
			{
				if (Globals.GlobalConfigs.Round2DigitPrix)
				{
					return Math.Round(MontantHT * (decimal.One + TVA / 100m), 2);
				}
				return MontantHT * (decimal.One + TVA / 100m);
			}
		}

		/// <summary>
		/// Out-of-range values throw before the equality check, even when unchanged. Accepted
		/// values are stored rounded to 2 digits.
		/// </summary>
		[DecimalFormat(4, 2)]
		[Required]
		[DefaultValue("0")]
		public decimal TVA
		{
			get
			{
				return _tVA;
			}
			set
			{
				if (value > 100m)
				{
					throw new Exception("TVA dépasse 100%");
				}
				if (value < 0m)
				{
					throw new Exception("TVA ne devra pas etre négative");
				}
				if (_tVA != value)
				{
					SetPropertyValue("TVA", ref _tVA, Math.Round(value, 2));
				}
			}
		}

		/// <summary>
		/// Applies the same 0..100 checks but writes the field directly, without the 2-digit
		/// rounding and without SetPropertyValue.
		/// </summary>
		public void setTVA(decimal value)
		{
			if (value > 100m)
			{
				throw new Exception("TVA dépasse 100%");
			}
			if (value < 0m)
			{
				throw new Exception("TVA ne devra pas etre négative");
			}
			if (_tVA != value)
			{
				_tVA = value;
			}
		}

		[DefaultValue("0")]
		[Required]
		public short InfStock
		{
			get
			{
				return _infStock;
			}
			set
			{
				if (_infStock != value)
				{
					SetPropertyValue("InfStock", ref _infStock, value);
				}
			}
		}

		/// <summary>
		/// Stored as an int and converted to and from DateTime by DateHelper in
		/// EditedDatePeremption.
		/// </summary>
		[Required]
		[DefaultValue("501231")]
		public int DatePeremption
		{
			get
			{
				return _datePeremption;
			}
			set
			{
				if (_datePeremption != value)
				{
					SetPropertyValue("DatePeremption", ref _datePeremption, value);
				}
			}
		}

		[DefaultValue("-1")]
		public int NumLotID
		{
			get
			{
				return _numLotID;
			}
			set
			{
				if (_numLotID != value)
				{
					SetPropertyValue("NumLotID", ref _numLotID, value);
				}
			}
		}

		[DefaultValue("-1")]
		[Required]
		public int MasterID
		{
			get
			{
				return _masterID;
			}
			set
			{
				if (_masterID != value)
				{
					SetPropertyValue("MasterID", ref _masterID, value);
				}
			}
		}

		[JsonIgnore]
		[NotMapped]
		public Article Article { get; set; }

		/// <summary>
		/// Runs once, before the type is first used. It stores a row command and a schema built
		/// from this class in the TablesMetaInfoRepository entry keyed "Balance".
		/// </summary>
		static Balance()
		{
			TablesMetaInfoRepository.Default["Balance"].Command = DbFactory.Default.CreateRowCommand<Balance>();
			TablesMetaInfoRepository.Default["Balance"].Schema = DbFactory.Default.CreateSchema<Balance>();
		}

		/// <summary>
		/// Goes through the Edited setters, so zeroing palettes, then units, then pieces passes
		/// their validation. It also clears EditedPrixChanged.
		/// </summary>
		public void ClearQte()
		{
			EditedQtePalette = 0m;
			EditedQteUnite = 0m;
			EditedQtePiece = 0m;
			EditedPrixChanged = false;
		}

		/// <summary>
		/// Zeroes both the loaded split and the van split, then resets both expression backing
		/// strings to empty through SetPropertyValue under their property names.
		/// </summary>
		private void Clear_EditedQteExpression()
		{
			QtePalette = 0m;
			QteUnite = 0m;
			QtePiece = 0m;
			QteRestePalette = 0m;
			QteResteUnite = 0m;
			QteRestePiece = 0m;
			SetPropertyValue("EditedQteExpression", ref _editedQteExpression, string.Empty);
			SetPropertyValue("EditedQteResteExpression", ref _editedQteResteExpression, string.Empty);
		}

		/// <summary>
		/// The loaded quantity is StockDisponible - QteReste; for example, 50 - 20 = 30 is split
		/// into palette, unit and piece straight into the backing fields, with no rounding,
		/// validation or notification. A negative result clears every quantity, raises StockOut and
		/// returns false.
		/// </summary>
		public bool ResetQteFromReste()
		{
			decimal qteChargee = StockDisponible - QteReste;
			if (qteChargee >= 0m)
			{
				QteHelper.Default.TryDetectCoulissageFormQte(qteChargee, _qteUniteParPalette, _qtePieceParUnite, out _qtePalette, out _qteUnite, out _qtePiece);
				return true;
			}
			Clear_EditedQteExpression();
			MessageViewer.RaiseError("", Msg.StockOut);
			return false;
		}

		[NotMapped]
		[JsonIgnore]
		public int NumOrdre { get; set; }

		[NotMapped]
		[JsonIgnore]
		public int NumOrdreOnEdit { get; set; }

		[JsonIgnore]
		[NotMapped]
		public string RemiseText { get; set; }

		[NotMapped]
		[JsonIgnore]
		public string QteExpression { get; set; }

		[JsonIgnore]
		[NotMapped]
		public string QteExpressionAr { get; set; }

		[NotMapped]
		[JsonIgnore]
		public decimal Surface => QtePalette * QteUnite;

		[JsonIgnore]
		[NotMapped]
		public decimal SurfaceTotal => QtePalette * QteUnite * QtePiece;

		[NotMapped]
		[JsonIgnore]
		public decimal PrixHTNet { get; set; }

		[NotMapped]
		[JsonIgnore]
		public decimal NouveauPrixVente
		{
			get
			{
				return _nouveauPrixVente;
			}
			set
			{
				_nouveauPrixVente = Math.Round(value, 2);
			}
		}

		[NotMapped]
		[JsonIgnore]
		public decimal NouveauPrixVenteGros
		{
			get
			{
				return _nouveauPrixVenteGros;
			}
			set
			{
				_nouveauPrixVenteGros = Math.Round(value, 2);
			}
		}

		[JsonIgnore]
		[NotMapped]
		public decimal NouveauPrixVenteSpecial
		{
			get
			{
				return _nouveauPrixVenteSpecial;
			}
			set
			{
				_nouveauPrixVenteSpecial = Math.Round(value, 2);
			}
		}

		[NotMapped]
		[JsonIgnore]
		public decimal NouveauPrixVenteCarton
		{
			get
			{
				return _nouveauPrixVenteCarton;
			}
			set
			{
				_nouveauPrixVenteCarton = Math.Round(value, 2);
			}
		}

		/// <summary>
		/// Date view of DatePeremption, converted both ways by DateHelper.
		/// </summary>
		[JsonIgnore]
		[NotMapped]
		public DateTime EditedDatePeremption
		{
			get
			{
				return DateHelper.FromInt32(DatePeremption);
			}
			set
			{
				DatePeremption = DateHelper.ToInt32(value);
			}
		}

		/// <summary>
		/// Same computation as the Qte getter.
		/// </summary>
		[NotMapped]
		[JsonIgnore]
		public decimal LogicalQte => QteHelper.Default.GetQte(_qtePalette, _qteUniteParPalette, _qteUnite, _qtePieceParUnite, _qtePiece);

		[NotMapped]
		[JsonIgnore]
		public byte TypeProduit { get; set; }

		[JsonIgnore]
		[NotMapped]
		public bool PrixVenteEqualPrixRef { get; set; }

		[JsonIgnore]
		[NotMapped]
		public bool PrixVenteInfPrixRef { get; set; }

		[NotMapped]
		[JsonIgnore]
		public string CodeBar { get; set; }

		[JsonIgnore]
		[NotMapped]
		public string Code { get; set; }

		[NotMapped]
		[JsonIgnore]
		public string CodeFam { get; set; }

		[JsonIgnore]
		[NotMapped]
		public string Designation { get; set; }

		[NotMapped]
		[JsonIgnore]
		public string DesignationAr { get; set; }

		[NotMapped]
		[JsonIgnore]
		public decimal NewPieceParUnite { get; set; }

		[NotMapped]
		[JsonIgnore]
		public string DesignationFilter { get; set; }

		[JsonIgnore]
		[NotMapped]
		public string Magasin { get; set; }

		[JsonIgnore]
		[NotMapped]
		public string MagasinAr { get; set; }

		[NotMapped]
		[JsonIgnore]
		public byte QtePrecision { get; set; }

		[JsonIgnore]
		[NotMapped]
		public bool QteUsePrecisionForPacket { get; set; }

		[JsonIgnore]
		[NotMapped]
		public decimal PrixAchat { get; set; }

		[NotMapped]
		[JsonIgnore]
		public decimal PrixVente
		{
			get
			{
				return _prixVente;
			}
			set
			{
				_prixVente = Math.Round(value, 2);
			}
		}

		[JsonIgnore]
		[NotMapped]
		public decimal RemiseMaxMontant { get; set; }

		[NotMapped]
		[JsonIgnore]
		public decimal NouveauRemiseMaxMontant
		{
			get
			{
				return _nouveauRemiseMaxMontant;
			}
			set
			{
				_nouveauRemiseMaxMontant = Math.Round(value, 2);
			}
		}

		[JsonIgnore]
		[NotMapped]
		public decimal PrixVenteGros { get; set; }

		[JsonIgnore]
		[NotMapped]
		public decimal PrixVenteSpecial { get; set; }

		[JsonIgnore]
		[NotMapped]
		public decimal PrixVenteExtra { get; set; }

		[NotMapped]
		[JsonIgnore]
		public decimal PrixVenteCarton { get; set; }

		[JsonIgnore]
		[NotMapped]
		public decimal DernierPrix { get; set; }

		[JsonIgnore]
		[NotMapped]
		public string DateDernierPrix { get; set; }

		[JsonIgnore]
		[NotMapped]
		public NumericCompareResult ComprarePrixWithLastPrix
		{
			get
			{
				if (DernierPrix == 0m)
				{
					return NumericCompareResult.None;
				}
				if (Prix < DernierPrix)
				{
					return NumericCompareResult.Less;
				}
				if (Prix == DernierPrix)
				{
					return NumericCompareResult.Equal;
				}
				if (Prix > DernierPrix)
				{
					return NumericCompareResult.Great;
				}
				return NumericCompareResult.None;
			}
		}

		[JsonIgnore]
		[NotMapped]
		public decimal Poids { get; set; }

		[NotMapped]
		[JsonIgnore]
		public decimal Volume { get; set; }

		[NotMapped]
		[JsonIgnore]
		public decimal SeuilAlerte { get; set; }

		[NotMapped]
		[JsonIgnore]
		public decimal SeuilNotification { get; set; }

		[JsonIgnore]
		[NotMapped]
		public virtual StockControlMode StockControlMode { get; set; }

		[NotMapped]
		[JsonIgnore]
		public bool StockEnabled { get; set; }

		[NotMapped]
		[JsonIgnore]
		public bool StockDepassedError { get; set; }

		[NotMapped]
		[JsonIgnore]
		public bool AlignerQteAuCarton { get; set; }

		[NotMapped]
		[JsonIgnore]
		public decimal NbPiecesVersGros { get; set; }

		[JsonIgnore]
		[NotMapped]
		public decimal NbPiecesVersSpecial { get; set; }

		[JsonIgnore]
		[NotMapped]
		public decimal StockDisponible { get; set; }

		[JsonIgnore]
		[NotMapped]
		public decimal QteBack { get; set; }

		[NotMapped]
		[JsonIgnore]
		public string SignUnite { get; set; }

		[JsonIgnore]
		[NotMapped]
		public string SignPiece { get; set; }

		/// <summary>
		/// The EditedQte* getters read the same backing fields as QtePalette, QteUnite and
		/// QtePiece. Globals.isArabic is passed to QteHelper.
		/// </summary>
		[NotMapped]
		[JsonIgnore]
		public string ResultQteExpression => QteHelper.Default.GetQteExpression(EditedQtePalette, QteUniteParPalette, EditedQteUnite, QtePieceParUnite, EditedQtePiece, null, Globals.isArabic);

		/// <summary>
		/// Formats the stock left after this line, StockDisponible - Qte, split with this line's
		/// factors.
		/// </summary>
		[NotMapped]
		[JsonIgnore]
		public string ResteQteExpression => QteHelper.Default.GetQteExpression(StockDisponible - Qte, QteUniteParPalette, QtePieceParUnite, null, Globals.isArabic);

		/// <summary>
		/// Tests run from the highest threshold down, so order matters: with SeuilNotification 10
		/// and SeuilAlerte 5, stock 12 gives Stock_Ok, 8 gives Stock_Notif, 3 gives Stock_Alert, 0
		/// gives Stock_Plat and negative stock gives the red exclamation. TypeProduit 3 returns the
		/// service icon before any stock test.
		/// </summary>
		[NotMapped]
		[JsonIgnore]
		public byte[] StockDisponibleIcon
		{
			get
			{
				if (TypeProduit == 3)
				{
					return ImagesBytes.Service_16;
				}
				if (StockDisponible > 0m && StockDisponible > SeuilNotification)
				{
					return ImagesBytes.Stock_Ok;
				}
				else if (StockDisponible > 0m && StockDisponible > SeuilAlerte)
				{
					return ImagesBytes.Stock_Notif;
				}
				else if (StockDisponible > 0m)
				{
					return ImagesBytes.Stock_Alert;
				}
				else if (StockDisponible == 0m)
				{
					return ImagesBytes.Stock_Plat;
				}
				else if (StockDisponible < 0m)
				{
					return ImagesBytes.Exclamation_Red_16;
				}
				return null;
			}
		}

		[NotMapped]
		[JsonIgnore]
		public string StockDisponibleExpression { get; set; }

		/// <summary>
		/// Set by EditedPrix when the price really changes; ClearQte resets it.
		/// </summary>
		[JsonIgnore]
		[NotMapped]
		public bool EditedPrixChanged { get; set; }

		/// <summary>
		/// Leaving TypePrixMontantU happens before the equality test, so even assigning the current
		/// price resets TypePrix to Defaut and clears the per-unit amount. A real change then goes
		/// through the Prix setter and its rounding.
		/// </summary>
		[NotMapped]
		[JsonIgnore]
		public decimal EditedPrix
		{
			get
			{
				return _prix;
			}
			set
			{
				if (TypePrix == (byte)ZentaLor.Documents.TypePrix.TypePrixMontantU)
				{
					TypePrix = (byte)ZentaLor.Documents.TypePrix.Defaut;
					priceFromMontantUnit = false;
					_detectedMontant = 0m;
				}
				if (_prix != value)
				{
					EditedPrixChanged = true;
					Prix = value;
					if (TypePrix == (byte)ZentaLor.Documents.TypePrix.TypePrixMontantU)
					{
						TypePrix = (byte)ZentaLor.Documents.TypePrix.Defaut;
						priceFromMontantUnit = false;
						_detectedMontant = 0m;
					}
				}
			}
		}

		/// <summary>
		/// The order of checks matters. The equality shortcut comes first, then the fractional
		/// check for non-splittable articles (splittable ones are rounded to 3 digits), then the
		/// total against Globals.MAX_QTE. Next, SelonArticle with stock disabled is rejected, and
		/// finally the stock check. Each rejection raises a message and returns, leaving the
		/// previous palette count.
		/// </summary>
		[JsonIgnore]
		[NotMapped]
		public decimal EditedQtePalette
		{
			get
			{
				return _qtePalette;
			}
			set
			{
				if (_qtePalette == value)
				{
					return;
				}
				if (value == 0m)
				{
					SetPropertyValue("EditedQtePalette", ref _qtePalette, value);
				}
				if (!MachineSettings.IgnoreQtePieceCanSplited && !QteCanSplited)
				{
					if (value % decimal.One != 0m)
					{
						MessageViewer.RaiseError("", Msg.ArticleDontAcceptVracQte);
						return;
					}
				}
				else
				{
					value = Math.Round(value, 3);
				}
				// The total is built from the new palette count with the current units and pieces.
				if (QteHelper.Default.GetQte(value, QteUniteParPalette, QteUnite, QtePieceParUnite, QtePiece) > Globals.MAX_QTE)
				{
					MessageViewer.RaiseError("", Msg.MaxQte);
					return;
				}
				if (StockControlMode == StockControlMode.SelonArticle && !StockEnabled)
				{
					MessageViewer.RaiseError("", Msg.StockDisabled);
					return;
				}
				// Mode None and TypeProduit 3 skip the stock check. Signaler keeps the value and
				// only sets StockDepassedError. Bloquer raises StockOut and Ajuster plays a sound.
				// Both then re-split StockDisponible: the palette part goes into value, and the
				// unit and piece parts go straight into their fields.
				if (StockControlMode != StockControlMode.None && TypeProduit != 3)
				{
					StockDepassedError = false;
					if (!QteHelper.Default.CheckEditedQte(StockDisponible, value, QteUniteParPalette, QteUnite, QtePieceParUnite, QtePiece))
					{
						switch (StockControlMode)
						{
						case StockControlMode.Signaler:
							StockDepassedError = true;
							break;
						case StockControlMode.Bloquer:
							StockDepassedError = true;
							MessageViewer.RaiseError("ERR#MODL#00038", Msg.StockOut);
							QteHelper.Default.TryDetectCoulissageFormQte(StockDisponible, QteUniteParPalette, QtePieceParUnite, out value, out _qteUnite, out _qtePiece);
							break;
						case StockControlMode.Ajuster:
							StockDepassedError = true;
							SystemSounds.Exclamation.Play();
							QteHelper.Default.TryDetectCoulissageFormQte(StockDisponible, QteUniteParPalette, QtePieceParUnite, out value, out _qteUnite, out _qtePiece);
							break;
						}
					}
				}
				SetPropertyValue("EditedQtePalette", ref _qtePalette, value);
			}
		}

		/// <summary>
		/// VanDechargemet makes EditedQteExpression also refill ExtVan with the remaining stock;
		/// Normal leaves the van alone.
		/// </summary>
		[JsonIgnore]
		[NotMapped]
		public EditedQteType editedQteType { get; set; }

		/// <summary>
		/// The getter rebuilds the text from the current split, not from the stored string, while
		/// the setter compares with the last stored string. Empty input clears everything. Trimmed
		/// empty or "0" clears too, and in van mode gives the van the whole stock. Parsed text
		/// writes the split straight into the fields, with no MAX_QTE or stock control. Unparseable
		/// text raises FormuleInterpretationError and clears.
		/// </summary>
		[CloneIgnore]
		[JsonIgnore]
		[NotMapped]
		public string EditedQteExpression
		{
			get
			{
				return QteHelper.Default.GetQteExpression(_qtePalette, _qteUniteParPalette, _qteUnite, _qtePieceParUnite, _qtePiece);
			}
			set
			{
				if (_editedQteExpression != value)
				{
					if (value == string.Empty)
					{
						Clear_EditedQteExpression();
						return;
					}
					value = value.Trim();
					if (value == string.Empty || value == "0")
					{
						Clear_EditedQteExpression();
						if (editedQteType == EditedQteType.VanDechargemet && ExtVan != null)
						{
							QteHelper.Default.TryDetectCoulissageFormQte(StockDisponible, _qteUniteParPalette, _qtePieceParUnite, out var palette, out var unit, out var piece);
							ExtVan.Qte = StockDisponible;
							ExtVan.QteUnite = unit;
							ExtVan.QtePiece = piece;
							ExtVan.QtePalette = palette;
						}
					}
					else if (QteHelper.Default.TryScanQteExpression(value, out _qtePalette, out _qteUnite, out _qtePiece))
					{
						SetPropertyValue("EditedQteExpression", ref _editedQteExpression, value);
						if (editedQteType == EditedQteType.VanDechargemet && ExtVan != null)
						{
							// For example, StockDisponible 40 and a parsed Qte of 15 leave a
							// remainder of 25, which becomes ExtVan.Qte and is split into the
							// van's palette, unit and piece counts.
							decimal reste = StockDisponible - Qte;
							QteHelper.Default.TryDetectCoulissageFormQte(reste, _qteUniteParPalette, _qtePieceParUnite, out var palette, out var unit, out var piece);
							ExtVan.Qte = reste;
							ExtVan.QteUnite = unit;
							ExtVan.QtePiece = piece;
							ExtVan.QtePalette = palette;
						}
					}
					else
					{
						MessageViewer.RaiseError("", Msg.FormuleInterpretationError);
						Clear_EditedQteExpression();
					}
				}
			}
		}

		/// <summary>
		/// The reverse entry: the user types what stays in the van. It is ignored when ExtVan is
		/// null. A parsed remainder below zero or above StockDisponible clears everything and
		/// raises StockOut. Otherwise the loaded quantity is StockDisponible minus the remainder,
		/// so stock 40 with a remainder of 15 loads 25. It is split into the main fields, and the
		/// van keeps the parsed counts, all rounded to 3 digits.
		/// </summary>
		[CloneIgnore]
		[JsonIgnore]
		[NotMapped]
		public string EditedQteResteExpression
		{
			get
			{
				if (ExtVan == null)
				{
					return string.Empty;
				}
				string qteExpression = QteHelper.Default.GetQteExpression(ExtVan.QtePalette, _qteUniteParPalette, ExtVan.QteUnite, _qtePieceParUnite, ExtVan.QtePiece);
				if (Set_0_WhenEditedQteResteExpressionIsNull && string.IsNullOrEmpty(qteExpression))
				{
					return "0";
				}
				return qteExpression;
			}
			set
			{
				if (ExtVan == null || _editedQteResteExpression == value)
				{
					return;
				}
				if (value == string.Empty)
				{
					Clear_EditedQteExpression();
					return;
				}
				value = value.Trim();
				if (value == string.Empty)
				{
					Clear_EditedQteExpression();
				}
				else if (QteHelper.Default.TryScanQteExpression(value, out var palette, out var unit, out var piece))
				{
					decimal qte = QteHelper.Default.GetQte(palette, _qteUniteParPalette, unit, _qtePieceParUnite, piece);
					if (qte < 0m || qte > StockDisponible)
					{
						Clear_EditedQteExpression();
						MessageViewer.RaiseError("", Msg.StockOut);
						return;
					}
					QteHelper.Default.TryDetectCoulissageFormQte(StockDisponible - qte, _qteUniteParPalette, _qtePieceParUnite, out _qtePalette, out _qteUnite, out _qtePiece);
					_qtePalette = Math.Round(_qtePalette, 3);
					_qteUnite = Math.Round(_qteUnite, 3);
					_qtePiece = Math.Round(_qtePiece, 3);
					ExtVan.QtePalette = Math.Round(palette, 3);
					ExtVan.QteUnite = Math.Round(unit, 3);
					ExtVan.QtePiece = Math.Round(piece, 3);
					SetPropertyValue("EditedQteResteExpression", ref _editedQteResteExpression, value);
				}
				else
				{
					MessageViewer.RaiseError("", Msg.FormuleInterpretationError);
					Clear_EditedQteExpression();
				}
			}
		}

		/// <summary>
		/// Same check order as EditedQtePalette, with the current palette and piece counts around
		/// the new unit count. Only Signaler sets StockDepassedError here. Bloquer and Ajuster
		/// re-split StockDisponible, with the unit part going into value and the other parts going
		/// straight into their fields.
		/// </summary>
		[NotMapped]
		[JsonIgnore]
		public decimal EditedQteUnite
		{
			get
			{
				return _qteUnite;
			}
			set
			{
				if (_qteUnite == value)
				{
					return;
				}
				if (value == 0m)
				{
					SetPropertyValue("EditedQteUnite", ref _qteUnite, value);
				}
				if (!MachineSettings.IgnoreQtePieceCanSplited && !QteCanSplited)
				{
					if (value % decimal.One != 0m)
					{
						MessageViewer.RaiseError("", Msg.ArticleDontAcceptVracQte);
						return;
					}
				}
				else
				{
					value = Math.Round(value, 3);
				}
				if (QteHelper.Default.GetQte(QtePalette, QteUniteParPalette, value, QtePieceParUnite, QtePiece) > Globals.MAX_QTE)
				{
					MessageViewer.RaiseError("", Msg.MaxQte);
					return;
				}
				if (StockControlMode == StockControlMode.SelonArticle && !StockEnabled)
				{
					MessageViewer.RaiseError("00000", Msg.StockDisabled);
					return;
				}
				if (StockControlMode != StockControlMode.None && TypeProduit != 3)
				{
					StockDepassedError = false;
					if (!QteHelper.Default.CheckEditedQte(StockDisponible, QtePalette, QteUniteParPalette, value, QtePieceParUnite, QtePiece))
					{
						switch (StockControlMode)
						{
						case StockControlMode.Signaler:
							StockDepassedError = true;
							break;
						case StockControlMode.Bloquer:
							MessageViewer.RaiseError("ERR#MODL#00039", Msg.StockOut);
							QteHelper.Default.TryDetectCoulissageFormQte(StockDisponible, QteUniteParPalette, QtePieceParUnite, out _qtePalette, out value, out _qtePiece);
							break;
						case StockControlMode.Ajuster:
							SystemSounds.Exclamation.Play();
							QteHelper.Default.TryDetectCoulissageFormQte(StockDisponible, QteUniteParPalette, QtePieceParUnite, out _qtePalette, out value, out _qtePiece);
							break;
						}
					}
				}
				SetPropertyValue("EditedQteUnite", ref _qteUnite, value);
			}
		}

		/// <summary>
		/// Same pipeline as the other Edited quantities, with the new piece count checked alongside
		/// the current palettes and units. After stock handling, a non-splittable article rounds
		/// its pieces up, so 2.4 becomes 3 and 4.0 stays 4. Splittable ones are rounded to 3
		/// digits.
		/// </summary>
		[JsonIgnore]
		[NotMapped]
		public decimal EditedQtePiece
		{
			get
			{
				return _qtePiece;
			}
			set
			{
				if (_qtePiece == value)
				{
					return;
				}
				if (value == 0m)
				{
					SetPropertyValue("EditedQtePiece", ref _qtePiece, value);
				}
				if (!MachineSettings.IgnoreQtePieceCanSplited && !QteCanSplited)
				{
					if (value % decimal.One != 0m)
					{
						MessageViewer.RaiseError("", Msg.ArticleDontAcceptVracQte);
						return;
					}
				}
				else
				{
					value = Math.Round(value, 3);
				}
				if (QteHelper.Default.GetQte(QtePalette, QteUniteParPalette, QteUnite, QtePieceParUnite, value) > Globals.MAX_QTE)
				{
					MessageViewer.RaiseError("", Msg.MaxQte);
					return;
				}
				if (StockControlMode == StockControlMode.SelonArticle && !StockEnabled)
				{
					MessageViewer.RaiseError("", Msg.StockDisabled);
					return;
				}
				if (StockControlMode != StockControlMode.None && TypeProduit != 3)
				{
					StockDepassedError = false;
					if (!QteHelper.Default.CheckEditedQte(StockDisponible, QtePalette, QteUniteParPalette, QteUnite, QtePieceParUnite, value))
					{
						switch (StockControlMode)
						{
						case StockControlMode.Signaler:
							StockDepassedError = true;
							break;
						case StockControlMode.Bloquer:
							MessageViewer.RaiseError("ERR#MODL#00040", Msg.StockOut);
							QteHelper.Default.TryDetectCoulissageFormQte(StockDisponible, QteUniteParPalette, QtePieceParUnite, out _qtePalette, out _qteUnite, out value);
							break;
						case StockControlMode.Ajuster:
							SystemSounds.Exclamation.Play();
							QteHelper.Default.TryDetectCoulissageFormQte(StockDisponible, QteUniteParPalette, QtePieceParUnite, out _qtePalette, out _qteUnite, out value);
							break;
						}
					}
				}
				if (!MachineSettings.IgnoreQtePieceCanSplited && !QteCanSplited)
				{
					if (value % decimal.One != 0m)
					{
						value = Math.Truncate(value) + decimal.One;
					}
					else
					{
						value = Math.Round(value, 0);
					}
				}
				else
				{
					value = Math.Round(value, 3);
				}
				SetPropertyValue("EditedQtePiece", ref _qtePiece, value);
			}
		}

		/// <summary>
		/// The setter routes to EditedQteUnite or EditedQtePiece by the same price-type rule as the
		/// getter, so every validation and stock rule of those setters applies.
		/// </summary>
		[NotMapped]
		[JsonIgnore]
		public decimal Supp_EditedQte
		{
			get
			{
				TypePrix typePrix = (TypePrix)TypePrix;
				// The unit and wholesale price types edit the carton quantity; every other type
				// edits pieces.
				if (typePrix == ZentaLor.Documents.TypePrix.TypePrixU || typePrix == ZentaLor.Documents.TypePrix.TypePrixGros)
				{
					return _qteUnite;
				}
				return _qtePiece;
			}
			set
			{
				TypePrix typePrix = (TypePrix)TypePrix;
				if (typePrix == ZentaLor.Documents.TypePrix.TypePrixU || typePrix == ZentaLor.Documents.TypePrix.TypePrixGros)
				{
					EditedQteUnite = value;
				}
				else
				{
					EditedQtePiece = value;
				}
			}
		}

		/// <summary>
		/// Switches to amount mode even when the value is unchanged. The amount is capped at the
		/// price, and the percentage is recomputed from it and written directly: Prix 80 with a
		/// discount of 20 gives 25.00; a discount of 100 becomes 80, or 100%. At price zero the
		/// percentage is zero.
		/// </summary>
		[NotMapped]
		[JsonIgnore]
		public decimal EditedRemise
		{
			get
			{
				return _remise;
			}
			set
			{
				RemiseEnPourcentage = false;
				if (_remise != value)
				{
					if (value > _prix)
					{
						value = _prix;
					}
					if (Prix != 0m)
					{
						_remise_P = Math.Round(100m * value / _prix, 2);
					}
					else
					{
						_remise_P = 0m;
					}
					SetPropertyValue("Remise", ref _remise, Math.Round(value, 2));
				}
			}
		}

		/// <summary>
		/// Switches to percentage mode even when the value is unchanged. The value is capped at
		/// 100, and the matching amount is written directly: 25% of a price of 80 stores a Remise
		/// of 20.00.
		/// </summary>
		[JsonIgnore]
		[NotMapped]
		public decimal EditedRemise_P
		{
			get
			{
				return _remise_P;
			}
			set
			{
				RemiseEnPourcentage = true;
				if (_remise_P != value)
				{
					if (value > 100m)
					{
						value = 100m;
					}
					_remise = Math.Round(value * _prix / 100m, 2);
					SetPropertyValue("Remise_P", ref _remise_P, Math.Round(value, 2));
				}
			}
		}

		/// <summary>
		/// The setter takes an amount per unit. With at least one piece per unit, Prix becomes the
		/// amount divided by the pieces, rounded, and TypePrix switches to TypePrixMontantU: 100
		/// for 12 pieces gives a Prix of 8.33. Because priceFromMontantUnit is then set, the getter
		/// returns 100 rather than 8.33 × 12 = 99.96. With fewer than one piece per unit, Prix
		/// takes the amount and TypePrix is left as it was.
		/// </summary>
		[JsonIgnore]
		[CloneIgnore]
		[NotMapped]
		public decimal EditedUnitePrice
		{
			get
			{
				if (priceFromMontantUnit)
				{
					return _detectedMontant;
				}
				return Math.Round(Prix * QtePieceParUnite, 2);
			}
			set
			{
				_detectedMontant = Math.Round(value, 2);
				if (QtePieceParUnite >= decimal.One)
				{
					Prix = Math.Round(_detectedMontant / QtePieceParUnite, 2);
					priceFromMontantUnit = true;
					TypePrix = (byte)ZentaLor.Documents.TypePrix.TypePrixMontantU;
				}
				else
				{
					Prix = _detectedMontant;
				}
			}
		}

		[JsonIgnore]
		[NotMapped]
		public BalanceContainer Container { get; set; }

		[NotMapped]
		[JsonIgnore]
		public IArticlePrix CurrentPrices { get; set; }

		[JsonIgnore]
		[NotMapped]
		public decimal BackPrice { get; set; }

		[NotMapped]
		[JsonIgnore]
		public bool isPromotion { get; set; }

		private void RefreshQte()
		{
			Qte = Math.Round(QtePalette * QteUniteParPalette * QtePieceParUnite, 3) + Math.Round(QteUnite * QtePieceParUnite, 3) + QtePiece;
		}

		/// <summary>
		/// Takes the old-value snapshots and rebuilds priceFromMontantUnit from the stored
		/// TypePrix, since that flag is a private field set only in code.
		/// </summary>
		protected override void AfterLoad(UnitOfWork uow)
		{
			MagasinID_OldValue = MagasinID;
			Qte_OldValue = Qte;
			InfStock_OldValue = InfStock;
			NumLotID_OldValue = NumLotID;
			if (TypePrix == (byte)ZentaLor.Documents.TypePrix.TypePrixMontantU)
			{
				priceFromMontantUnit = true;
			}
		}

		protected override void BeforeSave(UnitOfWork cnx)
		{
			base.BeforeSave(cnx);
		}

		/// <summary>
		/// The extensions are saved after the line so they can take its ID as their own. When the
		/// line is being deleted, each extension is marked for deletion first, so the same
		/// EntityHelper.Save call removes it. base.AfterSave runs last.
		/// </summary>
		protected override void AfterSave(UnitOfWork cnx)
		{
			if (ExtVan != null)
			{
				if (base.Stat == EntityStat.Deleted)
				{
					ExtVan.MarkAsDelete();
				}
				ExtVan.ID = base.ID;
				EntityHelper.Save(ExtVan, cnx);
			}
			if (ExtFacilite != null)
			{
				if (base.Stat == EntityStat.Deleted)
				{
					ExtFacilite.MarkAsDelete();
				}
				ExtFacilite.ID = base.ID;
				EntityHelper.Save(ExtFacilite, cnx);
			}
			base.AfterSave(cnx);
		}

		/// <summary>
		/// Moves the old-value baseline to the values just accepted, so later comparisons start
		/// from them.
		/// </summary>
		protected override void ChangesAccepted()
		{
			MagasinID_OldValue = MagasinID;
			Qte_OldValue = Qte;
			InfStock_OldValue = InfStock;
			NumLotID_OldValue = NumLotID;
		}

		/// <summary>
		/// Chooses whether EditedQteExpression also updates the van remainder.
		/// </summary>
		public enum EditedQteType
		{
			Normal = 0,
			VanDechargemet = 1
		}
	}
}
