/*
 * Round-trips entities through the unit of work from Db.Open: each test saves an entity, reads it
 * back with raw SQL, checks field values and EntityStat, and some then delete it. Saves go through
 * three entry points (the entity's own Save, EntityHelper.Save and DbFactory.Default.Save), and
 * the tests expect the same result from each.
 */
using System.Linq;
using Xunit;
using ZentaLor.Data;
using ZentaLor.Data.Core;
using ZentaLor.Data.Models.BalanceModel;
using ZentaLor.Data.Models.JournalModel;
using ZentaLor.Data.Models.TierModel;

namespace ZentaLor.Models.Tests
{
    public class PersistenceTests
    {
        [Fact]
        public void TierIsInsertedUpdatedReadBackAndDeleted()
        {
            using (var uow = Db.Open())
            {
                // Tier data spans the Tier and TierInfo tables joined on ID, so the read-back
                // query joins both.
                var tier = new Tier { RaisonSociale = "Acme", RaisonSocialeAr = "أكمي", MaxCredit = 1500, Etat104 = false };
                tier.Save(uow);
                // A positive ID shows the key was assigned on insert, and Save resets Stat to
                // Unchanged.
                Assert.True(tier.ID > 0);
                Assert.Equal(EntityStat.Unchanged, tier.Stat);

                var sql = "SELECT * FROM TierInfo INF JOIN Tier T ON T.ID = INF.ID WHERE T.ID = @p0";
                var loaded = uow.Query<Tier>(sql, tier.ID).Single();
                // One tuple assertion checks every field, including that the Arabic text survives
                // the round trip, and that a freshly loaded entity starts Unchanged.
                Assert.Equal(("Acme", "أكمي", 1500m, false, EntityStat.Unchanged), (loaded.RaisonSociale, loaded.RaisonSocialeAr, loaded.MaxCredit, loaded.Etat104, loaded.Stat));

                loaded.RaisonSociale = "Acme SARL";
                // Setting a property switches Stat to Modified, which makes the next save run an
                // update.
                Assert.Equal(EntityStat.Modified, loaded.Stat);
                EntityHelper.Save(loaded, uow);
                Assert.Equal("Acme SARL", uow.Query<Tier>(sql, tier.ID).Single().RaisonSociale);

                // MarkAsDelete only flags the entity, and the following Save performs the delete.
                loaded.MarkAsDelete();
                DbFactory.Default.Save(uow, loaded);
                Assert.Empty(uow.Query<Tier>(sql, tier.ID));
                // Counting TierInfo rows confirms the delete also removed the joined info row.
                Assert.Equal(0, uow.ExecuteScalar<int>("SELECT COUNT(*) FROM TierInfo WHERE ID = @p0", tier.ID));
            }
        }

        [Fact]
        public void BaseEntityWithGeneratedKeyIsReadBack()
        {
            using (var uow = Db.Open())
            {
                var stock = new TmpStock { ArticleID = 7, MagasinID = 2, Qte = 12.3456m };
                stock.Save(uow);
                var loaded = uow.Query<TmpStock>("SELECT * FROM TmpStock WHERE ID = @p0", stock.ID).Single();
                // Qte was saved as 12.3456 and is expected back as 12.346, rounded to three
                // decimals by storage.
                Assert.Equal((7, 2, 12.346m), (loaded.ArticleID, loaded.MagasinID, loaded.Qte));
            }
        }

        [Fact]
        public void JournalExtBanqueWithGivenKeyIsSavedReadBackAndDeleted()
        {
            using (var uow = Db.Open())
            {
                // The key is supplied here rather than generated, so the query uses 9040 directly.
                var banque = new JournalExtBanque { ID = 9040, NumCheque = "CH-0012", NumCompte = "0012345", TaxeBanque = 1.25m, ChequeRendu = true };
                banque.Save(uow);
                var sql = "SELECT * FROM JournalExtBanque WHERE ID = @p0";
                var loaded = uow.Query<JournalExtBanque>(sql, 9040).Single();
                Assert.Equal(("CH-0012", "0012345", 1.25m, true), (loaded.NumCheque, loaded.NumCompte, loaded.TaxeBanque, loaded.ChequeRendu));

                loaded.MarkAsDelete();
                loaded.Save(uow);
                Assert.Empty(uow.Query<JournalExtBanque>(sql, 9040));
            }
        }

        [Fact]
        public void LoadedJournalSnapshotsItsOldValues()
        {
            using (var uow = Db.Open())
            {
                var journal = new Journal { CaisseID = 3, Vente = 100, Achat = 40 };
                journal.Save(uow);
                var loaded = uow.Query<Journal>("SELECT * FROM JournalInfo INF JOIN Journal T ON T.ID = INF.ID WHERE T.ID = @p0", journal.ID).Single();
                // The Old_ values mirror what was loaded, and with no edits BaseInfoHasChanged
                // stays false.
                Assert.Equal((3, 100m, 40m), (loaded.Old_CaisseID, loaded.Old_Vente, loaded.Old_Achat));
                Assert.False(loaded.BaseInfoHasChanged);
            }
        }
    }
}
