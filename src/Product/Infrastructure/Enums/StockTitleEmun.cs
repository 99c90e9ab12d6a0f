/*
 * Nine stock page tabs numbered 0 to 8, each with a Description caption. 盘点 is a second name for
 * InventoryCheck (5) and carries no Description, and ToString on that value may return either
 * name.
 */
using System.ComponentModel;

namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 库存页签
    /// </summary>
    public enum StockTitleEmun
    {
        [Description("库存商品")]
        StockProduct,
        [Description("补货提醒")]
        Replenish,
        [Description("临期商品")]
        ExpireProduct,
        [Description("批量入库")]
        BulkStorage,
        [Description("批量出库")]
        BulkOutbound,
        [Description("库存盘点")]
        InventoryCheck,
        [Description("批量报损")]
        BatchDiscarding,
        [Description("库存设置")]
        InventorySetting,
        [Description("库存统计")]
        Statistics,
        盘点 = InventoryCheck
    }
}
