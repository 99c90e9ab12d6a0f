namespace Cashier.UIPro.Windows
{
    /// <summary>
    /// 消息框按钮组合；只有 OK（及其别名）隐藏取消按钮
    /// </summary>
    public enum CyMessageBoxButton
    {
        /// <summary>
        /// 仅确定
        /// </summary>
        OK,
        /// <summary>
        /// 确定、取消
        /// </summary>
        OKCancel,
        /// <summary>
        /// 是、否
        /// </summary>
        YesNo,
        /// <summary>
        /// 关闭
        /// </summary>
        Close,
        /// <summary>
        /// 单个自定义按钮
        /// </summary>
        Button1,
        /// <summary>
        /// 其他
        /// </summary>
        Other,
        // Other spellings the callers use for the same combinations.
        Ok = OK,
        OnlyOk = OK,
        OkCancel = OKCancel,
        OKCancle = OKCancel,
        OKCANCLE = OKCancel,
        YesOrNo = YesNo
    }
}
