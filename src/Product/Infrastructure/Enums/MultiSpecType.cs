/*
 * Four choices numbered 0 to 3: master, slave, weight-based, count-based.
 */
namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 组装商品：选择主/子商品及添加方式
    /// </summary>
    public enum MultiSpecType
    {
        MasterProduct,
        SlaveProduct,
        WeightBased,
        CountBased
    }
}
