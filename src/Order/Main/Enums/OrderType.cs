namespace Order.Main.Enums
{
    /// <summary>
    /// 订单类型，值与订单的 OrderType 字段一致
    /// </summary>
    public enum OrderType
    {
        /// <summary>
        /// 全部
        /// </summary>
        All = 0,

        /// <summary>
        /// 销售
        /// </summary>
        Sale = 1,

        /// <summary>
        /// 退货
        /// </summary>
        Refund = 2,
    }
}
