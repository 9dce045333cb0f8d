/*
 * A persisted entity with four text fields (Intitule, IntituleAr, Adresse, Tel), each capped at
 * 100 characters by MaxLength. A static constructor registers its row command and schema in the
 * shared metadata repository before the type is first used. Every setter skips SetPropertyValue
 * when the new value equals the stored one, and the IBaseDataObject flags are forwarded to the
 * Entity base so both views share one state.
 */
using System;
using ZentaLor.Data;
using ZentaLor.Data.Schema;
using ZentaLor.Data.Core;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace ZentaLor.Data.Models.AssuranceModel
{
    /// <summary>
    /// TraceDeletedRows takes the same number as TableIDEntity, together with the two Intitule
    /// columns.
    /// </summary>
    [TableIDEntity(26)]
    [SupportChangesAlertingEntity]
    [SupportArchivingEntity]
    [TraceDeletedRows(26, "Intitule", "IntituleAr")]
    public class Assurance : Entity, IBaseDataObject
    {
        /// <summary>
        /// Runs once, before the first use of Assurance. The "Assurance" key passed to the
        /// repository indexer selects the entry that receives both the Command and the Schema built
        /// by DbFactory for this type.
        /// </summary>
        static Assurance()
        {
            TablesMetaInfoRepository.Default["Assurance"].Command = DbFactory.Default.CreateRowCommand<Assurance>();
            TablesMetaInfoRepository.Default["Assurance"].Schema = DbFactory.Default.CreateSchema<Assurance>();
        }        
        private string _intitule;
        private string _intituleAr;
        private string _adresse;
        private string _tel;
        [MaxLength(100)]
        public string Intitule
        {
            get { return _intitule; }
            set
            {
                // String == compares content, so assigning an equal string, or null over null,
                // returns here without calling SetPropertyValue.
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

        /// <summary>
        /// These explicit implementations route the interface flags to the Entity base properties,
        /// so code using IBaseDataObject and code using Entity read and write the same values.
        /// </summary>
        bool IBaseDataObject.Cloturee { get => base.Cloturee; set => base.Cloturee = value; }
        bool IBaseDataObject.Obsolete { get => base.Obsolete; set => base.Obsolete = value; }
        bool IBaseDataObject.Desactivee { get => base.Desactivee; set => base.Desactivee = value; }
        bool IBaseDataObject.Confirmed { get => base.Confirmed; set => base.Confirmed = value; }
    }

    
}
