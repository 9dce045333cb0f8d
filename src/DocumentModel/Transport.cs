/*
 * Defines the persisted transport record: driver, vehicle, destination, dates, tonnage, distance
 * and the cost lines, most of which come as both an estimate and a concluded amount. A static
 * constructor registers a row command and a schema for the type in the shared table metadata
 * repository. Every mapped property routes writes through the base SetPropertyValue after skipping
 * unchanged values, and decimal setters round to two places before storing. NotMapped members
 * carry display names and a computed total that are not part of the stored row.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using ZentaLor.Data.Schema;

namespace ZentaLor.Data.Models.DocumentModel
{
    [TableIDEntity((int)EntityType.Transport)]
    public class Transport : BaseEntity, IID
    {
        /// <summary>
        /// Runs once, before the first use of Transport. The metadata entry keyed by
        /// nameof(Transport) therefore has its Command and Schema before any row work relies on
        /// them. Both are built by DbFactory.Default for this type, so adding or renaming a mapped
        /// property changes what they produce.
        /// </summary>
        static Transport()
        {
            Core.TablesMetaInfoRepository.Default[nameof(Transport)].Command = DbFactory.Default.CreateRowCommand<Transport>();
            Core.TablesMetaInfoRepository.Default[nameof(Transport)].Schema = DbFactory.Default.CreateSchema<Transport>();
        }

        private int _ID;
        /// <summary>
        /// AutoGenerate marks the key as generated on insert. A new instance holds the int default
        /// 0.
        /// </summary>
        [PrimaryKey(AutoGenerate = true)]
        public int ID
        {
            get => _ID;
            set
            {
                // Returning early on an equal value means SetPropertyValue runs only on a real
                // change. The same pattern repeats in every mapped setter below.
                if (_ID == value) return;
                SetPropertyValue(nameof(ID), ref _ID, value);
            }
        }
        /// <summary>
        /// The field starts at 255, and the DefaultValue attribute states the same value as the
        /// string "255". The two must be changed together.
        /// </summary>
        private byte _classeur = 255;
        [DefaultValue("255")]
        public byte Classeur
        {
            get => _classeur;
            set
            {
                if (_classeur == value) return;
                SetPropertyValue(nameof(Classeur), ref _classeur, value);
            }
        }

        private string _codeDocument;
        /// <summary>
        /// Required and at most 20 characters per the annotations. The setter itself checks neither
        /// length nor null, so enforcement depends on whatever reads the attributes.
        /// </summary>
        [Required, MaxLength(20)]
        public string CodeDocument
        {
            get => _codeDocument;
            set
            {
                if (_codeDocument == value) return;
                SetPropertyValue(nameof(CodeDocument), ref _codeDocument, value);
            }
        }

        /// <summary>
        /// Defaults to the local clock time at construction. DateDepart and DateArrivee do the
        /// same, each reading the clock on its own.
        /// </summary>
        private DateTime _dateDocument = DateTime.Now;
        [Required]
        public DateTime DateDocument
        {
            get => _dateDocument;
            set
            {
                if (_dateDocument == value) return;
                SetPropertyValue(nameof(DateDocument), ref _dateDocument, value);
            }
        }

        private int _chauffeurID;
        [Required]
        public int ChauffeurID
        {
            get => _chauffeurID;
            set
            {
                if (_chauffeurID == value) return;
                SetPropertyValue(nameof(ChauffeurID), ref _chauffeurID, value);
            }
        }

        private int _vehiculeID;
        [Required]
        public int VehiculeID
        {
            get => _vehiculeID;
            set
            {
                if (_vehiculeID == value) return;
                SetPropertyValue(nameof(VehiculeID), ref _vehiculeID, value);
            }
        }

        /// <summary>
        /// ChauffeurID and VehiculeID are stored as plain ints with no check that they match. This
        /// flag is a separate value that the class never computes.
        /// </summary>
        private bool _chauffeurVehiculeCorresp;
        [Required]
        public bool ChauffeurVehiculeCorresp
        {
            get => _chauffeurVehiculeCorresp;
            set
            {
                if (_chauffeurVehiculeCorresp == value) return;
                SetPropertyValue(nameof(ChauffeurVehiculeCorresp), ref _chauffeurVehiculeCorresp, value);
            }
        }

        private int _destinationID;
        [Required]
        public int DestinationID
        {
            get => _destinationID;
            set
            {
                if (_destinationID == value) return;
                SetPropertyValue(nameof(DestinationID), ref _destinationID, value);
            }
        }

        private decimal _tonage;
        [Required]
        public decimal Tonage
        {
            get => _tonage;
            set
            {
                if (_tonage == value) return;
                // Math.Round(value, 2) on a decimal uses banker's rounding, so 12.345 stores 12.34
                // and 12.355 stores 12.36. The equality check compares the unrounded input, so
                // setting 12.341 over a stored 12.34 still reaches SetPropertyValue with 12.34.
                // The same holds for every rounded decimal below.
                SetPropertyValue(nameof(Tonage), ref _tonage, Math.Round(value, 2));
            }
        }

        private decimal _kilometrage;
        [Required]
        public decimal Kilometrage
        {
            get => _kilometrage;
            set
            {
                if (_kilometrage == value) return;
                SetPropertyValue(nameof(Kilometrage), ref _kilometrage, Math.Round(value, 2));
            }
        }

        private DateTime _dateDepart = DateTime.Now;
        [Required]
        public DateTime DateDepart
        {
            get => _dateDepart;
            set
            {
                if (_dateDepart == value) return;
                SetPropertyValue(nameof(DateDepart), ref _dateDepart, value);
            }
        }

        private DateTime _dateArrivee = DateTime.Now;
        [Required]
        public DateTime DateArrivee
        {
            get => _dateArrivee;
            set
            {
                if (_dateArrivee == value) return;
                SetPropertyValue(nameof(DateArrivee), ref _dateArrivee, value);
            }
        }

        private bool _IsChildOfDocument;
        [Required]
        public bool IsChildOfDocument
        {
            get => _IsChildOfDocument;
            set
            {
                if (_IsChildOfDocument == value) return;
                SetPropertyValue(nameof(IsChildOfDocument), ref _IsChildOfDocument, value);
            }
        }

        private int _statusLivraison;
        [Required]
        public int StatusLivraison
        {
            get => _statusLivraison;
            set
            {
                if (_statusLivraison == value) return;
                SetPropertyValue(nameof(StatusLivraison), ref _statusLivraison, value);
            }
        }

        private decimal _coutCarburant;
        [Required]
        public decimal CoutCarburant
        {
            get => _coutCarburant;
            set
            {
                if (_coutCarburant == value) return;
                SetPropertyValue(nameof(CoutCarburant), ref _coutCarburant, Math.Round(value, 2));
            }
        }

        /// <summary>
        /// Stored independently of CoutCarburant. The class does not relate litres to cost.
        /// </summary>
        private decimal _carburantEnLittre;
        [Required]
        public decimal CarburantEnLittre
        {
            get => _carburantEnLittre;
            set
            {
                if (_carburantEnLittre == value) return;
                SetPropertyValue(nameof(CarburantEnLittre), ref _carburantEnLittre, Math.Round(value, 2));
            }
        }

        private decimal _coutFraisMission;
        [Required]
        public decimal CoutFraisMission
        {
            get => _coutFraisMission;
            set
            {
                if (_coutFraisMission == value) return;
                SetPropertyValue(nameof(CoutFraisMission), ref _coutFraisMission, Math.Round(value, 2));
            }
        }

        private decimal _coutChargement;
        [Required]
        public decimal CoutChargement
        {
            get => _coutChargement;
            set
            {
                if (_coutChargement == value) return;
                SetPropertyValue(nameof(CoutChargement), ref _coutChargement, Math.Round(value, 2));
            }
        }

        private decimal _coutDechargement;
        [Required]
        public decimal CoutDechargement
        {
            get => _coutDechargement;
            set
            {
                if (_coutDechargement == value) return;
                SetPropertyValue(nameof(CoutDechargement), ref _coutDechargement, Math.Round(value, 2));
            }
        }

        /// <summary>
        /// The Conclu fields are separate stored values. Nothing in this class copies or derives
        /// them from their estimate counterparts, and Total ignores them.
        /// </summary>
        private decimal _coutCarburantConclu;
        [Required]
        public decimal CoutCarburantConclu
        {
            get => _coutCarburantConclu;
            set
            {
                if (_coutCarburantConclu == value) return;
                SetPropertyValue(nameof(CoutCarburantConclu), ref _coutCarburantConclu, Math.Round(value, 2));
            }
        }

        private decimal _coutDechargementConclu;
        [Required]
        public decimal CoutDechargementConclu
        {
            get => _coutDechargementConclu;
            set
            {
                if (_coutDechargementConclu == value) return;
                SetPropertyValue(nameof(CoutDechargementConclu), ref _coutDechargementConclu, Math.Round(value, 2));
            }
        }

        private decimal _coutChargementConclu;
        [Required]
        public decimal CoutChargementConclu
        {
            get => _coutChargementConclu;
            set
            {
                if (_coutChargementConclu == value) return;
                SetPropertyValue(nameof(CoutChargementConclu), ref _coutChargementConclu, Math.Round(value, 2));
            }
        }

        private decimal _coutFraisMissionConclu;
        [Required]
        public decimal CoutFraisMissionConclu
        {
            get => _coutFraisMissionConclu;
            set
            {
                if (_coutFraisMissionConclu == value) return;
                SetPropertyValue(nameof(CoutFraisMissionConclu), ref _coutFraisMissionConclu, Math.Round(value, 2));
            }
        }

        /// <summary>
        /// CoutMarge and CoutMargeConclu are stored as given, rounded to two places. The class does
        /// not compute them from the other costs.
        /// </summary>
        private decimal _coutMarge;
        [Required]
        public decimal CoutMarge
        {
            get => _coutMarge;
            set
            {
                if (_coutMarge == value) return;
                SetPropertyValue(nameof(CoutMarge), ref _coutMarge, Math.Round(value, 2));
            }
        }

        private decimal _coutMargeConclu;
        [Required]
        public decimal CoutMargeConclu
        {
            get => _coutMargeConclu;
            set
            {
                if (_coutMargeConclu == value) return;
                SetPropertyValue(nameof(CoutMargeConclu), ref _coutMargeConclu, Math.Round(value, 2));
            }
        }

        private decimal _volume;
        [Required]
        public decimal Volume
        {
            get => _volume;
            set
            {
                if (_volume == value) return;
                SetPropertyValue(nameof(Volume), ref _volume, Math.Round(value, 2));
            }
        }

        private bool _autoDetect;
        [Required]
        public bool AutoDetect
        {
            get => _autoDetect;
            set
            {
                if (_autoDetect == value) return;
                SetPropertyValue(nameof(AutoDetect), ref _autoDetect, value);
            }
        }


        private int _infTotal;
        [Required]
        public int InfTotal
        {
            get => _infTotal;
            set
            {
                if (_infTotal == value) return;
                SetPropertyValue(nameof(InfTotal), ref _infTotal, value);
            }
        }

        /// <summary>
        /// NotMapped members are excluded from the mapped columns, so saving and loading the row
        /// does not carry them. TransportActivee is a plain auto-property with no equality check or
        /// SetPropertyValue call.
        /// </summary>
        [NotMapped]

        public bool TransportActivee { get; set; }
        /// <summary>
        /// Display fields for the driver and vehicle, held as plain auto-properties. Setting them
        /// does not pass through SetPropertyValue.
        /// </summary>
        [NotMapped]
        public string Chauffeur { get; set; }

        [NotMapped]
        public string ChauffeurAr { get; set; }
        [NotMapped]
        public string ChauffeurIdentificationNationnal { get; set; }
        [NotMapped]
        public string Vehicule { get; set; }
        [NotMapped]
        public string Matricule { get; set; }

        /// <summary>
        /// Sums the four estimate costs on each read: carburant 100 + chargement 20 + dechargement
        /// 30 + frais mission 50 gives 200. The Conclu amounts, the margins and CarburantEnLittre
        /// are not included. As a getter-only expression it cannot be assigned.
        /// </summary>
        [NotMapped]
        public decimal Total => CoutCarburant + CoutChargement + CoutDechargement + CoutFraisMission;


    }
}
