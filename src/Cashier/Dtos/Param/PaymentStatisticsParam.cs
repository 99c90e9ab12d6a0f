namespace Cashier.Dtos.Param
{
    /// <summary>
    /// Filters for payment statistics. OrderType, Source and ReceiveType default to -1, which means
    /// all values. StartTime and EndTime may be null.
    /// </summary>
    public class PaymentStatisticsParam
    {
        /// <summary>
        /// 支付订单号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// -1全部. 0单堂测-堂食下单，1自取-自取下单，2预约自取--预约自
        /// </summary>
        public int OrderType { get; set; } = -1; //-1全部. 0单堂测-堂食下单，1自取-自取下单，2预约自取--预约自取下单，3预点单-预点单下单，4火锅订单-火锅订单，'5小程序订单','6小程序预点单','7预约下单'
        /// <summary>
        /// -1全部. 0线下订单：1美团，2饿了么，3微信小程序，4有礼UTI，5POS端可修改价格报价单
        /// </summary>
        public int Source { get; set; } = -1;
        /// <summary>
        /// -1全部; 0其它
        /// </summary>
        public int ReceiveType { get; set; } = -1;

        /// <summary>
        /// 消费时间（开始时间）
        /// </summary>
        public string? StartTime { get; set; }
        /// <summary>
        /// 消费时间（结束时间）
        /// </summary>
        public string? EndTime { get; set; }


        public string? Uno { get; set; }
    }
}
