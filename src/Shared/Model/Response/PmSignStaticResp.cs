namespace Shared.Model.Response
{
    public class PmSignStaticResp
    {
        /// <summary>
        /// 营业额金额	
        /// </summary>
        public decimal netSalesAmt { get; set; }

        /// <summary>
        /// 消费笔数	
        /// </summary>
        public int payOrderNum { get; set; }

        /// <summary>
        /// 标识说明	
        /// </summary>
        public string pmSign { get; set; }

        /// <summary>
        /// 标识说明
        /// </summary>
        public string pmSignName { get; set; }

        /// <summary>
        /// 退款金额	
        /// </summary>
        public decimal refundAmt { get; set; }

        /// <summary>
        /// saleAmt binds its own field, separate from netSalesAmt; nothing here derives either one
        /// from the other.
        /// </summary>
        public decimal saleAmt { get; set; }
    }
}
