/*
 * Checks the quantity side of a Balance line. The tests cover the quantity expression parser with
 * its pallet, unit and piece terms, the split and maximum rules, and the stock control modes that
 * cap, flag or refuse a quantity. They also cover van unloading, where the quantity left in the
 * van sets the quantity sold, and the packed expiry date and option flags. Most cases read the
 * texts posted to Messages, so the class runs in the Messages collection.
 */
using System;
using Xunit;
using ZentaLor.Data.Models.BalanceModel;
using ZentaLor.Messaging;
using ZentaLor.Qte;
using ZentaLor.Root;
using ZentaLor.Root.Properties.Settings;

namespace ZentaLor.Models.Tests
{
    [Collection("Messages")]
    public class LineQuantityTests
    {
        private static Balance Line(StockControlMode mode = StockControlMode.None)
        {
            // The numbers below rest on 12 pieces per unit and 50 in stock, which means 50 pieces
            // are 4 units and 2 pieces.
            return new Balance { QtePieceParUnite = 12, StockDisponible = 50, StockControlMode = mode };
        }

        [Fact]
        public void QuantityExpressionIsTypedAndShown()
        {
            using (var messages = new Messages())
            {
                var line = Line();
                // "2U+5" is 2 units and 5 pieces, 2 × 12 + 5 = 29. The remainder 50 - 29 = 21
                // shows as "1U+9".
                line.EditedQteExpression = "2U+5";
                Assert.Equal((2m, 5m, 29m, "2U+5"), (line.QteUnite, line.QtePiece, line.Qte, line.EditedQteExpression));
                Assert.Equal(("2U+5", "1U+9"), (line.ResultQteExpression, line.ResteQteExpression));

                // An unreadable expression posts FormuleInterpretationError and clears both the
                // quantity and the text.
                line.EditedQteExpression = "abc";
                Assert.Equal(new[] { Msg.FormuleInterpretationError }, messages.Texts);
                Assert.Equal((0m, ""), (line.Qte, line.EditedQteExpression));

                // Spaces, lower-case letters and a comma decimal are accepted. Since 1.5 units are
                // 18 pieces, the one pallet counts for 30 - 18 = 12 pieces here.
                line.EditedQteExpression = " 1p + 1,5u ";
                Assert.Equal((1m, 1.5m, 30m), (line.QtePalette, line.QteUnite, line.Qte));
                line.EditedQteExpression = "";
                Assert.Equal(0m, line.Qte);
            }
        }

        [Fact]
        public void SplitAndMaximumRules()
        {
            using (var messages = new Messages())
            {
                var line = Line();
                // A fractional piece count is refused with ArticleDontAcceptVracQte until
                // QteCanSplited is set.
                line.EditedQtePiece = 2.5m;
                Assert.Equal(0m, line.QtePiece);
                line.QteCanSplited = true;
                line.EditedQtePiece = 2.5m;
                Assert.Equal(2.5m, line.QtePiece);

                line.QteCanSplited = false;
                // IgnoreQtePieceCanSplited lets a fractional unit through even with splitting off.
                // It is global, hence the reset in finally.
                MachineSettings.IgnoreQtePieceCanSplited = true;
                try
                {
                    line.EditedQteUnite = 0.5m;
                    Assert.Equal(0.5m, line.QteUnite);
                }
                finally
                {
                    MachineSettings.IgnoreQtePieceCanSplited = false;
                }

                // A pallet count of MAX_QTE is refused with MaxQte, and the pallet count stays 0.
                line.EditedQtePalette = Globals.MAX_QTE;
                Assert.Equal(0m, line.QtePalette);
                Assert.Equal(new[] { Msg.ArticleDontAcceptVracQte, Msg.MaxQte }, messages.Texts);
            }
        }

        [Fact]
        public void StockControlModes()
        {
            using (var messages = new Messages())
            {
                var blocked = Line(StockControlMode.Bloquer);
                // Bloquer caps the request at the stock: 5 units (60 pieces) becomes 50 pieces,
                // that is 4 units and 2 pieces, and StockOut is posted.
                blocked.EditedQteUnite = 5;
                Assert.Equal((4m, 2m, 50m), (blocked.QteUnite, blocked.QtePiece, blocked.Qte));
                var palettes = Line(StockControlMode.Bloquer);
                palettes.QteUniteParPalette = 4;
                // With 4 units a pallet, 2 pallets (96 pieces) exceed the 50, so the line keeps 1
                // pallet (48 pieces) plus the 2 remaining pieces.
                palettes.EditedQtePalette = 2;
                Assert.Equal((1m, 0m, 2m), (palettes.QtePalette, palettes.QteUnite, palettes.QtePiece));

                var signaled = Line(StockControlMode.Signaler);
                // Signaler keeps the excess quantity and only sets StockDepassedError, posting no
                // message.
                signaled.EditedQteUnite = 5;
                Assert.Equal((5m, true), (signaled.QteUnite, signaled.StockDepassedError));

                var disabled = Line(StockControlMode.SelonArticle);
                // SelonArticle refuses the entry and posts StockDisabled.
                disabled.EditedQtePiece = 3;
                Assert.Equal(0m, disabled.QtePiece);

                var free = Line();
                free.EditedQteUnite = 5;
                var service = Line(StockControlMode.Bloquer);
                // With TypeProduit 3, 70 pieces pass under Bloquer even though the stock is 50.
                service.TypeProduit = 3;
                service.EditedQtePiece = 70;
                Assert.Equal((5m, 70m), (free.QteUnite, service.QtePiece));
                Assert.Equal(new[] { Msg.StockOut, Msg.StockOut, Msg.StockDisabled }, messages.Texts);
            }
        }

        [Fact]
        public void VanUnloading()
        {
            using (var messages = new Messages())
            {
                var line = Line();
                line.editedQteType = Balance.EditedQteType.VanDechargemet;
                line.ExtVan = new BalanceExtVan();
                // In unloading mode the entry is what stays in the van: 1 unit (12 pieces) left
                // means 50 - 12 = 38 pieces sold.
                line.EditedQteResteExpression = "1U";
                Assert.Equal((38m, 1m, 12m, "1U"), (line.Qte, line.ExtVan.QteUnite, line.QteReste, line.EditedQteResteExpression));

                line.StockDisponible = 60;
                // After the stock rises to 60, ResetQteFromReste recomputes 60 - 12 = 48 and
                // returns true.
                Assert.True(line.ResetQteFromReste());
                Assert.Equal(48m, line.Qte);

                // Entering the sold quantity updates the rest instead: 60 - 24 = 36.
                line.EditedQteExpression = "2U";
                Assert.Equal((24m, 36m), (line.Qte, line.QteReste));

                // A rest of 6 units (72 pieces) above the stock of 60 posts StockOut and clears
                // the quantity, the rest, the van units and the text.
                line.EditedQteResteExpression = "6U";
                Assert.Equal(new[] { Msg.StockOut }, messages.Texts);
                Assert.Equal((0m, 0m, 0m, ""), (line.Qte, line.QteReste, line.ExtVan.QteUnite, line.EditedQteResteExpression));
                line.ExtVan.QteUnite = 6;
                // With the same 6 units set directly, ResetQteFromReste returns false and leaves
                // both quantities at 0.
                Assert.False(line.ResetQteFromReste());
                Assert.Equal((0m, 0m), (line.Qte, line.QteReste));
            }
        }

        [Fact]
        public void ExpiryDateAndFlags()
        {
            var line = Line();
            // An unset expiry date reads back as a fixed far-future default, and a set date is
            // stored as a packed yymmdd number, as 240305 shows.
            Assert.Equal(new DateTime(2050, 12, 31), line.EditedDatePeremption);
            line.EditedDatePeremption = new DateTime(2024, 3, 5);
            Assert.Equal(240305, line.DatePeremption);

            // Clearing Retour after setting UniteGratuite leaves only the UniteGratuit flag, so
            // each option toggles its own bit of BalanceRecordInfo.
            line.Retour = true;
            line.UniteGratuite = true;
            line.Retour = false;
            Assert.Equal((byte)BalanceRecordOptions.UniteGratuit, line.BalanceRecordInfo);
        }
    }
}
