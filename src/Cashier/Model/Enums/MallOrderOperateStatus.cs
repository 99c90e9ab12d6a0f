namespace Cashier.Model.Enums;

/// <summary>
/// 可操作的订单状态 
/// 0 代付款 1 待发货 2 待取货 3 已完成 4 已退款 5 已拒绝 7 配送中
/// </summary>
public enum MallOrderOperateStatus
{
    WaitConfirm,
    
    WaitShip,

    WaitTake,

    Completed,

    Refunded,

    Rejected,

    /// <summary>
    /// Pinned at 7, leaving 6 unused, to match the code list in the summary.
    /// </summary>
    WaitReceiving = 7,

}
