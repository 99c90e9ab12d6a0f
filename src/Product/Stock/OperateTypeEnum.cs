/*
 * Two names whose underlying values are 0 and 1 by declaration order.
 */
namespace Product.Stock
{
    /// <summary>
    /// 库存操作类型；“其它”类操作类型的Id包含这些名称
    /// </summary>
    public enum OperateTypeEnum
    {
        QTYY,
        PDQTYY
    }
}
