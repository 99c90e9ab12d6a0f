/*
 * Amount parameters serialized into AlipayNfc.params; amount is carried as a string, not a
 * decimal.
 */
namespace Cashier.Service.NFC
{
    /// <summary>
    /// 阿里NFC收银台请求参数
    /// </summary>
    public class AlipayNfc_Amount
    {
        public string amount { get; set; }

        public string tradeNo { get; set; }

        public bool enableSendHid { get; set; }

        public string cashierType { get; set; }
    }
}
