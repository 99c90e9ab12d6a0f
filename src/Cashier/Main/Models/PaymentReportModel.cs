/*
 * Carries the figures for a payment statistics view. These are totals for payment, online, cash,
 * member, group-buy, discount and refund amounts, a payment count, flags that show or hide tip
 * texts, and a collection of per-mode groups. Each hand-written setter returns early on an equal
 * value and otherwise calls RaisePropertyChanged, inherited from StatisticsBase, with its own
 * name. IsIncluded also drives the computed IncludedBtnWidth, so it announces that property as
 * well. ItemsSourceList holds PayTypeList groups, each with its PaymentDataInfo rows and a
 * TotalPayInfo summary row, and those two classes declare plain auto-properties.
 */
using PropertyChanged;
using System.Collections.ObjectModel;

namespace Cashier.Main.Models
{
    /// <summary>
    /// 支付方式统计实体类
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class PaymentReportModel : StatisticsBase
    {
        /// <summary>
        /// Only chains to StatisticsBase's parameterless constructor; fields keep their declared
        /// defaults.
        /// </summary>
        public PaymentReportModel():base()
        {
        }

        /// <summary>
        /// 是否折叠
        /// </summary>
        public bool IsIncluded
        {
            get => isIncluded;
            set {
                if (isIncluded == value) { return; }
                isIncluded = value;
                // IncludedBtnWidth has no field or setter of its own, so bound views re-read it
                // only when this notice fires. Without this line the button width would stay stale
                // after the fold state changes.
                RaisePropertyChanged(nameof(this.IncludedBtnWidth));
                RaisePropertyChanged(nameof(IsIncluded));
            }
        }
        public double IncludedBtnWidth
        {
            get
            {
                // Folded (true) gives a width of 70, unfolded gives 84. Because isIncluded starts
                // false, the first read returns 84.
                if(IsIncluded)
                {
                    return 70;
                }
                
                return 84;
            }
        }
        /// <summary>
        /// Backing field for IsIncluded, declared below its users. It starts false, so the view
        /// opens unfolded.
        /// </summary>
        private bool isIncluded;
        /// <summary>
        /// 总金额
        /// </summary>
        public decimal PaymentAmt
        {
            get => paymentAmt;
            set
            {
                // Amount setters compare decimals by value, so 0m and 0.00m are equal and raise no
                // notice.
                if (decimal.Equals(paymentAmt, value)) { return; }

                paymentAmt = value;
                RaisePropertyChanged(nameof(PaymentAmt));
            }
        }
        private decimal paymentAmt;

        /// <summary>
        /// 在线支付金额
        /// </summary>
        public decimal OnlinePaymentAmt
        {
            get => onlinePaymentAmt;
            set
            {
                if (decimal.Equals(onlinePaymentAmt, value)) { return; }

                onlinePaymentAmt = value;
                RaisePropertyChanged(nameof(OnlinePaymentAmt));
            }
        }
        private decimal onlinePaymentAmt;

        /// <summary>
        /// 离线支付
        /// </summary>
        public string OfflinePaymentAmt
        {
            get => offlinePaymentAmt;
            set
            {
                // Unlike the other amounts this one is a string, compared ordinally and
                // case-sensitively. It starts null, and setting null again returns early.
                if (string.Equals(offlinePaymentAmt, value, System.StringComparison.Ordinal)) 
                { return; }

                offlinePaymentAmt = value;
                RaisePropertyChanged(nameof(OfflinePaymentAmt));
            }
        }
        /// <summary>
        /// Stays null until assigned, since no initializer is given.
        /// </summary>
        private string offlinePaymentAmt;

        /// <summary>
        /// 现金支付
        /// </summary>
        public decimal CashPaymentAmt
        {
            get => cashPaymentAmt;
            set
            {
                if (decimal.Equals(cashPaymentAmt, value)) { return; }

                cashPaymentAmt = value;
                RaisePropertyChanged(nameof(CashPaymentAmt));
            }
        }
        private decimal cashPaymentAmt;

        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal DiscAmt
        {
            get => discAmt;
            set
            {
                if (decimal.Equals(discAmt, value)) { return; }

                discAmt = value;
                RaisePropertyChanged(nameof(DiscAmt));
            }
        }
        private decimal discAmt;

        /// <summary>
        /// 会员支付
        /// </summary>
        public decimal MemberPayAmt
        {
            get => memberPayAmt;
            set
            {
                if (decimal.Equals(memberPayAmt, value)) { return; }

                memberPayAmt = value;
                RaisePropertyChanged(nameof(MemberPayAmt));
            }
        }
        private decimal memberPayAmt;

        /// <summary>
        /// 会员储值支付
        /// </summary>
        public decimal MemberPaymentAmt
        {
            get => memberPaymentAmt;
            set
            {
                if (decimal.Equals(memberPaymentAmt, value)) { return; }

                memberPaymentAmt = value;
                RaisePropertyChanged(nameof(MemberPaymentAmt));
            }
        }
        private decimal memberPaymentAmt;

        /// <summary>
        /// 支付笔数
        /// </summary>
        public decimal PaymentNum
        {
            // This count is a decimal here, while the per-row PaymentNum in PaymentDataInfo is an
            // int.
            get => paymentNum;
            set
            {
                if (decimal.Equals(paymentNum, value)) { return; }

                paymentNum = value;
                RaisePropertyChanged(nameof(PaymentNum));
            }
        }
        private decimal paymentNum;

        /// <summary>
        /// 退款
        /// </summary>
        public decimal RefundAmt
        {
            get => refundAmt;
            set
            {
                if (decimal.Equals(refundAmt, value)) { return; }

                refundAmt = value;
                RaisePropertyChanged(nameof(RefundAmt));
            }
        }
        private decimal refundAmt;

        /// <summary>
        /// 实际支付
        /// </summary>
        public decimal PaidAmt
        {
            get => paidAmt;
            set
            {
                if (decimal.Equals(paidAmt, value)) { return; }

                paidAmt = value;
                RaisePropertyChanged(nameof(PaidAmt));
            }
        }
        private decimal paidAmt;

        /// <summary>
        /// 在线支付
        /// </summary>
        public decimal OnlinePaidAmount
        {
            get => onlinePaidAmount;
            set
            {
                if (decimal.Equals(onlinePaidAmount, value)) { return; }

                onlinePaidAmount = value;
                RaisePropertyChanged(nameof(OnlinePaidAmount));
            }
        }
        private decimal onlinePaidAmount;

        /// <summary>
        /// 现金支付
        /// </summary>
        public decimal CashPaidAmount
        {
            get => cashPaidAmount;
            set
            {
                if (decimal.Equals(cashPaidAmount, value)) { return; }
                cashPaidAmount = value;
                RaisePropertyChanged(nameof(CashPaidAmount));
            }
        }
        private decimal cashPaidAmount;

        /// <summary>
        /// 团购金额
        /// </summary>
        public decimal GroupBuyAmt
        {
            get => groupBuyAmt;
            set
            {
                if (decimal.Equals(groupBuyAmt, value)) { return; }
                groupBuyAmt = value;
                RaisePropertyChanged(nameof(GroupBuyAmt));
            }
        }
        private decimal groupBuyAmt;

        /// <summary>
        /// 是否显示其它提示
        /// </summary>
        public bool IsShowOtherTips
        {
            get => isShowOtherTips;
            set
            {
                // The IsShow flags below all follow this pattern. They are plain booleans, false
                // by default, so every tip starts hidden until set true.
                if (isShowOtherTips == value) { return; }

                isShowOtherTips = value;
                RaisePropertyChanged(nameof(IsShowOtherTips));
            }
        }
        private bool isShowOtherTips;

        /// <summary>
        /// 是否显示离线提示
        /// </summary>
        public bool IsShowOffLineOrderAmt
        {
            get => isShowOffLineOrderAmt;
            set
            {
                if (isShowOffLineOrderAmt == value) { return; }

                isShowOffLineOrderAmt = value;
                RaisePropertyChanged(nameof(IsShowOffLineOrderAmt));
            }
        }
        private bool isShowOffLineOrderAmt;

        /// <summary>
        /// 数据集合
        /// </summary>
        public ObservableCollection<PayTypeList> ItemsSourceList
        {
            get => itemsSourceList;
            set
            {
                // This compares references, so assigning a different collection with the same rows
                // still notifies. Adding or removing rows in the existing collection bypasses this
                // setter and relies on the collection's own change events.
                if (object.Equals(itemsSourceList, value)) { return; }
                itemsSourceList = value;
                RaisePropertyChanged(nameof(ItemsSourceList));
            }
        }
        /// <summary>
        /// Starts as an empty collection rather than null, so rows can be added at once and a bound
        /// list shows nothing instead of failing on null.
        /// </summary>
        private ObservableCollection<PayTypeList> itemsSourceList = new();

        /// <summary>
        /// 是否支付统计
        /// </summary>
        public bool IsShowPaymentReports
        {
            get => isShowPaymentReports;
            set
            {
                // Toggles whether the payment statistics section is shown. Repeating the same
                // value is ignored, so no redundant notice is raised.
                if (isShowPaymentReports == value) { return; }

                isShowPaymentReports = value;
                RaisePropertyChanged(nameof(IsShowPaymentReports));
            }
        }
        private bool isShowPaymentReports;

        /// <summary>
        /// 是否显示实付提示
        /// </summary>
        public bool IsShowPayAmountTips
        {
            get => isShowPayAmountTips;
            set
            {
                // Controls the paid-amount tip. Like the other flags, it notifies only when the
                // value actually flips.
                if (isShowPayAmountTips == value) { return; }

                isShowPayAmountTips = value;
                RaisePropertyChanged(nameof(IsShowPayAmountTips));
            }
        }
        private bool isShowPayAmountTips;
        /// <summary>
        /// 是否显示在线支付提示
        /// </summary>
        public bool IsShowOnlinePaymentTips
        {
            get => isShowOnlinePaymentTips;
            set
            {
                if (isShowOnlinePaymentTips == value) { return; }

                isShowOnlinePaymentTips = value;
                RaisePropertyChanged(nameof(IsShowOnlinePaymentTips));
            }
        }
        private bool isShowOnlinePaymentTips;
        /// <summary>
        /// 是否显示优惠提示
        /// </summary>
        public bool IsShowPayDiscTips
        {
            get => isShowPayDiscTips;
            set
            {
                if (isShowPayDiscTips == value) { return; }

                isShowPayDiscTips = value;
                RaisePropertyChanged(nameof(IsShowPayDiscTips));
            }
        }
        private bool isShowPayDiscTips;
        /// <summary>
        /// 是否显示会员储值提示
        /// </summary>
        public bool IsShowMemberRegracheAmtTips
        {
            get => isShowMemberRegracheAmtTips;
            set
            {
                // This is the last flag in the chain. Each flag raises only its own name, so no
                // other property is refreshed when it changes.
                if (isShowMemberRegracheAmtTips == value) { return; }

                isShowMemberRegracheAmtTips = value;
                RaisePropertyChanged(nameof(IsShowMemberRegracheAmtTips));
            }
        }
        /// <summary>
        /// Backing field for the member stored-value tip flag. It defaults to false, so that tip
        /// starts hidden.
        /// </summary>
        private bool isShowMemberRegracheAmtTips;
    }

    /// <summary>
    /// 每个支付方式的Model
    /// </summary>
    public class PayTypeList
    {
        /// <summary>
        /// 支付模式
        /// </summary>
        public int PayModel { get; set; }
        /// <summary>
        /// 支付模式名称
        /// </summary>
        public string PayModelName { get; set; }
        /// <summary>
        /// 是否显示线段
        /// </summary>
        public bool IsShowLine { get; set; }
        /// <summary>
        /// 数据集合
        /// </summary>
        public ObservableCollection<PaymentDataInfo> PayList { get; set; } = new();

        /// <summary>
        /// 该支付方式的数据详情
        /// </summary>
        public PaymentDataInfo TotalPayInfo { get; set; } = new();
    }

    /// <summary>
    /// 每个支付方式
    /// </summary>
    public class PaymentDataInfo
    {
        /// <summary>
        /// 支付方式标识
        /// </summary>
        public string PayType { get; set; }
        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PayTypeName { get; set; }
        /// <summary>
        /// 订单笔数
        /// </summary>
        public int PaymentNum { get; set; }
        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal PaidAmt { get; set; }
        /// <summary>
        /// 收银退款
        /// </summary>
        public decimal RefundAmt { get; set; }
        /// <summary>
        /// 储值退款
        /// </summary>
        public decimal MemberAmt { get; set; }
        /// <summary>
        /// 会员储值
        /// </summary>
        public decimal PaymentAmt { get; set; }
    }
}
