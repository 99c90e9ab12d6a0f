/*
 * Describes one call-number entry whose properties map to camelCase JSON keys through
 * Newtonsoft.Json attributes. CurrentCallIndex and MediaType start at 1, so an instance built
 * without those values counts as a first call with media type 1.
 */
using Infrastructure.Enums;
using Newtonsoft.Json;

namespace Order.Main.Models.TakeOrder
{
    public class CallNumberItem
    {
        /// <summary>
        /// 当前叫号流水
        /// </summary>
        [JsonProperty("takeNo")]
        public string TakeNo { get; set; }

        /// <summary>
        /// 当前叫号次数
        /// </summary>
        [JsonProperty("currentCallIndex")]
        public int CurrentCallIndex { get; set; } = 1;

        /// <summary>
        /// 订单编号
        /// </summary>
        [JsonProperty("orderNo")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        [JsonProperty("orderStatus")]
        public int? OrderStatus { get; set; }

        /// <summary>
        /// 订单渠道
        /// </summary>
        [JsonProperty("orderChannel")]
        public int? OrderChannel { get; set; }

        /// <summary>
        /// 叫号提醒类型
        /// </summary>
        [JsonProperty("mediaType")]
        public int MediaType { get; set; } = 1;

        /// <summary>
        /// 三方消息类型
        /// </summary>
        [JsonProperty("thirdMsgType")]
        public ThirdOrderEventType ThirdMsgType { get; set; }

        /// <summary>
        /// Declaring the four-argument constructor removes the implicit parameterless one, so this
        /// restores it for object initializers and serializers.
        /// </summary>
        public CallNumberItem() { }

        /// <summary>
        /// Sets only the four given values. OrderStatus and OrderChannel stay null and ThirdMsgType
        /// keeps its enum default. For example, passing 2 as currentCallIndex records a second
        /// call.
        /// </summary>
        public CallNumberItem(string takeNo, int currentCallIndex, string orderNo, int mediaType)
        {
            TakeNo = takeNo;
            CurrentCallIndex = currentCallIndex;
            OrderNo = orderNo;
            MediaType = mediaType;
        }
    }
}
