/*
 * A persisted TmpCaisse row holds a CaisseID and a Solde, and TmpCaisseHelper turns each Journal
 * change into rows of signed amounts. InsertTmpCaisse reads the journal's Stat and saves rows
 * through the caller's UnitOfWork: a positive row for new values, a negative row cancelling old
 * values, or both. Summing Solde per CaisseID therefore follows the journal's net effect.
 */
using System;
using ZentaLor.Data;
using ZentaLor.Data.Schema;
using ZentaLor.Data.Core;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using ZentaLor.Data.Models.JournalModel;

namespace ZentaLor.Data.Models.CaisseModel
{
    [TableIDEntity(42)]
    public class TmpCaisse : BaseEntity, IID
    {
        static TmpCaisse()
        {
            TablesMetaInfoRepository.Default["TmpCaisse"].Command = DbFactory.Default.CreateRowCommand<TmpCaisse>();
            TablesMetaInfoRepository.Default["TmpCaisse"].Schema = DbFactory.Default.CreateSchema<TmpCaisse>();
        }

        private int _ID;

        /// <summary>
        /// ID is generated on insert; CaisseID below is indexed and starts at -1.
        /// </summary>
        [PrimaryKey(AutoGenerate = true)]
        public int ID
        {
            get { return _ID; }
            set
            {
                if (_ID == value)
                    return;
                SetPropertyValue("ID", ref _ID, value);
            }
        }
        private int _caisseID = -1;
        [Indexed()]
        public int CaisseID
        {
            get { return _caisseID; }
            set
            {
                if (_caisseID == value)
                    return;
                SetPropertyValue("CaisseID", ref _caisseID, value);
            }
        }

        private decimal _solde;
        public decimal Solde
        {
            get { return _solde; }
            set
            {
                if (_solde == value)
                    return;
                // Stored amounts are rounded to two decimals with Math.Round's default to-even
                // rule: 10.005 becomes 10.00 and 10.015 becomes 10.02.
                SetPropertyValue("Solde", ref _solde, Math.Round(value, 2));
            }
        }
    }
    public class TmpCaisseHelper
    {
        /// <summary>
        /// A Stat other than New, Modified or Deleted matches no case and saves nothing.
        /// </summary>
        public static void InsertTmpCaisse(UnitOfWork uow, Journal j)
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

        /// <summary>
        /// Builds a row from the journal's current register and amounts. Callers reuse it and
        /// overwrite CaisseID and Solde as they need.
        /// </summary>
        private static TmpCaisse Create(Journal j)
        {
            return new TmpCaisse()
            {
                CaisseID = j.CaisseID,
                Solde = j.Versement - j.Reglement,                
            };
        }
        /// <summary>
        /// Saves one row with the new amount: Versement 500 and Reglement 200 give Solde 300 on
        /// j.CaisseID.
        /// </summary>
        private static void TryInsertSoldeAsNew(UnitOfWork uow, Journal j)
        {
            var inst = TmpCaisseHelper.Create(j);

            inst.CaisseID = j.CaisseID;
            inst.Solde = j.Versement - j.Reglement;

            DbFactory.Default.Save(uow, inst);
        }
        private static void TryInsertSoldeAsModifier(UnitOfWork uow, Journal j)
        {
            // Only base-info or register changes are posted; any other edit leaves the balance
            // rows alone.
            if (j.BaseInfoHasChanged || j.CaisseID != j.Old_CaisseID)
            {
                // Reversal row on the old register: an old Versement of 500 and Reglement of 200
                // on register 1 give Solde -300 there.
                var inst = TmpCaisseHelper.Create(j);
                inst.CaisseID = j.Old_CaisseID;
                inst.Solde = -(j.Old_Versement - j.Old_Reglement);

                // New row: Versement 400 and Reglement 0 on register 2 give +400, so the net
                // posted change is -300 on register 1 and +400 on register 2. When the register is
                // unchanged, the two rows net to the amount difference.
                var instNew = TmpCaisseHelper.Create(j);
                instNew.CaisseID = j.CaisseID;
                instNew.Solde = (j.Versement - j.Reglement);
                DbFactory.Default.Save(uow, inst);
                DbFactory.Default.Save(uow, instNew);
            }
        }

        /// <summary>
        /// Only the old values are reversed, so a deleted entry sums to zero together with its
        /// earlier positive row.
        /// </summary>
        private static void TryInsertSoldeAsDeleted(UnitOfWork uow, Journal j)
        {
            var inst = TmpCaisseHelper.Create(j);
            {
                inst.CaisseID = j.Old_CaisseID;
                inst.Solde = -(j.Old_Versement - j.Old_Reglement);
                DbFactory.Default.Save(uow, inst);
            }
        }
    }
}
