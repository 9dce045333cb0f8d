/*
 * Contract for a barcode tied to an article: the code text, its byte type with a readable text
 * form, a reference, a GUID string and the owning article.
 */
using ZentaLor.Data.Schema;

namespace ZentaLor.Data.Models.ArticleModel
{
    public interface IArticleCodeBar
    {
        bool AddRefToIntitule { get; set; }
        object ArticleEntity { get; set; }
        int ArticleID { get; set; }
        string CodeBar { get; set; }
        string Guid { get; set; }
        int ID { get; set; }
        string Ref { get; set; }
        byte TypeCodebarre { get; set; }

        string TypeCodeBarText { get; }
    }
}
