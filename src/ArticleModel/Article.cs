namespace ZentaLor.Data.Models.ArticleModel
{
    /// <summary>
    /// An article of the catalogue, as lines and web packs refer to it.
    /// </summary>
    public class Article { }
}
