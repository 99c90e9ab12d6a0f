/*
 * Outer callback envelope; result is null when absent from the JSON.
 */
namespace Cashier.Service.NFC
{
    /// <summary>
    /// 阿里NFC收银台回调结果
    /// </summary>
    public class AlipayNfc_Return
    {
        public AlipayNfc_Result result { get; set; }
    }
}
