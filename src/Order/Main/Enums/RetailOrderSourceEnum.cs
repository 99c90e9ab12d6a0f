namespace Order.Main.Enums
{
    /// <summary>
    /// 外卖订单的 orderSource（门店订单查询排除的 2、3）
    /// </summary>
    public enum RetailOrderSourceEnum
    {
        /// <summary>
        /// 外卖
        /// </summary>
        FOOD_TAKE_OUT = 2,

        /// <summary>
        /// 一体机
        /// </summary>
        FOOD_ONE_POS = 3,
    }
}
