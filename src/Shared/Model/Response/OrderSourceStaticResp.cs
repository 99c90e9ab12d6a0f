namespace Shared.Model.Response
{
    /// <summary>
    /// orderSource is an int here but a string in PaymentOrderSourceResp, so codes from the two
    /// replies do not compare directly.
    /// </summary>
    public class OrderSourceStaticResp
    {
        /// <summary>
        /// 实收金额
        /// </summary>
        public decimal netSalesAmt { get; set; }
        /// <summary>
        /// 订单数	
        /// </summary>
        public int orderNum { get; set; }
        /// <summary>
        /// 订单数占比	
        /// </summary>
        public decimal orderNumProportion { get; set; }
        /// <summary>
        /// 订单来源
        /// </summary>
        public int orderSource { get; set; }
        /// <summary>
        /// 订单来源
        /// </summary>
        public string orderSourceName { get; set; }
        /// <summary>
        /// 占比
        /// </summary>
        public decimal proportion { get; set; }
        
    }
}
