/*
 * Covers JournalExtEcheance, an instalment that is tied to a journal entry once it is settled. The
 * tests follow that entry as it is created, updated and removed with the instalment, read the
 * register back through it, and save the instalment as a child of a Journal. They also check
 * ToJournal and Reste in memory. Each test uses its own tier IDs, so the TmpSolde sums it reads do
 * not include rows written by another test.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZentaLor.Data.Core;
using ZentaLor.Data.Models.AgentModel;
using ZentaLor.Data.Models.JournalModel;
using ZentaLor.Root;

namespace ZentaLor.Models.Tests
{
    public class InstalmentTests
    {
        private static Journal Entry(UnitOfWork uow, int id)
        {
            // SingleOrDefault returns null once the entry has been deleted, which the first test
            // relies on.
            return uow.Query<Journal>("SELECT * FROM JournalInfo INF JOIN Journal T ON T.ID = INF.ID WHERE T.ID = @p0", id).SingleOrDefault();
        }

        [Fact]
        public void SettledInstalmentKeepsItsOwnJournalEntry()
        {
            using (var uow = Db.Open())
            {
                var echeance = new JournalExtEcheance { TierID = 9101, DocumentID = 55, CaisseID = 9104, Regularisee = true, Montant = 200 };
                echeance.Save(uow);
                var entry = Entry(uow, echeance.JournalID);
                // A settled instalment of 200 produces a Comptable entry of subtype Versement
                // carrying its tier, document and register, and the tier balance falls by 200.
                Assert.Equal((200m, 9101, 55, 9104, (byte)Document.TypeDocument.Comptable, (byte)Compta.TypeOperation.Versement),
                    (entry.Versement, entry.TierID, entry.DocumentID, entry.CaisseID, entry.TypeDocument, entry.SubTypeDocument));
                Assert.Equal(-200m, Db.TierSolde(uow, 9101));

                int journalID = echeance.JournalID;
                // Changing the amount keeps the same JournalID and rewrites that entry's Versement
                // to 150.
                echeance.Montant = 150;
                echeance.Save(uow);
                Assert.Equal((journalID, 150m), (echeance.JournalID, Entry(uow, journalID).Versement));

                // A negative amount switches the entry's subtype to Depense.
                echeance.Montant = -30;
                echeance.Save(uow);
                Assert.Equal((byte)Compta.TypeOperation.Depense, Entry(uow, journalID).SubTypeDocument);

                // Unsettling the instalment deletes the entry, sets JournalID to -1 and returns
                // the tier balance to 0.
                echeance.Regularisee = false;
                echeance.Save(uow);
                Assert.Equal(-1, echeance.JournalID);
                Assert.Null(Entry(uow, journalID));
                Assert.Equal(0m, Db.TierSolde(uow, 9101));
            }
        }

        [Fact]
        public void LoadedInstalmentReadsItsRegisterFromItsEntry()
        {
            using (var uow = Db.Open())
            {
                var settled = new JournalExtEcheance { TierID = 9102, CaisseID = 9104, Regularisee = true, Montant = 10 };
                var open = new JournalExtEcheance { TierID = 9102, CaisseID = 9106 };
                settled.Save(uow);
                open.Save(uow);
                var entry = Entry(uow, settled.JournalID);
                // The entry is moved to register 9105 after saving. The settled instalment then
                // reports 9105 from its entry, while the open one keeps its own 9106.
                entry.CaisseID = 9105;
                entry.Save(uow);

                var sql = "SELECT * FROM JournalExtEcheance WHERE ID = @p0";
                Assert.Equal(9105, uow.Query<JournalExtEcheance>(sql, settled.ID).Single().CaisseID);
                Assert.Equal(9106, uow.Query<JournalExtEcheance>(sql, open.ID).Single().CaisseID);
            }
        }

        [Fact]
        public void JournalSavesItsInstalmentsWithItsDocument()
        {
            using (var uow = Db.Open())
            {
                var echeance = new JournalExtEcheance { TierID = 9103, MontantPrevue = 100 };
                // Saving the journal also saves the child instalment and copies the journal's
                // DocumentID, 321, onto it.
                new Journal { DocumentID = 321, EcheancesChildCollection = new List<JournalExtEcheance> { echeance } }.Save(uow);
                Assert.Equal(321, uow.Query<JournalExtEcheance>("SELECT * FROM JournalExtEcheance WHERE ID = @p0", echeance.ID).Single().DocumentID);
            }
        }

        [Fact]
        public void ToJournalAndReste()
        {
            // ToJournal stamps the current agent as both creator and last modifier, so the agent
            // is set beforehand. It stays set in this static afterwards.
            Settings.CurrentAgent = new Agent { ID = 12 };
            var echeance = new JournalExtEcheance { TierID = 3, CaisseID = 2, MontantPrevue = 100, Montant = 80 };
            var j = echeance.ToJournal();
            Assert.Equal((12, 12, 3, 2, 80m, (byte)Compta.TypeOperation.Versement), (j.AgentCreationID, j.AgentDernModificationID, j.TierID, j.CaisseID, j.Versement, j.SubTypeDocument));

            // Reste shows "-" while unsettled or when paid equals planned. Otherwise it shows the
            // difference in N2, with a "+" prefix when overpaid: 80 against 100 gives -20.00, and
            // 120 gives +20.00.
            Assert.Equal("-", echeance.Reste);
            echeance.Regularisee = true;
            Assert.Equal((80m - 100m).ToString("N2"), echeance.Reste);
            echeance.Montant = 120;
            Assert.Equal("+" + 20m.ToString("N2"), echeance.Reste);
            echeance.Montant = 100;
            Assert.Equal("-", echeance.Reste);
        }
    }
}
