namespace Order.Main.Enums
{
    /// <summary>
    /// 设备功能编码（按名称作为 functionCode 发送）
    /// </summary>
    public enum DeviceFunction
    {
        /// <summary>
        /// 接单
        /// </summary>
        MachineFoodHandler,
    }
}
