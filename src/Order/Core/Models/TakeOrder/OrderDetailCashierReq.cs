namespace Order.Core.Models.TakeOrder;

/// <summary>
/// 根据订单号查询打印小票的订单详情
/// </summary>
public class OrderDetailCashierReq
{
    /// <summary>
    /// 订单号
    /// </summary>
    public string orderNo { get; set; }
}
