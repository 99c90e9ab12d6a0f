namespace Order.Core.Models.TakeOrder.Dao;

/// <summary>
/// 线上订单的接单主表信息
/// </summary>
public class Take_OrderMain_OldDto
{
}
