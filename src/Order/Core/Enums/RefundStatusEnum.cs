namespace Order.Core.Enums
{
    /// <summary>
    /// 外卖订单退款状态：0 未退款，2 已完成
    /// </summary>
    public enum RefundStatusEnum
    {
        None = 0,
        Success = 2,
    }
}
