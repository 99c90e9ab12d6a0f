/*
 * Carries field changes for a takeaway order update. The nullable int members stay null when not
 * supplied, so an unset status is distinct from a status of zero. The string members use null for
 * unset in the same way.
 */
using CsvHelper.Configuration.Attributes;

namespace Order.Core.Models.TakeOrder.Request
{
    public class TakeOrderUpdateReq
    {
        /// <summary>
        ///     订单状态
        /// </summary>
        public int? OrderStatus { get; set; }
        /// <summary>
        ///     退单状态
        /// </summary>
        public int? RefundStatus { get; set; }

        /// <summary>
        ///     出餐时间
        /// </summary>
        public string ProdCplTime { get; set; }
        /// <summary>
        ///     预约取件时间
        /// </summary>
        public string PickupTime { get; set; }

        public string UpdateTime { get; set; }

        public string TakeNo { get; set; }

        public int? DeliveryType { get; set; }

        public int? DeliveryStatus { get; set; }
    }
}
