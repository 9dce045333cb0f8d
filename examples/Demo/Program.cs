using System;
using System.Linq;
using ZentaLor.Data.Core;
using ZentaLor.Data.Models.CaisseModel;
using ZentaLor.Data.Models.TierModel;
using ZentaLor.Messaging;

namespace ZentaLor.Demo
{
    /// <summary>
    /// Saves a tier and a register in the database named "Default" in App.config, reads the tier
    /// back and prints it.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            MessageViewer.MessageRaised += (code, text, exception) => Console.WriteLine("Message " + code + ": " + text);
            using (var uow = new UnitOfWork())
            {
                uow.Open();
                var tier = new Tier { RaisonSociale = "Acme" };
                tier.Save(uow);
                var caisse = new Caisse { Intitule = "Caisse principale" };
                caisse.Save(uow);
                var loaded = uow.Query<Tier>("SELECT * FROM TierInfo INF JOIN Tier T ON T.ID = INF.ID WHERE T.ID = @p0", tier.ID).Single();
                Console.WriteLine("Tier read back: " + loaded);
                Console.WriteLine("Register saved: " + caisse.ID + "=>" + caisse.Intitule);
            }
        }
    }
}
