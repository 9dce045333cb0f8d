/*
 * A plain data holder with no behavior for one dated line of an article movement listing. The
 * entry, exit and stock groups each carry a quantity expression string, a unit price and an
 * amount. The numeric quantities and the piece-per-unit and unit-per-pallet factors are kept
 * separately.
 */
using System;

namespace ZentaLor.Data.Models.Reporting
{
    public class ArticleMovementPrintItem
    {
        public DateTime Date { get; set; }

        public string CodeDocument_Entree { get; set; }
        public string QteExpression_Entree { get; set; }
        public decimal PrixUnitaire_Entree { get; set; }
        public decimal Montant_Entree { get; set; }

        public string QteExpression_Sortie { get; set; }
        public string CodeDocument_Sortie { get; set; }
        public decimal PrixUnitaire_Sortie { get; set; }
        public decimal Montant_Sortie { get; set; }

        public string QteExpression_Stock { get; set; }
        public decimal PrixUnitaire_Stock { get; set; }
        public decimal Montant_Stock { get; set; }

        public decimal Qte_Entree { get; set; }
        public decimal Qte_Sortie { get; set; }
        public decimal Qte_Stock { get; set; }

        public decimal PieceParUnite { get; set; }
        public decimal UniteParPalette { get; set; }

        public int infStock { get; set; }
    }
}
