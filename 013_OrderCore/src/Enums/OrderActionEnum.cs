namespace Order.Core.Enums
{
    /// <summary>
    /// Kind of change reported through OrderActionEvent.
    /// </summary>
    public enum OrderActionEnum
    {
        /// <summary>
        /// 新单
        /// </summary>
        AddOrder,
        /// <summary>
        /// 状态变更
        /// </summary>
        StatusUpdated,
        /// <summary>
        /// 订单更新
        /// </summary>
        UpdateOrder,
    }
}
