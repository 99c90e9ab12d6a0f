/*
 * StockListInfo is a bindable row for stock-in and stock-out lists. Each setter ignores an
 * unchanged value; otherwise it stores the value and raises PropertyChanged, with the property's
 * own name, through OnPropertyChanged. Text fields compare ordinally, prices compare as decimals
 * and Tag uses Object.Equals. Quantity and original price stay as strings, while average and last
 * purchase prices are decimals. StockMainSearchParam is a separate plain bag of search, category,
 * sort and goods-type options.
 */
using System;
using System.ComponentModel;

namespace Product.Model.Stock
{
    /// <summary>
    /// 出入库列表实体信息
    /// </summary>
    public class StockListInfo : INotifyPropertyChanged
    {
        private long id;
        private string productName;
        private long specId;
        private string barCode;
        private long unitId;
        private string unitName;
        private string quantity;
        private decimal avgPurchasePrice;
        private decimal lastPurchasePrice;
        private string price;
        private object tag;

        /// <summary>
        /// The field: target applies NonSerialized to the event's backing delegate, so formatters
        /// that honor it skip attached handlers when a row is serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 商品Id
        /// </summary>
        public long Id
        {
            get
            {
                return id;
            }
            set
            {
                // The early return keeps bound views from refreshing when the same id is assigned
                // again.
                if (id == value) return;

                id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string pName
        {
            get
            {
                return productName;
            }
            set
            {
                if (System.String.Equals(productName, value, System.StringComparison.Ordinal)) return;

                productName = value;
                // nameof(pName) raises the public property name rather than the backing field
                // productName, which is the name bindings listen for, and it follows a rename of
                // the property.
                OnPropertyChanged(nameof(pName));
            }
        }

        /// <summary>
        /// 商品规格Id
        /// </summary>
        public long SpecId
        {
            get
            {
                return specId;
            }
            set
            {
                if (specId == value) return;

                specId = value;
                OnPropertyChanged(nameof(SpecId));
            }
        }

        /// <summary>
        /// 商品条码
        /// </summary>
        public string BarCode
        {
            get
            {
                return barCode;
            }
            set
            {
                if (System.String.Equals(barCode, value, System.StringComparison.Ordinal)) return;

                barCode = value;
                OnPropertyChanged(nameof(BarCode));
            }
        }

        /// <summary>
        /// 商品单位Id
        /// </summary>
        public long UnitId
        {
            get
            {
                return unitId;
            }
            set
            {
                if (unitId == value) return;

                unitId = value;
                OnPropertyChanged(nameof(UnitId));
            }
        }

        /// <summary>
        /// 商品单位名称
        /// </summary>
        public string puName
        {
            get
            {
                return unitName;
            }
            set
            {
                if (System.String.Equals(unitName, value, System.StringComparison.Ordinal)) return;

                unitName = value;
                OnPropertyChanged(nameof(puName));
            }
        }

        /// <summary>
        /// 商品数量
        /// </summary>
        public string invQuantity
        {
            get
            {
                return quantity;
            }
            set
            {
                // Quantity is compared as text, so "1" and "1.0" count as different and changing
                // one to the other raises a change.
                if (System.String.Equals(quantity, value, System.StringComparison.Ordinal)) return;

                quantity = value;
                OnPropertyChanged(nameof(invQuantity));
            }
        }

        /// <summary>
        /// 平均采购价
        /// </summary>
        public decimal AvgPurchasePrice
        {
            get
            {
                return avgPurchasePrice;
            }
            set
            {
                // decimal.Equals compares by numeric value, so 1.0 and 1.00 count as equal and
                // raise nothing, unlike the string fields.
                if (decimal.Equals(avgPurchasePrice, value)) return;

                avgPurchasePrice = value;
                OnPropertyChanged(nameof(AvgPurchasePrice));
            }
        }

        /// <summary>
        /// 上次采购价
        /// </summary>
        public decimal LastPurchasePrice
        {
            get
            {
                return lastPurchasePrice;
            }
            set
            {
                if (decimal.Equals(lastPurchasePrice, value)) return;

                lastPurchasePrice = value;
                OnPropertyChanged(nameof(LastPurchasePrice));
            }
        }

        /// <summary>
        /// 原价
        /// </summary>
        public string Price
        {
            get
            {
                return price;
            }
            set
            {
                if (System.String.Equals(price, value, System.StringComparison.Ordinal)) return;

                price = value;
                OnPropertyChanged(nameof(Price));
            }
        }

        /// <summary>
        /// reversed 用来标记操作记录
        /// </summary>
        public object Tag
        {
            get
            {
                return tag;
            }
            set
            {
                // Object.Equals returns true when both are null and false when only one is;
                // otherwise it defers to the stored object's own Equals.
                if (System.Object.Equals(tag, value)) { return; }
                tag = value;
                OnPropertyChanged(nameof(Tag));
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional invoke reads the handler once, so nothing is raised and nothing
            // fails when no view is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Plain options bag with no change notification: SortName is an int and Sort a bool, while
    /// CategoryId and GoodType are kept as strings.
    /// </summary>
    public class StockMainSearchParam
    {
        public string SearchText { set; get; }
        public string CategoryId { set; get; }
        public int SortName { set; get; }
        public bool IsLastPrice { set; get; }
        public bool Sort { set; get; }
        public string GoodType { set; get; }
    }
}
