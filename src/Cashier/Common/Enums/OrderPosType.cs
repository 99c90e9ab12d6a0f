namespace Cashier.Common.Enums;

/// <summary>
/// 收银机订单类型（OrderParamter.OrderType），取值同 MiveDorSaleOrderType
/// </summary>
public static class OrderPosType
{
    /// <summary>
    /// 销售单，同 MiveDorSaleOrderType.Sale
    /// </summary>
    public const int 销售单 = (int)MiveDorSaleOrderType.Sale;
}
