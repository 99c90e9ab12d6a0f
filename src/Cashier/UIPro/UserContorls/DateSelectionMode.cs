namespace Cashier.UIPro.UserContorls
{
    /// <summary>
    /// 日期控件当前的选择面板
    /// </summary>
    public enum DateSelectionMode
    {
        /// <summary>
        /// 选日
        /// </summary>
        Day,
        /// <summary>
        /// 选月
        /// </summary>
        Month,
        /// <summary>
        /// 选年
        /// </summary>
        Year
    }
}
