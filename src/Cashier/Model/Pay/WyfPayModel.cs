/*
 * Flat request model of twelve strings plus a list of DetailItem entries. Amounts are text, and
 * sign is stored as given, with no signing done here.
 */
using System.Collections.Generic;

namespace Cashier.Model.Pay;

public class WyfPayModel
{
    public string shop_id { get; set; }

    public string money { get; set; }

    public string order_id { get; set; }

    public string auth_code { get; set; }

    public string goods_msg { get; set; }

    public string device { get; set; }

    public string cashier { get; set; }

    public string c_source { get; set; }

    public string order_type { get; set; }

    public string notify_url { get; set; }

    public string sign { get; set; }

    public string goods_tag { get; set; }

    /// <summary>
    /// Each DetailItem carries its own goods_detail list.
    /// </summary>
    public List<DetailItem> detail { get; set; }
}
