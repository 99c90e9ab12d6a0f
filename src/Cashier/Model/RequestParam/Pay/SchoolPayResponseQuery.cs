/*
 * Models the query response: a success flag, a response code and message, and a data block with
 * merchant, terminal and trade details plus a trade_list of per-order entries.
 */
using System.Collections.Generic;

namespace Cashier.Model.RequestParam.Pay;

public class SchoolPayResponseQuery
{
    public bool success { get; set; }
    public string respMsg { get; set; }
    public string respCode { get; set; }
    public SchoolPayParam data { get; set; }
}
public class SchoolPayParam
{
    public string stateMsg { get; set; }
    public string merchantName { get; set; }
    public string merchantNo { get; set; }
    public string terminalNo { get; set; }
    public string terminalTrace { get; set; }
    public string terminalTime { get; set; }
    public string endTime { get; set; }
    public string outTradeNo { get; set; }
    public List<SchoolPayParam_OrderInfo> trade_list { get; set; }
}
public class SchoolPayParam_OrderInfo
{
    public string orderState { get; set; }
    public string stateMsg { get; set; }
    /// <summary>
    /// bankType and the members after it are public fields, not properties. Json.NET binds both
    /// kinds by default, but code that reflects over properties only will skip them.
    /// </summary>
    public string bankType;

    public string tradeType;
    public string receiptFee;
    public string totalFee;
    public string endTime;
    public string outTradeNo;
    public string channelTradeNo;
}
