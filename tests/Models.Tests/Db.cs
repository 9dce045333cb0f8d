using ZentaLor.Data.Core;

namespace ZentaLor.Models.Tests
{
    /// <summary>
    /// The stand-in database of App.config, and the balances that journal entries post to it.
    /// </summary>
    internal static class Db
    {
        public static UnitOfWork Open()
        {
            var uow = new UnitOfWork();
            uow.Open();
            return uow;
        }

        public static decimal TierSolde(UnitOfWork uow, int tierID)
        {
            return uow.ExecuteScalar<decimal>("SELECT COALESCE(SUM(Solde), 0) FROM TmpSolde WHERE TierID = @p0", tierID);
        }

        public static decimal CaisseSolde(UnitOfWork uow, int caisseID)
        {
            return uow.ExecuteScalar<decimal>("SELECT COALESCE(SUM(Solde), 0) FROM TmpCaisse WHERE CaisseID = @p0", caisseID);
        }
    }
}
