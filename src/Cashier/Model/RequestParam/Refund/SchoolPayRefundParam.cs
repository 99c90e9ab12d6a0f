/*
 * Refund request of fifteen camelCase string properties, with no attributes or logic; payVer is a
 * string here, unlike the integer pay_ver of MiveDorRefundParam.
 */
namespace Cashier.Model.RequestParam.Refund;

public class SchoolPayRefundParam
{
    /// <summary>
    /// No default is assigned, so payVer stays null unless the caller sets it.
    /// </summary>
    public string payVer { get; set; }
    public string payType { get; set; }
    public string groupId { get; set; }
    public string merchantNo { get; set; }
    public string terminalNo { get; set; }
    public string terminalTrace { get; set; }
    public string terminalTime { get; set; }
    public string payTrace { get; set; }
    public string payTime { get; set; }
    public string tradeType { get; set; }
    public string outTradeNo { get; set; }
    public string refundFee { get; set; }
    public string authId { get; set; }
    public string authCode { get; set; }
    public string operatorId { get; set; }
}
