/*
 * Runs everything on one open connection, in an order that matters: each save fills in the ID that
 * the later query, entry and balance queries bind as @p0. Messages that the library raises are
 * printed to the console through the event handler.
 */
using System;
using System.Linq;
using ZentaLor.Data.Core;
using ZentaLor.Data.Models.CaisseModel;
using ZentaLor.Data.Models.JournalModel;
using ZentaLor.Data.Models.TierModel;
using ZentaLor.Messaging;

namespace ZentaLor.Demo
{
    /// <summary>
    /// Saves a tier and a register in the database named "Default" in App.config, reads the tier
    /// back and prints it, then posts a sale and prints the balances.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            MessageViewer.MessageRaised += (code, text, exception) => Console.WriteLine("Message " + code + ": " + text);
            using (var uow = new UnitOfWork())
            {
                // The first save of each type creates its tables over this connection, so the
                // connection must be open before any Save.
                uow.Open();
                var tier = new Tier { RaisonSociale = "Acme" };
                tier.Save(uow);
                var caisse = new Caisse { Intitule = "Caisse principale" };
                caisse.Save(uow);
                var loaded = uow.Query<Tier>("SELECT * FROM TierInfo INF JOIN Tier T ON T.ID = INF.ID WHERE T.ID = @p0", tier.ID).Single();
                Console.WriteLine("Tier read back: " + loaded);
                Console.WriteLine("Register saved: " + caisse.ID + "=>" + caisse.Intitule);

                new Journal { TierID = tier.ID, CaisseID = caisse.ID, Vente = 1000, Versement = 300 }.Save(uow);
                // A SUM over no matching rows is NULL, which ExecuteScalar returns as 0.
                Console.WriteLine("Sale of 1000 paid 300: tier balance " + uow.ExecuteScalar<decimal>("SELECT SUM(Solde) FROM TmpSolde WHERE TierID = @p0", tier.ID)
                    + ", register balance " + uow.ExecuteScalar<decimal>("SELECT SUM(Solde) FROM TmpCaisse WHERE CaisseID = @p0", caisse.ID));
            }
        }
    }
}
