namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 门店库存操作类型
    /// </summary>
    public enum FenverelStoreOpType
    {
        StorageIn,
        StorageOut,
        StorageCheck,
        StorageCancel,
        PRODUCT_IN,
        BatchOut,
        BatchStockCheck,
        Obsolete
    }
}
