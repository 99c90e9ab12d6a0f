namespace Shared.Util.Business
{
    /// <summary>
    /// 输入框尾部附加内容的类型
    /// </summary>
    public enum CyTextBoxTrailingType
    {
        /// <summary>
        /// 无
        /// </summary>
        None
    }
}
