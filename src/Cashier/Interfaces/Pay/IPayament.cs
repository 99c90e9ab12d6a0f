/*
 * Payment calls for query, cancel, close, refund and refund query; each takes the endpoint url and
 * returns the response as a string.
 */
using System.Threading.Tasks;

namespace Cashier.Interfaces.Pay;

public interface IPayament
{
    /// <summary>
    /// pay_trace and pay_time default to empty strings when the caller leaves them out.
    /// </summary>
    Task<string> QueryAsync(string url, string out_trade_no, string pay_trace = "", string pay_time = "");

    Task<string> Cancel(string url, string out_trade_no, string terminal_trace, string terminal_time, string pay_trace = "", string pay_time = "");
    Task<string> Close(string url, string pay_trace, string pay_time);

    Task<string> Refund(string url, string out_trade_no, string total_fee, string terminal_trace, string terminal_time, string pay_trace = "", string pay_time = "");

    Task<string> RefundQuery(string url, string out_trade_no, string pay_trace = "", string pay_time = "");

}
