/*
 * Bindable row for one SKU in an activation list, holding a selection flag and product details.
 * Each setter returns early when the value is unchanged, so PropertyChanged is raised only on a
 * real change, named after the property that changed.
 */
using System.ComponentModel;

namespace Cashier.Main.Models
{
    /// <summary>
    /// 用于二维码激活SKU列表
    /// </summary>
    public class SkuListInfo : INotifyPropertyChanged
    {
        private bool _isCheck;
        /// <summary>
        /// The SPU and SKU ids are stored as given; nothing here checks them.
        /// </summary>
        private long _productSpuId;
        private long _productSkuId;
        private string _productName;
        private string _mainPicUrl;
        private string _introduction;
        private decimal _salePrice;
        private int _number;
        private string _unitName;
        /// <summary>
        /// FreeType is kept as a raw int and FreeLimitEndTime as unparsed text; this class gives
        /// neither value any meaning.
        /// </summary>
        private int _freeType;
        private string _freeLimitEndTime;

        /// <summary>
        /// Raised through OnPropertyChanged with the changed property's name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsCheck { get => _isCheck; set
            {
                // An unchanged value returns before the field is written, so re-setting the same
                // selection raises no event.
                if (_isCheck == value)
                    return;
                _isCheck = value;
                OnPropertyChanged(nameof(IsCheck));
            }
        }

        /// <summary>
        /// Spu Id
        /// </summary>
        public long ProductSpuId { get => _productSpuId; set
            {
                if (_productSpuId == value)
                    return;
                _productSpuId = value;
                OnPropertyChanged(nameof(ProductSpuId));
            }
        }
        /// <summary>
        /// Sku Id
        /// </summary>
        public long ProductSkuId { get => _productSkuId; set
            {
                if (_productSkuId == value)
                    return;
                _productSkuId = value;
                OnPropertyChanged(nameof(ProductSkuId));
            }
        }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName { get => _productName; set
            {
                // string.Equals is an ordinal comparison, so a change in letter case alone counts
                // as a change and is raised.
                if (string.Equals(_productName, value)) return;
                _productName = value;
                OnPropertyChanged(nameof(ProductName));
            }
        }
        /// <summary>
        /// 图片
        /// </summary>
        public string MainPicUrl { get => _mainPicUrl; set
            {
                if (string.Equals(_mainPicUrl, value)) return;
                _mainPicUrl = value;
                OnPropertyChanged(nameof(MainPicUrl));
            }
        }
        /// <summary>
        /// 描述
        /// </summary>
        public string Introduction { get => _introduction; set
            {
                if (string.Equals(_introduction, value)) return;
                _introduction = value;
                OnPropertyChanged(nameof(Introduction));
            }
        }
        /// <summary>
        /// 售价
        /// </summary>
        public decimal SalePrice { get => _salePrice; set
            {
                // decimal.Equals compares numeric value, not scale: going from 1.0 to 1.00 counts
                // as no change and raises nothing.
                if (decimal.Equals(_salePrice, value)) return;
                _salePrice = value;
                OnPropertyChanged(nameof(SalePrice));
            }
        }
        /// <summary>
        /// 数量
        /// </summary>
        public int Number { get => _number; set
            {
                if (_number == value) return;
                _number = value;
                OnPropertyChanged(nameof(Number));
            }
        }
        /// <summary>
        /// 单位
        /// </summary>
        public string UnitName { get => _unitName; set
            {
                if (string.Equals(_unitName, value)) return;
                _unitName = value;
                OnPropertyChanged(nameof(UnitName));
            }
        }

        /// <summary>
        /// 是否限时免单
        /// </summary>
        public int FreeType { get => _freeType; set
            {
                if (_freeType == value) return;
                _freeType = value;
                OnPropertyChanged(nameof(FreeType));
            }
        }

        /// <summary>
        /// 活动结束时间
        /// </summary>
        public string FreeLimitEndTime { get => _freeLimitEndTime; set
            {
                // The == operator on strings is the same ordinal comparison used by the other
                // string setters.
                if (_freeLimitEndTime == value) return;
                _freeLimitEndTime = value;
                OnPropertyChanged(nameof(FreeLimitEndTime));
            }
        }

        /// <summary>
        /// Protected so derived classes can raise notifications; with no subscribers, the
        /// null-conditional call raises nothing.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
