namespace Cashier.Interfaces.Pay;

/// <summary>
/// Four amounts read from the same order, each returned as a decimal value.
/// </summary>
public interface IAmountCalculator
{
    /// <summary>
    /// 计算订单数
    /// </summary>
    decimal GetOriginPrice();

    /// <summary>
    ///  获取订单当前金额
    /// </summary>
    decimal GetOrderOriAmount();

    /// <summary>
    /// 获取应付金额
    /// </summary>
    decimal GetPayableAmount();

    /// <summary>
    /// 获取待付金额
    /// </summary>
    decimal GetPendingAmount();
}
