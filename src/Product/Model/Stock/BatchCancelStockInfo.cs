/*
 * Backs one editable row of a batch stock-out, with Prism change notifications on each property.
 * Quantity and unit price are both text, and setting either one calls ComputerSubtotal. That
 * method multiplies their converted values and stores the product as four-decimal text in
 * PurPriceSubtotal. Unlike BetchInOrOutStockInfo, the row has no owner callback and no price
 * warning, so any total kept outside the row has to watch PurPriceSubtotal. Setting Batch derives
 * FirstInOut the same way that class does.
 */
using System;
using System.Globalization;
using Prism.Mvvm;

namespace Product.Model.Stock
{
    public class BatchCancelStockInfo : BindableBase
    {
        /// <summary>
        /// Kept as object, so the original product record can be of any type; equality uses Equals,
        /// which for a reference type without an override means the same instance.
        /// </summary>
        private object _productModelDto;
        private long _productId;
        private bool _isSelected;
        private bool _isCommon;
        private long _spcId;
        private string _productName;
        private decimal _currentStock;
        private string _inStockNumber;
        private string _purchasePrice;
        private decimal _lastPurchasePrice;
        private decimal _avgPurchasePrice;
        private int weightWay;
        private decimal _price;
        /// <summary>
        /// Stored as text formatted by ComputerSubtotal, not as a decimal.
        /// </summary>
        private string _purPriceSubtotal;
        /// <summary>
        /// Production date kept as text; this class does no date parsing.
        /// </summary>
        private string _dateOfManufacture;
        private string _unitName;
        private string _barCode;
        private string _coverImageAddress;
        /// <summary>
        /// Backs invQuantity; like CurrentStock, it does not limit InStockNumber within this class.
        /// </summary>
        private decimal _invQuantity;
        private string _firstInOut;
        private QueryBatchList_InventoryBatch _batch;

        /// <summary>
        /// 原商品信息
        /// </summary>
        public object ProductModelDto
        {
            get => _productModelDto;
            set
            {
                if (Equals(_productModelDto, value)) return;
                _productModelDto = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 商品主键id
        /// </summary>
        public long ProductId
        {
            get => _productId;
            set
            {
                if (_productId == value) return;
                _productId = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 是否选中
        /// </summary>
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
        /// 是否常用
        /// </summary>
        public bool IsCommon
        {
            get => _isCommon;
            set
            {
                if (_isCommon == value) return;
                _isCommon = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 商品规格ID
        /// </summary>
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
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName
        {
            get => _productName;
            set
            {
                if (string.Equals(_productName, value, StringComparison.Ordinal)) return;
                _productName = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 当前库存
        /// </summary>
        public decimal CurrentStock
        {
            // This class does not compare it with InStockNumber.
            get => _currentStock;
            set
            {
                if (decimal.Equals(_currentStock, value)) return;
                _currentStock = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 出库数量
        /// </summary>
        public string InStockNumber
        {
            // No check is made on the text; whatever is entered is stored and then passed to
            // ComputerSubtotal.
            get => _inStockNumber;
            set
            {
                if (string.Equals(_inStockNumber, value, StringComparison.Ordinal)) return;
                _inStockNumber = value;
                RaisePropertyChanged();
                // The quantity's own notification goes out first; then the subtotal is recomputed
                // and raises its own change if the text differs.
                ComputerSubtotal();
            }
        }
        /// <summary>
        /// 出库单价
        /// </summary>
        public string PurchasePrice
        {
            get => _purchasePrice;
            set
            {
                if (string.Equals(value, _purchasePrice, StringComparison.Ordinal)) return;
                // SetProperty repeats the equality check and raises PurchasePrice; the subtotal
                // follows.
                SetProperty(ref _purchasePrice, value);
                ComputerSubtotal();
            }
        }
        /// <summary>
        /// 计算小计
        /// </summary>
        private void ComputerSubtotal()
        {
            // Both texts go through ToDecimal with currency number styles and 0 as the other
            // argument, and the product is formatted with "0.0000": quantity "3" and price "2.5"
            // give 7.5, stored as "7.5000", while a product of 1.23456 is rounded to "1.2346". The
            // text always has four decimal places, so the ordinal comparison in the
            // PurPriceSubtotal setter suppresses a notification when the product is unchanged.
            PurPriceSubtotal = (InStockNumber.ToDecimal(0, NumberStyles.Currency) * PurchasePrice.ToDecimal(0, NumberStyles.Currency))
                .ToString("0.0000");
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
        /// 0标品 1非标品  用于判断能不能填写商品的数量
        /// </summary>
        public int WeightWay
        {
            // Only stored and raised here; nothing in this class reads it.
            get => weightWay;
            set
            {
                if (weightWay == value) return;
                weightWay = value;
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
                if (_price == value) return;
                _price = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 小计
        /// </summary>
        public string PurPriceSubtotal
        {
            get => _purPriceSubtotal;
            set
            {
                if (string.Equals(_purPriceSubtotal, value, StringComparison.Ordinal)) return;
                _purPriceSubtotal = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 生产日期
        /// </summary>
        public string DateOfManufacture
        {
            get => _dateOfManufacture;
            set
            {
                if (string.Equals(_dateOfManufacture, value, StringComparison.Ordinal)) return;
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
        } /// <summary>
          /// 商品图片地址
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
        /// 生产批次数量
        /// </summary>
        public decimal invQuantity
        {
            get => _invQuantity;
            set
            {
                // Equals(object, object) boxes both decimals and compares them by value, so 1.0
                // and 1 count as equal and raise nothing.
                if (Equals(_invQuantity, value)) return;
                _invQuantity = value;
                RaisePropertyChanged();
            }
        }
        public string FirstInOut
        {
            get => _firstInOut;
            set
            {
                if (string.Equals(_firstInOut, value, StringComparison.Ordinal)) return;
                // SetProperty compares again and raises FirstInOut only on a real change.
                SetProperty(ref _firstInOut, value);
            }
        }
        /// <summary>
        /// A null batch, or one whose batchNo equals Consts.BatchSelectedDefult, sets FirstInOut to
        /// that constant; any other batch clears it to an empty string.
        /// </summary>
        public QueryBatchList_InventoryBatch Batch
        {
            get => _batch;
            set
            {
                if (Equals(_batch, value)) return;
                // The Batch notification is raised before FirstInOut changes, so a Batch listener
                // sees the old FirstInOut.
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
    }
}
