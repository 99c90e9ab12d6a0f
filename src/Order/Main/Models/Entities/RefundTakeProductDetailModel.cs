/*
 * Holds one refundable line as a bindable model, with a simpler refund rule than
 * RefundProductDetailModel. ReturnAmount is the stored CbRefundPaidAmount whole when ReturnNum
 * equals CbRefundQuantity; otherwise it is ReturnNum times ProdPrice, unrounded. Setters store a
 * changed value, raise PropertyChanged for the computed properties that read it, and then raise
 * their own name. SimplePrice is derived separately from PaidAmount and Quantity, and ReturnAmount
 * does not use it.
 */
using Cashier.Common.Enums;
using Cashier.Common.Util;
using System;
using System.ComponentModel;

namespace Order.Main.Models.Entities
{
    public class RefundTakeProductDetailModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the settable properties; SimplePrice, ReturnAmount and StorageAddress
        /// have none and are recalculated on each read.
        /// </summary>
        private decimal _cbRefundPaidAmount;
        private decimal _cbRefundQuantity;
        private decimal _paidAmount;
        private string _parentId;
        private string _productId;
        private string _productImgUrl;
        private string _productName;
        private string _productSaleNo;
        private string _productType;
        private decimal _quantity;
        private int _weightWay;
        private bool _isChecked;
        private bool _isEnabled;
        private decimal _saleQuantity;
        private decimal _prodPrice;
        private decimal _returnNum;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyOfPropertyChange(string propertyName)
        {
            // Nothing happens when no view has subscribed; setters also pass computed property
            // names so bindings refresh them.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Property

        /// <summary>
        /// 整单实付金额
        /// </summary>
        public decimal CbRefundPaidAmount
        {
            get => _cbRefundPaidAmount;
            set
            {
                if (decimal.Equals(_cbRefundPaidAmount, value)) return;
                _cbRefundPaidAmount = value;
                // ReturnAmount hands this total back unchanged at full quantity, so it is
                // re-announced.
                this.NotifyOfPropertyChange(nameof(this.ReturnAmount));
                this.NotifyOfPropertyChange(nameof(this.CbRefundPaidAmount));
            }
        }

        /// <summary>
        /// 整单退货数量
        /// </summary>
        public decimal CbRefundQuantity
        {
            get => _cbRefundQuantity;
            set
            {
                if (decimal.Equals(_cbRefundQuantity, value)) return;
                _cbRefundQuantity = value;
                // ReturnAmount compares ReturnNum against this value, so a change can switch it
                // between the whole total and the per-unit product.
                this.NotifyOfPropertyChange(nameof(this.ReturnAmount));
                this.NotifyOfPropertyChange(nameof(this.CbRefundQuantity));
            }
        }
        public decimal PaidAmount
        {
            get => _paidAmount;
            set
            {
                if (decimal.Equals(_paidAmount, value)) return;
                _paidAmount = value;
                // SimplePrice is PaidAmount over Quantity, rounded to two places by the default
                // to-even midpoint rule, so 7 paid for 3 gives 2.33.
                this.NotifyOfPropertyChange(nameof(this.SimplePrice));
                this.NotifyOfPropertyChange(nameof(this.PaidAmount));
            }
        }

        /// <summary>
        /// 父级ID
        /// </summary>
        public string ParentId
        {
            get => _parentId;
            set
            {
                if (string.Equals(_parentId, value, StringComparison.Ordinal)) return;
                _parentId = value;
                this.NotifyOfPropertyChange(nameof(this.ParentId));
            }
        }

        /// <summary>
        /// 返回 ID
        /// </summary>
        public string ProductId
        {
            get => _productId;
            set
            {
                if (string.Equals(_productId, value, StringComparison.Ordinal)) return;
                _productId = value;
                this.NotifyOfPropertyChange(nameof(this.ProductId));
            }
        }

        /// <summary>
        /// 退货图片地址
        /// </summary>
        public string ProductImgUrl
        {
            get => _productImgUrl;
            set
            {
                if (string.Equals(_productImgUrl, value, StringComparison.Ordinal)) return;
                _productImgUrl = value;
                // StorageAddress is rebuilt from this URL through
                // ResourceUtil.BuildOssmapImageUrl, so it is re-announced.
                this.NotifyOfPropertyChange(nameof(this.StorageAddress));
                this.NotifyOfPropertyChange(nameof(this.ProductImgUrl));
            }
        }

        /// <summary>
        /// 退货商品名称
        /// </summary>
        public string ProductName
        {
            get => _productName;
            set
            {
                if (string.Equals(_productName, value, StringComparison.Ordinal)) return;
                _productName = value;
                this.NotifyOfPropertyChange(nameof(this.ProductName));
            }
        }

        /// <summary>
        /// 最小商品单位编号
        /// </summary>
        public string ProductSaleNo
        {
            get => _productSaleNo;
            set
            {
                if (string.Equals(_productSaleNo, value, StringComparison.Ordinal)) return;
                _productSaleNo = value;
                this.NotifyOfPropertyChange(nameof(this.ProductSaleNo));
            }
        }

        /// <summary>
        /// 返回商品类型（10、单品，20、套餐）
        /// </summary>
        public string ProductType
        {
            get => _productType;
            set
            {
                if (string.Equals(_productType, value, StringComparison.Ordinal)) return;
                _productType = value;
                this.NotifyOfPropertyChange(nameof(this.ProductType));
            }
        }

        /// <summary>
        /// 返回数量
        /// </summary>
        public decimal Quantity
        {
            get => _quantity;
            set
            {
                if (decimal.Equals(_quantity, value)) return;
                _quantity = value;
                // Quantity is SimplePrice's divisor; a zero Quantity makes reading SimplePrice
                // throw DivideByZeroException.
                this.NotifyOfPropertyChange(nameof(this.SimplePrice));
                this.NotifyOfPropertyChange(nameof(this.Quantity));
            }
        }

        /// <summary>
        /// 计重方式//0 不计重 1 计重
        /// </summary>
        public int WeightWay
        {
            get => _weightWay;
            set
            {
                if (_weightWay == value) return;
                _weightWay = value;
                this.NotifyOfPropertyChange(nameof(this.WeightWay));
            }
        }

        /// <summary>
        /// 是否退货
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked == value) return;
                _isChecked = value;
                this.NotifyOfPropertyChange(nameof(this.IsChecked));
            }
        }
        /// <summary>
        /// Stored and announced only; the computed amounts ignore both IsChecked and IsEnabled.
        /// </summary>
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                if (_isEnabled == value) return;
                _isEnabled = value;
                this.NotifyOfPropertyChange(nameof(this.IsEnabled));
            }
        }

        /// <summary>
        /// 商品原本数量
        /// </summary>
        public decimal SaleQuantity
        {
            get => _saleQuantity;
            set
            {
                if (decimal.Equals(_saleQuantity, value)) return;
                _saleQuantity = value;
                // Unlike RefundProductDetailModel, no computed property here reads SaleQuantity,
                // so only its own name is raised.
                this.NotifyOfPropertyChange(nameof(this.SaleQuantity));
            }
        }
        /// <summary>
        /// 商品原本单价
        /// </summary>
        public decimal SimplePrice => Math.Round(this.PaidAmount / this.Quantity, 2);
        /// <summary>
        /// 商品单价
        /// </summary>
        public decimal ProdPrice
        {
            get => _prodPrice;
            set
            {
                if (decimal.Equals(_prodPrice, value)) return;
                _prodPrice = value;
                // For partial returns ReturnAmount is ReturnNum × ProdPrice with no rounding.
                // ProdPrice 2.5 with ReturnNum 3 of CbRefundQuantity 4 gives 7.5, while returning
                // all 4 gives CbRefundPaidAmount regardless of ProdPrice.
                this.NotifyOfPropertyChange(nameof(this.ReturnAmount));
                this.NotifyOfPropertyChange(nameof(this.ProdPrice));
            }
        }
        /// <summary>
        /// 退货数量
        /// </summary>
        public decimal ReturnNum
        {
            get => _returnNum;
            set
            {
                if (decimal.Equals(_returnNum, value)) return;
                _returnNum = value;
                // The full-quantity test is exact decimal equality, so 2 and 2.00 both select the
                // whole-total branch, while 1.999 uses ProdPrice.
                this.NotifyOfPropertyChange(nameof(this.ReturnAmount));
                this.NotifyOfPropertyChange(nameof(this.ReturnNum));
            }
        }
        /// <summary>
        /// 退单金额
        /// </summary>
        public decimal ReturnAmount => this.ReturnNum == this.CbRefundQuantity ? this.CbRefundPaidAmount : this.ReturnNum * this.ProdPrice;
        /// <summary>
        /// 商品详情图片地址
        /// </summary>
        public string StorageAddress => ResourceUtil.BuildOssmapImageUrl(this.ProductImgUrl, true);

        #endregion

    }
}
