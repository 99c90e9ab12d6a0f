namespace Cashier.Common.Model;

/// <summary>
/// 积分兑换单项目（表 pos_point_exchange_order_item）
/// </summary>
public class PointExchangeOrderItem
{
    /// <summary>
    /// 主键，插入前由调用方赋值
    /// </summary>
    public long Id { get; set; }
}
