namespace Order.Main.Models.TakeOrder
{
    /// <summary>
    /// 支付流水
    /// </summary>
    public class TakeOrderFlowItem
    {
        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string PmSignName { get; set; }

        /// <summary>
        /// 金额（字符串）
        /// </summary>
        public string AmtStr { get; set; }
    }
}
