/*
 * camelCase string parameters for a pay query: merchant and terminal ids, terminal and pay traces
 * with their times, trade type and outer trade number. All of them default to null.
 */
namespace Cashier.Model.RequestParam.Pay;

public class SchoolPayQueryParam
{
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
}
