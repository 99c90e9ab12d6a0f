namespace Infrastructure.Enums
{
    /// <summary>
    /// 广告关闭状态。
    /// </summary>
    public enum AdvertisementCloseStatus
    {
        /// <summary>
        /// 可展示。
        /// </summary>
        Open = 0,

        /// <summary>
        /// 本次会话关闭。
        /// </summary>
        ClosedForCurrentSession = 1,

        /// <summary>
        /// 永久关闭。
        /// </summary>
        ClosedPermanently = 2
    }
}
