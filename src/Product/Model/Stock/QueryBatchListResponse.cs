/*
 * Models the paged batch-list query. QueryBatchListPara is the request (page, size, sort field and
 * rule, spec id), and QueryBatchListResponse wraps a page object whose records are
 * QueryBatchList_InventoryBatch rows. Each row derives from Prism's BindableBase so a view can
 * bind to it, and its setters skip unchanged values. expireDays and residualNum each have a string
 * companion for display that shows "--" for a marker value and parses text back into the number.
 * Each of those numeric setters also raises its companion's name.
 */
using System;
using System.Collections.Generic;
using Prism.Mvvm;
using Product.Model.Response;

namespace Product.Model.Stock
{
    public class QueryBatchListPara
    {
        public int pageNum { get; set; }
        public int pageSize { get; set; }
        public string sortFiled { get; set; }
        public bool sortRule { get; set; }
        public long specId { get; set; }

    }

    public class QueryBatchListResponse : ProductResBase
    {
        public QueryBatchListResponse_Data ResponseData { get; set; }
    }

    /// <summary>
    /// Fields of one result page: records holds the batch rows, and orders holds column and
    /// direction pairs as QueryBatchList_Order.
    /// </summary>
    public class QueryBatchListResponse_Data
    {
        public string countId { get; set; }
        public long current { get; set; }
        public bool hitCount { get; set; }
        public long maxLimit { get; set; }
        public bool optimizeCountSql { get; set; }
        public List<QueryBatchList_Order> orders { get; set; }
        public long pages { get; set; }
        public bool searchCount { get; set; }
        public long size { get; set; }
        public long total { get; set; }
        public List<QueryBatchList_InventoryBatch> records { get; set; }
    }

    public class QueryBatchList_Order
    {
        public bool asc { get; set; }
        public string column { get; set; }
    }
    /// <summary>
    /// 库存批次查询列表
    /// </summary>
    public class QueryBatchList_InventoryBatch : BindableBase
    {
        /// <summary>
        /// 是否选中列表中的批次
        /// </summary>
        private bool _isChecked;
        /// <summary>
        /// Several backing names differ from their properties: expireDays_2 backs
        /// productExpireDays, productionTime backs productProductionTime and purchasePrice backs
        /// productPurchasePrice.
        /// </summary>
        private string batchNo_;
        private string batchNo_simple;
        private string createDate_;
        private long expireDays_;
        private string expireDays_2;
        private string productionTime;
        private string purchasePrice;
        private decimal residualNum_;
        private decimal totalNum_;

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // SetProperty from BindableBase stores the value and raises PropertyChanged for
                // IsChecked.
                if (_isChecked == value) { return; }
                SetProperty(ref _isChecked, value);
            }
        }
        /// <summary>
        /// 批次单号
        /// </summary>
        public string batchNo
        {
            get
            {
                return this.batchNo_;
            }
            set
            {
                // Ordinal comparison means values that differ only in letter case still count as a
                // change.
                if (System.String.Equals(this.batchNo_, value, System.StringComparison.Ordinal)) { return; }
                this.batchNo_ = value;
                // The string passed to RaisePropertyChanged must match the property name exactly,
                // or bound views will not refresh.
                RaisePropertyChanged("batchNo");
            }
        }

        public string BatchNoSimple
        {
            get
            {
                return this.batchNo_simple;
            }
            set
            {
                if (System.String.Equals(this.batchNo_simple, value, System.StringComparison.Ordinal)) { return; }
                this.batchNo_simple = value;
                RaisePropertyChanged("BatchNoSimple");
            }
        }

        /// <summary>
        /// 入库日期
        /// </summary>
        public string createDate
        {
            get
            {
                return this.createDate_;
            }
            set
            {
                if (System.String.Equals(this.createDate_, value, System.StringComparison.Ordinal)) { return; }
                this.createDate_ = value;
                RaisePropertyChanged("createDate");
            }
        }

        public long expireDays
        {
            get => expireDays_;
            set
            {
                if (expireDays_ == value) return;
                expireDays_ = value;
                // The text companion is raised too, so a change from 12 to 0 makes the displayed
                // text go from "12" to "--".
                RaisePropertyChanged("expireDaystr");
                RaisePropertyChanged("expireDays");
            }
        }

        /// <summary>
        /// 距离保质期剩余天数
        /// </summary>
        public string expireDaystr
        {
            get
            {
                // Zero is the no-data value and shows as "--"; negative counts print as they are,
                // so -3 gives "-3".
                if (expireDays == 0) return "--";
                return expireDays.ToString();
            }
            set
            {
                // The comparison is against the formatted text, so assigning "--" while expireDays
                // is 0 does nothing.
                if (System.String.Equals(expireDaystr, value, System.StringComparison.Ordinal)) { return; }
                // Text that is not a whole number, such as null, "", "--" or "1.5", becomes 0,
                // which reads back as "--".
                if (!long.TryParse(value, out var v))
                {
                    v = 0;
                }
                expireDays = v;
                // This is raised even when the number does not change: assigning "007" while
                // expireDays is 7 leaves expireDays as it is, and the view rereads "7".
                RaisePropertyChanged("expireDaystr");
            }
        }

        /// <summary>
        /// 商品保质期
        /// </summary>
        public string productExpireDays
        {
            get
            {
                return this.expireDays_2;
            }
            set
            {
                if (System.String.Equals(this.expireDays_2, value, System.StringComparison.Ordinal)) { return; }
                this.expireDays_2 = value;
                RaisePropertyChanged("productExpireDays");
            }
        }

        /// <summary>
        /// 商品生产日期
        /// </summary>
        public string productProductionTime
        {
            get
            {
                return this.productionTime;
            }
            set
            {
                if (System.String.Equals(this.productionTime, value, System.StringComparison.Ordinal)) return;
                this.productionTime = value;
                RaisePropertyChanged("productProductionTime");
            }
        }

        /// <summary>
        /// 入库价
        /// </summary>
        public string productPurchasePrice
        {
            get
            {
                return this.purchasePrice;
            }
            set
            {
                if (System.String.Equals(this.purchasePrice, value, System.StringComparison.Ordinal)) return;
                this.purchasePrice = value;
                RaisePropertyChanged("productPurchasePrice");
            }
        }

        public decimal residualNum
        {
            get => residualNum_;
            set
            {
                if (residualNum_ == value) return;
                residualNum_ = value;
                RaisePropertyChanged("residualNumStr");
                RaisePropertyChanged("residualNum");
            }
        }

        /// <summary>
        /// 剩余数量
        /// </summary>
        public string residualNumStr
        {
            get
            {
                // decimal.MinValue is the no-data marker here, so 0 is a real amount and displays
                // as "0".
                if (residualNum == decimal.MinValue) return "--";
                // The format "0.###" drops trailing zeros and rounds to three decimals, so 2.50
                // shows "2.5" and 1.23456 shows "1.235".
                return residualNum.ToString("0.###");
            }
            set
            {
                if (System.String.Equals(residualNumStr, value, System.StringComparison.Ordinal)) { return; }
                // The text is turned into a number through the ToDecimal extension, and the
                // display is rebuilt from that number, so "2.50" reads back as "2.5".
                residualNum = value.ToDecimal();
                RaisePropertyChanged("residualNumStr");
            }
        }

        /// <summary>
        /// totalNum has no text companion and is raised only under its own name.
        /// </summary>
        public decimal totalNum
        {
            get => totalNum_;
            set
            {
                if (totalNum_ == value) return;
                totalNum_ = value;
                RaisePropertyChanged("totalNum");
            }
        }

        private bool canNotchecked;

        /// <summary>
        /// CanNotChecked and IsFirstInOut are plain flags raised by name; nothing in this class
        /// ties them to IsChecked.
        /// </summary>
        public bool CanNotChecked
        {
            get => canNotchecked;
            set
            {
                if (canNotchecked == value) return;
                canNotchecked = value;
                RaisePropertyChanged("CanNotChecked");
            }
        }

        private bool isFirstInOut;

        public bool IsFirstInOut
        {
            get => isFirstInOut;
            set
            {
                if (isFirstInOut == value) return;
                isFirstInOut = value;

                RaisePropertyChanged("IsFirstInOut");
            }
        }
    }
}
