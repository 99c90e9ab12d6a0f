namespace Cashier.Common
{
    /// <summary>
    /// 支付宝 NFC 收银台的金额参数
    /// </summary>
    public class AlipayNfc_Amount
    {
        public string amount { get; set; }

        public string tradeNo { get; set; }

        public bool enableSendHid { get; set; }

        /// <summary>
        /// cashier 收银员侧 / customer 顾客侧
        /// </summary>
        public string cashierType { get; set; }
    }
}
