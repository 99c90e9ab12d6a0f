namespace Cashier.Common.Model;

/// <summary>
/// 订单优惠（表 pos_order_preferential）
/// </summary>
public class OrderPreferential
{
    /// <summary>
    /// 主键，插入前由调用方赋值
    /// </summary>
    public long Id { get; set; }
}
