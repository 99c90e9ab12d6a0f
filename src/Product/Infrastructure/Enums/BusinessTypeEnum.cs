/*
 * Four stock document kinds, numbered 0 to 3 by declaration order.
 */
namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 库存单据业务类型
    /// </summary>
    public enum BusinessTypeEnum
    {
        InStock,
        OutStock,
        Stocktaking,
        Discard
    }
}
