/*
 * Callback detail payload, parsed from the result's extInfo JSON string.
 */
namespace Cashier.Service.NFC
{
    /// <summary>
    /// 回调附加信息：读到的码及码类型
    /// </summary>
    public class AlipayNfc_ExtInfo
    {
        public string barCode { get; set; }

        public string codeType { get; set; }
    }
}
