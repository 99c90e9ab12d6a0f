namespace Cashier.Model.Enums;

/// <summary>
/// 支付状态。None is -1, the no-filter value of a query.
/// </summary>
public enum TradeStatus
{
    None = -1
}
