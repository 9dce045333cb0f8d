/*
 * Provides two WPF list containers that number their items, and two persisted stock tables. Each
 * container wraps a BindingList in a BindingListCollectionView and stamps every added item with a
 * back-reference and a running order number. The entities follow the balance-extension pattern: a
 * static constructor registers the row command and schema under the class name, and setters skip
 * SetPropertyValue when the value is unchanged. Their quantities are rounded to three decimals on
 * write.
 */
using ZentaLor.Data.Core;
using ZentaLor.Data.Schema;
using System;
using System.Linq.Expressions;
using System.Data.Common;

using ZentaLor.Root;
using ZentaLor.Data.Models;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using System.Windows.Interop;
using System.Net.NetworkInformation;
using System.IO.Compression;
using Newtonsoft.Json;
namespace ZentaLor.Data.Models.BalanceModel
{
    public class BalanceContainer
    {
        /// <summary>
        /// Next order number handed out by Add. It starts at 0 and is never reset, not even by
        /// Clear.
        /// </summary>
        private int numOrdre = 0;
        /// <summary>
        /// Defaults to true; nothing in this class reads it.
        /// </summary>
        public bool isForfait { get; set; } = true;

        public BalanceContainer()
        {
            Collection = new BindingList<Balance>();
            CollectionView = new System.Windows.Data.BindingListCollectionView(Collection);
        }
        public BindingList<Balance> Collection { get; private set; }
        public System.Windows.Data.BindingListCollectionView CollectionView { get; private set; }
        /// <summary>
        /// Sets the back-reference and the order number before inserting, so handlers of the list's
        /// ListChanged event already see both on the new item. Three adds on a new container give
        /// NumOrdre 0, 1 and 2.
        /// </summary>
        public void Add(Balance be)
        {
            be.Container = this;
            be.NumOrdre = numOrdre++;
            Collection.Add(be);
        }

        /// <summary>
        /// Empties the list but keeps the counter: after items 0, 1 and 2 are added and cleared,
        /// the next item gets 3. A new view replaces CollectionView, so code holding the previous
        /// view still has the old instance.
        /// </summary>
        public void Clear()
        {
            Collection.Clear();
            CollectionView = new System.Windows.Data.BindingListCollectionView(Collection);
        }
    }

    /// <summary>
    /// Same structure for ArticleSelection items, with a counter independent of BalanceContainer's.
    /// </summary>
    public class ArticleSelectionContainer
    {
        private int numOrdre = 0;
        public bool isForfait { get; set; } = true;

        public ArticleSelectionContainer()
        {
            Collection = new BindingList<ArticleSelection>();
            CollectionView = new System.Windows.Data.BindingListCollectionView(Collection);
        }
        public BindingList<ArticleSelection> Collection { get; private set; }
        public System.Windows.Data.BindingListCollectionView CollectionView { get; private set; }
        public void Add(ArticleSelection be)
        {
            be.Container = this;
            be.NumOrdre = numOrdre++;
            Collection.Add(be);
        }

        public void Clear()
        {
            Collection.Clear();
            CollectionView = new System.Windows.Data.BindingListCollectionView(Collection);
        }
    }






    [TableIDEntity(44)]
    public class StockPoint : BaseEntity, IID
    {
        #region Static
        static StockPoint() { TablesMetaInfoRepository.Default[nameof(StockPoint)].Command = DbFactory.Default.CreateRowCommand<StockPoint>(); TablesMetaInfoRepository.Default[nameof(StockPoint)].Schema = DbFactory.Default.CreateSchema<StockPoint>(); }

        #endregion
        #region Fields       
        private int _ID;
        private int _balanceID = -1;
        private int _articleID = -1;
        private int _magasinID = -1;
        private decimal _qte;
        private decimal _qteEcart;
        private string _observation;
        private DateTime _checkDate = DateTime.Now;
        #endregion
        #region Constructors 
        /// <summary>
        /// CheckDate is set twice. The field initializer stores DateTime.Now, then this constructor
        /// assigns DateTime.Now again through the property, which calls SetPropertyValue only if
        /// the two readings differ.
        /// </summary>
        public StockPoint()
        {
            CheckDate = DateTime.Now;
        }
        #endregion
        #region Propreties
        #region PrimaryKey
        [PrimaryKey(AutoGenerate = true)]
        public int ID { get { return _ID; } set { if (_ID == value) return; SetPropertyValue(nameof(ID), ref _ID, value); } }
        #endregion
        #region ForeignKey&Reference
        public int BalanceID { get { return _balanceID; } set { if (_balanceID == value) return; SetPropertyValue(nameof(BalanceID), ref _balanceID, value); } }
        [Indexed]
        public int ArticleID { get { return _articleID; } set { if (_articleID == value) return; SetPropertyValue(nameof(ArticleID), ref _articleID, value); } }
        [Indexed]
        public int MagasinID { get { return _magasinID; } set { if (_magasinID == value) return; SetPropertyValue(nameof(MagasinID), ref _magasinID, value); } }
        #endregion

        /// <summary>
        /// Both quantities round to three decimals after the equality check, so writing 1.23456
        /// stores 1.235.
        /// </summary>
        public decimal Qte { get { return _qte; } set { if (_qte == value) return; SetPropertyValue(nameof(Qte), ref _qte, Math.Round(value, 3)); } }
        public decimal QteEcart { get { return _qteEcart; } set { if (_qteEcart == value) return; SetPropertyValue(nameof(QteEcart), ref _qteEcart, Math.Round(value, 3)); } }
        public string Observation { get { return _observation; } set { if (_observation == value) return; SetPropertyValue(nameof(Observation), ref _observation, value); } }
        public DateTime CheckDate { get => _checkDate; set { if (_checkDate == value) return; SetPropertyValue(nameof(CheckDate), ref _checkDate, value); } }

        /// <summary>
        /// Marked NotMapped, so these expression strings live only in memory and are not part of
        /// the stored row.
        /// </summary>
        [NotMapped]
        public string StockExpression
        {
            get; set;
        }
        [NotMapped]
        public string StockExpressionEcart
        {
            get; set;
        }
        #endregion
    }






    /// <summary>
    /// Table id 41. NumLotID starts at 0 while ArticleID and MagasinID start at -1, and
    /// DateCreation takes the local time of construction.
    /// </summary>
    [TableIDEntity(41)]
    public class TmpStock : BaseEntity, IID
    {
        #region Static
        static TmpStock() { TablesMetaInfoRepository.Default[nameof(TmpStock)].Command = DbFactory.Default.CreateRowCommand<TmpStock>(); TablesMetaInfoRepository.Default[nameof(TmpStock)].Schema = DbFactory.Default.CreateSchema<TmpStock>(); }

        #endregion
        #region Fields       
        private int _ID;
        private int _articleID = -1;
        private int _magasinID = -1;
        private decimal _qte;
        private int _numLotID;
        private DateTime _dateCreation = DateTime.Now;
        #endregion
        #region Propreties
        #region PrimaryKey
        [PrimaryKey(AutoGenerate = true)]
        public int ID { get { return _ID; } set { if (_ID == value) return; SetPropertyValue(nameof(ID), ref _ID, value); } }
        #endregion
        #region ForeignKey&Reference
        [Indexed]
        public int ArticleID { get { return _articleID; } set { if (_articleID == value) return; SetPropertyValue(nameof(ArticleID), ref _articleID, value); } }
        [Indexed]
        public int MagasinID { get { return _magasinID; } set { if (_magasinID == value) return; SetPropertyValue(nameof(MagasinID), ref _magasinID, value); } }
        #endregion

        public decimal Qte { get { return _qte; } set { if (_qte == value) return; SetPropertyValue(nameof(Qte), ref _qte, Math.Round(value, 3)); } }
        public int NumLotID { get { return _numLotID; } set { if (_numLotID == value) return; SetPropertyValue(nameof(NumLotID), ref _numLotID, value); } }
        public DateTime DateCreation { get { return _dateCreation; } set { if (_dateCreation == value) return; SetPropertyValue(nameof(DateCreation), ref _dateCreation, value); } }
        #endregion
    }
}
