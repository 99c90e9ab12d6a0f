namespace Cashier.Common.Model;

/// <summary>
/// 积分兑换单（表 pos_point_exchange_order）
/// </summary>
public class PointExchangeOrder
{
    /// <summary>
    /// 主键，插入前由调用方赋值
    /// </summary>
    public long Id { get; set; }
}
