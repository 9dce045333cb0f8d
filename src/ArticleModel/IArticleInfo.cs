/*
 * Declares two read-only contracts. IArticlePrix exposes an article's PrixAchat, PrixVente, gros
 * and special prices plus its Facilite amount, instalment count and advance. IArticleSelection
 * gives a selection row's article, Designation, prices, StockDisponible and Magasin.
 */
namespace ZentaLor.Data.Models.ArticleModel
{
    public interface IArticlePrix
    {
        int ID { get; }

        decimal PrixAchat { get; }

        decimal PrixVente { get; }

        decimal PrixVenteGros { get; }

        decimal PrixVenteSpecial { get; }

        decimal FacilitePrixVente { get; }

        int FaciliteNbEcheances { get; }

        decimal FaciliteMontantAvance { get; }
    }
}

namespace ZentaLor.Data.Models
{
    public interface IArticleSelection
    {
        int ArticleID { get;  }
        string Designation { get; }
        decimal PrixAchat { get; }

        decimal PrixVente { get; }
        decimal PrixVenteGros { get; }
        decimal PrixVenteSpecial { get; }
        decimal StockDisponible { get; }
        int MagasinID { get; }
        string Magasin { get; }
    }
}
