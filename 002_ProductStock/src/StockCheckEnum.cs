namespace Product.Stock
{
    /// <summary>
    /// 盘点业务类型
    /// </summary>
    public enum StockCheckEnum
    {
        /// <summary>
        /// 盘点单 (the operate-dict business type of a stock check)
        /// </summary>
        InventoryOrder = 7
    }
}
