/*
 * Holds one article's selection data as a flat set of settable properties with no logic of its
 * own: stock, several price tiers, instalment figures, packaging quantities, stock-control
 * settings and the last price with its display text. Each instance can point back to its
 * Container.
 */
using ZentaLor.Qte;

namespace ZentaLor.Data.Models.BalanceModel
{
    public class ArticleSelection
    {
        /// <summary>
        /// Back-reference to the holding container. Nothing here sets it, so it stays null until a
        /// caller assigns it.
        /// </summary>
        public ArticleSelectionContainer Container { get; set; }
        public int NumOrdre { get; set; }

        public int ArticleID { get; set; }
        public int MagasinID { get; set; }
        public int MagasinBackColor { get; set; }
        public string Magasin { get; set; }
        public decimal StockDisponible { get; set; }
        public string Code { get; set; }
        public string CodeFam { get; set; }
        public string Designation { get; set; }
        public decimal PrixAchat { get; set; }
        public decimal Prix { get; set; }
        public bool PrixVenteEqualPrixRef { get; set; }
        public bool PrixVenteInfPrixRef { get; set; }
        public decimal PrixVente { get; set; }
        public decimal PrixVenteGros { get; set; }
        public decimal PrixVenteSpecial { get; set; }
        public decimal PrixVenteExtra { get; set; }
        public decimal PrixVenteCarton { get; set; }

        public decimal FacilitePrixVente { get; set; }
        public decimal FaciliteMontantAvance { get; set; }
        public decimal FaciliteMontantEcheance { get; set; }
        public decimal FaciliteNbEcheances { get; set; }

        public decimal QtePieceParUnite { get; set; }
        public decimal QteUniteParPalette { get; set; }
        public decimal Poids { get; set; }
        public decimal Volume { get; set; }

        /// <summary>
        /// Starts as StockControlMode.Global for every new instance unless a caller overrides it.
        /// </summary>
        public StockControlMode StockControlMode { get; set; } = StockControlMode.Global;
        public bool StockEnabled { get; set; }
        public int SeuilAlerte { get; set; }
        public decimal SeuilNotification { get; set; }
        public bool AlignerQteAuCarton { get; set; }

        public decimal NbPiecesVersGros { get; set; }
        public decimal NbPiecesVersSpecial { get; set; }

        /// <summary>
        /// Kept as text separately from StockDisponible. This class does not compute one from the
        /// other, so callers must keep both in step.
        /// </summary>
        public string StockDisponibleExpression { get; set; }
        public string Codebar { get; set; }

        public decimal DernierPrix { get; set; }
        public string TxtDernierPrix { get; set; }
        public string TxtDateDernierPrix { get; set; }

    }
}
