namespace Product.Controls.Controls
{
    /// <summary>
    /// 消息框按钮组合；Ok 隐藏取消按钮
    /// </summary>
    public enum PMessageBoxButton
    {
        /// <summary>
        /// 仅确定
        /// </summary>
        Ok,
        /// <summary>
        /// 确定、取消
        /// </summary>
        OKCancel,
        /// <summary>
        /// 是、否
        /// </summary>
        YesNo
    }
}
