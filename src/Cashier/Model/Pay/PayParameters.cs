namespace Cashier.Model.Pay
{
    /// <summary>
    /// All values are strings and the names are snake_case. total_fee carries yuan as text, for
    /// example "12.50" for twelve yuan fifty.
    /// </summary>
    public class PayParameters
    {
        /// <summary>
        /// 单位元 支付多少钱
        /// </summary>
        public string total_fee { get; set; }
        /// <summary>
        /// 授权支付码
        /// </summary>
        public string auth_no { get; set; }
        /// <summary>
        /// 主题内容
        /// </summary>
        public string order_body { get; set; }
        /// <summary>
        /// 附加内容
        /// </summary>
        public string attach { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string terminal_trace { get; set; }
        /// <summary>
        /// 时间：yard
        /// </summary>
        public string terminal_time { get; set; }
        /// <summary>
        /// Kept with the other request fields. It is not derived from them here.
        /// </summary>
        public string url { get; set; }

        /// <summary>
        /// 操作员：WaiterCode
        /// </summary>
        public string operator_id { get; set; }
    }
}
