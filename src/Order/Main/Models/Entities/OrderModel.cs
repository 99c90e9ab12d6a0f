/*
 * Holds one order's fields for display and binds them through PropertyChanged, whose weaver adds
 * change notification to the class. Every writable property stores into a private backing field
 * only after an equality check. Strings use ordinal comparison, nullable numbers use
 * Nullable.Equals, and the rest use == or decimal.Equals. OrderChannel is the only setter with a
 * side effect: it picks an image path and writes it through OrderIcon before storing the channel.
 * OrderNoTail, ShowVip and ShowRefundText are computed on each read from OrderNo, MemberNo,
 * RefundStatus and PayStatus and keep no state of their own.
 */
using PropertyChanged;
using Shared.Util.Helper;
using System;
using Order.Main.OrderConsts;

namespace Order.Main.Models.Entities
{
    /// <summary>
    /// The PropertyChanged weaver adds INotifyPropertyChanged at build time; the hand-written
    /// setters raise nothing themselves, so change notification depends on this attribute staying
    /// in place.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class OrderModel
    {
        private string pmSign;
        /// <summary>
        /// Amounts here mix double? (Amt, DiscAmt, ReceiveAmt, RefundPaidAmt) with decimal
        /// (PaidAmt), so arithmetic across them needs an explicit conversion.
        /// </summary>
        private double? amt;
        private string cashierName;
        private double? discAmt;
        private string velvebexTerminalNo;
        private string memberNo;
        private string orderNo;
        private string orderSource;
        private string orderSourceName;
        /// <summary>
        /// Status code kept as a nullable long; this class does not interpret its values.
        /// </summary>
        private long? orderStatus;
        private string orderTime;
        private decimal paidAmt;
        private string payStatus;
        private string payStatusName;
        private string payTypeName;
        private string posNo;
        private long? prodNum;
        private double? receiveAmt;
        private double? refundPaidAmt;
        private string refundReason;
        /// <summary>
        /// Defaults to 0, which ShowRefundText treats as no refund text unless PayStatus is "0".
        /// </summary>
        private int refundStatus;
        private string startId;
        private long storeId;
        private bool isChecked;
        private int foodType;
        /// <summary>
        /// Starts at 0, the channel whose case assigns the same path orderIcon starts with, so
        /// setting OrderChannel to 0 on a new instance returns early yet the icon already matches.
        /// </summary>
        public int orderChannel;
        private string takeNo;

        /// <summary>
        /// 付费渠道
        /// </summary>
        public string PmSign
        {
            get => pmSign;
            set
            {
                // Ordinal comparison: values differing only in letter case, such as "a" and "A",
                // count as a change and are stored.
                if (string.Equals(pmSign, value, StringComparison.Ordinal))
                {
                    return;
                }

                pmSign = value;
            }
        }

        /// <summary>
        /// 应付金额
        /// </summary>
        public double? Amt
        {
            get => amt;
            set
            {
                // Nullable.Equals treats null and null as equal and null against any number as
                // unequal, so clearing a set amount is stored while repeating null returns early.
                if (Nullable.Equals(amt, value))
                {
                    return;
                }

                amt = value;
            }
        }

        /// <summary>
        /// 收银员名称
        /// </summary>
        public string CashierName
        {
            get => cashierName;
            set
            {
                if (string.Equals(cashierName, value, StringComparison.Ordinal))
                {
                    return;
                }

                cashierName = value;
            }
        }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public double? DiscAmt
        {
            get => discAmt;
            set
            {
                if (Nullable.Equals(discAmt, value))
                {
                    return;
                }

                discAmt = value;
            }
        }


        /// <summary>
        /// 终端号
        /// </summary>
        public string VelvebexTerminalNo
        {
            get => velvebexTerminalNo;
            set
            {
                if (string.Equals(velvebexTerminalNo, value, StringComparison.Ordinal))
                {
                    return;
                }

                velvebexTerminalNo = value;
            }
        }

        /// <summary>
        /// 会员号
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

                memberNo = value;
            }
        }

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

                orderNo = value;
            }
        }

        /// <summary>
        /// 订单号显示: 显示后6位
        /// 如果字符串为空   OrderNoShow => null
        /// 如果字符串长度小于6  OrderNoShow => 原内容
        /// 字符串长度 > 6      OrderNoShow => 后6位
        /// 字符串长度 == 6 OrderNoShow => 原内容
        /// </summary>
        public string OrderNoTail
        {
            get
            {
                // Example: "ABC1234567" has length 10, so Substring(4) returns "234567"; null and
                // "" come back unchanged.
                if (string.IsNullOrEmpty(OrderNo) || OrderNo.Length <= 6)
                {
                    return OrderNo;
                }

                return OrderNo.Substring(OrderNo.Length - 6);
            }
        }

        /// <summary>
        /// 订单来源
        /// </summary>
        public string OrderSource
        {
            get => orderSource;
            set
            {
                if (string.Equals(orderSource, value, StringComparison.Ordinal))
                {
                    return;
                }

                orderSource = value;
            }
        }

        /// <summary>
        /// 订单来源对应中文名字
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

                orderSourceName = value;
            }
        }

        /// <summary>
        /// 订单状态
        /// </summary>
        public long? OrderStatus
        {
            get => orderStatus;
            set
            {
                if (Nullable.Equals(orderStatus, value))
                {
                    return;
                }

                orderStatus = value;
            }
        }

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

                orderTime = value;
            }
        }

        /// <summary>
        /// 实支付金额
        /// </summary>
        public decimal PaidAmt
        {
            get => paidAmt;
            set
            {
                // decimal.Equals compares numeric value, so 1.0m and 1.00m count as equal and the
                // field keeps the scale of the value stored first.
                if (decimal.Equals(paidAmt, value))
                {
                    return;
                }

                paidAmt = value;
            }
        }

        /// <summary>
        /// 支付状态
        /// </summary>
        public string PayStatus
        {
            get => payStatus;
            set
            {
                if (string.Equals(payStatus, value, StringComparison.Ordinal))
                {
                    return;
                }

                payStatus = value;
            }
        }

        /// <summary>
        /// Stored independently of PayStatus; this class never derives one from the other.
        /// </summary>
        public string PayStatusName
        {
            get => payStatusName;
            set
            {
                if (string.Equals(payStatusName, value, StringComparison.Ordinal))
                {
                    return;
                }

                payStatusName = value;
            }
        }

        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PayTypeName
        {
            get => payTypeName;
            set
            {
                if (string.Equals(payTypeName, value, StringComparison.Ordinal))
                {
                    return;
                }

                payTypeName = value;
            }
        }

        /// <summary>
        /// 值班号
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

                posNo = value;
            }
        }

        /// <summary>
        /// 产品数量
        /// </summary>
        public long? ProdNum
        {
            get => prodNum;
            set
            {
                if (Nullable.Equals(prodNum, value))
                {
                    return;
                }

                prodNum = value;
            }
        }

        /// <summary>
        /// 收款金额
        /// </summary>
        public double? ReceiveAmt
        {
            get => receiveAmt;
            set
            {
                if (Nullable.Equals(receiveAmt, value))
                {
                    return;
                }

                receiveAmt = value;
            }
        }

        /// <summary>
        /// 退货实付金额
        /// </summary>
        public double? RefundPaidAmt
        {
            get => refundPaidAmt;
            set
            {
                if (Nullable.Equals(refundPaidAmt, value))
                {
                    return;
                }

                refundPaidAmt = value;
            }
        }

        /// <summary>
        /// 退货原因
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

                refundReason = value;
            }
        }

        /// <summary>
        /// 退款状态 0 退款成功 1 订单退款 2 单品退款
        /// </summary>
        public int RefundStatus
        {
            get => refundStatus;
            set
            {
                // Plain integer comparison; any int is accepted, including values outside the 0–2
                // listed above, and ShowRefundText treats every non-zero value alike.
                if (refundStatus == value)
                {
                    return;
                }

                refundStatus = value;
            }
        }

        /// <summary>
        /// 起始id
        /// </summary>
        public string StartId
        {
            get => startId;
            set
            {
                if (string.Equals(startId, value, StringComparison.Ordinal))
                {
                    return;
                }

                startId = value;
            }
        }

        /// <summary>
        /// 店铺id
        /// </summary>
        public long StoreId
        {
            get => storeId;
            set
            {
                if (storeId == value)
                {
                    return;
                }

                storeId = value;
            }
        }

        /// <summary>
        /// 列表选择预留
        /// </summary>
        public bool IsChecked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                {
                    return;
                }

                isChecked = value;
            }
        }

        /// <summary>
        /// Integer code stored as given; no value is validated or mapped here.
        /// </summary>
        public int FoodType
        {
            get => foodType;
            set
            {
                if (foodType == value)
                {
                    return;
                }

                foodType = value;
            }
        }

        /// <summary>
        /// Image resource path for the order row; OrderChannel writes it, but it can also be
        /// assigned directly, and a later OrderChannel change overwrites that only for channels 0
        /// through 6.
        /// </summary>
        public string OrderIcon
        {
            get => orderIcon;
            set
            {
                if (string.Equals(orderIcon, value, StringComparison.Ordinal))
                {
                    return;
                }

                orderIcon = value;
            }
        }

        /// <summary>
        /// Changing the channel updates OrderIcon as a side effect; an equal value returns before
        /// the switch, so reassigning the current channel never resets a directly set icon.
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

                // Only 0 through 6 have cases; any other value, such as 7 or -1, leaves OrderIcon
                // as it was while the channel is still stored.
                switch (value)
                {
                    case 0:
                        OrderIcon =
                            "/Cashier;component/Resource/Images/TakeOrder/selfmall.png";
                        break;
                    // Channels 1 and 2 map to the same image path.
                    case 1:
                        OrderIcon =
                            "/Cashier;component/Resource/Images/TakeOrder/美团@2x.png";
                        break;
                    case 2:
                        OrderIcon =
                            "/Cashier;component/Resource/Images/TakeOrder/美团@2x.png";
                        break;
                    case 3:
                        OrderIcon =
                            "/Cashier;component/Resource/Images/TakeOrder/饿了么@2x.png";
                        break;
                    case 4:
                        OrderIcon =
                            "/Cashier;component/Resource/Images/TakeOrder/京东@2x.png";
                        break;
                    case 5:
                        OrderIcon =
                            "/Cashier;component/Resource/Images/TakeOrder/扫呗@2x.png";
                        break;
                    case 6:
                        OrderIcon =
                            "/Cashier;component/Resource/Images/TakeOrder/淘宝@2x.png";
                        break;
                }

                // Assigned last, so during the OrderIcon assignment above orderChannel still holds
                // the previous value.
                orderChannel = value;
            }
        }

        /// <summary>
        /// Stored as given with ordinal comparison; unlike OrderNo it has no shortened form.
        /// </summary>
        public string TakeNo
        {
            get => takeNo;
            set
            {
                if (string.Equals(takeNo, value, StringComparison.Ordinal))
                {
                    return;
                }

                takeNo = value;
            }
        }

        /// <summary>
        /// True for any non-empty MemberNo, including whitespace such as " ", since IsNullOrEmpty
        /// does not trim.
        /// </summary>
        public bool ShowVip => !string.IsNullOrEmpty(MemberNo);

        /// <summary>
        /// Initialized so a new order shows the channel-0 image before OrderChannel is ever set; it
        /// is the same path case 0 assigns.
        /// </summary>
        private string orderIcon = "/Cashier;component/Resource/Images/TakeOrder/selfmall.png";

        /// <summary>
        /// Example: RefundStatus 0 with PayStatus "0" gives true, RefundStatus 0 with PayStatus "1"
        /// gives false, and any non-zero RefundStatus gives true whatever PayStatus holds; the
        /// string test is ordinal equality.
        /// </summary>
        public bool ShowRefundText => RefundStatus != 0 || PayStatus == "0";
    }
}
