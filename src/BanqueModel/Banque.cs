/*
 * A persisted entity holding a name pair, contact fields (address, phone, fax, web site, email), a
 * short Abreviation and an IconID. Mapped fields follow the shared pattern: a static constructor
 * registers command and schema under "Banque", and each setter hands only a changed value to
 * SetPropertyValue. Icon is not mapped and has no stored image. It is looked up from
 * BanquePng.Default on each read using IconID, so changing IconID changes the returned bytes.
 */
using System;
using ZentaLor.Data;
using ZentaLor.Data.Schema;
using ZentaLor.Data.Core;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace ZentaLor.Data.Models.BanqueModel
{
    [TableIDEntity(10)]
    [SupportChangesAlertingEntity]
    [SupportArchivingEntity]
    [TraceDeletedRows(10, "Intitule", "IntituleAr")]
    public class Banque : Entity, IBaseDataObject
    {
        /// <summary>
        /// Runs once per type before first use. It fills the "Banque" repository entry with the
        /// DbFactory-built row command and schema.
        /// </summary>
        static Banque()
        {
            TablesMetaInfoRepository.Default["Banque"].Command = DbFactory.Default.CreateRowCommand<Banque>();
            TablesMetaInfoRepository.Default["Banque"].Schema = DbFactory.Default.CreateSchema<Banque>();
        }        
        private string _intitule;
        private string _intituleAr;
        private string _adresse;
        private string _tel;
        private string _fax;
        private string _siteWeb;
        private string _email;
        private string _abreviation;
        private int _iconID;
        /// <summary>
        /// Most text columns here allow 100 characters; Abreviation below is limited to 10.
        /// </summary>
        [MaxLength(100)]
        public string Intitule
        {
            get { return _intitule; }
            set
            {
                // String == compares content, so an equal assignment returns without reaching
                // SetPropertyValue.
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
        public string Adresse
        {
            get { return _adresse; }
            set
            {
                if (_adresse == value)
                    return;
                SetPropertyValue<string>("Adresse", ref _adresse, value);
            }
        }
        [MaxLength(100)]
        public string Tel
        {
            get { return _tel; }
            set
            {
                if (_tel == value)
                    return;
                SetPropertyValue<string>("Tel", ref _tel, value);
            }
        }
        [MaxLength(100)]
        public string Fax
        {
            get { return _fax; }
            set
            {
                if (_fax == value)
                    return;
                SetPropertyValue<string>("Fax", ref _fax, value);
            }
        }
        [MaxLength(100)]
        public string SiteWeb
        {
            get { return _siteWeb; }
            set
            {
                if (_siteWeb == value)
                    return;
                SetPropertyValue<string>("SiteWeb", ref _siteWeb, value);
            }
        }
        [MaxLength(100)]
        public string Email
        {
            get { return _email; }
            set
            {
                if (_email == value)
                    return;
                SetPropertyValue<string>("Email", ref _email, value);
            }
        }
        [MaxLength(10)]
        public string Abreviation
        {
            get { return _abreviation; }
            set
            {
                if (_abreviation == value)
                    return;
                SetPropertyValue<string>("Abreviation", ref _abreviation, value);
            }
        }
        /// <summary>
        /// IconID starts at 0 from both the int field default and the DefaultValue string, so Icon
        /// reads BanquePng.Default[0] until IconID is set.
        /// </summary>
        [DefaultValue("0")]
        public int IconID
        {
            get { return _iconID; }
            set
            {
                if (_iconID == value)
                    return;
                SetPropertyValue<int>("IconID", ref _iconID, value);
            }
        }
        /// <summary>
        /// NotMapped keeps Icon out of the schema. It has no setter and no caching, so every read
        /// repeats the indexer lookup, and callers get whatever BanquePng.Default returns for the
        /// current IconID.
        /// </summary>
        [NotMapped]
        public Byte[] Icon
        {
            get
            {
                return ZentaLor.Root.BanquePng.Default[IconID];
            }
        }

        /// <summary>
        /// Explicit implementations pass the interface flags through to the Entity base properties.
        /// </summary>
        bool IBaseDataObject.Cloturee { get => base.Cloturee; set => base.Cloturee = value; }
        bool IBaseDataObject.Obsolete { get => base.Obsolete; set => base.Obsolete = value; }
        bool IBaseDataObject.Desactivee { get => base.Desactivee; set => base.Desactivee = value; }
        bool IBaseDataObject.Confirmed { get => base.Confirmed; set => base.Confirmed = value; }
    }
}
