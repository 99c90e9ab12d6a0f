/*
 * Holds one product row for a Prism-bound grid. The derived class adds the quantity, weight and
 * amount used when printing price or sign labels. Most setters skip equal values and then call
 * SetProperty; Id, UnitName, IsShowLabelTypeName and ProductLable instead assign the field and
 * call RaisePropertyChanged themselves. New rows start with the weighed product type and as
 * listed. In the derived class, assigning Weight is the one step that recomputes Amount, using the
 * SalePrice current at that moment.
 */
using System;
using Prism.Commands;
using Prism.Mvvm;
using Product.Infrastructure.Enums;
using System.Windows;
using System.Windows.Media;
using Newtonsoft.Json;

namespace Product.Model
{
    /// <summary>
    /// 商品数据实体
    /// </summary>
    public class PM_ProductDateGridModel : BindableBase
    {
        private bool isSelected;
        private System.Windows.Media.ImageSource bitImagePath;
        /// <summary>
        /// Every new row gets its own weighed type instance. LabelTypeName replaces it only when
        /// Equals reports a different value.
        /// </summary>
        private ProductType labelTypeName = new ProductType
        {
            Type = ProductTypeEnum.Weigh,
            Name = "称重"
        };
        private string productName;
        private string barCode;
        private decimal salePrice;
        private decimal vipPrice;
        private decimal averagePurchasePrice;
        private decimal grossProfitRate;
        /// <summary>
        /// New rows count as listed until told otherwise.
        /// </summary>
        private bool isListingProducts = true;
        private long _id;
        private string _unitName;
        private bool _isShowLabelTypeName;
        private ProductLable _productLable;

        public long Id
        {
            get => _id;
            set
            {
                // The setter raises the event directly rather than through SetProperty, and the
                // early return keeps equal assignments silent.
                if (_id == value) return;
                _id = value;
                RaisePropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected == value) return;
                SetProperty(ref isSelected, value);
            }
        }

        /// <summary>
        /// 图标
        /// </summary>
        public System.Windows.Media.ImageSource BitImagePath
        {
            get => bitImagePath;
            set
            {
                if (Equals(bitImagePath, value)) return;
                SetProperty(ref bitImagePath, value);
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string ProductName
        {
            get => productName;
            set
            {
                if (string.Equals(productName, value, StringComparison.Ordinal)) return;
                SetProperty(ref productName, value);
            }
        }

        /// <summary>
        /// 条形码
        /// </summary>
        public string BarCode
        {
            get => barCode;
            set
            {
                if (string.Equals(barCode, value, StringComparison.Ordinal)) return;
                SetProperty(ref barCode, value);
            }
        }

        /// <summary>
        /// 零售价
        /// </summary>
        public decimal SalePrice
        {
            get => salePrice;
            set
            {
                // Equals boxes both decimals and compares their values, so 12 and 12.00 match and
                // no change is raised.
                if (Equals(salePrice, value)) return;
                SetProperty(ref salePrice, value);
            }
        }

        /// <summary>
        /// 会员价
        /// </summary>
        public decimal ViePrice
        {
            get => vipPrice;
            set
            {
                if (Equals(vipPrice, value)) return;
                SetProperty(ref vipPrice, value);
            }
        }

        /// <summary>
        /// 均码进价
        /// </summary>
        public decimal AveragePurchasePrice
        {
            get => averagePurchasePrice;
            set
            {
                if (Equals(averagePurchasePrice, value)) return;
                SetProperty(ref averagePurchasePrice, value);
            }
        }

        /// <summary>
        /// 毛利率
        /// </summary>
        public decimal GrossProfitRate
        {
            get => grossProfitRate;
            set
            {
                if (Equals(grossProfitRate, value)) return;
                SetProperty(ref grossProfitRate, value);
            }
        }

        /// <summary>
        /// 商品类型
        /// </summary>
        public ProductType LabelTypeName
        {
            get => labelTypeName;
            set
            {
                if (Equals(labelTypeName, value)) return;
                SetProperty(ref labelTypeName, value);
            }
        }

        /// <summary>
        /// 商品的单位英文名称
        /// </summary>
        public string UnitName
        {
            get => _unitName;
            set
            {
                if (string.Equals(_unitName, value, StringComparison.Ordinal)) return;
                _unitName = value;
                RaisePropertyChanged(nameof(UnitName));
            }
        }

        /// <summary>
        /// 是否显示类型名称（称重或计数），用以锁定列表中的是否是计重的条目（计数的条目，其重量不允许手工输入）。
        /// </summary>
        public bool IsShowLabelTypeName
        {
            get => _isShowLabelTypeName;
            set
            {
                if (_isShowLabelTypeName == value) return;
                _isShowLabelTypeName = value;
                RaisePropertyChanged(nameof(IsShowLabelTypeName));
            }
        }

        /// <summary>
        /// 价签信息
        /// </summary>
        public ProductLable ProductLable
        {
            get => _productLable;
            set
            {
                if (Equals(_productLable, value)) return;
                _productLable = value;
                RaisePropertyChanged(nameof(ProductLable));
            }
        }

        /// <summary>
        /// 是否已上架
        /// </summary>
        public bool IsListingProducts
        {
            get => isListingProducts;
            set
            {
                if (isListingProducts == value) return;
                SetProperty(ref isListingProducts, value);
            }
        }
    }

    /// <summary>
    /// 商品数据实体扩展
    /// 价签或标签模板页
    /// </summary>
    public class PM_PriceOrSignLabelModel : PM_ProductDateGridModel
    {

        /// <summary>
        /// Labels default to a quantity of one. Null is accepted and stored as-is.
        /// </summary>
        private int? _quantity = 1;
        /// <summary>
        /// Starts empty, matching the zero default of Amount, since the setter logic does not run
        /// for the initial value.
        /// </summary>
        private string _weight = "";
        private decimal _amount;


        /// <summary>
        /// 数量（标签）  默认为1
        /// </summary>
        public int? Quantity
        {
            get => _quantity;
            set
            {
                if (Equals(_quantity, value)) return;
                SetProperty(ref _quantity, value);
            }
        }

        /// <summary>
        /// 重量（标签） 默认""
        /// </summary>
        public string Weight
        {
            get => _weight;
            set
            {
                if (string.Equals(_weight, value, StringComparison.Ordinal)) return;
                // The field is stored and notified before Amount is computed, so a handler for
                // Weight still sees the old Amount.
                SetProperty(ref _weight, value);
                //计算金额   
                if (!string.IsNullOrEmpty(_weight) && decimal.TryParse(_weight, out decimal weight))
                {
                    // Weight is read as decimal text in the current culture; other text resets Amount to zero.
                    // For example, "0.5" with SalePrice 12 gives Amount 6.0.
                    this.Amount = weight * SalePrice;
                }
                else
                {
                    // Null lands here as well, because IsNullOrEmpty is checked before parsing.
                    this.Amount = decimal.Zero;
                }

            }
        }


        /// <summary>
        /// 金额
        /// </summary>
        public decimal Amount
        {
            get => _amount;
            set
            {
                // decimal.Equals compares value, not scale, so 6.0 replacing 6 raises nothing.
                // Changing SalePrice later leaves Amount as it was; only new Weight text
                // recomputes it.
                if (decimal.Equals(_amount, value)) return;
                SetProperty(ref _amount, value);
            }
        }
    }
}
