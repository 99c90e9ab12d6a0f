namespace Order.Core.Models.TakeOrder.Dao;

/// <summary>
/// 线上订单的金额信息 (OrderCashierDetailResp reads it from the JSON; nothing reads its fields yet)
/// </summary>
public class OrderMainExtForCashier
{
}
