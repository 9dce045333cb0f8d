/*
 * Checks display-only members of the models, starting with which icon array each property returns
 * for a given state. It then covers text and trace values built from a Tier, the Transport total
 * before and after a database round trip, the promotion string under invariant culture, and
 * WebArticlePack.HasData. Icons are compared by reference, which works because ImagesBytes and the
 * PngList defaults hold a distinct array per icon.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;
using ZentaLor.Core.WebApi;
using ZentaLor.Data.Models.ArticleModel;
using ZentaLor.Data.Models.ArticleWebModel;
using ZentaLor.Data.Models.BalanceModel;
using ZentaLor.Data.Models.BanqueModel;
using ZentaLor.Data.Models.CaisseModel;
using ZentaLor.Data.Models.DocumentModel;
using ZentaLor.Data.Models.JournalModel;
using ZentaLor.Data.Models.TierModel;
using ZentaLor.Root;
using ZentaLor.Tiers;

namespace ZentaLor.Models.Tests
{
    public class DisplayTests
    {
        [Fact]
        public void IconsAreChosenByState()
        {
            Assert.Same(ImagesBytes.Caisse_16, new Caisse().CaisseIcon);
            // TypeCaisse 2 selects the account icon, while a default Caisse gets the register
            // icon.
            Assert.Same(ImagesBytes.Compte_16, new Caisse { TypeCaisse = 2 }.CaisseIcon);
            Assert.Same(BanquePng.Default[3], new Banque { IconID = 3 }.Icon);
            Assert.Same(BanquePng.Default[2], new Tier { BanqueIconID = 2 }.BanqueIcon);

            // The relation icon follows BaseRelationID. Setting IconID 1 replaces it with
            // TierPng.Default[1], and an unset relation (0) gives null.
            Assert.Same(ImagesBytes.Client_24, new Tier { BaseRelationID = TypeTier.Client }.RelationIcon);
            Assert.Same(ImagesBytes.ClientIndirect_16px, new Tier { BaseRelationID = TypeTier.ClientIndirect }.RelationIcon);
            Assert.Same(TierPng.Default[1], new Tier { BaseRelationID = TypeTier.Client, IconID = 1 }.RelationIcon);
            Assert.Null(new Tier().RelationIcon);

            // With alert threshold 5 and notification threshold 10: stock -1 gives the red
            // exclamation, 0 the flat icon, 2 the alert icon, 6 the notification icon and 20 the
            // OK icon.
            var stock = new[] { -1m, 0m, 2m, 6m, 20m }.Select(s => new Balance { StockDisponible = s, SeuilAlerte = 5, SeuilNotification = 10 }.StockDisponibleIcon);
            Assert.True(new[] { ImagesBytes.Exclamation_Red_16, ImagesBytes.Stock_Plat, ImagesBytes.Stock_Alert, ImagesBytes.Stock_Notif, ImagesBytes.Stock_Ok }.SequenceEqual(stock));
            // TypeProduit 3 selects the service icon.
            Assert.Same(ImagesBytes.Service_16, new Balance { TypeProduit = 3 }.StockDisponibleIcon);

            // Against a planned 100: settled at 100 shows the instalment icon, at 0 the alert
            // icon, at 40 the notification icon and at 120 the OK icon. An unsettled entry gives
            // null.
            var facilite = new[] { (true, 100m), (true, 0m), (true, 40m), (true, 120m), (false, 100m) }
                .Select(e => new JournalExtEcheance { Regularisee = e.Item1, Montant = e.Item2, MontantPrevue = 100 }.FaciliteStat);
            Assert.True(new[] { ImagesBytes.VersementEcheance_16, ImagesBytes.Stock_Alert, ImagesBytes.Stock_Notif, ImagesBytes.Stock_Ok, null }.SequenceEqual(facilite));

            // Two journals with an unset TypeDocument return the same icon array, while
            // TypeDocument 1 returns a different one.
            var unset = new Journal().TypeDocumentIcon;
            Assert.Same(unset, new Journal().TypeDocumentIcon);
            Assert.NotSame(unset, new Journal { TypeDocument = 1 }.TypeDocumentIcon);
        }

        [Fact]
        public void ComputedMembers()
        {
            // MaxCredit 1234.56 reads back as 1235, so the value is rounded to a whole number.
            var tier = new Tier { ID = 12, RaisonSociale = "Acme", RaisonSocialeAr = "أكمي", MaxCredit = 1234.56m };
            var trace = tier.ToDeletedTrace();
            Assert.Equal(("12=>Acme", "Acme", "أكمي", 1235m), (tier.ToString(), tier.DisplayName, tier.DisplayNameAr, tier.MaxCredit));
            // The deleted trace carries table code 3, the tier's ID and both of its names.
            Assert.Equal(((byte)3, 12, "Acme", "أكمي"), (trace.TableID, trace.ID, trace.Caption1, trace.Caption2));

            // The expected 175.75 matches 100.004 + 20.50 + 15.25 + 40 = 175.754 rounded to two
            // places, so CoutMarge 9 is not added to the total here.
            var transport = new Transport { CodeDocument = "T1", CoutCarburant = 100.004m, CoutChargement = 20.50m, CoutDechargement = 15.25m, CoutFraisMission = 40m, CoutMarge = 9 };
            Assert.Equal(175.75m, transport.Total);
            using (var uow = Db.Open())
            {
                transport.Save(uow);
                // Saving and reloading returns the same 175.75, so the total survives the database
                // round trip.
                Assert.Equal(175.75m, uow.Query<Transport>("SELECT * FROM Transport WHERE ID = @p0", transport.ID).Single().Total);
            }

            var culture = CultureInfo.CurrentCulture;
            // Invariant culture fixes the month names and the decimal point. The finally restores
            // the thread's culture, because CurrentCulture is per-thread state that later tests on
            // the same thread would inherit.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var promotion = new ArticlePromotion { Du = new DateTime(2024, 3, 1), Au = new DateTime(2024, 3, 31), PrixDetail = 12.5m };
                // The dates are written as dd/MMM/yyyy and joined by "=>", and the price is
                // appended with two decimals and no separator.
                Assert.Equal("01/Mar/2024=>31/Mar/202412.50", promotion.ToString());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            var pack = new WebArticlePack();
            pack.ArticlesToCheck.Add(new WebTraceObject());
            // Entries in ArticlesToCheck alone do not count as data, but one entry in Articles
            // does.
            Assert.False(pack.HasData());
            pack.Articles.Add(new ZentaLor.Data.Models.ArticleWebModel.Article());
            Assert.True(pack.HasData());
        }
    }
}
