/*
 * Bindable state for one product row in the cart and in search results. It holds display text,
 * several price levels, product and spec ids, stock and oversell data, and AI-search origin. For
 * search results it also holds the matching central-inventory figures. Each setter compares the
 * incoming value with its backing field and returns early on a match, then stores it and raises
 * PropertyChanged, either directly or through SetProperty from the base class. TipDesc1 and
 * TipDesc2 differ: they translate the incoming text through LocalizationHelper before storing it.
 * The Master* group sits beside the local stock fields and nothing copies between them.
 */
using Cashier.Infrastructure.Model;
using Infrastructure.DTO;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Prism.Mvvm;
using Shared.Language.Helper;
using System;

namespace Cashier.Model.Product
{
    /// <summary>
    /// 购物车商品条目
    /// </summary>
    public class PosProductItemsModel : BaseModel
    {

        /// <summary>
        /// 新品
        /// </summary>
        private bool _isNewProduct;
        /// <summary>
        /// Stores the flag as given; the setter does no date check itself, so callers decide what
        /// counts as new.
        /// </summary>
        public bool IsNewProduct
        {
            get => _isNewProduct;
            set
            {
                if (_isNewProduct == value) return;
                _isNewProduct = value;
                this.OnPropertyChanged(nameof(IsNewProduct));
            }
        }

        /// <summary>
        /// 限新信息
        /// </summary>
        private string _newInfo;
        public string NewInfo
        {
            get => _newInfo;
            set
            {
                if (string.Equals(_newInfo, value)) return;
                _newInfo = value;
                this.OnPropertyChanged(nameof(NewInfo));
            }
        }

        /// <summary>
        /// 商品编码
        /// </summary>
        private string _barCode;
        /// <summary>
        /// Ordinal comparison, as in the other string setters: a case-only change such as "ab" to
        /// "AB" still raises a notification.
        /// </summary>
        public string BarCode
        {
            get => _barCode;
            set
            {
                if (string.Equals(_barCode, value)) return;
                _barCode = value;
                this.OnPropertyChanged(nameof(BarCode));
            }
        }

        /// <summary>
        /// 快捷显示名(默认为商品名string_默认规格名)
        /// </summary>
        private string _showName;
        /// <summary>
        /// The setter does not combine product and spec names itself; ProductHelper.GetShowName
        /// produces the "name(spec)" form.
        /// </summary>
        public string ShowName
        {
            get => _showName;
            set
            {
                if (string.Equals(_showName, value)) return;
                _showName = value;
                this.OnPropertyChanged(nameof(ShowName));
            }
        }

        /// <summary>
        /// 显示重量提示[]
        /// </summary>
        private bool _showWeightTip = false;
        /// <summary>
        /// Plain bool here, defaulting to false, unlike GroupBuyProduct, which uses a Visibility
        /// value for its tip.
        /// </summary>
        public bool ShowWeightTip
        {
            get => _showWeightTip;
            set
            {
                if (_showWeightTip == value) return;
                _showWeightTip = value;
                this.OnPropertyChanged(nameof(ShowWeightTip));
            }
        }

        /// <summary>
        /// Initialised to an empty string so a binding shows nothing rather than null before any
        /// tip is set.
        /// </summary>
        private string tipDesc1 = "";
        public string TipDesc1
        {
            get => tipDesc1;
            set
            {
                // The guard compares the raw incoming value with the stored translated text, so it
                // only short-circuits when the key and its translation are the same string.
                if (string.Equals(tipDesc1, value)) return;
                // Translates before storing; the field then holds the localized text, and
                // SetProperty notifies only if that text differs from what is stored.
                var localizedText = LocalizationHelper.GetString(value);
                SetProperty(ref tipDesc1, localizedText);
            }
        }

        private string tipDesc2 = "";
        public string TipDesc2
        {
            get => tipDesc2;
            set
            {
                // Same translate-then-store path as TipDesc1, kept separate so the two lines can
                // be set independently.
                if (string.Equals(tipDesc2, value)) return;
                var localizedText = LocalizationHelper.GetString(value);
                SetProperty(ref tipDesc2, localizedText);
            }
        }

        /// <summary>
        /// 当前采购价
        /// </summary>
        private decimal _purchasePrice;
        public decimal PurchasePrice
        {
            get => _purchasePrice;
            set
            {
                // Decimal equality ignores scale, so 3.0 after 3.00 counts as no change.
                if (_purchasePrice == value) return;
                _purchasePrice = value;
                this.OnPropertyChanged(nameof(PurchasePrice));
            }
        }

        /// <summary>
        /// 当前成本价
        /// </summary>
        private decimal _costPrice;
        public decimal CostPrice
        {
            get => _costPrice;
            set
            {
                if (_costPrice == value) return;
                _costPrice = value;
                this.OnPropertyChanged(nameof(CostPrice));
            }
        }

        /// <summary>
        /// 原售价
        /// </summary>
        private decimal _postPrice;
        /// <summary>
        /// PostPrice and SalePrice are separate fields; changing one never updates the other, so
        /// callers set each one explicitly.
        /// </summary>
        public decimal PostPrice
        {
            get => _postPrice;
            set
            {
                if (_postPrice == value) return;
                _postPrice = value;
                this.OnPropertyChanged(nameof(PostPrice));
            }
        }

        /// <summary>
        /// 当前售价
        /// </summary>
        private decimal _salePrice;
        public decimal SalePrice
        {
            get => _salePrice;
            set
            {
                if (_salePrice == value) return;
                _salePrice = value;
                this.OnPropertyChanged(nameof(SalePrice));
            }
        }

        /// <summary>
        /// 当前会员价
        /// </summary>
        private decimal? _vipPrice;
        /// <summary>
        /// Nullable: null and 0 are different values here, so going from null to 0 raises a
        /// notification while null to null does not.
        /// </summary>
        public decimal? VipPrice
        {
            get => _vipPrice;
            set
            {
                if (_vipPrice == value) return;
                _vipPrice = value;
                this.OnPropertyChanged(nameof(VipPrice));
            }
        }

        /// <summary>
        /// 商品供应商（零时变量用来存专柜商家名称）
        /// </summary>
        private string _puName;
        /// <summary>
        /// Lower-case property name; the notification uses the same spelling, so bindings must
        /// match it exactly.
        /// </summary>
        public string puName
        {
            get => _puName;
            set
            {
                if (string.Equals(_puName, value)) return;
                _puName = value;
                this.OnPropertyChanged(nameof(puName));
            }
        }
        /// <summary>
        /// 商品ID
        /// </summary>
        private long _productId;

        /// <summary>
        /// 0 is the default until set, so setting 0 on a fresh instance raises no notification.
        /// </summary>
        public long ProductId
        {
            get { return _productId; }
            set
            {
                if (_productId == value)
                {
                    return;
                }
                _productId = value;
                this.OnPropertyChanged(nameof(ProductId));
            }
        }

        /// <summary>
        /// 作用见ProductInfoDto.SpecId
        /// </summary>
        private string _specId;

        /// <summary>
        /// Held as a string here, so comparison is ordinal text: "01" and "1" count as different
        /// ids, and setting one after the other notifies.
        /// </summary>
        public string SpecId
        {
            get { return _specId; }
            set
            {
                if (string.Equals(_specId, value))
                {
                    return;
                }
                _specId = value;
                this.OnPropertyChanged(nameof(SpecId));
            }
        }


        /// <summary>
        /// Pos使用图片
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage _posBitmapImage;
        public System.Windows.Media.Imaging.BitmapImage PosBitmapImage
        {
            get => _posBitmapImage;
            set
            {
                // object.Equals falls back to reference identity for BitmapImage, so assigning a
                // new instance of the same picture still raises a notification.
                if (Equals(_posBitmapImage, value)) return;
                _posBitmapImage = value;
                this.OnPropertyChanged(nameof(PosBitmapImage));
            }
        }

        /// <summary>
        /// 作用见ProductInfoDto.CategoryId
        /// </summary>
        private long _categoryId;

        public long CategoryId
        {
            get { return _categoryId; }
            set
            {
                if (_categoryId == value)
                {
                    return;
                }
                _categoryId = value;
                this.OnPropertyChanged(nameof(CategoryId));
            }
        }

        /// <summary>
        /// 作用见ProductInfoDto.StorageAddress
        /// </summary>
        private string _storageAddress;

        public string StorageAddress
        {
            get { return _storageAddress; }
            set
            {
                if (string.Equals(_storageAddress, value))
                {
                    return;
                }
                _storageAddress = value;
                this.OnPropertyChanged(nameof(StorageAddress));
            }
        }
        /// <summary>
        /// 作用见ProductInfoDto.Status
        /// </summary>
        private string _status;

        /// <summary>
        /// The property is named Pstatus while its field is _status; the notification uses Pstatus,
        /// which is the name bindings see.
        /// </summary>
        public string Pstatus
        {
            get { return _status; }
            set
            {
                if (string.Equals(_status, value))
                {
                    return;
                }
                _status = value;
                this.OnPropertyChanged(nameof(Pstatus));
            }
        }
        /// <summary>
        /// Marks rows that came from AI search; AiMatchId below carries the match id alongside it,
        /// but neither setter updates the other.
        /// </summary>
        private bool _isFromAiSearch;

        /// <summary>
        /// 是否从AI搜索获取的商品
        /// </summary>
        public bool IsFromAiSearch
        {
            get { return _isFromAiSearch; }
            set
            {
                if (_isFromAiSearch == value)
                {
                    return;
                }
                _isFromAiSearch = value;
                this.OnPropertyChanged(nameof(IsFromAiSearch));
            }
        }

        /// <summary>
        /// AI匹配ID
        /// </summary>
        private string _aiMatchId;
        public string AiMatchId
        {
            get => _aiMatchId;
            set
            {
                if (string.Equals(_aiMatchId, value)) return;
                _aiMatchId = value;
                this.OnPropertyChanged(nameof(AiMatchId));
            }
        }

        /// <summary>
        /// 添加来源
        /// </summary>
        private OrderItemAddSource _addSource;
        /// <summary>
        /// Enum equality by value, so reassigning the same source raises nothing.
        /// </summary>
        public OrderItemAddSource AddSource
        {
            get => _addSource;
            set
            {
                if (_addSource == value) return;
                _addSource = value;
                this.OnPropertyChanged(nameof(AddSource));
            }
        }

        #region 不作为缓存数据

        /// <summary>
        /// 数量(个数或重量)---库存的数量
        /// </summary>
        private decimal _quantity;
        /// <summary>
        /// Decimal, so fractional weights such as 0.125 are stored exactly; 1.50 after 1.5 is no
        /// change.
        /// </summary>
        public decimal Quantity
        {
            get => _quantity;
            set
            {
                if (_quantity == value) return;
                _quantity = value;
                this.OnPropertyChanged(nameof(Quantity));
            }
        }

        /// <summary>
        /// overSellFlag
        /// </summary>
        private string _overSellFlag;

        /// <summary>
        /// Kept as a string flag and compared ordinally; its values are not interpreted anywhere in
        /// this class.
        /// </summary>
        public string overSellFlag
        {
            get { return _overSellFlag; }
            set
            {
                if (string.Equals(_overSellFlag, value))
                {
                    return;
                }
                _overSellFlag = value;
                this.OnPropertyChanged(nameof(overSellFlag));
            }
        }

        /// <summary>
        /// 作用见ProductSpecDto.isSellOut
        /// </summary>
        private bool _isSellOut;
        public bool isSellOut
        {
            get { return _isSellOut; }
            set
            {
                if (_isSellOut == value)
                {
                    return;
                }
                _isSellOut = value;
                this.OnPropertyChanged(nameof(isSellOut));
            }
        }

        /// <summary>
        /// 库存数量
        /// </summary>
        private decimal _stockQuantity;
        /// <summary>
        /// Local stock figure, separate from MasterInvQuantity; the two are never reconciled in
        /// this class.
        /// </summary>
        public decimal stockQuantity
        {
            get { return _stockQuantity; }
            set
            {
                if (_stockQuantity == value)
                {
                    return;
                }
                _stockQuantity = value;
                this.OnPropertyChanged(nameof(stockQuantity));
            }
        }

        /// <summary>
        /// 其他商品
        /// </summary>
        private bool _moreProduct;


        /// <summary>
        /// Flag with no logic attached; it only notifies when flipped.
        /// </summary>
        public bool MoreProduct
        {
            get { return _moreProduct; }
            set
            {
                if (_moreProduct == value)
                {
                    return;
                }
                _moreProduct = value;
                this.OnPropertyChanged(nameof(MoreProduct));
            }
        }
        #endregion

        /// <summary>
        ///   用于搜索结果显示，网络库存（中央库存）
        /// </summary>
        private decimal _masterInvQuantity;

        /// <summary>
        /// First of the Master* fields, which parallel the local stock quantity, ids, oversell flag
        /// and supplier name for central inventory. They are set independently and nothing here
        /// copies between them. MasterSpecId is a long while the local SpecId is a string, so
        /// comparing the two needs a conversion.
        /// </summary>
        public decimal MasterInvQuantity
        {
            get { return _masterInvQuantity; }
            set
            {
                if (_masterInvQuantity == value)
                {
                    return;
                }
                _masterInvQuantity = value;
                OnPropertyChanged(nameof(MasterInvQuantity));
            }
        }

        /// <summary>
        ///   用于搜索结果显示，网络库存（中央）商品id
        /// </summary>
        private long _masterId;

        public long MasterId
        {
            get { return _masterId; }
            set
            {
                if (_masterId == value)
                {
                    return;
                }
                _masterId = value;
                OnPropertyChanged(nameof(MasterId));
            }
        }

        /// <summary>
        ///   用于搜索结果显示，网络库存（中央）规格id
        /// </summary>
        private long _masterSpecId;

        public long MasterSpecId
        {
            get { return _masterSpecId; }
            set
            {
                if (_masterSpecId == value)
                {
                    return;
                }
                _masterSpecId = value;
                OnPropertyChanged(nameof(MasterSpecId));
            }
        }

        /// <summary>
        ///   用于搜索结果显示，网络库存（中央）超卖标志
        /// </summary>
        private string _masterOverSellFlag;

        public string MasterOverSellFlag
        {
            get { return _masterOverSellFlag; }
            set
            {
                // Compares with ==, which for strings is the same ordinal, null-safe test the
                // other string setters use.
                if (_masterOverSellFlag == value)
                {
                    return;
                }
                _masterOverSellFlag = value;
                OnPropertyChanged(nameof(MasterOverSellFlag));
            }
        }

        /// <summary>
        ///   用于搜索结果显示，网络库存（中央）供应商名称
        /// </summary>
        private string _masterPuName;

        public string MasterPuName
        {
            get { return _masterPuName; }
            set
            {
                if (_masterPuName == value)
                {
                    return;
                }
                _masterPuName = value;
                OnPropertyChanged(nameof(MasterPuName));
            }
        }
    }
}
