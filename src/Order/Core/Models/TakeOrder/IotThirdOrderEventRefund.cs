/*
 * Holds one third-party refund event as Newtonsoft.Json deserializes it; RefundStatus,
 * TriggerSource and OrderStatus are non-nullable, so any of these keys missing from the payload
 * gives 0. OrderStatus is a public field rather than a property, and its JsonProperty attribute
 * still binds it.
 */
using Infrastructure.Enums;
using Newtonsoft.Json;

namespace Order.Core.Models.TakeOrder
{
    public class IotThirdOrderEventRefund
    {
        /// <summary>
        /// Without JsonProperty, these bind to keys named like the members rather than to a payload
        /// key.
        /// </summary>
        public string IotMessageType {  get; set; }
        public string IotMessageTime { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        [JsonProperty("orderNo")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        [JsonProperty("time")]
        public string Time { get; set; }

        /// <summary>
        /// 退款单号
        /// </summary>
        [JsonProperty("refundOrderNo")]
        public string RefundOrderNo { get; set; }

        /// <summary>
        /// 退款状态
        /// </summary>
        [JsonProperty("refundStatus")]
        public int RefundStatus { get; set; }

        /// <summary>
        /// 退款来源
        /// </summary>
        [JsonProperty("triggerSource")]   
        public int TriggerSource { get; set; }

        /// <summary>
        ///最新订单状态
        /// </summary>
        [JsonProperty("orderStatus")]
        public int OrderStatus;

    }
}
