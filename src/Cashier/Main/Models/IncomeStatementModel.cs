/*
 * Holds the figures, tip flags and chart data behind an income statement screen as bindable
 * properties. Every property follows one pattern. The getter returns a private backing field. The
 * setter returns early when the new value equals the stored one; otherwise it stores the value and
 * calls RaisePropertyChanged with the matching name from the Agp alias, so listeners hear only
 * real changes. The class computes nothing itself: callers work out the totals, chart series and
 * axis limits and assign them. The backing fields at the bottom are the only state.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using LiveCharts;
using LiveCharts.Defaults;
using Agp = Cashier.Main.Models.AttributeNotifyPropertyChanged;

namespace Cashier.Main.Models
{
    /// <summary>
    /// 概览model
    /// </summary>
    public class IncomeStatementModel: StatisticsBase
    {
        /// <summary>
        /// 销售总额
        /// </summary>
        public decimal NetRevenues
        {
            get => _netRevenues;
            set
            {
                // decimal.Equals compares numeric value and ignores scale. So assigning 1.00m
                // while 1.0m is stored returns here and raises no notification, even though the
                // two values would format differently.
                if (decimal.Equals(_netRevenues, value))
                    return;
                _netRevenues = value;
                // The notification runs after the field is written, so a handler that reads
                // NetRevenues sees the new value. The name passed comes from the Agp alias and not
                // from the property itself, so renaming the property alone does not change what
                // listeners receive.
                RaisePropertyChanged(Agp.NetRevenues);
            }
        }

        /// <summary>
        /// 销售成本
        /// </summary>
        public decimal CogsAmt
        {
            get => _cogsAmt;
            set
            {
                if (decimal.Equals(_cogsAmt, value))
                    return;
                _cogsAmt = value;
                // Like every setter in this class, this one stores the value without checking it;
                // a negative or zero cost is accepted as given.
                RaisePropertyChanged(Agp.CogsAmt);
            }
        }

        /// <summary>
        /// 优惠总额
        /// </summary>
        public decimal DiscountAmt
        {
            get => _discountAmt;
            set
            {
                if (decimal.Equals(_discountAmt, value))
                    return;
                _discountAmt = value;
                RaisePropertyChanged(Agp.DiscountAmt);
            }
        }

        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal RefundAmt
        {
            get => _refundAmt;
            set
            {
                if (decimal.Equals(_refundAmt, value))
                    return;
                _refundAmt = value;
                RaisePropertyChanged(Agp.RefundAmt);
            }
        }

        /// <summary>
        /// 退款笔数
        /// </summary>
        public int RefundNum
        {
            get => _refundNum;
            set
            {
                // RefundNum is compared as an int, while OrderNum below is a decimal. Code that
                // moves counts between the two must convert explicitly.
                if (_refundNum == value)
                    return;
                _refundNum = value;
                RaisePropertyChanged(Agp.RefundNum);
            }
        }

        /// <summary>
        /// 订单数
        /// </summary>
        public decimal OrderNum
        {
            get => _orderNum;
            set
            {
                if (decimal.Equals(_orderNum, value))
                    return;
                _orderNum = value;
                RaisePropertyChanged(Agp.OrderNum);
            }
        }

        /// <summary>
        /// 利润
        /// </summary>
        public decimal ProfitAmt
        {
            get => _profitAmt;
            set
            {
                // ProfitAmt and GrossProfit are stored independently. No setter here derives
                // either one from NetRevenues, CogsAmt or DiscountAmt, so each holds whatever a
                // caller last assigned.
                if (decimal.Equals(_profitAmt, value))
                    return;
                _profitAmt = value;
                RaisePropertyChanged(Agp.ProfitAmt);
            }
        }


        public decimal GrossProfit
        {
            get => _grossProfit;
            set
            {
                if (decimal.Equals(_grossProfit, value))
                    return;
                _grossProfit = value;
                RaisePropertyChanged(Agp.GrossProfit);
            }
        }

        /// <summary>
        /// 折后单价
        /// </summary>
        public decimal DiscountedUnitPrice
        {
            get => _discountedUnitPrice;
            set
            {
                // DiscountedUnitPrice is not recalculated when NetRevenues or OrderNum change. It
                // only moves when assigned directly.
                if (decimal.Equals(_discountedUnitPrice, value))
                    return;
                _discountedUnitPrice = value;
                RaisePropertyChanged(Agp.DiscountedUnitPrice);
            }
        }

        /// <summary>
        /// 会员充值金额
        /// </summary>
        public decimal MemberRechargeAmount
        {
            get => _memberRechargeAmount;
            set
            {
                if (decimal.Equals(_memberRechargeAmount, value))
                    return;
                _memberRechargeAmount = value;
                RaisePropertyChanged(Agp.MemberRechargeAmount);
            }
        }

        /// <summary>
        /// 是否显示总销售额提示
        /// </summary>
        public bool IsShowBusinessSumTips
        {
            get => _isShowBusinessSumTips;
            set
            {
                // The tip flags have no field initializers, so each one starts false. Setting a
                // flag to the value it already holds raises nothing.
                if (_isShowBusinessSumTips == value)
                    return;
                _isShowBusinessSumTips = value;
                RaisePropertyChanged(Agp.IsShowBusinessSumTips);
            }
        }

        /// <summary>
        /// 是否显示净销售额提示
        /// </summary>
        public bool IsShowNetSalesTips
        {
            get => _isShowNetSalesTips;
            set
            {
                if (_isShowNetSalesTips == value)
                    return;
                _isShowNetSalesTips = value;
                RaisePropertyChanged(Agp.IsShowNetSalesTips);
            }
        }

        /// <summary>
        /// 是否显示订单数提示
        /// </summary>
        public bool IsShowOrderCountTips
        {
            get => _isShowOrderCountTips;
            set
            {
                if (_isShowOrderCountTips == value)
                    return;
                _isShowOrderCountTips = value;
                RaisePropertyChanged(Agp.IsShowOrderCountTips);
            }
        }

        /// <summary>
        /// 是否显示利润提示
        /// </summary>
        public bool IsShowProfitTips
        {
            get => _isShowProfitTips;
            set
            {
                if (_isShowProfitTips == value)
                    return;
                _isShowProfitTips = value;
                RaisePropertyChanged(Agp.IsShowProfitTips);
            }
        }

        /// <summary>
        /// 是否显示总利润提示
        /// </summary>
        public bool IsShowGrossProfit
        {
            get => _isShowGrossProfit;
            set
            {
                if (_isShowGrossProfit == value)
                    return;
                _isShowGrossProfit = value;
                RaisePropertyChanged(Agp.IsShowGrossProfit);
            }
        }

        /// <summary>
        /// 是否显示促销折扣提示
        /// </summary>
        public bool IsShowDiscPriceTips
        {
            get => _isShowDiscPriceTips;
            set
            {
                if (_isShowDiscPriceTips == value)
                    return;
                _isShowDiscPriceTips = value;
                RaisePropertyChanged(Agp.IsShowDiscPriceTips);
            }
        }

        /// <summary>
        /// 是否显示优惠总额提示
        /// </summary>
        public bool IsShowOrderDiscountTips
        {
            get => _isShowOrderDiscountTips;
            set
            {
                if (_isShowOrderDiscountTips == value)
                    return;
                _isShowOrderDiscountTips = value;
                RaisePropertyChanged(Agp.IsShowOrderDiscountTips);
            }
        }

        
        /// <summary>
        /// 支付方式明细
        /// </summary>
        public ObservableCollection<PaymentDistributionInfo> PaymentDistributionList
        {
            get => _paymentDistributionList;
            set
            {
                // Equals here resolves to the static object.Equals, which for an
                // ObservableCollection compares references. Assigning the same instance again is
                // skipped. Items added to or removed from the current collection are reported by
                // its own CollectionChanged event, not through this setter.
                if (Equals(_paymentDistributionList, value))
                    return;
                _paymentDistributionList = value;
                RaisePropertyChanged(Agp.PaymentDistributionList);
            }
        }

        /// <summary>
        /// 日期类型
        /// </summary>
        public string TypeStr
        {
            get => _typeStr;
            set
            {
                // String == compares text, so assigning a different string instance with the same
                // characters is treated as no change.
                if (_typeStr == value)
                    return;
                _typeStr = value;
                RaisePropertyChanged(Agp.TypeStr);
            }
        }

        /// <summary>
        /// 销售趋势
        /// </summary>
        public List<Dictionary<string, decimal>> SalesTrendList
        {
            get => _salesTrendList;
            set
            {
                // The backing field has no initializer, so SalesTrendList stays null until
                // assigned, and readers must allow for that. Each element is a dictionary of
                // decimal values keyed by string. A List raises no collection notifications, so
                // changes reach listeners only when a new list is assigned.
                if (Equals(_salesTrendList, value))
                    return;
                _salesTrendList = value;
                RaisePropertyChanged(Agp.SalesTrendList);
            }
        }

        /// <summary>
        /// 图表Y轴
        /// </summary>
        public ChartValues<decimal> ChartValues
        {
            get => _chartValues;
            set
            {
                // Reassigning the same ChartValues instance is skipped. LiveCharts watches
                // ChartValues for added and removed points, so points added to the existing
                // instance reach a bound chart without passing through this setter.
                if (Equals(_chartValues, value))
                    return;
                _chartValues = value;
                RaisePropertyChanged(Agp.ChartValues);
            }
        }

        /// <summary>
        /// 图表Y轴
        /// </summary>
        public ChartValues<ObservablePoint> ChartPointValues
        {
            get => _chartPointValues;
            set
            {
                // ChartPointValues holds ObservablePoint entries, which carry their own X and Y.
                // In ChartValues, by contrast, each value's X is its position. Which series a
                // chart draws is decided by its binding, not here.
                if (Equals(_chartPointValues, value))
                    return;
                _chartPointValues = value;
                RaisePropertyChanged(Agp.ChartPointValues);
            }
        }

        /// <summary>
        /// 图表X轴
        /// </summary>
        public ObservableCollection<string> ChartLabels
        {
            get => _chartLabels;
            set
            {
                // ChartLabels raises CollectionChanged when labels are added. ChartDateTimes below
                // is a plain List and raises nothing. The class does not keep the two lists in
                // step with each other or with the value series.
                if (Equals(_chartLabels, value))
                    return;
                _chartLabels = value;
                RaisePropertyChanged(Agp.ChartLabels);
            }
        }

        /// <summary>
        /// 图表X轴日期
        /// </summary>
        public List<string> ChartDateTimes
        {
            get => _chartDateTimes;
            set
            {
                // Items appended to the existing ChartDateTimes list are not announced to anyone.
                // Only assigning a different list instance raises the ChartDateTimes notification.
                if (Equals(_chartDateTimes, value))
                    return;
                _chartDateTimes = value;
                RaisePropertyChanged(Agp.ChartDateTimes);
            }
        }

        /// <summary>
        /// 图表Y轴格式化
        /// </summary>
        public Func<double, string> YFormatter
        {
            get => _yFormatter;
            set
            {
                // Delegate equality compares method and target, so reassigning a delegate for the
                // same method on the same target is skipped. The field starts null, so no
                // formatter exists until a caller supplies one.
                if (Equals(_yFormatter, value))
                    return;
                _yFormatter = value;
                RaisePropertyChanged(Agp.YFormatter);
            }
        }

        /// <summary>
        /// 图表标题
        /// </summary>
        public string LineSeriesTitle
        {
            get => _lineSeriesTitle;
            set
            {
                // LineSeriesTitle and LineSeriesUnit start null and are compared by text, like
                // TypeStr.
                if (_lineSeriesTitle == value)
                    return;
                _lineSeriesTitle = value;
                RaisePropertyChanged(Agp.LineSeriesTitle);
            }
        }

        /// <summary>
        /// 图表单位
        /// </summary>
        public string LineSeriesUnit
        {
            get => _lineSeriesUnit;
            set
            {
                if (_lineSeriesUnit == value)
                    return;
                _lineSeriesUnit = value;
                RaisePropertyChanged(Agp.LineSeriesUnit);
            }
        }

        /// <summary>
        /// 图表Y轴最大值
        /// </summary>
        public decimal YMaxValue
        {
            get => _yMaxValue;
            set
            {
                // YMaxValue and YMinValue are stored separately, and no setter checks that the
                // minimum stays below the maximum.
                if (decimal.Equals(_yMaxValue, value))
                    return;
                _yMaxValue = value;
                RaisePropertyChanged(Agp.YMaxValue);
            }
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public decimal YMinValue
        {
            get => _yMinValue;
            set
            {
                if (decimal.Equals(_yMinValue, value))
                    return;
                _yMinValue = value;
                RaisePropertyChanged(Agp.YMinValue);
            }
        }

        /// <summary>
        /// X轴单候步长
        /// </summary>
        public decimal XStep
        {
            get => _xStep;
            set
            {
                // XStep and YStep accept any decimal, including zero or negative values; no check
                // is made here.
                if (decimal.Equals(_xStep, value))
                    return;
                _xStep = value;
                RaisePropertyChanged(Agp.XStep);
            }
        }
        /// <summary>
        /// y轴的步长
        /// </summary>
        public decimal YStep
        {
            get => _yStep;
            set
            {
                if (decimal.Equals(_yStep, value))
                    return;
                _yStep = value;
                RaisePropertyChanged(Agp.YStep);
            }
        }
        /// <summary>
        /// 销售趋势 选中的星期
        /// </summary>
        public string WeekStr
        {
            get => _weekStr;
            set
            {
                // WeekStr starts null and changes only when a caller assigns a different text.
                if (_weekStr == value)
                    return;
                _weekStr = value;
                RaisePropertyChanged(Agp.WeekStr);
            }
        }

        /// <summary>
        /// Only fields with an initializer start with a non-default value. All the decimals without
        /// one start at 0, the bools at false, and the strings, _salesTrendList and _yFormatter at
        /// null.
        /// </summary>
        private decimal _netRevenues;
        private decimal _cogsAmt;
        private decimal _discountAmt;
        private decimal _refundAmt;
        private int _refundNum;
        private decimal _orderNum;
        private decimal _profitAmt;
        private decimal _grossProfit;
        private decimal _discountedUnitPrice;
        private decimal _memberRechargeAmount;
        private bool _isShowBusinessSumTips;
        private bool _isShowNetSalesTips;
        private bool _isShowOrderCountTips;
        private bool _isShowProfitTips;
        private bool _isShowGrossProfit;
        private bool _isShowDiscPriceTips;
        private bool _isShowOrderDiscountTips;
        /// <summary>
        /// These collections are created when the object is constructed. Bindings to
        /// PaymentDistributionList, ChartValues, ChartPointValues, ChartLabels and ChartDateTimes
        /// therefore find an empty collection, not null, before any data is assigned.
        /// </summary>
        private ObservableCollection<PaymentDistributionInfo> _paymentDistributionList = new ObservableCollection<PaymentDistributionInfo>();
        private string _typeStr;
        private List<Dictionary<string, decimal>> _salesTrendList;
        private ChartValues<decimal> _chartValues = new ChartValues<decimal>();
        private ChartValues<ObservablePoint> _chartPointValues = new ChartValues<ObservablePoint>();
        private ObservableCollection<string> _chartLabels = new ObservableCollection<string>();
        private List<string> _chartDateTimes = new List<string>();
        private Func<double, string> _yFormatter;
        private string _lineSeriesTitle;
        private string _lineSeriesUnit;
        /// <summary>
        /// Until a caller assigns new limits, the chart axes use these defaults: Y spans 0 to 100,
        /// the X step is 1 and the Y step is 250.
        /// </summary>
        private decimal _yMaxValue = 100;
        private decimal _yMinValue = 0;
        private decimal _xStep = 1;
        private decimal _yStep = 250;
        private string _weekStr;
    }
}
