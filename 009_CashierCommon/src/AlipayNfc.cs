namespace Cashier.Common
{
    /// <summary>
    /// 支付宝 NFC 收银台（BPaaSCashier）调用参数
    /// </summary>
    public class AlipayNfc
    {
        /// <summary>
        /// 业务参数（AlipayNfc_Amount 的 json）
        /// </summary>
        public string @params { get; set; }

        public string page { get; set; }

        public string bpaasExecutor { get; set; }

        /// <summary>
        /// 调用超时（毫秒）
        /// </summary>
        public int __bpaas_ipc_timeout__ { get; set; }

        /// <summary>
        /// 操作：pop / update 等
        /// </summary>
        public string operateType { get; set; }
    }
}
