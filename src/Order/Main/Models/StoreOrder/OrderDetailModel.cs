/*
 * Holds one order's details for a data-bound view. Each field sits behind a property that raises a
 * change notification only when the new value differs. Setters of values that feed computed
 * properties also raise those computed names, so bound views refresh them. The computed properties
 * work out display flags, the refund item count, the refund amount and the amount actually paid
 * from the stored fields on every read, with nothing cached. Product lines are kept as normal and
 * group-buy lists, each with a refund counterpart, plus one list whose lines are not split that
 * way.
 */
using Order.Main.Enums;
using Order.Main.Models.Http.Response;
using Prism.Mvvm;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Order.Main.Models.StoreOrder;

/// <summary>
/// 订单详情
/// </summary>
public class OrderDetailModel : BindableBase
{
    #region 属性

    /// <summary>
    /// 商品列表-团购
    /// </summary>
    private List<GroupBuyOrderProductDetail> groupBuyProductDetail = new();

    /// <summary>
    /// 商品列表 (外部使用)
    /// </summary>
    public List<GroupBuyOrderProductDetail> GroupBuyProductDetail
    {
        // Starts as an empty list, not null, like the other three split product lists.
        get => groupBuyProductDetail;
        // object.Equals on two lists compares references, because List<T> does not override
        // Equals. Adding or removing items in the current list, or assigning the same instance
        // again, raises no notification. Assign a new list when bindings must refresh.
        set
        {
            if (Equals(groupBuyProductDetail, value))
            {
                return;
            }

            // Prism's SetProperty stores the value and raises PropertyChanged for this property
            // name. The guard above makes the setter return before any notification when nothing
            // changed.
            SetProperty(ref groupBuyProductDetail, value);
        }
    }

    /// <summary>
    /// 退款商品列表-团购
    /// </summary>
    private List<GroupBuyOrderProductDetail> refundGroupBuyProductDetail = new();

    /// <summary>
    /// 退款商品列表 (外部使用)
    /// </summary>
    public List<GroupBuyOrderProductDetail> RefundGroupBuyProductDetail
    {
        // GetTotalRefund reads this list through the property on each RefundNumb read.
        get => refundGroupBuyProductDetail;
        set
        {
            if (Equals(refundGroupBuyProductDetail, value))
            {
                return;
            }

            // The field is stored before RefundNumb is raised, so a listener that reads RefundNumb
            // in response already sees the new list.
            SetProperty(ref refundGroupBuyProductDetail, value);
            // RefundNumb is computed from this list and from the normal refund list. Without this
            // raise, a bound refund count would keep showing the old total.
            RaisePropertyChanged(nameof(RefundNumb));
        }
    }

    /// <summary>
    /// 商品列表-普通
    /// </summary>
    private List<OrderProductDetail> notGroupBuyProductDetail = new();

    /// <summary>
    /// 商品列表-普通 (外部使用)
    /// </summary>
    public List<OrderProductDetail> NotGroupBuyProductDetail
    {
        // Same reference-equality rule as the group-buy list: changing items inside the current
        // list does not notify.
        get => notGroupBuyProductDetail;
        set
        {
            if (Equals(notGroupBuyProductDetail, value))
            {
                return;
            }

            SetProperty(ref notGroupBuyProductDetail, value);
        }
    }

    /// <summary>
    /// 退款商品列表-普通
    /// </summary>
    private List<OrderProductDetail> refundNotGroupBuyProductDetail = new();

    /// <summary>
    /// 退款商品列表-普通 (外部使用)
    /// </summary>
    public List<OrderProductDetail> RefundNotGroupBuyProductDetail
    {
        get => refundNotGroupBuyProductDetail;
        set
        {
            if (Equals(refundNotGroupBuyProductDetail, value))
            {
                return;
            }

            SetProperty(ref refundNotGroupBuyProductDetail, value);
            // Both refund lists feed GetTotalRefund, so each setter re-raises RefundNumb.
            RaisePropertyChanged(nameof(RefundNumb));
        }
    }

    /// <summary>
    /// 商品列表 (旧订单，子项商品没有作区分)
    /// </summary>
    private List<OrderProductDetail> prodDetailList;

    /// <summary>
    /// 商品列表
    /// </summary>
    public List<OrderProductDetail> ProdDetailList
    {
        // Unlike the four split lists, this field starts as null until a caller assigns it, so
        // readers must allow for a missing list.
        get => prodDetailList;
        set
        {
            if (Equals(prodDetailList, value))
            {
                return;
            }

            SetProperty(ref prodDetailList, value);
        }
    }

    /// <summary>
    /// 应收金额
    /// </summary>
    private decimal _amt;

    /// <summary>
    /// 应收金额
    /// </summary>
    public decimal Amt
    {
        get => _amt;
        set
        {
            // decimal.Equals compares numeric value and ignores scale. Setting 1.00 while 1.0 is
            // held counts as no change, so the stored value and any bound text keep the old scale.
            if (decimal.Equals(_amt, value))
            {
                return;
            }

            SetProperty(ref _amt, value);
        }
    }

    /// <summary>
    /// 收银员Id
    /// </summary>
    private long? _cashierId;

    /// <summary>
    /// 收银员Id
    /// </summary>
    public long? CashierId
    {
        get => _cashierId;
        set
        {
            // Nullable.Equals treats two nulls as equal, and a null against any number as
            // different.
            if (Nullable.Equals(_cashierId, value))
            {
                return;
            }

            // The id is stored before IsShowCashierName is raised, so the computed flag sees the
            // new id.
            SetProperty(ref _cashierId, value);
            // IsShowCashierName reads both CashierId and CashierName, so each of their setters
            // raises it.
            RaisePropertyChanged(nameof(IsShowCashierName));
        }
    }

    /// <summary>
    /// 收银员名称
    /// </summary>
    private string _cashierName;

    /// <summary>
    /// 收银员名称
    /// </summary>
    public string CashierName
    {
        get => _cashierName;
        set
        {
            // The ordinal comparison is case-sensitive and culture-independent. Null equals null,
            // but null and an empty string differ, so switching between them does notify.
            if (string.Equals(_cashierName, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref _cashierName, value);
            RaisePropertyChanged(nameof(IsShowCashierName));
        }
    }

    /// <summary>
    /// 消费者姓名
    /// </summary>
    private string _consumerNamee;

    /// <summary>
    /// 消费者姓名
    /// </summary>
    public string ConsumerName
    {
        get => _consumerNamee;
        set
        {
            if (string.Equals(_consumerNamee, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref _consumerNamee, value);
        }
    }

    /// <summary>
    /// 消费者手机号
    /// </summary>
    private string consumerPhone;

    /// <summary>
    /// 消费者手机号
    /// </summary>
    public string ConsumerPhone
    {
        get => consumerPhone;
        set
        {
            if (string.Equals(consumerPhone, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref consumerPhone, value);
        }
    }

    /// <summary>
    /// 折扣金
    /// </summary>
    private decimal discAmt;

    /// <summary>
    /// 折扣金
    /// </summary>
    public decimal DiscAmt
    {
        get => discAmt;
        set
        {
            if (decimal.Equals(discAmt, value))
            {
                return;
            }

            // The value is stored before the flag is raised, so IsShowDiscAmt reads the new
            // amount.
            SetProperty(ref discAmt, value);
            // IsShowDiscAmt is true only for a value above zero; zero or a negative amount hides
            // it.
            RaisePropertyChanged(nameof(IsShowDiscAmt));
        }
    }

    /// <summary>
    /// 优惠金额明细
    /// </summary>
    private List<DiscDetail> discDetailList;

    /// <summary>
    /// 优惠金额明细
    /// </summary>
    public List<DiscDetail> DiscDetailList
    {
        // Starts as null, unlike the split product lists.
        get => discDetailList;
        set
        {
            if (Equals(discDetailList, value))
            {
                return;
            }

            SetProperty(ref discDetailList, value);
        }
    }

    /// <summary>
    /// 会员卡号
    /// </summary>
    private string memberNo;

    /// <summary>
    /// 会员卡号
    /// </summary>
    public string MemberNo
    {
        get => memberNo;
        set
        {
            if (string.Equals(memberNo, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref memberNo, value);
        }
    }

    /// <summary>
    /// 会员积分
    /// </summary>
    private int memberPoints;

    /// <summary>
    /// 会员积分
    /// </summary>
    public int MemberPoints
    {
        get => memberPoints;
        set
        {
            // Plain integer comparison; any int value is accepted, including negatives.
            if (memberPoints == value)
            {
                return;
            }

            SetProperty(ref memberPoints, value);
        }
    }

    /// <summary>
    /// 本单使用积分
    /// </summary>
    private int uesPoints;

    /// <summary>
    /// 本单使用积分
    /// </summary>
    public int UesPoints
    {
        get => uesPoints;
        set
        {
            if (uesPoints == value)
            {
                return;
            }

            SetProperty(ref uesPoints, value);
        }
    }

    /// <summary>
    /// 会员余额
    /// </summary>
    private decimal memberBalance;

    /// <summary>
    /// 会员余额
    /// </summary>
    public decimal MemberBalance
    {
        get => memberBalance;
        set
        {
            if (decimal.Equals(memberBalance, value))
            {
                return;
            }

            SetProperty(ref memberBalance, value);
        }
    }

    /// <summary>
    /// 本单赠送积分
    /// </summary>
    private int givePoints;

    /// <summary>
    /// 本单赠送积分
    /// </summary>
    public int GivePoints
    {
        get => givePoints;
        set
        {
            if (givePoints == value)
            {
                return;
            }

            SetProperty(ref givePoints, value);
        }
    }

    /// <summary>
    /// 本单赠送经验
    /// </summary>
    private int giveExperience;

    /// <summary>
    /// 本单赠送经验
    /// </summary>
    public int GiveExperience
    {
        get => giveExperience;
        set
        {
            if (giveExperience == value)
            {
                return;
            }

            SetProperty(ref giveExperience, value);
        }
    }

    /// <summary>
    /// 订单备注
    /// </summary>
    private string memo;

    /// <summary>
    /// 订单备注
    /// </summary>
    public string Memo
    {
        get => memo;
        set
        {
            if (string.Equals(memo, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref memo, value);
        }
    }

    /// <summary>
    /// 订单号
    /// </summary>
    private string orderNo;

    /// <summary>
    /// 订单号
    /// </summary>
    public string OrderNo
    {
        get => orderNo;
        set
        {
            if (string.Equals(orderNo, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref orderNo, value);
        }
    }

    /// <summary>
    /// 订单来源
    /// </summary>
    private int orderSource;

    /// <summary>
    /// 订单来源
    /// </summary>
    public int OrderSource
    {
        get => orderSource;
        set
        {
            if (orderSource == value)
            {
                return;
            }

            // Store first so the re-raised ShowRefundButton reads the new source.
            SetProperty(ref orderSource, value);
            // OrderSource is one of the three inputs of ShowRefundButton, which hides the button
            // when the source is 6.
            RaisePropertyChanged(nameof(ShowRefundButton));
        }
    }

    /// <summary>
    /// 订单来源名称
    /// </summary>
    private string orderSourceName;

    /// <summary>
    /// 订单来源名称
    /// </summary>
    public string OrderSourceName
    {
        get => orderSourceName;
        set
        {
            if (string.Equals(orderSourceName, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref orderSourceName, value);
        }
    }

    /// <summary>
    /// 订单状态
    /// </summary>
    private int orderStatus;

    /// <summary>
    /// 订单状态
    /// </summary>
    public int OrderStatus
    {
        get => orderStatus;
        set
        {
            if (orderStatus == value)
            {
                return;
            }

            // The status is stored before both dependents are raised, so they compute from it.
            SetProperty(ref orderStatus, value);
            // RefundAmt returns PaidAmt when OrderStatus is 0 and RefundPaidAmt otherwise. With
            // PaidAmt 30 and RefundPaidAmt 10, status 0 gives 30 and status 1 gives 10.
            RaisePropertyChanged(nameof(RefundAmt));
            // ActualPaidAmt skips its pay-flow check when OrderStatus is 4, so a status change can
            // change its result.
            RaisePropertyChanged(nameof(ActualPaidAmt));
        }
    }

    /// <summary>
    /// 下单时间
    /// </summary>
    private string orderTime;

    /// <summary>
    /// 下单时间
    /// </summary>
    public string OrderTime
    {
        get => orderTime;
        set
        {
            if (string.Equals(orderTime, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref orderTime, value);
        }
    }

    /// <summary>
    /// 订单类型：1正单、2反单
    /// </summary>
    private int? orderType;

    /// <summary>
    /// 订单类型：1正单、2反单
    /// </summary>
    public int? OrderType
    {
        get => orderType;
        set
        {
            // A change between null and a number, or between two numbers, passes this guard.
            if (Nullable.Equals(orderType, value))
            {
                return;
            }

            SetProperty(ref orderType, value);
            // OrderTypeEnum maps 1 to Sale and 2 to Refund. It maps 0, null and any other number
            // to All; null matches no constant, so it falls to the discard arm.
            RaisePropertyChanged(nameof(OrderTypeEnum));
            // IsRefund compares OrderType with the int value of the Refund member. A null
            // OrderType makes the lifted comparison false.
            RaisePropertyChanged(nameof(IsRefund));
            // HasRefund is true for a refund-type order, or for any order whose RefundStatus is
            // nonzero. A sale with a recorded refund therefore counts as refunded.
            RaisePropertyChanged(nameof(HasRefund));
            // ShowRefundButton needs all three conditions: Sale type, RefundStatus other than 2,
            // and OrderSource other than 6. Sale with status 1 and source 3 shows it; the same
            // order with status 2 hides it.
            RaisePropertyChanged(nameof(ShowRefundButton));
        }
    }

    /// <summary>
    /// 实付金额
    /// </summary>
    private decimal paidAmt;

    /// <summary>
    /// 实付金额
    /// </summary>
    public decimal PaidAmt
    {
        get => paidAmt;
        set
        {
            if (decimal.Equals(paidAmt, value))
            {
                return;
            }

            // Store first so RefundAmt and ActualPaidAmt compute from the new amount.
            SetProperty(ref paidAmt, value);
            // PaidAmt is what RefundAmt returns when OrderStatus is 0.
            RaisePropertyChanged(nameof(RefundAmt));
            // PaidAmt is the amount RefundPaidAmt is subtracted from in ActualPaidAmt.
            RaisePropertyChanged(nameof(ActualPaidAmt));
        }
    }

    /// <summary>
    /// 付款/完成时间
    /// </summary>
    private string completedTime;

    /// <summary>
    /// 付款/完成时间
    /// </summary>
    public string CompletedTime
    {
        get => completedTime;
        set
        {
            if (string.Equals(completedTime, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref completedTime, value);
        }
    }

    /// <summary>
    /// 支付列表
    /// </summary>
    private List<PayFlow> payFlowList;

    /// <summary>
    /// 支付列表
    /// </summary>
    public List<PayFlow> PayFlowList
    {
        // Starts as null. GetPaidAmt guards with a null-conditional lookup.
        get => payFlowList;
        set
        {
            if (Equals(payFlowList, value))
            {
                return;
            }

            // As with the product lists, only a new list instance gets past the guard. Adding a
            // flow to the current list does not re-raise ActualPaidAmt.
            SetProperty(ref payFlowList, value);
            // ActualPaidAmt scans this list for a flow marked with a specific PmSign, so replacing
            // the list can change the paid amount shown.
            RaisePropertyChanged(nameof(ActualPaidAmt));
        }
    }

    /// <summary>
    /// 支付状态
    /// </summary>
    private int payStatus;

    /// <summary>
    /// 支付状态
    /// </summary>
    public int PayStatus
    {
        get => payStatus;
        set
        {
            if (payStatus == value)
            {
                return;
            }

            SetProperty(ref payStatus, value);
        }
    }

    /// <summary>
    /// 支付状态枚举值
    /// </summary>
    private string payStatusEnum;

    /// <summary>
    /// 支付状态枚举值
    /// </summary>
    public string PayStatusEnum
    {
        get => payStatusEnum;
        set
        {
            if (string.Equals(payStatusEnum, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref payStatusEnum, value);
        }
    }

    /// <summary>
    /// 收银机号
    /// </summary>
    private string posNo;

    /// <summary>
    /// 收银机号
    /// </summary>
    public string PosNo
    {
        get => posNo;
        set
        {
            if (string.Equals(posNo, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref posNo, value);
        }
    }

    /// <summary>
    /// 商品总金额
    /// </summary>
    private decimal prodAmt;

    /// <summary>
    /// 商品总金额
    /// </summary>
    public decimal ProdAmt
    {
        get => prodAmt;
        set
        {
            if (decimal.Equals(prodAmt, value))
            {
                return;
            }

            SetProperty(ref prodAmt, value);
        }
    }

    /// <summary>
    /// 商品总数量
    /// </summary>
    private decimal prodNum;

    /// <summary>
    /// 商品总数量
    /// </summary>
    public decimal ProdNum
    {
        get => prodNum;
        set
        {
            if (decimal.Equals(prodNum, value))
            {
                return;
            }

            // Store first so ProductCount reads the new number.
            SetProperty(ref prodNum, value);
            // ProductCount returns ProdNum unchanged, so it must be re-raised whenever ProdNum
            // changes.
            RaisePropertyChanged(nameof(ProductCount));
        }
    }

    /// <summary>
    /// 实收
    /// </summary>
    private decimal receiveAmt;

    /// <summary>
    /// 实收
    /// </summary>
    public decimal ReceiveAmt
    {
        get => receiveAmt;
        set
        {
            if (decimal.Equals(receiveAmt, value))
            {
                return;
            }

            SetProperty(ref receiveAmt, value);
        }
    }

    /// <summary>
    /// 退款后订单号
    /// </summary>
    private string refundOrderNo;

    /// <summary>
    /// 退款后订单号
    /// </summary>
    public string RefundOrderNo
    {
        get => refundOrderNo;
        set
        {
            if (string.Equals(refundOrderNo, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref refundOrderNo, value);
        }
    }

    /// <summary>
    /// 退款后订单时间
    /// </summary>
    private string refundOrderTime;

    /// <summary>
    /// 退款后订单时间
    /// </summary>
    public string RefundOrderTime
    {
        get => refundOrderTime;
        set
        {
            if (string.Equals(refundOrderTime, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref refundOrderTime, value);
        }
    }

    /// <summary>
    /// 退款金额
    /// </summary>
    private decimal refundPaidAmt;

    /// <summary>
    /// 退款金额
    /// </summary>
    public decimal RefundPaidAmt
    {
        get => refundPaidAmt;
        set
        {
            if (decimal.Equals(refundPaidAmt, value))
            {
                return;
            }

            // Store first so both dependents read the new refund amount.
            SetProperty(ref refundPaidAmt, value);
            // RefundAmt returns this value for any OrderStatus other than 0.
            RaisePropertyChanged(nameof(RefundAmt));
            // ActualPaidAmt subtracts this value from PaidAmt. For example, PaidAmt 50 and
            // RefundPaidAmt 20 give 30.
            RaisePropertyChanged(nameof(ActualPaidAmt));
        }
    }

    /// <summary>
    /// 退款支付列表
    /// </summary>
    private List<PayFlow> refundPayFlowList;

    /// <summary>
    /// 退款支付列表
    /// </summary>
    public List<PayFlow> RefundPayFlowList
    {
        get => refundPayFlowList;
        set
        {
            if (Equals(refundPayFlowList, value))
            {
                return;
            }

            SetProperty(ref refundPayFlowList, value);
        }
    }

    /// <summary>
    /// 退款商品列表(使用新的)
    /// </summary>
    private List<OrderProductDetail> refundProdDetailList;

    /// <summary>
    /// 退款商品列表
    /// </summary>
    public List<OrderProductDetail> RefundProdDetailList
    {
        // Starts as null, like ProdDetailList; it is separate from the two split refund lists that
        // RefundNumb counts.
        get => refundProdDetailList;
        set
        {
            if (Equals(refundProdDetailList, value))
            {
                return;
            }

            SetProperty(ref refundProdDetailList, value);
        }
    }

    /// <summary>
    /// 退款原因
    /// </summary>
    private string refundReason;

    /// <summary>
    /// 退款原因
    /// </summary>
    public string RefundReason
    {
        get => refundReason;
        set
        {
            if (string.Equals(refundReason, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref refundReason, value);
        }
    }

    /// <summary>
    /// 退款状态
    /// </summary>
    private int refundStatus;

    /// <summary>
    /// 退款状态
    /// </summary>
    public int RefundStatus
    {
        get => refundStatus;
        set
        {
            if (refundStatus == value)
            {
                return;
            }

            // Store first so HasRefund and ShowRefundButton read the new status.
            SetProperty(ref refundStatus, value);
            // Any nonzero RefundStatus makes HasRefund true.
            RaisePropertyChanged(nameof(HasRefund));
            // A RefundStatus of exactly 2 hides the refund button; other values leave it to
            // OrderType and OrderSource.
            RaisePropertyChanged(nameof(ShowRefundButton));
        }
    }

    /// <summary>
    /// 退货/仅退款类型
    /// </summary>
    private int invStatus;

    /// <summary>
    /// 退货/仅退款类型
    /// </summary>
    public int InvStatus
    {
        get => invStatus;
        set
        {
            if (invStatus == value)
            {
                return;
            }

            // Store first so InvStatusText reads the new value.
            SetProperty(ref invStatus, value);
            // InvStatusText yields one Strings resource for 0 and the other for every other value,
            // so any change crossing 0 changes the text.
            RaisePropertyChanged(nameof(InvStatusText));
        }
    }

    /// <summary>
    /// 门店ID
    /// </summary>
    private long? storeId;

    /// <summary>
    /// 门店ID
    /// </summary>
    public long? StoreId
    {
        get => storeId;
        set
        {
            if (Nullable.Equals(storeId, value))
            {
                return;
            }

            SetProperty(ref storeId, value);
        }
    }

    /// <summary>
    /// 门店名称
    /// </summary>
    private string storeName;

    /// <summary>
    /// 门店名称
    /// </summary>
    public string StoreName
    {
        get => storeName;
        set
        {
            if (string.Equals(storeName, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref storeName, value);
        }
    }

    /// <summary>
    /// 交易流水号
    /// </summary>
    private string traceNo;

    /// <summary>
    /// 交易流水号
    /// </summary>
    public string TraceNo
    {
        get => traceNo;
        set
        {
            if (string.Equals(traceNo, value, StringComparison.Ordinal))
            {
                return;
            }

            SetProperty(ref traceNo, value);
        }
    }

    /// <summary>
    /// 是否本地数据
    /// </summary>
    private bool isLocal;

    /// <summary>
    /// 是否本地数据
    /// </summary>
    public bool IsLocal
    {
        //非持久化属性，主要用于记录该数据是否来至本地数据库
        get => isLocal;
        // From here on, several setters assign the field and raise their own name directly instead
        // of calling SetProperty. Together with the guard, the effect is the same: one
        // notification per real change.
        set
        {
            if (isLocal == value)
            {
                return;
            }

            isLocal = value;
            RaisePropertyChanged(nameof(IsLocal));
        }
    }

    /// <summary>
    /// 本地数据同步状态
    /// </summary>
    private int localStatus;

    /// <summary>
    /// 本地数据同步状态
    /// </summary>
    public int LocalStatus
    {
        get => localStatus;
        set
        {
            if (localStatus == value)
            {
                return;
            }

            localStatus = value;
            RaisePropertyChanged(nameof(LocalStatus));
        }
    }

    /// <summary>
    /// 退款数
    /// </summary>
    public int RefundNumb
    {
        get
        {
            // Recomputed on every read and never cached, so the cost grows with the sizes of both
            // refund lists.
            return GetTotalRefund();
        }
    }

    /// <summary>
    /// 退货/仅退款类型文本
    /// </summary>
    public string InvStatusText => InvStatus == 0 ? Strings.退货退款 : Strings.仅退款;

    #endregion

    #region 属性

    /// <summary>
    /// 是否展示支付、退款列表
    /// </summary>
    private bool isShowFlowList;

    /// <summary>
    /// 是否展示支付、退款列表
    /// </summary>
    public bool IsShowFlowList
    {
        // A plain flag set by callers; no computed property in this class reads it.
        get => isShowFlowList;
        set
        {
            if (isShowFlowList == value)
            {
                return;
            }

            isShowFlowList = value;
            RaisePropertyChanged(nameof(IsShowFlowList));
        }
    }

    /// <summary>
    /// 是否展示收银员信息
    /// </summary>
    public bool IsShowCashierName
    {
        get
        {
            // Hidden only when the name is null or empty and the id equals 0. A non-empty name
            // alone, or a nonzero id alone, shows the cashier.
            if (string.IsNullOrEmpty(CashierName) && CashierId == 0)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Sums item quantities across both refund lists. A null list contributes nothing. For example,
    /// a normal line weighed by WeightWay 1 counts 1, a normal line with SaleQuantity -3 counts 3,
    /// and a group-buy entry with details of quantity 2 and 1 counts 3, for a total of 7.
    /// </summary>
    private int GetTotalRefund()
    {
        int totalRefund = 0;

        if (RefundNotGroupBuyProductDetail is not null)
        {
            // Each normal refund line counts through GetItemQuantity, passed as a method group.
            totalRefund += RefundNotGroupBuyProductDetail.Sum(GetItemQuantity);
        }

        if (RefundGroupBuyProductDetail is not null)
        {
            // Group-buy entries whose ProductDetails is null or empty are filtered out first, so
            // the inner Sum never runs on a null list. Each remaining entry adds the summed
            // quantities of its details.
            totalRefund += RefundGroupBuyProductDetail.Where(ritem => ritem.ProductDetails is not null && ritem.ProductDetails.Any()).Sum(ritem => ritem.ProductDetails.Sum(GetItemQuantity));
        }

        // Enumerable.Sum over ints runs in a checked context and throws OverflowException if a
        // list's total exceeds int range.
        return totalRefund;
    }

    /// <summary>
    /// The dynamic parameter lets one method serve both normal lines and group-buy details. Member
    /// lookups happen at run time, so an item lacking WeightWay or SaleQuantity throws a
    /// RuntimeBinderException.
    /// </summary>
    internal static int GetItemQuantity(dynamic item)
    {
        // A WeightWay of 1 counts as one unit whatever its quantity. Otherwise SaleQuantity is
        // cast to int and made positive, so -2 counts 2; a decimal value such as 2.7 truncates
        // toward zero and counts 2.
        return item.WeightWay == 1 ? 1 : Math.Abs((int)item.SaleQuantity);
    }

    /// <summary>
    /// 是否为反结单
    /// </summary>
    public bool IsRefund => OrderType == (int)Enums.OrderType.Refund;

    /// <summary>
    /// 是否已退款(防止当天假退单，点击详情有往反单退款流程跳转)
    /// </summary>
    public bool HasRefund => OrderType == (int)Enums.OrderType.Refund || RefundStatus != 0;

    /// <summary>
    /// 订单类型
    /// </summary>
    public OrderType OrderTypeEnum => OrderType switch
    {
        0 => Enums.OrderType.All,
        1 => Enums.OrderType.Sale,
        2 => Enums.OrderType.Refund,
        _ => Enums.OrderType.All,
    };

    /// <summary>
    /// 显示退款按钮
    /// </summary>
    public bool ShowRefundButton => OrderType == (int)Enums.OrderType.Sale && RefundStatus != 2 && OrderSource != 6;

    /// <summary>
    /// 总商品数量
    /// </summary>
    public decimal ProductCount => ProdNum;

    /// <summary>
    /// 单退款订单展示退款金额,反结订单或退款状态时展示退款金额（根据订单状态展示正确的金额）
    /// </summary>
    public decimal? RefundAmt => OrderStatus == 0 ? PaidAmt : RefundPaidAmt;

    /// <summary>
    /// 实付金额
    /// </summary>
    public decimal? ActualPaidAmt => GetPaidAmt();

    /// <summary>
    /// Returns PaidAmt minus RefundPaidAmt unless the pay-flow check below overrides it. The result
    /// is never null despite the nullable return type, and it goes negative when RefundPaidAmt
    /// exceeds PaidAmt.
    /// </summary>
    private decimal? GetPaidAmt()
    {
        var paidAmt = PaidAmt - RefundPaidAmt;
        // A status of 4 keeps the plain difference even when the matching flow exists.
        if (OrderStatus != 4)
        {
            // A null PayFlowList makes the lookup null, so no override happens. The match on
            // PmSign is an exact, case-sensitive string comparison.
            var existCTOFlow = PayFlowList?.FirstOrDefault(f => f.PmSign == "06");
            if (existCTOFlow is not null)
            {
                // With PaidAmt 50, RefundPaidAmt 20 and OrderStatus 1, a matching flow yields 0
                // instead of 30; with OrderStatus 4 the result stays 30.
                paidAmt = 0;
            }
        }
        return paidAmt;
    }

    /// <summary>
    /// 线上订单来源图标
    /// </summary>
    private string orderIcon;

    /// <summary>
    /// 线上订单来源图标
    /// </summary>
    public string OrderIcon
    {
        // Display-only text set by callers; nothing in this class derives it.
        get => orderIcon;
        set
        {
            if (string.Equals(orderIcon, value, StringComparison.Ordinal))
            {
                return;
            }

            orderIcon = value;
            RaisePropertyChanged(nameof(OrderIcon));
        }
    }

    /// <summary>
    /// 线上订单取餐号
    /// </summary>
    private string takeNo;

    /// <summary>
    /// 线上订单取餐号
    /// </summary>
    public string TakeNo
    {
        // Stored as given; the class does not format or validate it.
        get => takeNo;
        set
        {
            if (string.Equals(takeNo, value, StringComparison.Ordinal))
            {
                return;
            }

            takeNo = value;
            RaisePropertyChanged(nameof(TakeNo));
        }
    }

    /// <summary>
    /// 配送费
    /// </summary>
    private decimal deliveryPaidAmt;

    /// <summary>
    /// 配送费
    /// </summary>
    public decimal DeliveryPaidAmt
    {
        // No computed property reads this amount, so it does not enter ActualPaidAmt or RefundAmt.
        get => deliveryPaidAmt;
        set
        {
            if (decimal.Equals(deliveryPaidAmt, value))
            {
                return;
            }

            deliveryPaidAmt = value;
            RaisePropertyChanged(nameof(DeliveryPaidAmt));
        }
    }

    /// <summary>
    /// 操作员名称
    /// </summary>
    private string opertionName;

    /// <summary>
    /// 操作员名称
    /// </summary>
    public string OpertionName
    {
        get => opertionName;
        set
        {
            if (string.Equals(opertionName, value, StringComparison.Ordinal))
            {
                return;
            }

            opertionName = value;
            RaisePropertyChanged(nameof(OpertionName));
        }
    }

    /// <summary>
    /// 支付单号
    /// </summary>
    private string payNo;

    /// <summary>
    /// 支付单号
    /// </summary>
    public string PayNo
    {
        get => payNo;
        set
        {
            if (string.Equals(payNo, value, StringComparison.Ordinal))
            {
                return;
            }

            payNo = value;
            RaisePropertyChanged(nameof(PayNo));
        }
    }

    /// <summary>
    /// 线上订单收货地址
    /// </summary>
    private string recipientAddress;

    /// <summary>
    /// 线上订单收货地址
    /// </summary>
    public string RecipientAddress
    {
        // The recipient fields are independent; setting one raises only its own name.
        get => recipientAddress;
        set
        {
            if (string.Equals(recipientAddress, value, StringComparison.Ordinal))
            {
                return;
            }

            recipientAddress = value;
            RaisePropertyChanged(nameof(RecipientAddress));
        }
    }

    /// <summary>
    /// 线上订单收货人姓名
    /// </summary>
    private string recipientName;

    /// <summary>
    /// 线上订单收货人姓名
    /// </summary>
    public string RecipientName
    {
        get => recipientName;
        set
        {
            if (string.Equals(recipientName, value, StringComparison.Ordinal))
            {
                return;
            }

            recipientName = value;
            RaisePropertyChanged(nameof(RecipientName));
        }
    }

    /// <summary>
    /// 线上订单收货人电话
    /// </summary>
    private string recipientPhone;

    /// <summary>
    /// 线上订单收货人电话
    /// </summary>
    public string RecipientPhone
    {
        get => recipientPhone;
        set
        {
            if (string.Equals(recipientPhone, value, StringComparison.Ordinal))
            {
                return;
            }

            recipientPhone = value;
            RaisePropertyChanged(nameof(RecipientPhone));
        }
    }

    /// <summary>
    /// 线上订单收货人电话脱敏
    /// </summary>
    private string recipientPhoneDesensitization;

    /// <summary>
    /// 线上订单收货人电话脱敏
    /// </summary>
    public string RecipientPhoneDesensitization
    {
        // Nothing here derives this from RecipientPhone, so callers must set both properties
        // themselves.
        get => recipientPhoneDesensitization;
        set
        {
            if (string.Equals(recipientPhoneDesensitization, value, StringComparison.Ordinal))
            {
                return;
            }

            recipientPhoneDesensitization = value;
            RaisePropertyChanged(nameof(RecipientPhoneDesensitization));
        }
    }

    #endregion 属性

    /// <summary>
    /// 是否展示折扣金
    /// </summary>
    public bool IsShowDiscAmt => DiscAmt > 0;

    /// <summary>
    /// 是否显示打印按钮
    /// </summary>
    private bool isShowPrintBtn = true;

    /// <summary>
    /// 是否显示打印按钮
    /// </summary>
    public bool IsShowPrintBtn
    {
        // Defaults to true, while the other display flags in this class start as false.
        get => isShowPrintBtn;
        set
        {
            if (isShowPrintBtn == value)
            {
                return;
            }

            isShowPrintBtn = value;
            RaisePropertyChanged(nameof(IsShowPrintBtn));
        }
    }

    /// <summary>
    /// 计算订单时间
    /// </summary>
    private string calcOrderTime;

    /// <summary>
    /// 计算订单时间
    /// </summary>
    public string CalcOrderTime
    {
        // Kept as text; the class neither parses it nor ties it to OrderTime.
        get => calcOrderTime;
        set
        {
            if (string.Equals(calcOrderTime, value, StringComparison.Ordinal))
            {
                return;
            }

            calcOrderTime = value;
            RaisePropertyChanged(nameof(CalcOrderTime));
        }
    }

    /// <summary>
    /// 是否共付单
    /// </summary>
    private bool isSharePayOrder;

    /// <summary>
    /// 是否共付单
    /// </summary>
    public bool IsSharePayOrder
    {
        // Setting this flag does not change IsShowShareCodeBtn or IsShowSharePayOrderCancel;
        // callers set each flag on its own.
        get => isSharePayOrder;
        set
        {
            if (isSharePayOrder == value)
            {
                return;
            }

            isSharePayOrder = value;
            RaisePropertyChanged(nameof(IsSharePayOrder));
        }
    }

    /// <summary>
    /// 是否显示共付单分享按钮
    /// </summary>
    private bool isShowShareCodeBtn;

    /// <summary>
    /// 是否显示共付单分享按钮
    /// </summary>
    public bool IsShowShareCodeBtn
    {
        get => isShowShareCodeBtn;
        set
        {
            if (isShowShareCodeBtn == value)
            {
                return;
            }

            isShowShareCodeBtn = value;
            RaisePropertyChanged(nameof(IsShowShareCodeBtn));
        }
    }

    /// <summary>
    /// 支付工具---标识
    /// </summary>
    private string pmSign;

    /// <summary>
    /// 支付工具---标识
    /// </summary>
    public string PmSign
    {
        // This order-level value is separate from the PmSign of each flow in PayFlowList, which is
        // what GetPaidAmt checks.
        get => pmSign;
        set
        {
            if (string.Equals(pmSign, value, StringComparison.Ordinal))
            {
                return;
            }

            pmSign = value;
            RaisePropertyChanged(nameof(PmSign));
        }
    }

    /// <summary>
    /// 是否显示取消共付单按钮
    /// </summary>
    private bool isShowSharePayOrderCancel;

    /// <summary>
    /// 是否显示取消共付单按钮
    /// </summary>
    public bool IsShowSharePayOrderCancel
    {
        // Independent flag; no computed property here reads it.
        get => isShowSharePayOrderCancel;
        set
        {
            if (isShowSharePayOrderCancel == value)
            {
                return;
            }

            isShowSharePayOrderCancel = value;
            RaisePropertyChanged(nameof(IsShowSharePayOrderCancel));
        }
    }

    /// <summary>
    /// 共付单取消来源
    /// </summary>
    private string sharePayOrderCancelSource;

    /// <summary>
    /// 共付单取消来源
    /// </summary>
    public string SharePayOrderCancelSource
    {
        get => sharePayOrderCancelSource;
        set
        {
            if (string.Equals(sharePayOrderCancelSource, value, StringComparison.Ordinal))
            {
                return;
            }

            sharePayOrderCancelSource = value;
            RaisePropertyChanged(nameof(SharePayOrderCancelSource));
        }
    }

    /// <summary>
    /// 订单来源类型 （自营已取餐/等待确认大等级分类使用）
    /// </summary>
    private int orderChannel;

    /// <summary>
    /// 订单来源类型 （自营已取餐/等待确认大等级分类使用）
    /// </summary>
    public int OrderChannel
    {
        get => orderChannel;
        set
        {
            if (orderChannel == value)
            {
                return;
            }
            // The field is stored before either name is raised, so a listener for either name
            // reads the new channel.
            orderChannel = value;
            // OrderChannelName is derived from OrderChannel, so it is raised alongside it.
            RaisePropertyChanged(nameof(OrderChannelName));
            RaisePropertyChanged(nameof(OrderChannel));
        }
    }

    /// <summary>
    /// 订单来源类型 （自营已取餐/等待确认大等级分类使用）
    /// </summary>
    public string OrderChannelName
    {
        get
        {
            // Maps 0 through 5 to fixed literal labels. Any other value, negatives included,
            // returns the fallback label. The labels are literals rather than Strings resources,
            // so they stay the same whatever culture the Strings resources use.
            switch (OrderChannel)
            {
                case 0:
                    return "自营外卖";
                case 1:
                    return "美团";
                case 2:
                    return "抖音";
                case 3:
                    return "饿了么";
                case 4:
                    return "京东秒送";
                case 5:
                    return "扫贝外卖";
                default:
                    return "未知";
            }
        }
    }

    /// <summary>
    /// 订单是否预约
    /// </summary>
    private int reservationType;
    /// <summary>
    /// 订单是否预约
    /// </summary>
    public int ReservationType
    {
        // Stored as a raw int; the class gives its values no meaning.
        get => reservationType;
        set
        {
            if (reservationType == value)
            {
                return;
            }
            reservationType = value;
            RaisePropertyChanged(nameof(ReservationType));
        }
    }

    /// <summary>
    /// 预计送达时间
    /// </summary>
    private string estimateArrivalTime;
    /// <summary>
    /// 预计送达时间
    /// </summary>
    public string EstimateArrivalTime
    {
        // Kept as text and not parsed here.
        get => estimateArrivalTime;
        set
        {
            if (string.Equals(estimateArrivalTime, value, StringComparison.Ordinal))
            {
                return;
            }
            estimateArrivalTime = value;
            RaisePropertyChanged(nameof(EstimateArrivalTime));
        }
    }

    /// <summary>
    /// 餐品类型
    /// </summary>
    private int foodType;
    /// <summary>
    /// 餐品类型
    /// </summary>
    public int FoodType
    {
        // Stored as a raw int with no mapping in this class.
        get => foodType;
        set
        {
            if (foodType == value)
            {
                return;
            }
            foodType = value;
            RaisePropertyChanged(nameof(FoodType));
        }
    }

    /// <summary>
    /// 剩余倒计时
    /// </summary>
    private string remainingTime;

    /// <summary>
    /// 剩余倒计时
    /// </summary>
    public string RemainingTime
    {
        // Stored as preformatted text. Nothing in this class counts it down, so a caller must
        // assign new text for the display to change.
        get => remainingTime;
        set
        {
            if (string.Equals(remainingTime, value, StringComparison.Ordinal))
            {
                return;
            }
            remainingTime = value;
            RaisePropertyChanged(nameof(RemainingTime));
        }
    }

}
