namespace Cashier.UI.Controls
{
    /// <summary>
    /// 混合支付按钮状态枚举
    /// </summary>
    public enum MergePayButtonStatus
    {
        /// <summary>
        /// 空白状态
        /// </summary>
        Empty,

        /// <summary>
        /// 正在输入金额
        /// </summary>
        Inputing,

        /// <summary>
        /// 输入完成
        /// </summary>
        Complete
    }
}
