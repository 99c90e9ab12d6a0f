/*
 * Seven string fields with money held as text; sign is carried as given rather than computed here.
 */
namespace Cashier.Model.Pay;

public class WyfRefundModel
{
	public string shop_id { get; set; }

	public string refund_order_id { get; set; }

	public string order_id { get; set; }

	public string shop_order_id { get; set; }

	public string money { get; set; }

	public string sign { get; set; }

	public string plat_refund_order_id { get; set; }
}
