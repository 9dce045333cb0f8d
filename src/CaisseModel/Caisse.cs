/*
 * A persisted entity carrying a name pair, a TypeCaisse, Strict and AccessPublic switches, an
 * account number, BanqueID and ResponsableID references, and a Classeur byte used as eight boolean
 * flags. The static constructor registers command and schema under "Caisse", and mapped setters
 * reach SetPropertyValue only on a change. The eight ClasseurN properties read and write single
 * bits of Classeur and raise a local changed flag that only SetAsUnchanged clears. Solde,
 * SoldeValidee and CaisseIcon are unmapped values that this class never loads from storage.
 */
using System;
using ZentaLor.Data;
using ZentaLor.Data.Schema;
using ZentaLor.Data.Core;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using ZentaLor.Data.Models.JournalModel;
using ZentaLor.Root;

namespace ZentaLor.Data.Models.CaisseModel
{
    [TableIDEntity(11)]
    [SupportChangesAlertingEntity]
    [SupportArchivingEntity]
    [TraceDeletedRows(11, "Intitule", "IntituleAr")]
    public class Caisse : Entity, IBaseDataObject, IClasseur
    {
        static Caisse()
        {
            TablesMetaInfoRepository.Default["Caisse"].Command = DbFactory.Default.CreateRowCommand<Caisse>();
            TablesMetaInfoRepository.Default["Caisse"].Schema = DbFactory.Default.CreateSchema<Caisse>();
        }

        private string _intitule;
        private string _intituleAr;
        private int _typeCaisse;
        private bool _strict;
        private bool _accessPublic;
        private string _numCompte;
        
        /// <summary>
        /// TypeCaisse 0 selects the Caisse_16 image; any other value, positive or negative, selects
        /// Compte_16.
        /// </summary>
        [NotMapped]
        public byte[] CaisseIcon
        {
            get
            {
                if (_typeCaisse == 0)
                    return ImagesBytes.Caisse_16;
                else
                    return ImagesBytes.Compte_16;
            }
        }
        /// <summary>
        /// Classeur defaults to 255, with all eight bits set, so a new instance reports Classeur1
        /// through Classeur8 as true.
        /// </summary>
        [DefaultValue("255")]
        public byte Classeur
        {
            get { return _classeur; }
            set
            {
                if (_classeur == value)
                    return;
                SetPropertyValue<byte>("Classeur", ref _classeur, value);
            }
        }
        [MaxLength(100)]
        public string Intitule
        {
            get { return _intitule; }
            set
            {
                if (_intitule == value)
                    return;
                SetPropertyValue<string>("Intitule", ref _intitule, value);
            }
        }
        [MaxLength(100)]
        public string IntituleAr
        {
            get { return _intituleAr; }
            set
            {
                if (_intituleAr == value)
                    return;
                SetPropertyValue<string>("IntituleAr", ref _intituleAr, value);
            }
        }
        [MaxLength(100)]
        [DefaultValue("0")]
        public int TypeCaisse
        {
            get { return _typeCaisse; }
            set
            {
                if (_typeCaisse == value)
                    return;
                SetPropertyValue<int>("TypeCaisse", ref _typeCaisse, value);
            }
        }
        [MaxLength(100)]
        [DefaultValue("0")]
        public bool Strict
        {
            get { return _strict; }
            set
            {
                if (_strict == value)
                    return;
                SetPropertyValue<bool>("Strict", ref _strict, value);
            }
        }
        [MaxLength(100)]
        [DefaultValue("0")]
        public bool AccessPublic
        {
            get { return _accessPublic; }
            set
            {
                if (_accessPublic == value)
                    return;
                SetPropertyValue<bool>("AccessPublic", ref _accessPublic, value);
            }
        }
        [MaxLength(100)]
        public string NumCompte
        {
            get { return _numCompte; }
            set
            {
                if (_numCompte == value)
                    return;
                SetPropertyValue<string>("NumCompte", ref _numCompte, value);
            }
        }
        /// <summary>
        /// BanqueID and ResponsableID start at -1 through the field initializers in the Relations
        /// region, matching their DefaultValue strings.
        /// </summary>
        [DefaultValue("-1")]
        public int BanqueID
        {
            get { return _banqueID; }
            set
            {
                if (_banqueID == value)
                    return;
                SetPropertyValue<int>("BanqueID", ref _banqueID, value);
            }
        }
        [DefaultValue("-1")]
        public int ResponsableID
        {
            get { return _responsableID; }
            set
            {
                if (_responsableID == value)
                    return;
                SetPropertyValue<int>("ResponsableID", ref _responsableID, value);
            }
        }

        /// <summary>
        /// Solde and SoldeValidee are NotMapped auto-properties. Nothing in this class fills them,
        /// so they stay 0 until a caller assigns them.
        /// </summary>
        [NotMapped]
        public decimal Solde
        {
            get;
            set;
        }

        [NotMapped]
        public decimal SoldeValidee
        {
            get;
            set;
        }

        
        /// <summary>
        /// _classeurChanged is separate from Classeur. Assigning Classeur directly leaves it
        /// untouched, while every ClasseurN setter sets it to true even when the bit already holds
        /// the requested value.
        /// </summary>
        private byte _classeur = 255;
        private bool _classeurChanged;
        /// <summary>
        /// Each ClasseurN maps to bit N-1: setting ORs the bit in, and clearing ANDs with its
        /// complement. For example, from 255, Classeur3 = false gives 255 &amp; 251 = 251, and
        /// Classeur3 = true then gives 251 | 4 = 255. The writes go through the Classeur property,
        /// so an actual bit change reaches SetPropertyValue.
        /// </summary>
        [NotMapped]
        public bool Classeur1 { get { return (Classeur & 1) == 1; } set { _classeurChanged = true; if (value) Classeur |= 1; else Classeur &= 254; } }
        [NotMapped]
        public bool Classeur2 { get { return (Classeur & 2) == 2; } set { _classeurChanged = true; if (value) Classeur |= 2; else Classeur &= 253; } }
        [NotMapped]
        public bool Classeur3 { get { return (Classeur & 4) == 4; } set { _classeurChanged = true; if (value) Classeur |= 4; else Classeur &= 251; } }
        [NotMapped]
        public bool Classeur4 { get { return (Classeur & 8) == 8; } set { _classeurChanged = true; if (value) Classeur |= 8; else Classeur &= 247; } }
        [NotMapped]
        public bool Classeur5 { get { return (Classeur & 16) == 16; } set { _classeurChanged = true; if (value) Classeur |= 16; else Classeur &= 239; } }
        [NotMapped]
        public bool Classeur6 { get { return (Classeur & 32) == 32; } set { _classeurChanged = true; if (value) Classeur |= 32; else Classeur &= 223; } }
        [NotMapped]
        public bool Classeur7 { get { return (Classeur & 64) == 64; } set { _classeurChanged = true; if (value) Classeur |= 64; else Classeur &= 191; } }
        [NotMapped]
        public bool Classeur8 { get { return (Classeur & 128) == 128; } set { _classeurChanged = true; if (value) Classeur |= 128; else Classeur &= 127; } }
        /// <summary>
        /// Reports whether any ClasseurN setter ran since construction or the last SetAsUnchanged
        /// call. SetAsUnchanged only clears this flag and leaves Classeur itself as it is.
        /// </summary>
        [NotMapped]
        public bool ClasseurChanged { get { return _classeurChanged; } }
        public void SetAsUnchanged() { _classeurChanged = false; }

        #region Relations
        private int _banqueID = -1;
        private int _responsableID = -1;
        #endregion

        /// <summary>
        /// Explicit implementations forward the interface flags to the Entity base.
        /// </summary>
        bool IBaseDataObject.Cloturee { get => base.Cloturee; set => base.Cloturee = value; }
        bool IBaseDataObject.Obsolete { get => base.Obsolete; set => base.Obsolete = value; }
        bool IBaseDataObject.Desactivee { get => base.Desactivee; set => base.Desactivee = value; }
        bool IBaseDataObject.Confirmed { get => base.Confirmed; set => base.Confirmed = value; }
    }
}
