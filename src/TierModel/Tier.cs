/*
 * Defines a persisted record whose stored properties all share one setter pattern: an equal value
 * returns early, and any other value goes through the base Entity's SetPropertyValue. The decimal
 * amounts MaxCredit, Salaire and Capital are rounded to whole numbers first. A static constructor
 * registers the row command and schema for "Tier" in TablesMetaInfoRepository before the type is
 * first used. The byte Classeur is a bitmask exposed as eight bool flags; writing any flag raises
 * a change marker that only SetAsUnchanged clears. NotMapped and JsonIgnore properties hold
 * runtime-only values, such as the lookup names and icons that RelationIcon and BanqueIcon
 * resolve.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using ZentaLor.Root;
using ZentaLor.Data.Core;
using ZentaLor.Tiers;
using ZentaLor.Data.Schema;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
using ZentaLor.Common;

namespace ZentaLor.Data.Models.TierModel
{
    /// <summary>
    /// The first argument of TraceDeletedRows is 3, the same code ToDeletedTrace passes to
    /// DeletedRowTrace. Its two captions name the same two properties that method sends. Keep the
    /// attribute and the method in step when either changes.
    /// </summary>
    [TableIDEntity(3)]
    [SupportChangesAlertingEntity]
    [SupportArchivingEntity]
    [TraceDeletedRows(3, memberCaption1: "RaisonSociale", memberCaption2: "RaisonSocialeAr")]
    public class Tier : Entity, IBaseDataObject, IDeletedRowTrace, IClasseur
    {
        /// <summary>
        /// The runtime runs this once, before the first instance is created or a static member is
        /// used. Both registrations come from DbFactory.Default and are built from this type's own
        /// properties, so data access for "Tier" is set up before any row exists.
        /// </summary>
        static Tier()
        {
            TablesMetaInfoRepository.Default["Tier"].Command = DbFactory.Default.CreateRowCommand<Tier>();
            TablesMetaInfoRepository.Default["Tier"].Schema = DbFactory.Default.CreateSchema<Tier>();
        }
        /// <summary>
        /// Builds the ID and the company name joined by "=&gt;", so ID 12 with RaisonSociale
        /// "Atlas" gives "12=&gt;Atlas". A null RaisonSociale concatenates as empty and gives
        /// "12=&gt;".
        /// </summary>
        public override string ToString()
        {
            return this.ID + "=>" + this.RaisonSociale;
        }

        /// <summary>
        /// DefaultValueAttribute does not initialise anything by itself. The real starting value
        /// comes from the field initialiser at _classeur, which is also 255, so all eight bits
        /// start set and Classeur1 to Classeur8 all read true on a new instance. Setting Classeur
        /// directly does not raise ClasseurChanged; only the eight flag setters do.
        /// </summary>
        [DefaultValue("255")]
        public byte Classeur { get { return _classeur; } set { if (_classeur == value) return; SetPropertyValue("Classeur", ref _classeur, value); } }
        /// <summary>
        /// Every setter below follows this pattern. It compares with the stored field and returns
        /// when they are equal, so SetPropertyValue runs only for real changes. For strings, ==
        /// compares text, so assigning an equal new string is ignored too.
        /// </summary>
        [MaxLength(20)]
        public string Matricule { get { return _matricule; } set { if (_matricule == value) return; SetPropertyValue("Matricule", ref _matricule, value); } }
        [MaxLength(20)]
        public string MatriculeOfBank { get { return _matriculeOfBank; } set { if (_matriculeOfBank == value) return; SetPropertyValue("MatriculeOfBank", ref _matriculeOfBank, value); } }
        [MaxLength(20)]
        public string MatriculeOfSupplier { get { return _matriculeOfSupplier; } set { if (_matriculeOfSupplier == value) return; SetPropertyValue("MatriculeOfSupplier", ref _matriculeOfSupplier, value); } }
        
        /// <summary>
        /// Unlike the Matricule strings, this is a plain int with no DefaultValue attribute, and
        /// its field keeps the language default 0.
        /// </summary>
        public int MatriculeID { get { return _matriculeID; } set { if (_matriculeID == value) return; SetPropertyValue("MatriculeID", ref _matriculeID, value); } }

        [MaxLength(50)]
        public string CodeBar { get { return _codeBar; } set { if (_codeBar == value) return; SetPropertyValue("CodeBar", ref _codeBar, value); } }
        [MaxLength(100)]
        public string RaisonSociale { get { return _raisonSociale; } set { if (_raisonSociale == value) return; SetPropertyValue("RaisonSociale", ref _raisonSociale, value); } }
        [MaxLength(100)]
        public string RaisonSocialeAr { get { return _raisonSocialeAr; } set { if (_raisonSocialeAr == value) return; SetPropertyValue("RaisonSocialeAr", ref _raisonSocialeAr, value); } }
        [MaxLength(50)]
        public string Nom { get { return _nom; } set { if (_nom == value) return; SetPropertyValue("Nom", ref _nom, value); } }
        [MaxLength(50)]
        public string Prenom { get { return _prenom; } set { if (_prenom == value) return; SetPropertyValue("Prenom", ref _prenom, value); } }
        [MaxLength(50)]
        public string NomAr { get { return _nomAr; } set { if (_nomAr == value) return; SetPropertyValue("NomAr", ref _nomAr, value); } }
        [MaxLength(50)]
        public string PrenomAr { get { return _prenomAr; } set { if (_prenomAr == value) return; SetPropertyValue("PrenomAr", ref _prenomAr, value); } }
        [MaxLength(100)]
        public string Adresse { get { return _adresse; } set { if (_adresse == value) return; SetPropertyValue("Adresse", ref _adresse, value); } }
        [MaxLength(100)]
        public string Activite { get { return _activite; } set { if (_activite == value) return; SetPropertyValue("Activite", ref _activite, value); } }

        /// <summary>
        /// The -1 here matches the field initialiser _validationJournalID = -1. The other "-1"
        /// attributes below (RelationID, RegionID, BanqueID, RepresentantID, the Delais values,
        /// DefaultVahiculeID) are likewise paired with fields that start at -1.
        /// </summary>
        [DefaultValue("-1")]
        public int ValidationJournalID { get { return _validationJournalID; } set { if (_validationJournalID == value) return; SetPropertyValue("ValidationJournalID", ref _validationJournalID, value); } }
        /// <summary>
        /// The backing field starts at DateTime.Now, the local time when the instance was created,
        /// not DateTime.MinValue. DateNaissance, DateRecrutement and DateFinFonction start the same
        /// way.
        /// </summary>
        public DateTime ValidationJournalDate { get { return _validationJournalDate; } set { if (_validationJournalDate == value) return; SetPropertyValue("ValidationJournalDate", ref _validationJournalDate, value); } }

        [DefaultValue("-1")]
        public int RelationID { get { return _relationID; } set { if (_relationID == value) return; SetPropertyValue("RelationID", ref _relationID, value); } }
        
        [DefaultValue("-1")]
        public int RegionID { get { return _regionID; } set { if (_regionID == value) return; SetPropertyValue("RegionID", ref _regionID, value); } }

        /// <summary>
        /// ZoneID defaults to 0, not -1 like the other ID properties around it.
        /// </summary>
        [DefaultValue("0")]
        public int ZoneID { get { return _zoneID; } set { if (_zoneID == value) return; SetPropertyValue("ZoneID", ref _zoneID, value); } }
        [MaxLength(50)]
        public string NumCompte { get { return _numCompte; } set { if (_numCompte == value) return; SetPropertyValue("NumCompte", ref _numCompte, value); } }
        
        [DefaultValue("-1")]
        public int BanqueID { get { return _banqueID; } set { if (_banqueID == value) return; SetPropertyValue("BanqueID", ref _banqueID, value); } }

        /// <summary>
        /// The equality check uses the raw value, but the value stored is Math.Round(value, 0),
        /// which rounds halves to even: 2.5 stores 2 and 3.5 stores 4. Assigning 1000.4 while 1000
        /// is stored still reaches SetPropertyValue, which receives 1000.
        /// </summary>
        [DefaultValue("0")]
        public decimal MaxCredit { get { return _maxCredit; } set { if (_maxCredit == value) return; SetPropertyValue("MaxCredit", ref _maxCredit, Math.Round( value,0)); } }
        [MaxLength(50)]
        public string RC { get { return _rc; } set { if (_rc == value) return; SetPropertyValue("RC", ref _rc, value); } }
        [MaxLength(50)]
        public string NIF { get { return _nIF; } set { if (_nIF == value) return; SetPropertyValue("NIF", ref _nIF, value); } }
        [MaxLength(50)]
        public string NIS { get { return _nIS; } set { if (_nIS == value) return; SetPropertyValue("NIS", ref _nIS, value); } }
        [MaxLength(50)]
        public string NumArticle { get { return _numArticle; } set { if (_numArticle == value) return; SetPropertyValue("NumArticle", ref _numArticle, value); } }
        [DefaultValue("-1")]
        public int RepresentantID { get { return _representantID; } set { if (_representantID == value) return; SetPropertyValue("RepresentantID", ref _representantID, value); } }
        
        /// <summary>
        /// A plain byte whose field starts at 0; the shown code gives it no DefaultValue attribute
        /// and no range.
        /// </summary>
        public byte TypeVente { get { return _typeVente; } set { if (_typeVente == value) return; SetPropertyValue("TypeVente", ref _typeVente, value); } }
        
        /// <summary>
        /// The setter is split over two lines but follows the same early-return pattern as the
        /// other properties.
        /// </summary>
        public bool VenteComptoirApplyTypeVente { get { return _venteComptoirApplyTypeVente; } set { if (_venteComptoirApplyTypeVente == value) return;
                SetPropertyValue("VenteComptoirApplyTypeVente", ref _venteComptoirApplyTypeVente, value); } }


        public DateTime DateNaissance { get { return _dateNaissance; } set { if (_dateNaissance == value) return; SetPropertyValue("DateNaissance", ref _dateNaissance, value); } }
        [MaxLength(100)]
        public string LieuNaissance { get { return _lieuNaissance; } set { if (_lieuNaissance == value) return; SetPropertyValue("LieuNaissance", ref _lieuNaissance, value); } }
        [MaxLength(50)]
        public string IdentificationNational { get { return _identificationNational; } set { if (_identificationNational == value) return; SetPropertyValue("IdentificationNational", ref _identificationNational, value); } }
        /// <summary>
        /// FonctionID, CategorieID and EtablissementID carry no DefaultValue attribute. Their
        /// fields start at 0, -1 and 0 respectively.
        /// </summary>
        public int FonctionID { get { return _fonctionID; } set { if (_fonctionID == value) return; SetPropertyValue("FonctionID", ref _fonctionID, value); } }
        public int CategorieID { get { return _categorieID; } set { if (_categorieID == value) return; SetPropertyValue("CategorieID", ref _categorieID, value); } }
        public int EtablissementID { get { return _etablissementID; } set { if (_etablissementID == value) return; SetPropertyValue("EtablissementID", ref _etablissementID, value); } }
        [MaxLength(50)]
        public string Email { get { return _email; } set { if (_email == value) return; SetPropertyValue("Email", ref _email, value); } }
        [MaxLength(32)]
        public string Mobile { get { return _mobile; } set { if (_mobile == value) return; SetPropertyValue("Mobile", ref _mobile, value); } }
        [MaxLength(32)]
        public string Tel { get { return _tel; } set { if (_tel == value) return; SetPropertyValue("Tel", ref _tel, value); } }
        [MaxLength(32)]
        public string Fax { get { return _fax; } set { if (_fax == value) return; SetPropertyValue("Fax", ref _fax, value); } }
        [MaxLength(50)]
        public string SiteWeb { get { return _siteWeb; } set { if (_siteWeb == value) return; SetPropertyValue("SiteWeb", ref _siteWeb, value); } }
        [MaxLength(50)]
        public string ReseauxSociaux { get { return _reseauxSociaux; } set { if (_reseauxSociaux == value) return; SetPropertyValue("ReseauxSociaux", ref _reseauxSociaux, value); } }
        [MaxLength(200)]
        public string Observation { get { return _observation; } set { if (_observation == value) return; SetPropertyValue("Observation", ref _observation, value); } }
        public DateTime DateRecrutement { get { return _dateRecrutement; } set { if (_dateRecrutement == value) return; SetPropertyValue("DateRecrutement", ref _dateRecrutement, value); } }
        public DateTime DateFinFonction { get { return _dateFinFonction; } set { if (_dateFinFonction == value) return; SetPropertyValue("DateFinFonction", ref _dateFinFonction, value); } }
        /// <summary>
        /// Rounded to a whole number the same way as MaxCredit, with the unrounded value used in
        /// the early-return comparison.
        /// </summary>
        [DefaultValue("0")]
        public decimal Salaire { get { return _salaire; } set { if (_salaire == value) return; SetPropertyValue("Salaire", ref _salaire, Math.Round(value,0)); } }
        [DefaultValue("-1")]
        public int DelaisCreance { get { return _delaisCreance; } set { if (_delaisCreance == value) return; SetPropertyValue("DelaisCreance", ref _delaisCreance, value); } }
        [DefaultValue("-1")]
        public int DelaisEcheance { get { return _delaisEcheance; } set { if (_delaisEcheance == value) return; SetPropertyValue("DelaisEcheance", ref _delaisEcheance, value); } }

        [DefaultValue("0")]
        public int DelaisRetour { get { return _delaisRetour; } set { if (_delaisRetour == value) return; SetPropertyValue("DelaisRetour", ref _delaisRetour, value); } }

        /// <summary>
        /// The "1" default matches _etat104 = true, so this flag starts set while Impot below
        /// starts cleared.
        /// </summary>
        [DefaultValue("1")]
        public bool Etat104 { get { return _etat104; } set { if (_etat104 == value) return; SetPropertyValue("Etat104", ref _etat104, value); } }

        [DefaultValue("0")]
        public bool Impot { get { return _impot; } set { if (_impot == value) return; SetPropertyValue("Impot", ref _impot, value); } }

        [MaxLength(50)]
        public string NomPere { get { return _nomPere; } set { if (_nomPere == value) return; SetPropertyValue("NomPere", ref _nomPere, value); } }

        [MaxLength(50)]
        public string NomMere { get { return _nomMere; } set { if (_nomMere == value) return; SetPropertyValue("NomMere", ref _nomMere, value); } }

        [DefaultValue("-1")]
        public int DelaisCloture { get { return _delaisCloture; } set { if (_delaisCloture == value) return; SetPropertyValue("DelaisCloture", ref _delaisCloture, value); } }

        [DefaultValue("-1")]
        public int DefaultVahiculeID { get { return _defaultVahiculeID; } set { if (_defaultVahiculeID == value) return; SetPropertyValue("DefaultVahiculeID", ref _defaultVahiculeID, value); } }

        /// <summary>
        /// Rounded like MaxCredit and Salaire but has no DefaultValue attribute; its field starts
        /// at 0.
        /// </summary>
        public decimal Capital { get { return _capital; } set { if (_capital == value) return; SetPropertyValue("Capital", ref _capital, Math.Round(value, 0)); } }

        [DefaultValue("0")]
        public bool RemiseGrosNbPiece { get { return _remiseGrosNbPiece; } set { if (_remiseGrosNbPiece == value) return; SetPropertyValue("RemiseGrosNbPiece", ref _remiseGrosNbPiece, value); } }

        [DefaultValue("0")]
        public bool MargeExtraDetailNbPiece { get { return _margeExtraDetailNbPiece; } set { if (_margeExtraDetailNbPiece == value) return; SetPropertyValue("MargeExtraDetailNbPiece", ref _margeExtraDetailNbPiece, value); } }

        [DefaultValue("0")]
        public bool PrintStockVendeur { get { return _printStockVendeur; } set { if (_printStockVendeur == value) return; SetPropertyValue("PrintStockVendeur", ref _printStockVendeur, value); } }

        /// <summary>
        /// NotMapped keeps this out of the table, yet it still goes through SetPropertyValue like
        /// the stored properties.
        /// </summary>
        [NotMapped]
        public string PhotoPath { get { return _photoPath; } set { if (_photoPath == value) return; SetPropertyValue("PhotoPath", ref _photoPath, value); } }

        [MaxLength(5)]
        public string Initials { get { return _initials; } set { if (_initials == value) return; SetPropertyValue("Initials", ref _initials, value); } }
        [MaxLength(100)]
        public string AdresseAr { get { return _adresseAr; } set { if (_adresseAr == value) return; SetPropertyValue("AdresseAr", ref _adresseAr, value); } }
        [MaxLength(50)]
        public string Ordonateur { get { return _ordonateur; } set { if (_ordonateur == value) return; SetPropertyValue("Ordonateur", ref _ordonateur, value); } }

        public bool LoadLastPrix { get { return _loadLastPrix; } set { if (_loadLastPrix == value) return; SetPropertyValue("LoadLastPrix", ref _loadLastPrix, value); } }
        /// <summary>
        /// Backed by the field _verisonPhoto.
        /// </summary>
        public int VersionPhoto { get { return _verisonPhoto; } set { if (_verisonPhoto == value) return; SetPropertyValue("VersionPhoto", ref _verisonPhoto, value); } }

        public bool WebPublish { get { return _webPublish; } set { if (_webPublish == value) return; SetPropertyValue("WebPublish", ref _webPublish, value); } }
        /// <summary>
        /// The GPS decimals are stored as given, without the rounding applied to the money amounts.
        /// </summary>
        public decimal GPS_Longitude { get { return _GPS_Longitude; } set { if (_GPS_Longitude == value) return; SetPropertyValue("GPS_Longitude", ref _GPS_Longitude, value); } }
        public decimal GPS_Latitude { get { return _GPS_Latitude; } set { if (_GPS_Latitude == value) return; SetPropertyValue("GPS_Latitude", ref _GPS_Latitude, value); } }
        public decimal GPS_Marge { get { return _GPS_Marge; } set { if (_GPS_Marge == value) return; SetPropertyValue("GPS_Marge", ref _GPS_Marge, value); } }
        /// <summary>
        /// Its field starts at true, as do WebPublish, WebEnabled, WebSoldeEnabled and
        /// WebSoldeDetailEnabled. None of these carries a DefaultValue attribute.
        /// </summary>
        public bool GPS_AccessAnywhere { get { return _GPS_AccessAnywhere; } set { if (_GPS_AccessAnywhere == value) return; SetPropertyValue("GPS_AccessAnywhere", ref _GPS_AccessAnywhere, value); } }

        public bool WebEnabled { get { return _webEnabled; } set { if (_webEnabled == value) return; SetPropertyValue("WebEnabled", ref _webEnabled, value); } }
        public bool WebSoldeEnabled { get { return _webSoldeEnabled; } set { if (_webSoldeEnabled == value) return; SetPropertyValue("WebSoldeEnabled", ref _webSoldeEnabled, value); } }
        public bool WebSoldeDetailEnabled { get { return _webSoldeDetailEnabled; } set { if (_webSoldeDetailEnabled == value) return; SetPropertyValue("WebSoldeDetailEnabled", ref _webSoldeDetailEnabled, value); } }
        /// <summary>
        /// WebUserName and WebPasswd have no MaxLength attribute, unlike the other strings in this
        /// class.
        /// </summary>
        public string WebUserName { get { return _webUserName; } set { if (_webUserName == value) return; SetPropertyValue("WebUserName", ref _webUserName, value); } }
        public string WebPasswd { get { return _webPasswd; } set { if (_webPasswd == value) return; SetPropertyValue("WebPasswd", ref _webPasswd, value); } }



        /// <summary>
        /// Builds a trace record from the fixed code 3, the ID and both language names, matching
        /// the captions declared in the TraceDeletedRows attribute.
        /// </summary>
        public DeletedRowTrace ToDeletedTrace()
        {
            return new DeletedRowTrace(3, this.ID, this.RaisonSociale, this.RaisonSocialeAr);
        }

        /// <summary>
        /// The result depends on runtime-only values set by whatever code loads this record. A
        /// positive IconID takes priority and is looked up in TierPng.Default. Otherwise,
        /// BaseRelationID selects a built-in image for each listed TypeTier, and any other relation
        /// returns null. For example, IconID 0 with BaseRelationID Client returns Client_24.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public byte[] RelationIcon { get { if (IconID > 0) return TierPng.Default[IconID];
                // Reached only when IconID is 0 or negative.
                switch (BaseRelationID)
                {
                    case TypeTier.Fournisseur: return ImagesBytes.Fournisseur_24;
                    case TypeTier.Client: return ImagesBytes.Client_24;
                    case TypeTier.Vendeur: return ImagesBytes.Vendeur_24px;
                    case TypeTier.Salarie: return ImagesBytes.Employee_24;
                    case TypeTier.Patron: return ImagesBytes.Boss_24;
                    case TypeTier.Actionnaire: return ImagesBytes.Actionnaire_24;
                    case TypeTier.ClientIndirect: return ImagesBytes.ClientIndirect_16px;
                    default: return null;
                } } }

        /// <summary>
        /// Runtime-only; set by the caller before BanqueIcon is read.
        /// </summary>
        [NotMapped]
        public int BanqueIconID { get; set; }
        /// <summary>
        /// Unlike RelationIcon there is no range check here. BanqueIconID goes straight into
        /// BanquePng.Default, so 0 or an unset ID is also passed to the lookup.
        /// </summary>
        [NotMapped]
        public byte[] BanqueIcon { get { return BanquePng.Default[BanqueIconID]; } }

        /// <summary>
        /// Lists and pickers that read DisplayName show the company name. It is excluded from the
        /// mapping and from JSON because it only mirrors RaisonSociale.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public override string DisplayName
        {
            get
            {
                return RaisonSociale;
            }
        }
        /// <summary>
        /// Arabic counterpart of DisplayName, mirroring RaisonSocialeAr.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public override string DisplayNameAr
        {
            get
            {
                return RaisonSocialeAr;
            }
        }

        /// <summary>
        /// This and the auto-properties below are neither stored nor serialised. They also bypass
        /// SetPropertyValue, so assigning them raises no property-change handling. They hold values
        /// joined in at load time, such as names from related tables, the balance and blacklist
        /// state.
        /// </summary>
        [JsonIgnore]
        [NotMapped]
        public ZentaLor.Tiers.TypeTier BaseRelationID { get; set; }
        [NotMapped]
        [JsonIgnore]
        public int IconID { get; set; }


        [NotMapped]
        [JsonIgnore]
        public decimal Solde { get; set; }

        [NotMapped]
        [JsonIgnore]
        public DateTime DateDernOperation { get; set; }

        [NotMapped]
        [JsonIgnore]
        public string Fonction { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string FonctionAr { get; set; }

        [NotMapped]
        [JsonIgnore]
        public bool isPassager { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string Banque { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string BanqueAr { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string Region { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string RegionAr { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string Etablissement { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string EtablissementAr { get; set; }
        [NotMapped]
        [JsonIgnore]
        public byte JourPaiement { get; set; }
        [NotMapped]
        [JsonIgnore]
        public byte BlackListedLevel { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string BlackListedMessage { get; set; }

        /// <summary>
        /// Each ClasseurN maps to bit N-1 of Classeur: 1, 2, 4, and so on up to 128. The setter
        /// marks _classeurChanged first, even when the bit already had the requested value, then
        /// writes through Classeur, whose own early return skips SetPropertyValue if the byte did
        /// not change. The byte cast is needed because | and &amp; on bytes produce int. Example:
        /// with Classeur 255, setting Classeur3 to false gives 255 &amp; ~4 = 251.
        /// </summary>
        [NotMapped]
        public bool Classeur1 { get { return (Classeur & 1) == 1; } set { _classeurChanged = true; if (value) Classeur = (byte)(Classeur | 1); else Classeur = (byte)(Classeur & ~1); } }
        [NotMapped]
        public bool Classeur2 { get { return (Classeur & 2) == 2; } set { _classeurChanged = true; if (value) Classeur = (byte)(Classeur | 2); else Classeur = (byte)(Classeur & ~2); } }
        [NotMapped]
        public bool Classeur3 { get { return (Classeur & 4) == 4; } set { _classeurChanged = true; if (value) Classeur = (byte)(Classeur | 4); else Classeur = (byte)(Classeur & ~4); } }
        [NotMapped]
        public bool Classeur4 { get { return (Classeur & 8) == 8; } set { _classeurChanged = true; if (value) Classeur = (byte)(Classeur | 8); else Classeur = (byte)(Classeur & ~8); } }
        [NotMapped]
        public bool Classeur5 { get { return (Classeur & 16) == 16; } set { _classeurChanged = true; if (value) Classeur = (byte)(Classeur | 16); else Classeur = (byte)(Classeur & ~16); } }
        [NotMapped]
        public bool Classeur6 { get { return (Classeur & 32) == 32; } set { _classeurChanged = true; if (value) Classeur = (byte)(Classeur | 32); else Classeur = (byte)(Classeur & ~32); } }
        [NotMapped]
        public bool Classeur7 { get { return (Classeur & 64) == 64; } set { _classeurChanged = true; if (value) Classeur = (byte)(Classeur | 64); else Classeur = (byte)(Classeur & ~64); } }
        [NotMapped]
        public bool Classeur8 { get { return (Classeur & 128) == 128; } set { _classeurChanged = true; if (value) Classeur = (byte)(Classeur | 128); else Classeur = (byte)(Classeur & ~128); } }

        /// <summary>
        /// True after any ClasseurN setter has run since construction or the last SetAsUnchanged
        /// call. Direct writes to Classeur do not set it.
        /// </summary>
        [NotMapped]
        public bool ClasseurChanged { get { return _classeurChanged; } }
        /// <summary>
        /// Clears only the classeur marker; it leaves the values and any state kept by the base
        /// Entity untouched.
        /// </summary>
        public void SetAsUnchanged()
        {
            _classeurChanged = false;
        }
        /// <summary>
        /// 255 sets all eight classeur bits, matching the DefaultValue("255") on the property.
        /// </summary>
        private byte _classeur = 255;

        private string _matricule;
        private string _matriculeOfBank;
        private string _matriculeOfSupplier;
        private int _matriculeID;
        private string _codeBar;
        private string _raisonSociale;
        private string _raisonSocialeAr;
        private string _nom;
        private string _prenom;
        private string _nomAr;
        private string _prenomAr;
        private string _adresse;
        private string _activite;

        private int _validationJournalID = -1;
        /// <summary>
        /// DateTime.Now is evaluated per instance at construction, so two records created at
        /// different moments start with different dates.
        /// </summary>
        private DateTime _validationJournalDate = DateTime.Now;

        private int _relationID = -1;
        private int _regionID = -1;
        private int _zoneID;
        private string _numCompte;

        private int _banqueID = -1;

        private decimal _maxCredit;
        private string _rc;
        private string _nIF;
        private string _nIS;
        private string _numArticle;
        private int _representantID = -1;

        private byte _typeVente;
        /// <summary>
        /// The attribute sits on the field rather than the property. The initialiser sets false,
        /// which is also the language default.
        /// </summary>
        [DefaultValue(false)]
        private bool _venteComptoirApplyTypeVente = false;
        private DateTime _dateNaissance = DateTime.Now;
        private string _lieuNaissance;
        private string _identificationNational;
        private int _fonctionID;
        /// <summary>
        /// Starts at -1 even though the CategorieID property has no DefaultValue attribute.
        /// </summary>
        private int _categorieID = -1;
        private int _etablissementID;

        private string _email;
        private string _mobile;
        private string _tel;
        private string _fax;
        private string _siteWeb;
        private string _reseauxSociaux;
        private string _observation;
        private DateTime _dateRecrutement = DateTime.Now;
        private DateTime _dateFinFonction = DateTime.Now;

        private decimal _salaire;
        private int _delaisCreance = -1;
        private int _delaisEcheance = -1;
        private int _delaisRetour;
        private bool _etat104 = true;
        private bool _impot;
        private string _nomPere;
        private string _nomMere;
        private int _delaisCloture = -1;
        private int _defaultVahiculeID = -1;

        private decimal _capital;
        private bool _remiseGrosNbPiece;
        private bool _margeExtraDetailNbPiece;
        private bool _printStockVendeur;
        private string _photoPath;
        private string _initials;
        private string _adresseAr;

        private string _ordonateur;

        private bool _loadLastPrix;
        private int _verisonPhoto;
        /// <summary>
        /// These true initialisers are the only source of the web and GPS defaults, since their
        /// properties carry no DefaultValue attributes.
        /// </summary>
        private bool _webPublish = true;
        private decimal _GPS_Longitude;
        private decimal _GPS_Latitude;
        private decimal _GPS_Marge;
        private bool _GPS_AccessAnywhere = true;
        private bool _webEnabled = true;
        private bool _webSoldeEnabled = true;
        private bool _webSoldeDetailEnabled = true;
        private string _webUserName;
        private string _webPasswd;
        private bool _classeurChanged;

        /// <summary>
        /// Explicit interface implementations that forward the IBaseDataObject flags to the base
        /// Entity's members. Through the interface, reads and writes go to the same state as
        /// through Entity.
        /// </summary>
        bool IBaseDataObject.Cloturee { get => base.Cloturee; set => base.Cloturee=value; }
        bool IBaseDataObject.Obsolete { get => base.Obsolete; set => base.Obsolete = value; }
        bool IBaseDataObject.Desactivee { get => base.Desactivee; set => base.Desactivee = value; }
        bool IBaseDataObject.Confirmed { get => base.Confirmed; set => base.Confirmed = value; }
    }

}
