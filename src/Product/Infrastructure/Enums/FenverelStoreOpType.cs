/*
 * Eight store stock operations numbered 0 to 7 by order; the last four also carry Chinese alias
 * names with equal values.
 */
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
        Obsolete,
        入库 = PRODUCT_IN,
        出库 = BatchOut,
        盘点 = BatchStockCheck,
        报损 = Obsolete
    }
}
