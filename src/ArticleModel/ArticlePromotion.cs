/*
 * Defines ArticlePromotion, a row that ties an article (ArticleID) to a promotion running from Du
 * to Au, with an activation flag, a quantity and, for each price tier (detail, gros, special,
 * carton), both a price and a percentage. Its static constructor registers the row command and
 * schema for the "ArticlePromotion" key before the type is first used. Every setter routes through
 * SetPropertyValue. ToString builds a short label from both dates and the detail price.
 */
using ZentaLor.Data;
using ZentaLor.Data.Core;
using ZentaLor.Data.Schema;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ZentaLor.Data.Models.ArticleModel
{
    [TableIDEntity(2)]
    [SupportChangesAlertingEntity]
    public class ArticlePromotion : BaseEntity, IID
    {
        static ArticlePromotion()
        {
            TablesMetaInfoRepository.Default["ArticlePromotion"].Command = DbFactory.Default.CreateRowCommand<ArticlePromotion>();
            TablesMetaInfoRepository.Default["ArticlePromotion"].Schema = DbFactory.Default.CreateSchema<ArticlePromotion>();
        }
        private int _ID = -1;
        [PrimaryKey(AutoGenerate = true)]
        [Display(AutoGenerateField = false)]
        public int ID
        {
            get { return _ID; }
            set { SetPropertyValue(nameof(ID), ref _ID, value); }
        }
        private int _articleID;
        [Display(AutoGenerateField = false)]
        public int ArticleID
        {
            get { return _articleID; }
            set { SetPropertyValue(nameof(ArticleID), ref _articleID, value); }
        }
        /// <summary>
        /// Starts at -1, unlike ArticleID, whose field starts at 0.
        /// </summary>
        private int _fromBalanceID = -1;
        [Display(AutoGenerateField = false)]
        public int FromBalanceID
        {
            get { return _fromBalanceID; }
            set { SetPropertyValue(nameof(FromBalanceID), ref _fromBalanceID, value); }
        }
        private bool _activee;
        [Display(AutoGenerateField = false)]
        public bool Activee
        {
            get { return _activee; }
            set { SetPropertyValue(nameof(Activee), ref _activee, value); }
        }
        /// <summary>
        /// Du and Au are each taken from DateTime.Now when the instance is built, so a new
        /// promotion starts and ends at nearly the same instant, time of day included.
        /// </summary>
        private DateTime _du = DateTime.Now;
        public DateTime Du
        {
            get { return _du; }
            set { SetPropertyValue(nameof(Du), ref _du, value); }
        }
        private DateTime _au = DateTime.Now;
        public DateTime Au
        {
            get { return _au; }
            set { SetPropertyValue(nameof(Au), ref _au, value); }
        }
        private decimal _qte;
        [DefaultValue("0")]
        public decimal Qte
        {
            get { return _qte; }
            set { SetPropertyValue(nameof(Qte), ref _qte, value); }
        }
        private decimal _prixDetail;
        [DefaultValue("0")]
        public decimal PrixDetail
        {
            get { return _prixDetail; }
            set { SetPropertyValue(nameof(PrixDetail), ref _prixDetail, value); }
        }
        
        /// <summary>
        /// Each tier has a price and a separate percentage field, and nothing in this class derives
        /// one from the other.
        /// </summary>
        private decimal _prixDetailPourcentage;

        [DefaultValue("0")]
        public decimal PrixDetailPourcentage
        {
            get { return _prixDetailPourcentage; }
            set { SetPropertyValue(nameof(PrixDetailPourcentage), ref _prixDetailPourcentage, value); }
        }
        private decimal _prixGros;
        [DefaultValue("0")]
        public decimal PrixGros
        {
            get { return _prixGros; }
            set { SetPropertyValue(nameof(PrixGros), ref _prixGros, value); }
        }
        private decimal _prixGrosPourcentage;

        [DefaultValue("0")]
        public decimal PrixGrosPourcentage
        {
            get { return _prixGrosPourcentage; }
            set { SetPropertyValue(nameof(PrixGrosPourcentage), ref _prixGrosPourcentage, value); }
        }
        private decimal _prixSpecialPourcentage;
        [DefaultValue("0")]
        public decimal PrixSpecialPourcentage
        {
            get { return _prixSpecialPourcentage; }
            set { SetPropertyValue(nameof(PrixSpecialPourcentage), ref _prixSpecialPourcentage, value); }
        }
        
        private decimal _prixSpecial;
        [DefaultValue("0")]
        public decimal PrixSpecial
        {
            get { return _prixSpecial; }
            set { SetPropertyValue(nameof(PrixSpecial), ref _prixSpecial, value); }
        }
        private decimal _prixCartonPourcentage;
        [DefaultValue("0")]
        public decimal PrixCartonPourcentage
        {
            get { return _prixCartonPourcentage; }
            set { SetPropertyValue(nameof(PrixCartonPourcentage), ref _prixCartonPourcentage, value); }
        }
        private decimal _prixCarton;
        [DefaultValue("0")]
        public decimal PrixCarton

        {
            get { return _prixCarton; }
            set { SetPropertyValue(nameof(PrixCarton), ref _prixCarton, value); }
        }

        public override string ToString()
        {
            // The current culture sets the month abbreviation and the number format. The N2 price
            // follows the end date with no separator, so a price of 12.5 appends "12.50" directly
            // after the year.
            return Du.ToString("dd/MMM/yyyy") + "=>" + Au.ToString("dd/MMM/yyyy") + PrixDetail.ToString("N2");
        }

    }
}
