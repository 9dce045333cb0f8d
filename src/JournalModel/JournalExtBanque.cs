/*
 * Maps one bank operation row, such as a cheque with its account numbers, notice number, date and
 * bank fee, onto an entity. Each property setter passes its own name as a string literal to
 * SetPropertyValue. The static constructor registers the row command and schema for the type
 * before it is first used. TaxeBanque is rounded to two decimals as it is set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using ZentaLor.Root;
using ZentaLor.Data.Core;
using ZentaLor.Data.Schema;

namespace ZentaLor.Data.Models.JournalModel
{
    public class JournalExtBanque : BaseEntity
    {
        /// <summary>
        /// Runs once, before the first use of the type, so the repository entry keyed by the class
        /// name already has its command and schema when any instance is built or saved. The key
        /// comes from nameof, so it follows a rename of the class.
        /// </summary>
        static JournalExtBanque()
        {
            TablesMetaInfoRepository.Default[nameof(JournalExtBanque)].Command = DbFactory.Default.CreateRowCommand<JournalExtBanque>();
            TablesMetaInfoRepository.Default[nameof(JournalExtBanque)].Schema = DbFactory.Default.CreateSchema<JournalExtBanque>();
        }

        #region Fields
        private int _ID = 0;
        /// <summary>
        /// Defaults to the time the instance is constructed, so a new row that never sets DateAvis
        /// carries its creation time.
        /// </summary>
        private DateTime _dateAvis = DateTime.Now;
        private int _typeOperation;
        private bool _operationValidee = false;
        private string _numCheque;
        private string _numCompte;
        private string _numCompteAdv;
        private string _numAvis;
        private decimal _taxeBanque = 0;
        private bool _chequeRendu = false;
        private bool _entreeSortie;
        #endregion


        [PrimaryKey]
        public int ID
        {
            get { return _ID; }
            // The name is passed as a literal, so renaming the property does not update the string
            // given to SetPropertyValue.
            set { SetPropertyValue<int>("ID", ref _ID, value); }
        }

        public int TypeOperation
        {
            get { return _typeOperation; }
            set { SetPropertyValue<int>("TypeOperation", ref _typeOperation, value); }
        }

        public bool OperationValidee
        {
            get { return _operationValidee; }
            set { SetPropertyValue<bool>("OperationValidee", ref _operationValidee, value); }
        }

        [MaxLength(20)]
        public string NumCheque 
        {
            get { return _numCheque; }
            set { SetPropertyValue<string>("NumCheque", ref _numCheque, value); }
        }


        [MaxLength(20)]
        public string NumCompte
        {
            get { return _numCompte; }
            set { SetPropertyValue<string>("NumCompte", ref _numCompte, value); }
        }

        [MaxLength(20)]
        public string NumCompteAdv
        {
            get { return _numCompteAdv; }
            set { SetPropertyValue<string>("NumCompteAdv", ref _numCompteAdv, value); }
        }

        [MaxLength(20)]
        public string NumAvis
        {
            get { return _numAvis; }
            set { SetPropertyValue<string>("NumAvis", ref _numAvis, value); }
        }

        public DateTime DateAvis
        {
            get { return _dateAvis; }
            set { SetPropertyValue<DateTime>("DateAvis", ref _dateAvis, value); }
        }

        [MaxLength(2)]
        public decimal TaxeBanque
        {
            get { return _taxeBanque; }
            // Math.Round(decimal, 2) uses midpoint-to-even rounding. Setting 1.005 stores 1.00,
            // and setting 1.015 stores 1.02. The getter then returns the rounded value, never the
            // raw input.
            set { SetPropertyValue<decimal>("TaxeBanque", ref _taxeBanque, Math.Round(value, 2)); }
        }

        public bool ChequeRendu
        {
            get { return _chequeRendu; }
            set { SetPropertyValue<bool>("ChequeRendu", ref _chequeRendu, value); }
        }

        [MaxLength(1)]
        public bool EntreeSortie
        {
            get { return _entreeSortie; }
            set { SetPropertyValue<bool>("EntreeSortie", ref _entreeSortie, value); }
        }
    
    }
}
