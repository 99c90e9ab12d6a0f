using PropertyChanged;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace Order.Main.Models.TakeOrder
{
    /// <summary>
    /// 售后单详情
    /// </summary>

    /// <summary>
    /// 售后单详情
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class AfterSaleOrderDetail
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 订单号得前缀文本
        /// </summary>

        /// <summary>
        /// 订单号得前缀文本
        /// </summary>
        public string PrefixTxt { get; set; }

        /// <summary>
        /// 来单时间。如果大于10分钟，结果是3分钟、8.条。【第三方订单 不显示】
        /// </summary>

        /// <summary>
        /// 来单时间。如果大于10分钟，结果是3分钟、8.条。【第三方订单 不显示】
        /// </summary>
        public string CalcTime { get; set; }

        /// <summary>
        /// 来单时间背景色。
        /// </summary>

        /// <summary>
        /// 来单时间背景色。
        /// </summary>
        public SolidColorBrush CalcTimeBg { get; set; }

        /// <summary>
        /// 来单时间文本前景色。
        /// </summary>

        /// <summary>
        /// 来单时间文本前景色。
        /// </summary>
        public SolidColorBrush CalcTimeFor { get; set; }

        /// <summary>
        /// 订单号得后缀文本。显示反结账标志或反结账类型【反结账、已下单，未结账 等】
        /// </summary>

        /// <summary>
        /// 订单号得后缀文本。显示反结账标志或反结账类型【反结账、已下单，未结账 等】
        /// </summary>
        public string SuffixTxt { get; set; }

        /// <summary>
        /// 外部交易单号，美团对应美团单号，饿了美团对应饿了单号;只有第三方订单时才有外部交易单号
        /// </summary>

        /// <summary>
        /// 外部交易单号，美团对应美团单号，饿了美团对应饿了单号;只有第三方订单时才有外部交易单号
        /// </summary>
        public string OutTradeNo { get; set; }

        /// <summary>
        /// 渠道订单号，美团、饿了么等渠道订单号，只读展示，不支持点击复制【修改成可复制，20250228】
        /// </summary>

        /// <summary>
        /// 渠道订单号，美团、饿了么等渠道订单号，只读展示，不支持点击复制【修改成可复制，20250228】
        /// </summary>
        public string ChannelOrderNo { get; set; }

        /// <summary>
        /// 退单商品数量
        /// </summary>

        /// <summary>
        /// 退单商品数量
        /// </summary>
        public int RefundDisheCount { get; set; }

        /// <summary>
        /// 退单商品列表
        /// </summary>

        /// <summary>
        /// 退单商品列表
        /// </summary>
        public ObservableCollection<AfterSaleOrderDish> RefundDishes { get; set; }

        /// <summary>
        /// 下单商品数量
        /// </summary>

        /// <summary>
        /// 下单商品数量
        /// </summary>
        public int DisheCount { get; set; }

        /// <summary>
        /// 下单商品列表
        /// </summary>

        /// <summary>
        /// 下单商品列表
        /// </summary>
        public ObservableCollection<AfterSaleOrderDish> Dishes { get; set; }

        /// <summary>
        /// 骑手信息。第三方订单才有。
        /// </summary>

        /// <summary>
        /// 骑手信息。第三方订单才有。
        /// </summary>
        public string RiderInfo { get; set; }

        /// <summary>
        /// 就餐信息 是否可见。
        /// </summary>

        /// <summary>
        /// 就餐信息 是否可见。
        /// </summary>
        public bool IsShowUseInfo { get; set; }

        /// <summary>
        /// 配送信息 是否可见。
        /// </summary>

        /// <summary>
        /// 配送信息 是否可见。
        /// </summary>
        public bool IsShowDeliveryInfo { get; set; }

        /// <summary>
        /// 收货人信息。第三方是收件人、外送是联系人
        /// </summary>

        /// <summary>
        /// 收货人信息。第三方是收件人、外送是联系人
        /// </summary>
        public string RecipientInfo { get; set; }

        /// <summary>
        /// 收货人地址。第三方是地址、外送是地址。
        /// </summary>

        /// <summary>
        /// 收货人地址。第三方是地址、外送是地址。
        /// </summary>
        public string RecipientAddress { get; set; }

        /// <summary>
        /// 收货人信息。第三方是顾客、外送是收件人
        /// </summary>

        /// <summary>
        /// 收货人信息。第三方是顾客、外送是收件人
        /// </summary>
        public string ConsigneeInfo { get; set; }

        /// <summary>
        /// 订单总额
        /// </summary>
        private decimal orderAmt;

        /// <summary>
        /// 订单总额
        /// </summary>
        public decimal OrderAmt
        {
            // Reads round to two places using decimal.Round's default midpoint-to-even rule, so a
            // stored 12.345 reads 12.34 and 12.355 reads 12.36. The field keeps full precision.
            get => decimal.Round(orderAmt, 2);
            // The value is stored unrounded. The class attribute makes Fody raise PropertyChanged
            // here, and that is what refreshes the bound amount.
            set => orderAmt = value;
        }

        /// <summary>
        /// 门店优惠
        /// </summary>
        private decimal storeDisAmt;

        /// <summary>
        /// 门店优惠
        /// </summary>
        public decimal StoreDisAmt
        {
            // Rounded on read like OrderAmt, so anything computed from StoreDisAmt gets the
            // two-place value, not the stored one.
            get => decimal.Round(storeDisAmt, 2);
            set => storeDisAmt = value;
        }

        /// <summary>
        /// 服务费
        /// </summary>
        private decimal serviceAmt;

        /// <summary>
        /// 服务费
        /// </summary>
        public decimal ServiceAmt
        {
            // Negative values round by magnitude the same way, so -12.345 reads -12.34. Zero stays
            // zero.
            get => decimal.Round(serviceAmt, 2);
            set => serviceAmt = value;
        }

        /// <summary>
        /// 退款金额
        /// </summary>
        private decimal refundAmt;

        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal RefundAmt
        {
            // RefundAmt, Amt and PaidAmt each round on their own, so a sum of rounded values can
            // differ by a cent from the rounded sum. Two raw 1.005 amounts read 1.00 each and sum
            // to 2.00, while their raw total 2.010 reads 2.01.
            get => decimal.Round(refundAmt, 2);
            set => refundAmt = value;
        }

        /// <summary>
        /// 退单总额
        /// </summary>
        private decimal amt;

        /// <summary>
        /// 退单总额
        /// </summary>
        public decimal Amt
        {
            // Amt, RefundAmt and PaidAmt are set separately, and nothing in this class keeps them
            // consistent with each other.
            get => decimal.Round(amt, 2);
            set => amt = value;
        }

        /// <summary>
        /// 实退金额
        /// </summary>
        private decimal paidAmt;

        /// <summary>
        /// 实退金额
        /// </summary>
        public decimal PaidAmt
        {
            // Rounding happens only on read and the getter never writes the field, so repeated
            // set/read cycles do not accumulate rounding.
            get => decimal.Round(paidAmt, 2);
            set => paidAmt = value;
        }

        /// <summary>
        /// 支付方式
        /// </summary>

        /// <summary>
        /// 支付方式
        /// </summary>
        public string PayWay { get; set; }

        /// <summary>
        /// 操作员工 标记这个订单最后修改的是这个员工
        /// </summary>

        /// <summary>
        /// 操作员工 标记这个订单最后修改的是这个员工
        /// </summary>
        public string Operator { get; set; }

        /// <summary>
        /// 下单时间 
        /// </summary>

        /// <summary>
        /// 下单时间 
        /// </summary>
        public string OrderTime { get; set; }

        /// <summary>
        /// 收款单号 用哪个收款单号搜索（也就是选择当前排序的收款单号）
        /// </summary>

        /// <summary>
        /// 收款单号 用哪个收款单号搜索（也就是选择当前排序的收款单号）
        /// </summary>
        public string PayNo { get; set; }

        /// <summary>
        /// 退单时间。用谁搜索用谁
        /// </summary>

        /// <summary>
        /// 退单时间。用谁搜索用谁
        /// </summary>
        public string Time { get; set; }

        /// <summary>
        /// 预计送达时间标识:0=立即送 1=指定时间送 2=随时送 3=尽快送【第三方？外卖订单？】
        /// </summary>

        /// <summary>
        /// 预计送达时间标识:0=立即送 1=指定时间送 2=随时送 3=尽快送【第三方？外卖订单？】
        /// </summary>
        public string EstimateArrivalTime { get; set; }

        /// <summary>
        /// 配送时间。年月日，时分秒。不是就不显示。
        /// </summary>

        /// <summary>
        /// 配送时间。年月日，时分秒。不是就不显示。
        /// </summary>
        public string DeliveryTime { get; set; }

        /// <summary>
        /// 支付流水
        /// </summary>
        private ObservableCollection<AfterSaleOrderPay> afterSaleOrderPays = new();

        /// <summary>
        /// 支付流水
        /// </summary>
        public ObservableCollection<AfterSaleOrderPay> AfterSaleOrderPays
        {
            // Starts as an empty collection, so a new instance can be bound and enumerated without
            // a null check. It only becomes null if null is set explicitly.
            get => afterSaleOrderPays;
            // Replacing the collection raises PropertyChanged through Fody, so bindings move to
            // the new instance. Adds and removes inside it are reported by ObservableCollection
            // itself.
            set => afterSaleOrderPays = value;
        }
    }
}
