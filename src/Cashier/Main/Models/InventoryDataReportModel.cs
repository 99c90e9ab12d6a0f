/*
 * Holds an inventory report's summary figures, its per-category rows and its tip-icon flags as
 * bindable properties. Each setter returns early when the new value equals the stored one;
 * otherwise it writes the backing field and calls RaisePropertyChanged with the name taken from
 * the Agp alias. The rows in InvDataList are InventoryDataInfo objects, which have plain
 * auto-properties and raise no change notifications. Updates therefore reach listeners through the
 * collection or by replacing a row, not by editing a row in place.
 */
using System;
using System.Collections.ObjectModel;
using Agp = Cashier.Main.Models.AttributeNotifyPropertyChanged;

namespace Cashier.Main.Models
{
    /// <summary>
    /// Nothing here calculates a figure. Each property holds exactly what a caller last assigned,
    /// and all numeric values are accepted without range checks.
    /// </summary>
    public class InventoryDataReportModel : StatisticsBase
    {
        public decimal InvCost
        {
            get => _invCost;
            set
            {
                // decimal.Equals ignores scale, so assigning 5.00m over a stored 5.0m raises no
                // notification.
                if (decimal.Equals(_invCost, value))
                    return;
                _invCost = value;
                RaisePropertyChanged(Agp.InvCost);
            }
        }
        public decimal? I_S
        {
            get => _i_S;
            set
            {
                // Nullable.Equals treats two nulls as equal and treats null as different from any
                // value. Moving from null to 0 raises a notification, but assigning null over null
                // does not. I_S starts null.
                if (Nullable.Equals(_i_S, value))
                    return;
                _i_S = value;
                RaisePropertyChanged(Agp.I_S);
            }
        }
        public decimal InvQuantity
        {
            get => _invQuantity;
            set
            {
                if (decimal.Equals(_invQuantity, value))
                    return;
                _invQuantity = value;
                RaisePropertyChanged(Agp.InvQuantity);
            }
        }
        public decimal? SaleCost
        {
            get => _saleCost;
            set
            {
                // SaleCost follows the same null rules as I_S. InvCost and the other figures are
                // plain decimals that start at 0.
                if (Nullable.Equals(_saleCost, value))
                    return;
                _saleCost = value;
                RaisePropertyChanged(Agp.SaleCost);
            }
        }
        public decimal TotalPrice
        {
            get => _totalPrice;
            set
            {
                if (decimal.Equals(_totalPrice, value))
                    return;
                _totalPrice = value;
                RaisePropertyChanged(Agp.TotalPrice);
            }
        }
        public decimal WasteQuantity
        {
            get => _wasteQuantity;
            set
            {
                if (decimal.Equals(_wasteQuantity, value))
                    return;
                _wasteQuantity = value;
                RaisePropertyChanged(Agp.WasteQuantity);
            }
        }
        public decimal ZeroInvProductNum
        {
            get => _zeroInvProductNum;
            set
            {
                // ZeroInvProductNum and LossInvProductNum hold counts but are typed decimal, so
                // code filling them from integer counts converts implicitly.
                if (decimal.Equals(_zeroInvProductNum, value))
                    return;
                _zeroInvProductNum = value;
                RaisePropertyChanged(Agp.ZeroInvProductNum);
            }
        }
        public decimal LossInvProductNum
        {
            get => _lossInvProductNum;
            set
            {
                if (decimal.Equals(_lossInvProductNum, value))
                    return;
                _lossInvProductNum = value;
                RaisePropertyChanged(Agp.LossInvProductNum);
            }
        }
        /// <summary>
        /// 进销存概览数据
        /// </summary>
        public ObservableCollection<InventoryDataInfo> InvDataList
        {
            get => _InvDataList;
            set
            {
                // This compares collection references. Rows added to or removed from the current
                // collection raise its CollectionChanged event, not the InvDataList notification.
                if (Equals(_InvDataList, value))
                    return;
                _InvDataList = value;
                RaisePropertyChanged(Agp.InvDataList);
            }
        }
        /// <summary>
        /// 是否显示总成本提示
        /// </summary>
        public bool IsShowInvCostTips
        {
            get => _isShowInvCostTips;
            set
            {
                // Each tip flag starts false because its field has no initializer. Assigning the
                // value a flag already holds raises nothing.
                if (_isShowInvCostTips == value)
                    return;
                _isShowInvCostTips = value;
                RaisePropertyChanged(Agp.IsShowInvCostTips);
            }
        }
        /// <summary>
        /// 是否显示进销比提示
        /// </summary>
        public bool IsShowStockSalesRatioTips
        {
            get => _isShowStockSalesRatioTips;
            set
            {
                if (_isShowStockSalesRatioTips == value)
                    return;
                _isShowStockSalesRatioTips = value;
                RaisePropertyChanged(Agp.IsShowStockSalesRatioTips);
            }
        }
        /// <summary>
        /// 是否显示商品总数提示
        /// </summary>
        public bool IsShowSumProductInvTips
        {
            get => _isShowSumProductInvTips;
            set
            {
                if (_isShowSumProductInvTips == value)
                    return;
                _isShowSumProductInvTips = value;
                RaisePropertyChanged(Agp.IsShowSumProductInvTips);
            }
        }
        /// <summary>
        /// 是否显示销售成本提示
        /// </summary>
        public bool IsShowCostofSalesTips
        {
            get => _isShowCostofSalesTips;
            set
            {
                if (_isShowCostofSalesTips == value)
                    return;
                _isShowCostofSalesTips = value;
                RaisePropertyChanged(Agp.IsShowCostofSalesTips);
            }
        }
        /// <summary>
        /// 是否显示商品总价值提示
        /// </summary>
        public bool IsShowTotalProductValueTips
        {
            get => _isShowTotalProductValueTips;
            set
            {
                if (_isShowTotalProductValueTips == value)
                    return;
                _isShowTotalProductValueTips = value;
                RaisePropertyChanged(Agp.IsShowTotalProductValueTips);
            }
        }
        /// <summary>
        /// 是否显示库存报损图标提示
        /// </summary>
        public bool IsDamagedQtyTips
        {
            get => _isDamagedQtyTips;
            set
            {
                if (_isDamagedQtyTips == value)
                    return;
                _isDamagedQtyTips = value;
                RaisePropertyChanged(Agp.IsDamagedQtyTips);
            }
        }
        /// <summary>
        /// 是否显示零库存图标提示
        /// </summary>
        public bool IsZeroStockTips
        {
            get => _isZeroStockTips;
            set
            {
                if (_isZeroStockTips == value)
                    return;
                _isZeroStockTips = value;
                RaisePropertyChanged(Agp.IsZeroStockTips);
            }
        }
        /// <summary>
        /// 是否显示库存告警图标提示
        /// </summary>
        public bool IsNegativeStockTips
        {
            get => _isNegativeStockTips;
            set
            {
                if (_isNegativeStockTips == value)
                    return;
                _isNegativeStockTips = value;
                RaisePropertyChanged(Agp.IsNegativeStockTips);
            }
        }
        private decimal _invCost;
        private decimal? _i_S;
        private decimal _invQuantity;
        private decimal? _saleCost;
        private decimal _totalPrice;
        private decimal _wasteQuantity;
        private decimal _zeroInvProductNum;
        private decimal _lossInvProductNum;
        /// <summary>
        /// InvDataList starts as an empty collection, so a view bound to it reads an empty list,
        /// not null, before data arrives.
        /// </summary>
        private ObservableCollection<InventoryDataInfo> _InvDataList = new ObservableCollection<InventoryDataInfo>();
        private bool _isShowInvCostTips;
        private bool _isShowStockSalesRatioTips;
        private bool _isShowSumProductInvTips;
        private bool _isShowCostofSalesTips;
        private bool _isShowTotalProductValueTips;
        private bool _isDamagedQtyTips;
        private bool _isZeroStockTips;
        private bool _isNegativeStockTips;
    }
    /// <summary>
    /// 进销存数据
    /// </summary>
    public class InventoryDataInfo
    {
        /// <summary>
        /// 指针下标
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// 数据图标
        /// </summary>
        public string DataIcon { get; set; }
        /// <summary>
        /// 进销存数量
        /// </summary>
        public decimal InvQuantity { get; set; }

        /// <summary>
        /// InvQuantityProp is set independently of InvQuantity. Nothing in this class relates the
        /// two, so whoever builds a row fills both.
        /// </summary>
        public decimal InvQuantityProp { get; set; }

        /// <summary>
        /// 商品类型
        /// </summary>
        public string ProductType { get; set; }
        /// <summary>
        /// 商品类型名称
        /// </summary>
        public string ProductTypeName { get; set; }

        /// <summary>
        /// Ptype is an int kept alongside the string ProductType, and nothing here converts between
        /// the two.
        /// </summary>
        public int Ptype { get; set; }

    }
}
