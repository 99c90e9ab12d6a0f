namespace Order.Main.Enums
{
    /// <summary>
    /// 店内订单的操作状态
    /// </summary>
    public enum InStoreOrderStatus
    {
        /// <summary>
        /// 接单
        /// </summary>
        Take,

        /// <summary>
        /// 出餐完成
        /// </summary>
        StoreOut,

        /// <summary>
        /// 已取货
        /// </summary>
        Pick,
    }
}
