/*
 * Records balance movements per tier. TmpSolde holds one signed amount with a TierID and a date.
 * TmpSoldeHelper turns a Journal change into TmpSolde rows. A new journal adds a row with its
 * balance. A modified one with changed base info adds a row with the negated old amounts on the
 * old tier, then a row for the new values. A deleted one adds only the negated old row. Every row
 * is saved in the caller's unit of work.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using ZentaLor.Data.Core;
using ZentaLor.Data.Schema;
using ZentaLor.Data.Models;
using ZentaLor.Data.Models.TiersModel;

namespace ZentaLor.Data.Models.JournalModel
{
    [TableIDEntity(40)]
    [SupportChangesAlertingEntity]
    public class TmpSolde : BaseEntity, AlertIID
    {
        static TmpSolde()
        {
            TablesMetaInfoRepository.Default["TmpSolde"].Command = DbFactory.Default.CreateRowCommand<TmpSolde>();
            TablesMetaInfoRepository.Default["TmpSolde"].Schema = DbFactory.Default.CreateSchema<TmpSolde>();
        }
        
        #region Fields
        private int _ID;
        private decimal _solde;
        private int _tierID = -1;
        private DateTime _date = DateTime.Now;



        #endregion
        [PrimaryKey(AutoGenerate = true)]
        public int ID
        {
            get { return _ID; }
            set { SetPropertyValue<int>("ID", ref _ID, value); }
        }

        /// <summary>
        /// Read-only and returns the same backing field as TierID.
        /// </summary>
        public int AlertID
        {
            get { return _tierID; }
        }

        [Indexed()]
        public int TierID
        {
            get { return _tierID; }
            set { SetPropertyValue<int>("TierID", ref _tierID, value); }
        }

        public decimal Solde
        {
            get { return _solde; }
            // Rounded to two decimals with midpoint-to-even rounding before it is stored.
            set { SetPropertyValue<decimal>("Solde", ref _solde, Math.Round(value, 2)); }
        }

        public DateTime Date
        {
            get { return _date; }
            set { SetPropertyValue<DateTime>("Date", ref _date, value); }
        }
    }

    public class TmpSoldeHelper
    {
        /// <summary>
        /// Only New, Modified and Deleted entries write a row; any other state writes nothing.
        /// </summary>
        public static void InsertTmpSolde(UnitOfWork uow, Journal j)
        {
            switch (j.Stat)
            {
                case EntityStat.New:
                    TryInsertSoldeAsNew(uow, j); break;
                case EntityStat.Modified:
                    TryInsertSoldeAsModifier(uow, j); break;
                case EntityStat.Deleted:
                    TryInsertSoldeAsDeleted(uow, j); break;
            }
        }

        private static TmpSolde Create(Journal j)
        {
            return new TmpSolde()
            {
                TierID = j.TierID,
                Solde = CommonSoldeHelper.ToSolde(j)
            };
        }

        #region New
        private static void TryInsertSoldeAsNew(UnitOfWork uow, Journal j)
        {

            var solde = Create(j);
            solde.TierID = j.TierID;
            solde.Solde = CommonSoldeHelper.ToSolde(j);
            DbFactory.Default.Save(uow, solde);
        }
        #endregion

        #region Modifier
        private static void TryInsertSoldeAsModifier(UnitOfWork uow, Journal j)
        {
            // When the base info has not changed, a modified journal writes no row.
            if (j.BaseInfoHasChanged)
            {
                var oldSolde = Create(j);
                oldSolde.TierID = j.Old_TierID;
                // Negates the old amounts combined as Vente + Reglement + Service − Achat −
                // Versement − Charge. For example, old Vente 100 and Achat 30 give −70 on the old
                // tier.
                oldSolde.Solde = -(j.Old_Vente + j.Old_Reglement + j.Old_Service - j.Old_Achat - j.Old_Versement - j.Old_Charge);

                var solde = Create(j);
                solde.TierID = j.TierID;
                solde.Solde = CommonSoldeHelper.ToSolde(j);

                // The row for the old tier is saved before the row for the new tier, both in the
                // same uow.
                DbFactory.Default.Save(uow, oldSolde);
                DbFactory.Default.Save(uow, solde);
            }
        }
        #endregion

        #region Deleted
        private static void TryInsertSoldeAsDeleted(UnitOfWork uow, Journal j)
        {
            var solde = Create(j);
            solde.TierID = j.Old_TierID;
            // Uses the same negated formula as the modified case. The row goes to the old tier,
            // and the current values are not used.
            solde.Solde = -(j.Old_Vente + j.Old_Reglement + j.Old_Service - j.Old_Achat - j.Old_Versement - j.Old_Charge);

            DbFactory.Default.Save(uow, solde);
        }
        #endregion
    }
}
