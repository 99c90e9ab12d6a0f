/*
 * Holds the display state of an after-sale refund order, and of each step in its after-sales flow,
 * as WPF-bindable objects. Each setter raises PropertyChanged only when it receives a different
 * value. Several setters turn a numeric code into display data before storing it: the channel code
 * picks an icon path, the reservation type builds a tag label, the status codes pick Chinese
 * status text, and the pickup number gets a leading '#'. In those setters the derived property is
 * assigned and notified before the code's own field changes, so a listener on the derived property
 * still reads the old code. AfterSaleOrderModel owns a collection of AfterSalesNode items, whose
 * refund-type text is computed on each read rather than stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;

namespace Order.Main.Models.TakeOrder
{
    /// <summary>
    /// Order-level refund view model. Every field starts at its default (0, null or false), so
    /// assigning a default-valued code changes nothing and leaves its derived text unset. Status is
    /// the exception, because its guard also checks whether statusTxt is still null.
    /// </summary>
    public class AfterSaleOrderModel : INotifyPropertyChanged
    {
        private long id;
        private string orderNo;
        private bool isSelected;
        /// <summary>
        /// This field is public, so code can write it without going through the OrderChannel
        /// setter; a direct write changes neither OrderIcon nor any binding.
        /// </summary>
        public int orderChannel;
        private int reservationType;
        private string orderNumberText;
        private string deliveryInfo;
        private int status;
        private string statusTxt;
        private string expireTime;
        /// <summary>
        /// Backs ExpireTime. The countdown text is kept separately in expireTime, and nothing in
        /// this class keeps the two in step.
        /// </summary>
        private DateTime expireDateTime;
        private Brush expireTimeColor;
        private decimal refundAmt;
        private System.Collections.ObjectModel.ObservableCollection<AfterSalesNode> afterSalesNodes;
        private int afterRefundStatus;
        private string afterRefundStatusTxt;
        private bool hasLabel;
        private System.Collections.ObjectModel.ObservableCollection<TagLabel> label;
        private List<string> thumbnails;
        private AfterSaleOrderDetail detail;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscriber attached, the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 退款单Id
        /// </summary>
        public long Id
        {
            get { return id; }
            set
            {
                if (id == value)
                    return;

                id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo
        {
            get { return orderNo; }
            set
            {
                // Ordinal comparison, so strings that differ only in case count as different and
                // raise a notification.
                if (string.Equals(orderNo, value, StringComparison.Ordinal))
                    return;

                orderNo = value;
                OnPropertyChanged(nameof(OrderNo));
            }
        }

        /// <summary>
        /// 是否选中，单选
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (isSelected == value)
                    return;

                isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// 订单来源渠道
        /// </summary>
        public int OrderChannel
        {
            get { return orderChannel; }
            set
            {
                // orderChannel starts at 0, and orderIcon's initial value already matches case 0,
                // so a new order shows the right icon before any assignment.
                if (orderChannel == value)
                    return;

                // Codes 1 and 2 share one icon, as do 0 and 5. A code outside 0–6 keeps whatever
                // icon was shown before: for example, setting 2 and then 9 still shows the icon
                // for 2.
                switch (value)
                {
                    case 0:
                        OrderIcon = "/Cashier;component/Resource/Images/TakeOrder/selfmall.png";
                        break;
                    case 1:
                        OrderIcon = "/Cashier;component/Resource/Images/TakeOrder/美团@2x.png";
                        break;
                    case 2:
                        OrderIcon = "/Cashier;component/Resource/Images/TakeOrder/美团@2x.png";
                        break;
                    case 3:
                        OrderIcon = "/Cashier;component/Resource/Images/TakeOrder/饿了么@2x.png";
                        break;
                    case 4:
                        OrderIcon = "/Cashier;component/Resource/Images/TakeOrder/京东@2x.png";
                        break;
                    case 5:
                        OrderIcon = "/Cashier;component/Resource/Images/TakeOrder/selfmall.png";
                        break;
                    case 6:
                        OrderIcon = "/Cashier;component/Resource/Images/TakeOrder/淘宝@2x.png";
                        break;
                }

                // Stored after OrderIcon is assigned, so handlers of the OrderIcon event still
                // read the previous OrderChannel.
                orderChannel = value;
                OnPropertyChanged(nameof(OrderChannel));
            }
        }

        /// <summary>
        /// 订单标签
        /// </summary>
        public int ReservationType
        {
            get { return reservationType; }
            set
            {
                if (reservationType == value)
                    return;

                reservationType = value;
                OnPropertyChanged(nameof(ReservationType));
                // Set to true for every new type, including types other than 1 and 2 that leave
                // Label unchanged. This setter never sets it back to false.
                HasLabel = true;

                switch (value)
                {
                    case 1:
                        // Each change builds a new collection instead of editing the old one, so
                        // Label's reference check sees a change and notifies.
                        Label = new System.Collections.ObjectModel.ObservableCollection<TagLabel>()
                        {
                            new TagLabel(){ Txt = "立即送达", TxtBg=new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F5F5F5")), TxtFor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#666666")),TxtBor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#AEBDCD")) }
                        };
                        break;
                    case 2:
                        // These brushes come from the shared resource helper. The 'as' cast gives
                        // null for any brush that is not a SolidColorBrush, which leaves that
                        // TagLabel colour empty.
                        Label = new System.Collections.ObjectModel.ObservableCollection<TagLabel>()
                        {
                            new TagLabel(){ Txt = "预订单", TxtBg = Cashier.Common.Util.ResourceUtil.GetSecondBrush() as SolidColorBrush, TxtFor = Cashier.Common.Util.ResourceUtil.GetMainBrush() as SolidColorBrush,TxtBor = Cashier.Common.Util.ResourceUtil.GetMainBrush() as SolidColorBrush }
                        };
                        break;
                }
            }
        }

        /// <summary>
        /// 订单渠道的图片
        /// </summary>
        string orderIcon = "/Cashier;component/Resource/Images/TakeOrder/selfmall.png";
        /// <summary>
        /// Starts with the same path as channel 0, so an order that never sets OrderChannel shows
        /// that icon.
        /// </summary>
        public string OrderIcon
        {
            get { return orderIcon; }
            set
            {
                if (string.Equals(orderIcon, value, StringComparison.Ordinal))
                    return;

                orderIcon = value;
                OnPropertyChanged(nameof(OrderIcon));
            }
        }

        /// <summary>
        /// Private wrapper over orderNumberText that raises notifications under both OrderNumber
        /// and its own name. It adds no '#' itself.
        /// </summary>
        private string orderNumber
        {
            get { return orderNumberText; }
            set
            {
                if (string.Equals(orderNumberText, value, StringComparison.Ordinal))
                    return;

                orderNumberText = value;
                OnPropertyChanged(nameof(OrderNumber));
                OnPropertyChanged(nameof(orderNumber));
            }
        }

        /// <summary>
        /// 取餐号
        /// </summary>
        public string OrderNumber
        {
            get { return orderNumber; }
            set
            {
                // Compares against the stored text, which already carries its prefix. So assigning
                // '12' while '#12' is stored passes this check; the inner setter then finds no
                // change, but the notification below still fires.
                if (string.Equals(OrderNumber, value, StringComparison.Ordinal))
                    return;

                // A '#' anywhere in the text counts: '12' becomes '#12', while 'A#3' is stored
                // unchanged. A null value throws here, unless the number is already null, in which
                // case the check above returns first.
                if (value.Contains("#"))
                    orderNumber = value;
                else
                    orderNumber = "#" + value;
                // After a real change this is the third event, because the inner setter has
                // already raised OrderNumber and orderNumber.
                OnPropertyChanged(nameof(OrderNumber));
            }
        }

        /// <summary>
        /// 配送信息。只有配送订单才有
        /// </summary>
        public string DeliveryInfo
        {
            get { return deliveryInfo; }
            set
            {
                if (string.Equals(deliveryInfo, value, StringComparison.Ordinal))
                    return;

                deliveryInfo = value;
                OnPropertyChanged(nameof(DeliveryInfo));
            }
        }

        /// <summary>
        /// 退款单状态
        /// </summary>
        public int Status
        {
            get { return status; }
            set
            {
                if (status == value && statusTxt != null)
                    return;

                // Equal values return early once StatusTxt is filled, so assigning 0 first shows
                // "退款订单". Codes outside 0–6 show "其他".
                switch (value)
                {
                    case 0:
                        StatusTxt = "退款订单";
                        break;
                    case 1:
                        StatusTxt = "待接单";
                        break;
                    case 2:
                        StatusTxt = "待备货";
                        break;
                    case 3:
                        StatusTxt = "待配送/待备货/待自提";
                        break;
                    case 4:
                        StatusTxt = "已完成";
                        break;
                    case 5:
                        StatusTxt = "已取消";
                        break;
                    case 6:
                        StatusTxt = "配送中";
                        break;
                    default:
                        StatusTxt = "其他";
                        break;
                }

                // Stored after StatusTxt, so handlers of the StatusTxt event still read the
                // previous Status.
                status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        /// <summary>
        /// 退款单状态Txt
        /// </summary>
        public string StatusTxt
        {
            get { return statusTxt; }
            set
            {
                if (string.Equals(statusTxt, value, StringComparison.Ordinal))
                    return;

                statusTxt = value;
                OnPropertyChanged(nameof(StatusTxt));
            }
        }

        /// <summary>
        /// 倒计时时间
        /// </summary>
        public DateTime ExpireTime
        {
            get { return expireDateTime; }
            set
            {
                // DateTime equality compares ticks only, so the same instant with a different Kind
                // counts as unchanged and raises no notification.
                if (DateTime.Equals(expireDateTime, value))
                    return;

                expireDateTime = value;
                OnPropertyChanged(nameof(ExpireTime));
            }
        }

        /// <summary>
        /// 商家处理的倒计时
        /// </summary>
        public string ExpireTimeTxt
        {
            get { return expireTime; }
            set
            {
                if (string.Equals(expireTime, value, StringComparison.Ordinal))
                    return;

                expireTime = value;
                OnPropertyChanged(nameof(ExpireTimeTxt));
            }
        }

        /// <summary>
        /// 商家处理的倒计时颜色
        /// </summary>
        public Brush ExpireTimeColor
        {
            get { return expireTimeColor; }
            set
            {
                if (object.Equals(expireTimeColor, value))
                    return;

                expireTimeColor = value;
                OnPropertyChanged(nameof(ExpireTimeColor));
            }
        }

        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal RefundAmt
        {
            // Rounds on read with Math.Round's default banker's rounding: a stored 1.005 reads as
            // 1.00, and 1.015 as 1.02. The setter compares the unrounded value, so changing 1.004
            // to 1.001 notifies even though both read as 1.00.
            get { return Math.Round(refundAmt, 2); }
            set
            {
                if (decimal.Equals(refundAmt, value))
                    return;

                refundAmt = value;
                OnPropertyChanged(nameof(RefundAmt));
            }
        }

        /// <summary>
        /// 退款单新增流程修改：售后流程
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<AfterSalesNode> AfterSalesNodes
        {
            get { return afterSalesNodes; }
            set
            {
                // object.Equals on a collection is a reference check. A new collection holding the
                // same items still notifies, while items added to or removed from the current one
                // are reported only through the collection's own events.
                if (object.Equals(afterSalesNodes, value))
                    return;

                afterSalesNodes = value;
                OnPropertyChanged(nameof(AfterSalesNodes));
            }
        }

        /// <summary>
        /// 部分退款/全额退款
        /// </summary>
        public int AfterRefundStatus
        {
            get { return afterRefundStatus; }
            set
            {
                // afterRefundStatus starts at 0, so assigning 0 first returns here.
                // AfterRefundStatusTxt then stays null until a non-zero code arrives.
                if (afterRefundStatus == value)
                    return;

                // Only code 1 means a partial refund; 2, 0 and every other code read as a full
                // refund.
                switch (value)
                {
                    case 1:
                        AfterRefundStatusTxt = "部分退款";
                        break;
                    case 2:
                        AfterRefundStatusTxt = "全额退款";
                        break;
                    default:
                        AfterRefundStatusTxt = "全额退款";
                        break;
                }

                // Stored after AfterRefundStatusTxt, so the text event fires while
                // AfterRefundStatus still holds the old code.
                afterRefundStatus = value;
                OnPropertyChanged(nameof(AfterRefundStatus));
            }
        }

        /// <summary>
        /// 部分退款/全额退款
        /// </summary>
        public string AfterRefundStatusTxt
        {
            get { return afterRefundStatusTxt; }
            set
            {
                if (string.Equals(afterRefundStatusTxt, value, StringComparison.Ordinal))
                    return;

                afterRefundStatusTxt = value;
                OnPropertyChanged(nameof(AfterRefundStatusTxt));
            }
        }

        /// <summary>
        /// Within this class, ReservationType is the only writer, and it only ever sets true.
        /// </summary>
        public bool HasLabel
        {
            get { return hasLabel; }
            set
            {
                if (hasLabel == value)
                    return;

                hasLabel = value;
                OnPropertyChanged(nameof(HasLabel));
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<TagLabel> Label
        {
            get { return label; }
            set
            {
                if (object.Equals(label, value))
                    return;

                label = value;
                OnPropertyChanged(nameof(Label));
            }
        }

        public List<string> Thumbnails
        {
            get { return thumbnails; }
            set
            {
                // Reference check only. A List raises no change events, so editing the current
                // list in place updates no binding; only assigning a different list instance
                // notifies.
                if (object.Equals(thumbnails, value))
                    return;

                thumbnails = value;
                OnPropertyChanged(nameof(Thumbnails));
            }
        }

        public AfterSaleOrderDetail Detail
        {
            get { return detail; }
            set
            {
                // Reference check on the detail object, so changes to the fields of the same
                // Detail instance are not reported here.
                if (object.Equals(detail, value))
                    return;

                detail = value;
                OnPropertyChanged(nameof(Detail));
            }
        }
    }

    /// <summary>
    /// One step in an order's after-sales flow. Every property is a plain change-notifying field
    /// except RefundTypeTxt, which is derived from RefundType on each read. AfterSalesStatus and
    /// AfterSalesStatusTxt are stored independently, with no mapping between them.
    /// </summary>
    public class AfterSalesNode : INotifyPropertyChanged
    {
        private int node;
        private int afterSalesStatus;
        private string afterSalesStatusTxt;
        private string operatorName;
        private string time;
        private string description;
        private decimal refundAmt;
        private int refundType;
        private string afterRefundStatusTxt;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        
        public int Node
        {
            get { return node; }
            set
            {
                if (node == value)
                    return;

                node = value;
                OnPropertyChanged(nameof(Node));
            }
        }

        public int AfterSalesStatus
        {
            get { return afterSalesStatus; }
            set
            {
                if (afterSalesStatus == value)
                    return;

                afterSalesStatus = value;
                OnPropertyChanged(nameof(AfterSalesStatus));
            }
        }

        public string AfterSalesStatusTxt
        {
            get { return afterSalesStatusTxt; }
            set
            {
                if (string.Equals(afterSalesStatusTxt, value, StringComparison.Ordinal))
                    return;

                afterSalesStatusTxt = value;
                OnPropertyChanged(nameof(AfterSalesStatusTxt));
            }
        }

        public string Operator
        {
            get { return operatorName; }
            set
            {
                if (string.Equals(operatorName, value, StringComparison.Ordinal))
                    return;

                operatorName = value;
                OnPropertyChanged(nameof(Operator));
            }
        }

        /// <summary>
        /// Kept as text exactly as assigned; nothing here parses or formats it.
        /// </summary>
        public string Time
        {
            get { return time; }
            set
            {
                if (string.Equals(time, value, StringComparison.Ordinal))
                    return;

                time = value;
                OnPropertyChanged(nameof(Time));
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                if (string.Equals(description, value, StringComparison.Ordinal))
                    return;

                description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public decimal RefundAmt
        {
            // Rounds on read in the same way as the order-level RefundAmt, and the setter again
            // compares the unrounded value.
            get { return Math.Round(refundAmt, 2); }
            set
            {
                if (decimal.Equals(refundAmt, value))
                    return;

                refundAmt = value;
                OnPropertyChanged(nameof(RefundAmt));
            }
        }

        public int RefundType
        {
            get { return refundType; }
            set
            {
                if (refundType == value)
                    return;

                refundType = value;
                // RefundTypeTxt has no setter, so this notification is the only way bindings learn
                // that the derived text changed. It fires before the notification for RefundType
                // itself.
                OnPropertyChanged(nameof(RefundTypeTxt));
                OnPropertyChanged(nameof(RefundType));
            }
        }

        public string RefundTypeTxt
        {
            get 
            {
                string text = string.Empty;
                // A new node has refundType 0, so it reads '退款方式：退货退款' without any assignment.
                // Code 1 gives '退款方式：仅退款', and any other code gives an empty string.
                switch (RefundType)
                {
                    case 0:
                        text = "退款方式：退货退款";
                        break;
                    case 1:
                        text = "退款方式：仅退款";
                        break;
                    default:
                        break;
                }
                return text;
            }
        }

        /// <summary>
        /// Stored as given. Unlike the order-level property of the same name, no numeric code
        /// drives this text.
        /// </summary>
        public string AfterRefundStatusTxt
        {
            get { return afterRefundStatusTxt; }
            set
            {
                if (string.Equals(afterRefundStatusTxt, value, StringComparison.Ordinal))
                    return;

                afterRefundStatusTxt = value;
                OnPropertyChanged(nameof(AfterRefundStatusTxt));
            }
        }
    }
}
