/*
 * Holds one third-party order event as Newtonsoft.Json deserializes it, with each JsonProperty
 * name giving the payload key. OrderStatus and DeliveryStatus are plain ints, so a payload that
 * leaves them out gives 0, which looks the same as a 0 that was actually sent.
 */
using Infrastructure.Enums;
using Newtonsoft.Json;

namespace Order.Core.Models.TakeOrder
{
    /// <summary>
    /// 第三方订单，3.0出餐通知、骑手到店、取消订单、第三方配送状态
    /// </summary>
    public class IotThirdOrderEventNotice
    {
        /// <summary>
        /// These two have no JsonProperty, so they bind to keys that match the member names rather
        /// than to a camelCase payload key.
        /// </summary>
        public string IotMessageType {  get; set; }
        public string IotMessageTime {  get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        [JsonProperty("orderNo")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 取单号
        /// </summary>
        [JsonProperty("takeNo")]
        public string TakeNo { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        [JsonProperty("time")]
        public string Time { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        [JsonProperty("orderStatus")]
        public int OrderStatus { get; set; }

        /// <summary>
        /// 配送状态
        /// </summary>
        [JsonProperty("deliveryStatus")]
        public int DeliveryStatus { get; set; }

        /// <summary>
        /// 收货人电话
        /// </summary>
        [JsonProperty("recipientPhone")]
        public string RecipientPhone { get; set; }
        /// <summary>
        /// 配送地址
        /// </summary>
        [JsonProperty("recipientAddress")]
        public string RecipientAddress { get; set; }

        /// <summary>
        /// 取消原因
        /// </summary>
        [JsonProperty("reason")]
        public string Reason {  get; set; }

        /// <summary>
        /// Bound to the recipientName key, next to the phone and address fields.
        /// </summary>
        [JsonProperty("recipientName")]
        public string RecipientName { get; set; }
    }
}
