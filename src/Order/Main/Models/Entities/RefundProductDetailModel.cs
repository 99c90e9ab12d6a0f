/*
 * Holds one refundable order line as a bindable model and derives a unit price and refund amounts
 * from the order's stored totals. Each setter stores its value only when it differs. It then
 * raises PropertyChanged for every computed property that reads that value, and finally for its
 * own name, so bound views re-read SimplePrice, ReturnAmount and ReturnPaidAmount as inputs
 * change. When ReturnNum equals CbRefundQuantity the stored totals are returned unchanged;
 * otherwise amounts are rebuilt from two-place rounded unit prices. Combo products carry their
 * components as nested instances of this same type.
 */
using Infrastructure.DTO.Promotion;
using Cashier.Common.Util;
using System.Collections.Generic;
using System;
using System.ComponentModel;

namespace Order.Main.Models.Entities
{
    public class RefundProductDetailModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the settable properties; the computed properties have no field and
        /// are recalculated on every read.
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
        private string _unitName;
        private decimal _returnNum;
        private decimal _cbProdOrderAmt;
        private string _promotionName;
        private bool _isPromotionPrice;
        private bool _isExpand;
        private string _verifyNo;
        private int _productTag;
        private string _groupVoucherImg;
        private bool _isShowGroupVoucherImg;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setters also call this for computed properties, because those have no setter of their
        /// own to announce a change.
        /// </summary>
        protected void NotifyOfPropertyChange(string propertyName)
        {
            // The null-conditional call does nothing when no view has subscribed.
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
                // decimal.Equals compares numeric value and ignores scale, so changing 1.0 to 1.00
                // raises no event.
                if (decimal.Equals(_cbRefundPaidAmount, value)) return;
                _cbRefundPaidAmount = value;
                // ReturnPaidAmount returns this total at full quantity and divides it otherwise,
                // so its binding must re-read it.
                this.NotifyOfPropertyChange(nameof(this.ReturnPaidAmount));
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
                // SimplePrice divides by this quantity, and both return amounts compare ReturnNum
                // against it, so all three are re-announced.
                this.NotifyOfPropertyChange(nameof(this.SimplePrice));
                this.NotifyOfPropertyChange(nameof(this.ReturnAmount));
                this.NotifyOfPropertyChange(nameof(this.ReturnPaidAmount));
                this.NotifyOfPropertyChange(nameof(this.CbRefundQuantity));
            }
        }
        /// <summary>
        /// Stored and announced only; none of the computed amounts in this class read PaidAmount.
        /// </summary>
        public decimal PaidAmount
        {
            get => _paidAmount;
            set
            {
                if (decimal.Equals(_paidAmount, value)) return;
                _paidAmount = value;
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
                // Ordinal comparison treats two nulls as equal and a case difference as a change.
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
                // StorageAddress is rebuilt from this URL on every read through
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
                // Only ReturnPaidAmount divides by SaleQuantity, so only it is re-announced
                // besides this property.
                this.NotifyOfPropertyChange(nameof(this.ReturnPaidAmount));
                this.NotifyOfPropertyChange(nameof(this.SaleQuantity));
            }
        }
        /// <summary>
        /// 商品规格
        /// </summary>
        public string UnitName
        {
            get => _unitName;
            set
            {
                if (string.Equals(_unitName, value, StringComparison.Ordinal)) return;
                _unitName = value;
                this.NotifyOfPropertyChange(nameof(this.UnitName));
            }
        }
        /// <summary>
        /// 商品原本单价
        /// </summary>
        public decimal SimplePrice => Math.Round(this.CbProdOrderAmt / this.CbRefundQuantity, 2);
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
                // ReturnAmount returns CbProdOrderAmt whole when ReturnNum equals
                // CbRefundQuantity, and otherwise ReturnNum times SimplePrice. With 10 over 3
                // units, returning 2 gives 2 × 3.33 = 6.66. Returning all 3 gives 10 rather than
                // 9.99, so the full refund carries no rounding loss.
                this.NotifyOfPropertyChange(nameof(this.ReturnAmount));
                // ReturnPaidAmount likewise returns CbRefundPaidAmount whole at full quantity.
                // Otherwise it is ReturnNum times CbRefundPaidAmount over SaleQuantity, rounded to
                // two places. With 9 paid, SaleQuantity 4 and ReturnNum 3 of CbRefundQuantity 4,
                // that is 3 × 2.25 = 6.75. The division is skipped at full quantity, so a zero
                // SaleQuantity throws only on partial returns.
                this.NotifyOfPropertyChange(nameof(this.ReturnPaidAmount));
                this.NotifyOfPropertyChange(nameof(this.ReturnNum));
            }
        }
        /// <summary>
        /// 商品金额
        /// </summary>
        public decimal CbProdOrderAmt
        {
            get => _cbProdOrderAmt;
            set
            {
                if (decimal.Equals(_cbProdOrderAmt, value)) return;
                _cbProdOrderAmt = value;
                // SimplePrice is this amount over CbRefundQuantity, rounded by Math.Round's
                // default to-even midpoint rule, so 10 over 3 gives 3.33. A zero CbRefundQuantity
                // makes reading SimplePrice, or ReturnAmount on a partial return, throw
                // DivideByZeroException.
                this.NotifyOfPropertyChange(nameof(this.SimplePrice));
                this.NotifyOfPropertyChange(nameof(this.ReturnAmount));
                this.NotifyOfPropertyChange(nameof(this.CbProdOrderAmt));
            }
        }
        /// <summary>
        /// 退单金额
        /// </summary>
        public decimal ReturnAmount => this.ReturnNum == this.CbRefundQuantity ? this.CbProdOrderAmt : this.ReturnNum * this.SimplePrice;
        /// <summary>
        /// 退单实付金额
        /// </summary>
        public decimal ReturnPaidAmount => this.ReturnNum == this.CbRefundQuantity ? this.CbRefundPaidAmount : this.ReturnNum * Math.Round(this.CbRefundPaidAmount / this.SaleQuantity, 2);
        /// <summary>
        /// 商品详情图片地址
        /// </summary>
        public string StorageAddress => ResourceUtil.BuildOssmapImageUrl(this.ProductImgUrl, true);

        #region 促销信息

        //列表集合
        public List<DiscountShowItem> DiscountShowList
        {
            get => _discountShowList;
            set
            {
                // List does not override Equals, so this is reference equality. Adding items to
                // the current list raises no event; only assigning a different instance does.
                if (Equals(_discountShowList, value)) return;
                _discountShowList = value;
                this.NotifyOfPropertyChange(nameof(this.DiscountShowList));
            }
        }
        /// <summary>
        /// Starts as an empty list so readers get null only if a caller assigns null.
        /// </summary>
        private List<DiscountShowItem> _discountShowList = new();
        //促销名称
        public string PromotionName
        {
            get => _promotionName;
            set
            {
                if (string.Equals(_promotionName, value, StringComparison.Ordinal)) return;
                _promotionName = value;
                this.NotifyOfPropertyChange(nameof(this.PromotionName));
            }
        }
        /// <summary>
        /// 是否促销
        /// </summary>
        public bool IsPromotionPrice
        {
            get => _isPromotionPrice;
            set
            {
                if (_isPromotionPrice == value) return;
                _isPromotionPrice = value;
                this.NotifyOfPropertyChange(nameof(this.IsPromotionPrice));
            }
        }

        #endregion

        #region 组套商品处理逻辑
        /// <summary>
        /// 组合商品子集商品明细
        /// </summary>
        public List<RefundProductDetailModel> ComboChildProduct
        {
            // Each child is an independent model with its own amounts; no property of this class
            // reads or sums the children.
            get => _comboChildProduct;
            set
            {
                // Reference comparison, as for DiscountShowList: editing the existing child list
                // in place is not announced.
                if (Equals(_comboChildProduct, value)) return;
                _comboChildProduct = value;
                this.NotifyOfPropertyChange(nameof(this.ComboChildProduct));
            }
        }
        /// <summary>
        /// Starts empty, so a non-combo item exposes an empty child list rather than null.
        /// </summary>
        private List<RefundProductDetailModel> _comboChildProduct = new();
        /// <summary>
        /// 是否展开
        /// </summary>
        public bool IsExpand
        {
            get => _isExpand;
            set
            {
                if (_isExpand == value) return;
                _isExpand = value;
                this.NotifyOfPropertyChange(nameof(this.IsExpand));
            }
        }
        /// <summary>
        /// 套餐码
        /// </summary>
        public string VerifyNo
        {
            get => _verifyNo;
            set
            {
                if (string.Equals(_verifyNo, value, StringComparison.Ordinal)) return;
                _verifyNo = value;
                this.NotifyOfPropertyChange(nameof(this.VerifyNo));
            }
        }
        /// <summary>
        /// 套餐商品标记
        /// </summary>
        public int ProductTag
        {
            get => _productTag;
            set
            {
                if (_productTag == value) return;
                _productTag = value;
                this.NotifyOfPropertyChange(nameof(this.ProductTag));
            }
        }
        #endregion

        #region 团餐券处理逻辑
        /// <summary>
        /// 团餐券图片
        /// </summary>
        public string GroupVoucherImg
        {
            get => _groupVoucherImg;
            set
            {
                if (string.Equals(_groupVoucherImg, value, StringComparison.Ordinal)) return;
                _groupVoucherImg = value;
                this.NotifyOfPropertyChange(nameof(this.GroupVoucherImg));
            }
        }
        /// <summary>
        /// 是否显示团餐券图片
        /// </summary>
        public bool IsShowGroupVoucherImg
        {
            get => _isShowGroupVoucherImg;
            set
            {
                // Independent of GroupVoucherImg: setting the image does not change this flag, so
                // callers set each one separately.
                if (_isShowGroupVoucherImg == value) return;
                _isShowGroupVoucherImg = value;
                this.NotifyOfPropertyChange(nameof(this.IsShowGroupVoucherImg));
            }
        }
        #endregion
        #endregion

    }
}
