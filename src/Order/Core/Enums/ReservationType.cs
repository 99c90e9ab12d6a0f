namespace Order.Core.Enums
{
    /// <summary>
    /// 外卖订单预约类型：1 立即送达，2 预订单
    /// </summary>
    public enum ReservationType
    {
        立即送达 = 1,
        预定单 = 2,
    }
}
