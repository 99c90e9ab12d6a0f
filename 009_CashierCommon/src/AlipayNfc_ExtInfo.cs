namespace Cashier.Common
{
    /// <summary>
    /// 支付宝 NFC 收银台回调的扩展信息：付款码
    /// </summary>
    public class AlipayNfc_ExtInfo
    {
        public string barCode { get; set; }

        public string codeType { get; set; }
    }
}
