namespace Shared.Model.Response
{
    /// <summary>
    /// proportion comes from the server as is; nothing here checks that the rows add up.
    /// </summary>
    public class MemberStataic
    {
        /// <summary>
        /// 支付类型	
        /// </summary>
        public string payType { get; set; }

        /// <summary>
        /// 支付类型名称
        /// </summary>
        public string payTypeName { get; set; }

        /// <summary>
        /// 占比	
        /// </summary>
        public decimal proportion { get; set; }

        /// <summary>
        /// 当前充值金额
        /// </summary>
        public decimal totalFee { get; set; }
    }
}
