/*
 * One entry of WyfPayModel.detail: two strings plus its own list of Goods_detailItem lines.
 */
using System.Collections.Generic;

namespace Cashier.Model.Pay
{
    public class DetailItem
    {
        public string receipt_id { get; set; }
        public string cost_price { get; set; }
        public List<Goods_detailItem> goods_detail { get; set; }
    }

}
