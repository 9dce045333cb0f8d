/*
 * Defines the data carried in one web exchange of articles: a pack of articles, photos and
 * trace-object lists for deletion, checking and not-found entries, plus a web-side article with
 * prices, promotion date, photo bytes and version counters. Every list starts empty, so callers
 * can add items without null checks.
 */
using ZentaLor.Core.WebApi;
using System;
using System.Collections.Generic;

namespace ZentaLor.Data.Models.ArticleWebModel
{
    public class WebArticlePack
    {
        public List<Article> Articles { get; set; } = new List<Article>();
        public List<Photo> Photos { get; set; } = new List<Photo>();
        public List<WebTraceObject> ArticlesToDelete { get; set; } = new List<WebTraceObject>();
        public List<WebTraceObject> ArticlesToCheck { get; set; } = new List<WebTraceObject>();
        public List<WebTraceObject> NotFoundArticles { get; set; } = new List<WebTraceObject>();
        /// <summary>
        /// Returns true when Articles, Photos or ArticlesToDelete has items; ArticlesToCheck and
        /// NotFoundArticles are not counted, so a pack holding only two not-found entries gives
        /// false.
        /// </summary>
        public bool HasData()
        {
            if (Articles.Count > 0 || Photos.Count > 0 || ArticlesToDelete.Count > 0)
            {
                return true;
            }
            return false;
        }
    }

    public class Article
    {
        public ZentaLor.Data.Models.ArticleModel.Article Parrent;
        public int ID { get; set; }
        public string Guid { get; set; }
        public string Designation { get; set; }
        public string DesignationAr { get; set; }
        public decimal PieceParUnite { get; set; }
        public decimal PrixAchat { get; set; }
        public decimal PrixVente { get; set; }
        public bool isPromotion { get; set; }
        public DateTime DateLimit { get; set; }
        public byte[] Photo { get; set; }
        public int Version { get; set; } = 0;
        public int VersionPhoto { get; set; } = 0;
        public bool VersionMobile { get; set; } = false;
    }
}
