/*
 * Extends PayBaseResponse with eleven string fields. One instance therefore carries these values
 * plus the inherited return code, result code, message and signing string.
 */
namespace Cashier.Model.N7HD;

public class N7Query : PayBaseResponse
{
	public string pay_type { get; set; }
	
	public string merchant_no { get; set; }

	public string pay_mode { get; set; }

	public string pay_ver { get; set; }

	public string terminal_no { get; set; }

	public string terminal_time { get; set; }

	public string terminal_trace { get; set; }

	public string to_terminal_no { get; set; }

	public string total_fee { get; set; }

	public string out_trade_no { get; set; }
	
	public string end_time { get; set; }
}
