/*
 * Backs one editable row of a batch stock-in or stock-out list, raising Prism change notifications
 * whenever a property is set to a new value. Quantity and purchase price are kept as text. Each of
 * their setters recomputes PurPriceSubtotal from the pair and then calls AllPriceCallBack, so an
 * owner that assigns that callback can re-total all rows after any edit. Setting PurPrice while a
 * quantity is present also updates the price warning flag and UsePurPrice. Setting Batch derives
 * FirstInOut from the chosen batch number.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using Newtonsoft.Json;
using Prism.Mvvm;

namespace Product.Model
{
    public class BetchInOrOutStockInfo : BindableBase
    {
        /// <summary>
        /// The owner of the row assigns this, and it is invoked after quantity or price edits once
        /// the new subtotal is in place. It is a plain field, so it is neither serialised nor
        /// notified, and a null callback is simply skipped.
        /// </summary>
        [JsonIgnore]
        public Action AllPriceCallBack;

        private long _id;
        private long _spcId;
        private string _productName;
        private decimal _currentStock;
        private string _inStockNumber;
        /// <summary>
        /// Holds the price as the text of the converted decimal, not the raw input, so
        /// decimal.Parse in the quantity setter reads a value that this class produced.
        /// </summary>
        private string _purPrice;
        private decimal _lastPurchasePrice;
        private decimal _avgPurchasePrice;
        /// <summary>
        /// Mirrors the last converted purchase price, but only when a quantity was present at the
        /// moment the price was set.
        /// </summary>
        private decimal _usePurPrice;
        private decimal _price;
        private decimal _purPriceSubtotal;
        private DateTime? _dateOfManufacture;
        private string _unitName;
        private string _coverImageAddress;
        private string _barCode;
        private bool _isSelected;
        private bool showWarn;
        private bool isShowDate;
        private string _firstInOut;
        private Stock.QueryBatchList_InventoryBatch _batch;
        private int _weightWay;

        public long Id
        {
            get => _id;
            set
            {
                if (_id == value) return;
                _id = value;
                RaisePropertyChanged();
            }
        }

        public long SpcId
        {
            get => _spcId;
            set
            {
                if (_spcId == value) return;
                _spcId = value;
                RaisePropertyChanged();
            }
        }

        public string ProductName
        {
            get => _productName;
            set
            {
                if (string.Equals(_productName, value, StringComparison.Ordinal)) return;
                _productName = value;
                RaisePropertyChanged(nameof(ProductName));
            }
        }

        public decimal CurrentStock
        {
            get => _currentStock;
            set
            {
                if (decimal.Equals(_currentStock, value)) return;
                _currentStock = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 入库数量
        /// </summary>
        public string InStockNumber
        {
            get => _inStockNumber;
            set
            {
                if (string.Equals(_inStockNumber, value, StringComparison.Ordinal)) return;
                _inStockNumber = value;
                RaisePropertyChanged();
                // An unparsable quantity leaves the subtotal unchanged, and so does an empty
                // PurPrice; for example, quantity "3" with PurPrice "2.5" gives a subtotal of 7.5.
                decimal count;
                if (decimal.TryParse(value, out count))
                {
                    if (!string.IsNullOrEmpty(PurPrice))
                        PurPriceSubtotal = count * decimal.Parse(PurPrice);

                }
                // Called whether or not the quantity parsed, so the owner re-totals even after
                // text that is not a number.
                AllPriceCallBack?.Invoke();
            }
        }

        /// <summary>
        /// 进价
        /// </summary>
        public string PurPrice
        {
            get => _purPrice;
            set
            {
                if (string.Equals(_purPrice, value, StringComparison.Ordinal)) return;
                // The input goes through the ToDecimal extension with currency number styles and 0
                // as its other argument. The stored text is that decimal's ToString, so the getter
                // returns the converted form rather than what was typed.
                var result = value.ToDecimal(0, NumberStyles.Currency);
                _purPrice = result.ToString();
                RaisePropertyChanged();
                // Everything below runs only when a quantity has been entered; with an empty
                // quantity, the subtotal, callback, warning and UsePurPrice all stay as they were.
                if (!string.IsNullOrEmpty(InStockNumber))
                {
                    decimal count;
                    if (decimal.TryParse(InStockNumber, out count))
                        PurPriceSubtotal = result * count;
                    // The callback runs even if the quantity failed to parse. The warning that
                    // follows is true when the price is less than 20% below the retail Price, or
                    // above it: with Price 10, a purchase price of 9 gives (10-9)/10 = 0.1 < 0.2,
                    // so ShowWarn is true, while 7 gives 0.3 and false, and 12 gives -0.2 and
                    // true. A zero Price clears the warning instead of dividing by zero.
                    AllPriceCallBack?.Invoke();
                    //开启判断是否需要展示预警文字
                    if (Price == 0)
                        ShowWarn = false;
                    else
                        ShowWarn = ((Price - result) / Price) < 0.2M;
                    // Overwrites whatever UsePurPrice held with the converted price.
                    UsePurPrice = result;
                }
            }
        }
        /// <summary>
        /// 最近入库价格
        /// </summary>
        public decimal LastPurchasePrice
        {
            get => _lastPurchasePrice;
            set
            {
                if (_lastPurchasePrice == value) return;
                _lastPurchasePrice = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 平均入库价格
        /// </summary>
        public decimal AvgPurchasePrice
        {
            get => _avgPurchasePrice;
            set
            {
                if (_avgPurchasePrice == value) return;
                _avgPurchasePrice = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 选择进价描述
        /// </summary>
        public decimal UsePurPrice
        {
            get => _usePurPrice;
            set
            {
                if (_usePurPrice == value) return;
                _usePurPrice = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 零售价
        /// </summary>
        public decimal Price
        {
            get => _price;
            set
            {
                if (decimal.Equals(_price, value)) return;
                _price = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 计算小计
        /// </summary>
        public decimal PurPriceSubtotal
        {
            get => _purPriceSubtotal;
            set
            {
                if (decimal.Equals(_purPriceSubtotal, value)) return;
                _purPriceSubtotal = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 生产日期
        /// </summary>
        public DateTime? DateOfManufacture
        {
            get => _dateOfManufacture;
            set
            {
                if (Nullable.Equals(_dateOfManufacture, value)) return;
                _dateOfManufacture = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 单位
        /// </summary>
        public string UnitName
        {
            get => _unitName;
            set
            {
                if (string.Equals(_unitName, value, StringComparison.Ordinal)) return;
                _unitName = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 商品图片
        /// </summary>
        public string CoverImageAddress
        {
            get => _coverImageAddress;
            set
            {
                if (string.Equals(_coverImageAddress, value, StringComparison.Ordinal)) return;
                _coverImageAddress = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 条形码
        /// </summary>
        public string BarCode
        {
            get => _barCode;
            set
            {
                if (string.Equals(_barCode, value, StringComparison.Ordinal)) return;
                _barCode = value;
                RaisePropertyChanged();
            }
        }
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value) return;
                _isSelected = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 是否展示进价预警提示
        /// </summary>
        public  bool ShowWarn
        {
            // Recomputed only in the PurPrice setter; changing Price alone leaves it as it is.
            get => showWarn;
            set
            {
                if (showWarn == value) return;
                showWarn = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 是否显示生产日期
        /// </summary>
        public bool IsShowDate
        {
            get => isShowDate;
            set
            {
                if (isShowDate == value) return;
                isShowDate = value;
                RaisePropertyChanged();
            }
        }
        public string FirstInOut
        {
            get => _firstInOut;
            set
            {
                if (string.Equals(_firstInOut, value, StringComparison.Ordinal)) return;
                _firstInOut = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Choosing a batch also sets FirstInOut: a null batch, or one whose batchNo equals
        /// Consts.BatchSelectedDefult, stores that constant, and any other batch stores an empty
        /// string.
        /// </summary>
        public Stock.QueryBatchList_InventoryBatch Batch
        {
            get => _batch;
            set
            {
                // SetProperty raises the Batch notification before FirstInOut is updated, so a
                // Batch listener still sees the previous FirstInOut.
                if (Equals(_batch, value)) return;
                SetProperty(ref _batch, value);
                if (_batch == null || _batch.batchNo == Cashier.Common.Share.Consts.BatchSelectedDefult)
                {
                    FirstInOut = Cashier.Common.Share.Consts.BatchSelectedDefult;
                }
                else
                {
                    FirstInOut = "";
                }
            }
        }
        public int WeightWay
        {
            get => _weightWay;
            set
            {
                if (_weightWay == value) return;
                _weightWay = value;
                RaisePropertyChanged();
            }
        }
    }
}
