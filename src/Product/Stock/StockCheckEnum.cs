namespace Product.Stock
{
    /// <summary>
    /// 盘点业务类型
    /// </summary>
    public enum StockCheckEnum
    {
        /// <summary>
        /// 盘点单（操作字典中盘点的业务类型）
        /// </summary>
        InventoryOrder = 7
    }
}
