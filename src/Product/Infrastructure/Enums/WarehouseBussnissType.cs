/*
 * Twelve warehouse business kinds numbered 0 to 11 by order. 数量调整出库 shares value 8 with
 * FenverelStoreAdjustOut, and inserting a member shifts every later number.
 */
namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 出入库业务类型
    /// </summary>
    public enum WarehouseBussnissType
    {
        WAREHOUSE_IN,
        APPLYRECEIPT,
        APPLY_WASTAGE,
        SALE_GOODS,
        SALE_RETRUN_GOODS,
        StorageProductStock,
        StorageDisProductStock,
        FenverelStoreAdjustIn,
        FenverelStoreAdjustOut,
        Check,
        Cancel,
        BatchCancleType,
        数量调整出库 = FenverelStoreAdjustOut
    }
}
