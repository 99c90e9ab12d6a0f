using Cashier.Common.Extens;
using Cashier.Infrastructure.Http.Request;

namespace Cashier.Model.RequestParam.Pay;
/// <summary>
/// RequestNameAttribute ties this query to "pay/open/query". It extends RequestBase with trade
/// identifiers and total fee as strings.
/// </summary>
[RequestName("pay/open/query")]
public class RequestQueryPay : RequestBase
{
    public string  out_trade_no { get; set; }

    public string  terminal_trace { get; set; }

    public string  terminal_time { get; set; }
    public string total_fee { get; set; }
}
