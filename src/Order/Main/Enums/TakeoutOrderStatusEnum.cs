namespace Order.Main.Enums
{
    /// <summary>
    /// 售后列表中外卖订单的状态（orderStatus），与接单状态同值：2 待备货，3 待配送/待自提
    /// </summary>
    public enum TakeoutOrderStatusEnum
    {
        PREORDER = 2,
        WAIT_DELIVERY = 3,
    }
}
