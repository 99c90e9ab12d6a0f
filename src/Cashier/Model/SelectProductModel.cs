/*
 * Holds one product row from a product search as a set of change-notifying properties on
 * NotifyPropertyChanged. Every setter compares the incoming value with its backing field and
 * returns early when they are equal. Otherwise it stores the value and calls OnPropertyChanged
 * with no argument. No property is computed from another: prices, codes, category, brand,
 * supplier, shelf-life and image fields are each kept as given, so callers must keep related
 * fields consistent. Stock count and dates are stored as text.
 */
using System;

namespace Cashier.Model
{
    /// <summary>
    /// 查询商品模型
    /// </summary>
    public class SelectProductModel : NotifyPropertyChanged
    {
        /// <summary>
        /// The sub-order number is compared ordinally and case-sensitively; assigning null over
        /// null raises nothing.
        /// </summary>
        private string _subNo;
        /// <summary>
        /// 子订单号
        /// </summary>
        public string subNo
        {
            get => _subNo; set
            {
                if (string.Equals(_subNo, value))
                {
                    return;
                }
                this._subNo = value;
                // OnPropertyChanged is called with no argument here, unlike the BaseModel-derived
                // models, which pass nameof(...); which name gets reported depends on
                // NotifyPropertyChanged.
                this.OnPropertyChanged();
            }
        }
        private string _specName;
        /// <summary>
        /// 规格名
        /// </summary>
        public string specName
        {
            get => _specName; set
            {
                if (string.Equals(_specName, value))
                {
                    return;
                }
                this._specName = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// The long ids use plain value equality and start at 0 on a new instance until something
        /// assigns them.
        /// </summary>
        private long _specId;
        /// <summary>
        /// 规格id
        /// </summary>
        public long specId
        {
            get => _specId; set
            {
                if (_specId == value)
                {
                    return;
                }
                this._specId = value;
                this.OnPropertyChanged();
            }
        } 
        /// <summary>
        /// This string id and the long productId and balanceId are three separate fields; setting
        /// one never updates the others.
        /// </summary>
        private string _id;
        /// <summary>
        /// 平台商品编号（条码）
        /// </summary>
        public string id
        {
            get => _id; set
            {
                if (string.Equals(_id, value))
                {
                    return;
                }
                this._id = value;
                this.OnPropertyChanged();
            }
        }
        private long _balanceId;
        /// <summary>
        /// 商品Id
        /// </summary>
        public long balanceId
        {
            get => _balanceId; set
            {
                if (_balanceId == value)
                {
                    return;
                }
                this._balanceId = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// The shortcut text is stored as given; no check for duplicates across products happens
        /// here.
        /// </summary>
        private string _hotKey;
        /// <summary>
        /// 热敏按钮快捷方式
        /// </summary>
        public string hotKey
        {
            get => _hotKey; set
            {
                if (string.Equals(_hotKey, value))
                {
                    return;
                }
                this._hotKey = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// The whole comma-separated list is held as one string. Nothing here splits it, so a
        /// change in order or spacing counts as a new value and notifies.
        /// </summary>
        private string _productBarCode;
        /// <summary>
        /// 商品条码可以是多个用,分开
        /// </summary>
        public string productBarCode
        {
            get => _productBarCode; set
            {
                if (string.Equals(_productBarCode, value))
                {
                    return;
                }
                this._productBarCode = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// The mnemonic code is compared case-sensitively, so "ABC" replacing "abc" raises a
        /// notification.
        /// </summary>
        private string _mnemonicCode;
        /// <summary>
        /// 商品的助记码，商品在系统中的文本快捷键.
        /// </summary>
        public string mnemonicCode
        {
            get => _mnemonicCode; set
            {
                if (string.Equals(_mnemonicCode, value))
                {
                    return;
                }
                this._mnemonicCode = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// The weighing code is kept as text, so any leading zeros survive exactly as assigned.
        /// </summary>
        private string _steelyardCode;
        /// <summary>
        /// 顺序号用于称重条码解析，商品在系统中的称重商品编码.
        /// </summary>
        public string steelyardCode
        {
            get => _steelyardCode; set
            {
                if (string.Equals(_steelyardCode, value))
                {
                    return;
                }
                this._steelyardCode = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// The name is stored as given, with no trimming or length check.
        /// </summary>
        private string _prodtceName;
        /// <summary>
        ///  商品名称.
        /// </summary>
        public string prodtceName
        {
            get => _prodtceName; set
            {
                if (string.Equals(_prodtceName, value))
                {
                    return;
                }
                this._prodtceName = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// The unit text and productUnitId are independent; changing one does not change or
        /// validate the other.
        /// </summary>
        private string _productUnit;
        /// <summary>
        ///  商品单位
        /// </summary>
        public string productUnit
        {
            get => _productUnit; set
            {
                if (string.Equals(_productUnit, value))
                {
                    return;
                }
                this._productUnit = value;
                this.OnPropertyChanged();
            }
        }
        private long _productUnitId;
        /// <summary>
        /// 商品单位Id
        /// </summary>
        public long productUnitId
        {
            get => _productUnitId; set
            {
                if (_productUnitId == value)
                {
                    return;
                }
                this._productUnitId = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// decimal.Equals ignores scale. With 12.5 stored, assigning 12.50 returns early and the
        /// field keeps 12.5, so no notification is raised.
        /// </summary>
        private decimal _salePrice;
        /// <summary>
        ///  商品售价.
        /// </summary>
        public decimal salePrice
        {
            get => _salePrice; set
            {
                if (decimal.Equals(_salePrice, value))
                {
                    return;
                }
                this._salePrice = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// Nullable.Equals treats two nulls as equal and null against 0 as different. Clearing a
        /// member price of 0 to null therefore notifies.
        /// </summary>
        private decimal? _vipPrice;
        /// <summary>
        /// 会员价
        /// </summary>
        public decimal? vipPrice
        {
            get => _vipPrice; set
            {
                if (Nullable.Equals(_vipPrice, value))
                {
                    return;
                }
                this._vipPrice = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// The category id is a string here, while the category path and name are separate fields
        /// that are not derived from it.
        /// </summary>
        private string _productCatorgryId;
        /// <summary>
        /// 商品分类Id
        /// </summary>
        public string productCatorgryId
        {
            get => _productCatorgryId; set
            {
                if (string.Equals(_productCatorgryId, value))
                {
                    return;
                }
                this._productCatorgryId = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// 分类路径
        /// </summary>
        private string _CategoryPath;
        /// <summary>
        /// 分类路径
        /// </summary>
        public string CategoryPath
        {
            get => _CategoryPath; set
            {
                if (string.Equals(_CategoryPath, value))
                {
                    return;
                }
                this._CategoryPath = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// 分类路径中的最后一个名称
        /// </summary>
        private string _CategoryName;
        /// <summary>
        /// 分类路径中的最后一个名称
        /// </summary>  
        public string CategoryName
        {
            get => _CategoryName; set
            {
                if (string.Equals(_CategoryName, value))
                {
                    return;
                }
                this._CategoryName = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// The row number accepts any int, including duplicates and negatives; ordering is left to
        /// whoever fills the list.
        /// </summary>
        private int _index;

        /// <summary>
        ///序号
        /// </summary>
        public int index
        {
            get => _index; set
            {
                if (_index == value)
                {
                    return;
                }
                this._index = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// A plain selection flag. Unlike the category tree model, setting it runs no callback, so
        /// selecting one row affects no other row.
        /// </summary>
        private bool isChecked;
        /// <summary>
        ///是否选中
        /// </summary>
        public bool IsChecked
        {
            get => isChecked; set
            {
                if (isChecked == value)
                {
                    return;
                }
                this.isChecked = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// Any int is stored, not only the two documented codes; nothing here rejects other values.
        /// </summary>
        private int _weightWay;
        /// <summary>
        /// 0我方称重 1第三方称重
        /// </summary>
        public int weightWay
        {
            get => _weightWay; set
            {
                if (_weightWay == value)
                {
                    return;
                }
                this._weightWay = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// The shelf-life flag is not linked to validDays, expireDays or ExpireDescription. Each
        /// must be set separately, and turning the flag off leaves the numbers as they were.
        /// </summary>
        private bool expire;
        /// <summary>
        /// 是否效期商品
        /// </summary>
        public bool Expire
        {
            get => expire; set
            {
                if (expire == value)
                {
                    return;
                }
                this.expire = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// Both day counts accept any int; this class does no date arithmetic with them.
        /// </summary>
        private int _validDays;
        /// <summary>
        /// 保质期天数
        /// </summary>
        public int validDays
        {
            get => _validDays; set
            {
                if (_validDays == value)
                {
                    return;
                }
                this._validDays = value;
                this.OnPropertyChanged();
            }
        }
        private int _expireDays;
        /// <summary>
        /// 过期天数
        /// </summary>
        public int expireDays
        {
            get => _expireDays; set
            {
                if (_expireDays == value)
                {
                    return;
                }
                this._expireDays = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// The description text is stored as given and is not generated from the day counts.
        /// </summary>
        private string expireDescription;
        /// <summary>
        /// 效期描述
        /// </summary>
        public string ExpireDescription
        {
            get => expireDescription; set
            {
                if (string.Equals(expireDescription, value))
                {
                    return;
                }
                this.expireDescription = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Dates are kept as strings with no parsing, so the format is whatever the source supplied
        /// and invalid dates are accepted.
        /// </summary>
        private string _launchDate;
        /// <summary>
        /// 上下架日期
        /// </summary>
        public string launchDate
        {
            get => _launchDate; set
            {
                if (string.Equals(_launchDate, value))
                {
                    return;
                }
                this._launchDate = value;
                this.OnPropertyChanged();
            }
        }
        private string _productArea;
        /// <summary>
        /// 商品产地
        /// </summary>
        public string productArea
        {
            get => _productArea; set
            {
                if (string.Equals(_productArea, value))
                {
                    return;
                }
                this._productArea = value;
                this.OnPropertyChanged();
            }
        }
        private string _createDate;
        /// <summary>
        ///创建日期
        /// </summary>
        public string createDate
        {
            get => _createDate; set
            {
                if (string.Equals(_createDate, value))
                {
                    return;
                }
                this._createDate = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// productId and balanceId carry the same documented meaning but are separate longs; both
        /// must be set if both are used.
        /// </summary>
        private long _productId;
        /// <summary>
        /// 商品Id
        /// </summary>
        public long productId
        {
            get => _productId; set
            {
                if (_productId == value)
                {
                    return;
                }
                this._productId = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// Brand id and brand name are stored separately, so changing the id leaves the old name in
        /// place.
        /// </summary>
        private long brandId;
        /// <summary>
        /// 品牌Id
        /// </summary>
        public long BrandId
        {
            get => brandId; set
            {
                if (brandId == value)
                {
                    return;
                }
                this.brandId = value;
                this.OnPropertyChanged();
            }
        }
        private string brandName;
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string BrandName
        {
            get => brandName; set
            {
                if (string.Equals(brandName, value))
                {
                    return;
                }
                this.brandName = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// The supplier id, code and name follow the same pattern: three independent fields that
        /// only stay in sync if the caller updates all of them.
        /// </summary>
        private long supplierId;
        /// <summary>
        /// 供应商Id
        /// </summary>
        public long SupplierId
        {
            get => supplierId; set
            {
                if (supplierId == value)
                {
                    return;
                }
                this.supplierId = value;
                this.OnPropertyChanged();
            }
        }
        private string supplierCode;
        /// <summary>
        /// 供应商编码
        /// </summary>
        public string SupplierCode
        {
            get => supplierCode; set
            {
                if (string.Equals(supplierCode, value))
                {
                    return;
                }
                this.supplierCode = value;
                this.OnPropertyChanged();
            }
        }
        private string supplierName;
        /// <summary>
        /// 供应商名称
        /// </summary>
        public string SupplierName
        {
            get => supplierName; set
            {
                if (string.Equals(supplierName, value))
                {
                    return;
                }
                this.supplierName = value;
                this.OnPropertyChanged();
            }
        } 
        /// <summary>
        /// Compared with decimal.Equals, so 6 and 6.0 count as equal and the second assignment
        /// raises nothing.
        /// </summary>
        private decimal purchaseSpec;
        /// <summary>
        /// 采购规格
        /// </summary>
        public decimal PurchaseSpec
        {
            get => purchaseSpec; set
            {
                if (decimal.Equals(purchaseSpec, value))
                {
                    return;
                }
                this.purchaseSpec = value;
                this.OnPropertyChanged();
            }
        }
        /// <summary>
        /// The scale code is stored as text, exactly as given.
        /// </summary>
        private string _labelNo;
        /// <summary>
        /// 电子秤编码
        /// </summary>
        public string labelNo
        {
            get => _labelNo; set
            {
                if (string.Equals(_labelNo, value))
                {
                    return;
                }
                this._labelNo = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// The cover image address and GoodsBitmapImage are two separate strings. Setting the
        /// address does not load or fill GoodsBitmapImage.
        /// </summary>
        private string _coverImageAddress;
        /// <summary>
        ///商品图片
        /// </summary>
        public string coverImageAddress
        {
            get => _coverImageAddress;
            set
            {
                if (string.Equals(_coverImageAddress, value))
                {
                    return;
                }
                _coverImageAddress = value;
                OnPropertyChanged();
            }
        }

        private string goodsBitmapImage;
        public string GoodsBitmapImage
        {
            get => goodsBitmapImage;
            set
            {
                if (string.Equals(goodsBitmapImage, value))
                {
                    return;
                }
                goodsBitmapImage = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The stock count is a string, so values are neither parsed nor checked as numbers, and
        /// "5" and "5.0" count as different.
        /// </summary>
        private string _inventoryNum;
        /// <summary>
        ///库存数量
        /// </summary>
        public string inventoryNum
        {
            get => _inventoryNum;
            set
            {
                if (string.Equals(_inventoryNum, value))
                {
                    return;
                }
                _inventoryNum = value;
                OnPropertyChanged();
            }
        }
    } 

}
