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
        NewOrder,
        /// <summary>
        /// 状态变更
        /// </summary>
        StatusUpdate,
    }
}
