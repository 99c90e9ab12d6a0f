/*
 * Plain settable carrier of seven string fields with no validation or behaviour. Every value,
 * amounts included, is held as text.
 */
namespace Cashier.Model.N7HD;

public class N7HDSendModel
{
	public string total_fee { get; set; }

	public string OrderInfo { get; set; }

	public string GoodsDetail { get; set; }

	public string GoodsTag { get; set; }

	public string Attach { get; set; }

	public string terminal_trace { get; set; }

	public string terminal_time { get; set; }
}
