namespace Product.Stock
{
    /// <summary>
    /// 库存操作类型; ids of the "other" operate types contain these names.
    /// </summary>
    public enum OperateTypeEnum
    {
        QTYY,
        PDQTYY
    }
}
