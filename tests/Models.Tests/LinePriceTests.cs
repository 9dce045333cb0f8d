/*
 * Checks the price side of a Balance document line: rounding under Round2DigitPrix, percent and
 * amount discounts, and tax. It also covers price types that charge by unit, pallet or fixed
 * amount, unit price against piece price, and comparison with the last price. Further tests cover
 * instalment terms that recompute one another and saving of the van and instalment extensions.
 * Global settings changed here are reset in finally blocks, and the class is in the Messages
 * collection with the other tests that read posted messages.
 */
using System;
using System.Linq;
using Xunit;
using ZentaLor.Core;
using ZentaLor.Data.Models.BalanceModel;
using ZentaLor.Documents;
using ZentaLor.Messaging;
using ZentaLor.Root;

namespace ZentaLor.Models.Tests
{
    [Collection("Messages")]
    public class LinePriceTests
    {
        [Fact]
        public void PricesDiscountsAndTax()
        {
            // With rounding on, Prix 10.004 is stored as 10.00, and 15 percent gives a Remise of
            // 1.50 per piece. HT is (10.00 - 1.50) × 12 = 102.00, TVA is 19% of that, 19.38, and
            // the total is 121.38.
            Globals.GlobalConfigs.Round2DigitPrix = true;
            try
            {
                var line = new Balance { Prix = 10.004m, QtePiece = 12 };
                line.EditedRemise_P = 15;
                line.TVA = 19;
                Assert.Equal((10.00m, 1.50m, 102.00m, 19.38m, 121.38m), (line.Prix, line.Remise, line.MontantHT, line.MontantTVA, line.Montant));

                var amount = new Balance { Prix = 20, QtePiece = 1 };
                // A discount of 5 on a price of 20 reads back as 25 percent, flagged as an amount,
                // and leaves HT at 15.
                amount.EditedRemise = 5;
                Assert.Equal((25.00m, false, 15.00m), (amount.Remise_P, amount.RemiseEnPourcentage, amount.MontantHT));
                // A discount of 30 exceeds the price, so it is capped at 20, which is 100 percent.
                amount.EditedRemise = 30;
                Assert.Equal((20m, 100m), (amount.Remise, amount.Remise_P));
            }
            finally
            {
                Globals.GlobalConfigs.Round2DigitPrix = false;
            }
            var unrounded = new Balance { Prix = 10.004m, QtePiece = 3 };
            // With rounding off, the price keeps its third decimal: 10.004 × 3 = 30.012.
            Assert.Equal(30.012m, unrounded.MontantHT);
            // A tax rate of 120 is rejected with a plain Exception.
            Assert.Throws<Exception>(() => unrounded.TVA = 120);
        }

        [Fact]
        public void PriceTypesChargeTheirQuantity()
        {
            using (var messages = new Messages())
            {
                // Under TypePrixU only whole units are charged. The entry of 2 pieces is refused
                // with OnlyQteUniteAccepted, and HT is 2 units × 10 = 20.
                var units = new Balance { Prix = 10, QtePieceParUnite = 12, QteUnite = 2, TypePrix = (byte)TypePrix.TypePrixU };
                units.QtePiece = 2;
                var palettes = new Balance { Prix = 10, QtePalette = 3, TypePrix = (byte)TypePrix.TypePrixGros };
                // Under TypePrixGros the edited quantity of 4 lands in QteUnite, while HT is 3
                // pallets × 10 = 30.
                palettes.Supp_EditedQte = 4;
                // TypePrixMontant ignores the quantity: HT is DetectedMontant 100 minus Remise 5,
                // which is 95.
                var montant = new Balance { DetectedMontant = 100, Remise = 5, QtePiece = 7, TypePrix = (byte)TypePrix.TypePrixMontant };
                Assert.Equal((0m, 20m, 4m, 30m, 95m), (units.QtePiece, units.MontantHT, palettes.QteUnite, palettes.MontantHT, montant.MontantHT));
                Assert.Equal(new[] { Msg.OnlyQteUniteAccepted }, messages.Texts);

                var carton = new Balance { QtePieceParUnite = 12, QteUnite = 2, QtePiece = 3 };
                // A unit price of 120 with 12 pieces per unit gives a piece price of 10.00 and
                // sets TypePrix to 7. With 2 units and 3 pieces, HT is (24 + 3) × 10 = 270.
                carton.EditedUnitePrice = 120;
                Assert.Equal((10.00m, (byte)7, 120m, 270.00m), (carton.Prix, carton.TypePrix, carton.EditedUnitePrice, carton.MontantHT));
                // Editing the piece price sets TypePrix back to 0 and recomputes the unit price as
                // 11 × 12 = 132. HT becomes 27 × 11 = 297.
                carton.EditedPrix = 11;
                Assert.Equal(((byte)0, 132m, 297m), (carton.TypePrix, carton.EditedUnitePrice, carton.MontantHT));
            }
        }

        [Fact]
        public void ComparisonWithTheLastPrice()
        {
            // The result describes the current price of 10 against the last one: 12 gives Less, 10
            // gives Equal and 8 gives Great, while a last price of 0 gives None.
            var results = new[] { 0m, 12m, 10m, 8m }.Select(last => new Balance { Prix = 10, DernierPrix = last }.ComprarePrixWithLastPrix).ToArray();
            Assert.Equal(new[] { NumericCompareResult.None, NumericCompareResult.Less, NumericCompareResult.Equal, NumericCompareResult.Great }, results);
        }

        [Fact]
        public void InstalmentTermsStayConsistent()
        {
            var line = new Balance { ExtFacilite = new BalanceExtFacilite { PrixVente = 1000, MontantAvance = 200, NbEcheances = 4, MontantEcheance = 200 } };
            // Five instalments over the price of 1000 less the 200 advance come to (1000 - 200) /
            // 5 = 160 each.
            line.EditedFaciliteNbEcheances = 5;
            Assert.Equal(160m, line.EditedFaciliteMontantEcheance);

            // An advance of 1200, which exceeds the price, is refused. The previous 200 is kept,
            // and the count and instalment are left unchanged.
            line.EditedFaciliteMontantAvance = 1200;
            Assert.Equal((200m, 5, 160m), (line.EditedFaciliteMontantAvance, line.EditedFaciliteNbEcheances, line.EditedFaciliteMontantEcheance));

            // Changing the sale price also sets the line's Prix and recomputes the instalment as
            // (1200 - 200) / 5 = 200.
            line.EditedFacilitePrixVente = 1200;
            Assert.Equal((1200m, 1200m, 200m), (line.Prix, line.PrixVente, line.EditedFaciliteMontantEcheance));

            // Fixing the instalment at 150 recomputes the advance instead: 1200 - 5 × 150 = 450.
            line.EditedFaciliteMontantEcheance = 150;
            Assert.Equal(450m, line.EditedFaciliteMontantAvance);
        }

        [Fact]
        public void ExtensionsAreSavedAndDeletedWithTheirLine()
        {
            using (var uow = Db.Open())
            {
                var line = new Balance
                {
                    MagasinID = 2, NumLotID = 9, InfStock = -1, QtePieceParUnite = 12, QteUnite = 3,
                    ExtVan = new BalanceExtVan { QteUnite = 1 },
                    ExtFacilite = new BalanceExtFacilite { PrixVente = 1000, NbEcheances = 4 }
                };
                // Saving the line also writes the BalanceExtVan and BalanceExtFacilite rows under
                // the line's own ID.
                line.Save(uow);
                Assert.Equal(1m, uow.Query<BalanceExtVan>("SELECT * FROM BalanceExtVan WHERE ID = @p0", line.ID).Single().QteUnite);
                Assert.Equal(4, uow.Query<BalanceExtFacilite>("SELECT * FROM BalanceExtFacilite WHERE ID = @p0", line.ID).Single().NbEcheances);

                var loaded = uow.Query<Balance>("SELECT * FROM BalanceInfo INF JOIN Balance T ON T.ID = INF.ID WHERE T.ID = @p0", line.ID).Single();
                // A loaded line carries old values for store, quantity, stock sign and lot, which
                // are compared against later edits. Qte_OldValue 36 is 3 units × 12 pieces.
                Assert.Equal((2, 36m, (short)-1, 9), (loaded.MagasinID_OldValue, loaded.Qte_OldValue, loaded.InfStock_OldValue, loaded.NumLotID_OldValue));

                line.MarkAsDelete();
                line.Save(uow);
                // Deleting the line removes both extension rows.
                Assert.Equal(0, uow.ExecuteScalar<int>("SELECT (SELECT COUNT(*) FROM BalanceExtVan WHERE ID = @p0) + (SELECT COUNT(*) FROM BalanceExtFacilite WHERE ID = @p0)", line.ID));
            }
        }
    }
}
