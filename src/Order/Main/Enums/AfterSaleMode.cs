namespace Order.Main.Enums
{
    /// <summary>
    /// 售后订单列表模式
    /// </summary>
    public enum AfterSaleMode
    {
        /// <summary>
        /// 待处理
        /// </summary>
        Pending
    }
}
