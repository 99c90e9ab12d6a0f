namespace Infrastructure.Enums
{
    /// <summary>
    /// 版本渠道
    /// </summary>
    public enum AppChannelType
    {
        /// <summary>
        /// 扫呗版本
        /// </summary>
        MiveDor = 0,
        /// <summary>
        /// 回来点版本
        /// </summary>
        ObtaBex = 100,

        /// <summary>
        ///  OEM版本
        /// </summary>
        Oem = 1000,

        /// <summary>
        /// 称重版本
        /// </summary>
        Weigh,
    }
}
