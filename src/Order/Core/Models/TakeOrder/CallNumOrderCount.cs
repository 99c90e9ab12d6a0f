namespace Order.Core.Models.TakeOrder
{
    /// <summary>
    /// Per-status order counters for the call-number view. TotalNum arrives as its own value;
    /// nothing here keeps it equal to the sum of the other counts.
    /// </summary>
    public class CallNumOrderCount
    {
        /// <summary>
        /// 总订单
        /// </summary>
        public int TotalNum { set; get; }

        /// <summary>
        /// 待接单数量
        /// </summary>
        public int WaitReceiveNum { set; get; }

        /// <summary>
        /// 待出品数量
        /// </summary>
        public int WaitServedNum { set; get; }
        /// <summary>
        /// 待取餐数量
        /// </summary>
        public int WaitPickNum { set; get; }
        /// <summary>
        /// 待发货
        /// </summary>
        public int WaitSendNum { set; get; }
        /// <summary>
        /// 配送中
        /// </summary>
        public int WaitDeliveryNum { set; get; }

        /// <summary>
        /// 待售后审核
        /// </summary>
        public int WaitRefundNum { set; get; }
    }
}
