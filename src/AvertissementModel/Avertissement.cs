/*
 * A persisted entity recording a dated entry with a numeric Type, a TypeAvertissementID reference
 * and a free-text Observation of at most 100 characters. Its static constructor registers the row
 * command and schema under "Avertissement". Setters call SetPropertyValue only for a real change,
 * and the IBaseDataObject flags forward to the Entity base.
 */
using System;
using ZentaLor.Data;
using ZentaLor.Data.Schema;
using ZentaLor.Data.Core;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace ZentaLor.Data.Models.AvertissementModel
{
    [TableIDEntity(35)]
    public class Avertissement : Entity, IBaseDataObject
    {
        static Avertissement()
        {
            TablesMetaInfoRepository.Default["Avertissement"].Command = DbFactory.Default.CreateRowCommand<Avertissement>();
            TablesMetaInfoRepository.Default["Avertissement"].Schema = DbFactory.Default.CreateSchema<Avertissement>();
        }

        /// <summary>
        /// A new instance takes the local clock time at construction. Type starts at -1 and
        /// TypeAvertissementID at 0, matching the DefaultValue strings on their properties.
        /// </summary>
        private DateTime _date = DateTime.Now;
        private int _type = -1;
        private int _typeAvertissementID = 0;
        private string _observation;
        public DateTime Date
        {
            get { return _date; }
            set
            {
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind counts as equal and skips the update.
                if (_date == value)
                    return;
                SetPropertyValue<DateTime>("Date", ref _date, value);
            }
        }
        /// <summary>
        /// The default is given as the string "-1". The field initializer above keeps the in-memory
        /// default the same as the declared one.
        /// </summary>
        [DefaultValue("-1")]
        public int Type
        {
            get { return _type; }
            set
            {
                if (_type == value)
                    return;
                SetPropertyValue<int>("Type", ref _type, value);
            }
        }
        [DefaultValue("0")]
        public int TypeAvertissementID
        {
            get { return _typeAvertissementID; }
            set
            {
                if (_typeAvertissementID == value)
                    return;
                SetPropertyValue<int>("TypeAvertissementID", ref _typeAvertissementID, value);
            }
        }
        [MaxLength(100)]
        public string Observation
        {
            get { return _observation; }
            set
            {
                if (_observation == value)
                    return;
                SetPropertyValue<string>("Observation", ref _observation, value);
            }
        }

        /// <summary>
        /// Forwards the interface flags to the Entity base, so both access paths share one stored
        /// value.
        /// </summary>
        bool IBaseDataObject.Cloturee { get => base.Cloturee; set => base.Cloturee = value; }
        bool IBaseDataObject.Obsolete { get => base.Obsolete; set => base.Obsolete = value; }
        bool IBaseDataObject.Desactivee { get => base.Desactivee; set => base.Desactivee = value; }
        bool IBaseDataObject.Confirmed { get => base.Confirmed; set => base.Confirmed = value; }
    }
}
