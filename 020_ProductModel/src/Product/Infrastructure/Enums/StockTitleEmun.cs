namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 库存页签
    /// </summary>
    public enum StockTitleEmun
    {
        StockProduct,
        Replenish,
        ExpireProduct,
        BulkStorage,
        BulkOutbound,
        InventoryCheck,
        BatchDiscarding,
        InventorySetting,
        Statistics
    }
}
