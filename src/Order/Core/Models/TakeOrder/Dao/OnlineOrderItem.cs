namespace Order.Core.Models.TakeOrder.Dao;

/// <summary>
/// 线上订单的商品明细
/// </summary>
public class OnlineOrderItem
{
}
