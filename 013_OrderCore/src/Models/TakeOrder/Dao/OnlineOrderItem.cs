namespace Order.Core.Models.TakeOrder.Dao;

/// <summary>
/// 线上订单的商品明细 (OrderCashierDetailResp reads it from the JSON; nothing reads its fields yet)
/// </summary>
public class OnlineOrderItem
{
}
