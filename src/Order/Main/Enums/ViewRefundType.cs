namespace Order.Main.Enums
{
    /// <summary>
    /// 售后退款二级页面；None 表示未打开
    /// </summary>
    public enum ViewRefundType
    {
        /// <summary>
        /// 无
        /// </summary>
        None
    }
}
