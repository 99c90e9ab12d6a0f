namespace ServiceMark.Main.Enums
{
    /// <summary>
    /// 支付结果弹窗的状态图标
    /// </summary>
    public enum StatusIconType
    {
        /// <summary>
        /// 成功
        /// </summary>
        Success,

        /// <summary>
        /// 失败
        /// </summary>
        Fail,
    }
}
