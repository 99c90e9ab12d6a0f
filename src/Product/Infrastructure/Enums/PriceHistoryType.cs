/*
 * Three price kinds, numbered 0 to 2 in declaration order.
 */
namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 调价记录的价格类型（按名称传给服务端）
    /// </summary>
    public enum PriceHistoryType
    {
        零售价,
        会员价,
        平均进货价
    }
}
