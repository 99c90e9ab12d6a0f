/*
 * Six string fields, sign included, with no logic; the signature is stored as given, not computed.
 */
namespace Cashier.Model.Pay;

public class WyfPayQueryModel
{
	public string shop_id { get; set; }

	public string order_id { get; set; }

	public string out_trade_no { get; set; }

	public string transaction_id { get; set; }

	public string refund_order_id { get; set; }

	public string sign { get; set; }
}
