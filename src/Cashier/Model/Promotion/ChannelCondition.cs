/*
 * Lists the channels, order types and place types a promotion applies to, plus two label flags.
 * Every list starts empty, so a missing JSON key yields an empty list rather than null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Cashier.Model.Promotion
{
    public class ChannelCondition
    {
        /// <summary>
        /// 活动适用渠道|wechat(微信门店)，alipay(支付宝门店)，app(APP营销)，mp(微信小程序营销)
        /// </summary>
        [JsonProperty("include")]
        public List<string> Include { get; set; } = new List<string>();

        /// <summary>
        /// 提货标签
        /// </summary>
        [JsonProperty("liftLabel")]
        public bool LiftLabel { get; set; }

        /// <summary>
        /// 预约标签
        /// </summary>
        [JsonProperty("reserveLabel")]
        public bool ReserveLabel { get; set; }

        /// <summary>
        /// Values are free strings, and no set of allowed values is fixed in this type.
        /// </summary>
        [JsonProperty("orderType")]
        public List<string> OrderType { get; set; } = new List<string>();

        [JsonProperty("placeType")]
        public List<string> PlaceType { get; set; } = new List<string>();
    }
}
