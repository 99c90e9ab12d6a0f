namespace Cashier.Infrastructure.Invocation
{
    /// <summary>
    /// Starting is 0, so an uninitialized status reads as Starting, not Stopped.
    /// </summary>
    public enum ServiceStatus
    {
        /// <summary>
        /// 正在启动
        /// </summary>
        Starting,

        /// <summary>
        /// 已启动
        /// </summary>
        Started,

        /// <summary>
        /// 正在停止
        /// </summary>
        Stopping,

        /// <summary>
        /// 已停止
        /// </summary>
        Stopped,
    }
}
