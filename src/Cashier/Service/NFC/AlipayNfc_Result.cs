/*
 * Callback result; extInfo is a JSON string that needs a second deserialization.
 */
namespace Cashier.Service.NFC
{
    /// <summary>
    /// 回调结果：code为1000表示成功，extInfo为AlipayNfc_ExtInfo的json
    /// </summary>
    public class AlipayNfc_Result
    {
        public int code { get; set; }

        public string extInfo { get; set; }
    }
}
