/*
 * Three packing kinds, 0 to 2 by order; reordering renumbers them.
 */
namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 装箱商品类型
    /// </summary>
    public enum PackType
    {
        Box,
        Single,
        Pack
    }
}
