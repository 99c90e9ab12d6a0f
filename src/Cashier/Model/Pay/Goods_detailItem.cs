/*
 * Line item inside DetailItem.goods_detail; quantity and price are strings, not numbers.
 */
namespace Cashier.Model.Pay;

public class Goods_detailItem
{
    public string goods_id { get; set; }

    public string goods_name { get; set; }

    public string quantity { get; set; }

    public string price { get; set; }
}
