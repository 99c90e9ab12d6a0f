namespace Order.Core.Models.TakeOrder.Dao;

/// <summary>
/// 线上订单的金额信息
/// </summary>
public class OrderMainExtForCashier
{
}
