namespace Cashier.Model.Enums;

/// <summary>
/// 支付状态。None 为 -1，即查询时不按支付状态筛选
/// </summary>
public enum TradeStatus
{
    None = -1
}
