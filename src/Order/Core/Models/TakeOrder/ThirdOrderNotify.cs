using Infrastructure.Enums;

namespace Order.Core.Models.TakeOrder
{
    /// <summary>
    /// Holds only the event type, channel and order number; an unset OrderChannel reads as 0.
    /// </summary>
    public class ThirdOrderNotify
    {
        /// <summary>
        /// 订单事件类型
        /// </summary>
        public ThirdOrderEventType OrderEventType { set; get; }

        /// <summary>
        /// 订单渠道
        /// </summary>
        public int OrderChannel { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderNo { set; get; }
    }
}
