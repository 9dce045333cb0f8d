/*
 * Checks how saving a Journal entry posts to the TmpSolde tier balance and the TmpCaisse register
 * balance through an insert, an edit, a move to another register and a deletion. It also checks
 * that a linked Paie row is saved and deleted with its entry. Each test creates its own tier and
 * registers through the helpers, so the sums read by Db.TierSolde and Db.CaisseSolde cover only
 * this test's rows.
 */
using System.Linq;
using Xunit;
using ZentaLor.Data.Core;
using ZentaLor.Data.Models.CaisseModel;
using ZentaLor.Data.Models.JournalModel;
using ZentaLor.Data.Models.TierModel;

namespace ZentaLor.Models.Tests
{
    public class JournalPostingTests
    {
        private const string JournalSql = "SELECT * FROM JournalInfo INF JOIN Journal T ON T.ID = INF.ID WHERE T.ID = @p0";

        /// <summary>
        /// Saving assigns the generated ID that the balance queries then filter on.
        /// </summary>
        private static int NewTier(UnitOfWork uow)
        {
            var tier = new Tier { RaisonSociale = "Client" };
            tier.Save(uow);
            return tier.ID;
        }

        private static int NewCaisse(UnitOfWork uow)
        {
            var caisse = new Caisse { Intitule = "Caisse" };
            caisse.Save(uow);
            return caisse.ID;
        }

        [Fact]
        public void BalancesFollowANewChangedMovedAndDeletedEntry()
        {
            using (var uow = Db.Open())
            {
                int tier = NewTier(uow), caisse = NewCaisse(uow), caisse2 = NewCaisse(uow);
                var journal = new Journal { TierID = tier, CaisseID = caisse, Vente = 1000, Versement = 300 };
                journal.Save(uow);
                // A sale of 1000 with a payment of 300 leaves the tier owing 1000 - 300 = 700, and
                // the register holding 300.
                Assert.Equal((700m, 300m), (Db.TierSolde(uow, tier), Db.CaisseSolde(uow, caisse)));

                var loaded = uow.Query<Journal>(JournalSql, journal.ID).Single();
                loaded.Versement = 500;
                // Raising the payment to 500 replaces the earlier posting rather than adding to
                // it, so tier and register both show 500.
                loaded.Save(uow);
                Assert.Equal((500m, 500m), (Db.TierSolde(uow, tier), Db.CaisseSolde(uow, caisse)));

                loaded.CaisseID = caisse2;
                // Moving the entry to caisse2 takes the 500 off the first register and puts it on
                // the second, and the tier balance stays 500.
                loaded.Save(uow);
                Assert.Equal((500m, 0m, 500m), (Db.TierSolde(uow, tier), Db.CaisseSolde(uow, caisse), Db.CaisseSolde(uow, caisse2)));

                loaded.MarkAsDelete();
                // Deleting the entry removes every amount it had posted.
                loaded.Save(uow);
                Assert.Equal((0m, 0m), (Db.TierSolde(uow, tier), Db.CaisseSolde(uow, caisse2)));
            }
        }

        [Fact]
        public void EntryWithoutTierPostsOnlyItsRegister()
        {
            using (var uow = Db.Open())
            {
                int caisse = NewCaisse(uow);
                // A charge of 80 paid by a Reglement of 80 brings the register to -80. With no
                // tier, no TmpSolde row with TierID 0 or below is written.
                new Journal { CaisseID = caisse, Charge = 80, Reglement = 80 }.Save(uow);
                Assert.Equal(-80m, Db.CaisseSolde(uow, caisse));
                Assert.Equal(0, uow.ExecuteScalar<int>("SELECT COUNT(*) FROM TmpSolde WHERE TierID <= 0"));
            }
        }

        [Fact]
        public void PaieIsSavedAndDeletedWithItsEntry()
        {
            using (var uow = Db.Open())
            {
                int tier = NewTier(uow);
                // The Paie attached here is saved with the entry and takes the entry's tier, then
                // is deleted when the entry is.
                var journal = new Journal { TierID = tier, Vente = 10, Paie = new Paie() };
                journal.Save(uow);
                var paie = uow.Query<Paie>("SELECT * FROM PaieInfo INF JOIN Paie T ON T.ID = INF.ID WHERE T.JournalID = @p0", journal.ID).Single();
                Assert.Equal(tier, paie.TierID);

                journal.MarkAsDelete();
                journal.Save(uow);
                Assert.Empty(uow.Query<Paie>("SELECT * FROM PaieInfo INF JOIN Paie T ON T.ID = INF.ID WHERE T.ID = @p0", paie.ID));
            }
        }
    }
}
