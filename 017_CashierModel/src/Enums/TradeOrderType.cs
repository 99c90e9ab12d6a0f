namespace Cashier.Model.Enums;

/// <summary>
/// 业务类型（订单编号中的业务码）。All is -1, the no-filter value of a search.
/// </summary>
public enum TradeOrderType
{
    All = -1,

    /// <summary>
    /// 销售
    /// </summary>
    Sale = 0
}
