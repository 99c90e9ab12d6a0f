/*
 * Top-level JSON record of a promotion, combining identity fields with one nested object per
 * condition type (time, limit, dish, user, channel, table, store, buy and spend), plus the benefit
 * granted and the notice settings. None of the nested objects is initialized here, so each is null
 * when its key is missing, and callers must check before reading.
 */
using Newtonsoft.Json;
using System;

namespace Cashier.Model.Promotion
{
    public class PromotionActivity
    {
        [JsonProperty("activityId")]
        public string ActivityId { get; set; }

        [JsonProperty("tenantId")]
        public string TenantId { get; set; }

        [JsonProperty("storeId")]
        public string StoreId { get; set; }

        [JsonProperty("activityName")]
        public string ActivityName { get; set; }

        [JsonProperty("activityTitle")]
        public string ActivityTitle { get; set; }

        [JsonProperty("activityLabel")]
        public string ActivityLabel { get; set; }

        [JsonProperty("activityDesc")]
        public string ActivityDesc { get; set; }

        [JsonProperty("activityRemark")]
        public string ActivityRemark { get; set; }

        /// <summary>
        /// Status and ActivityType are plain ints with no enum binding, so unknown codes
        /// deserialize without error.
        /// </summary>
        [JsonProperty("status")]
        public int Status { get; set; }

        /// <summary>
        /// TimeZone is kept as a raw string, and no conversion is applied to the DayRange
        /// timestamps in TimeCondition here.
        /// </summary>
        [JsonProperty("timeZone")]
        public string TimeZone { get; set; }

        /// <summary>
        /// UseCount defaults to zero when the key is absent.
        /// </summary>
        [JsonProperty("useCount")]
        public int UseCount { get; set; }

        /// <summary>
        /// DiscountAmount is an int, unlike the string discount values in Benefit and ItemDiscount.
        /// </summary>
        [JsonProperty("discountAmount")]
        public int DiscountAmount { get; set; }

        [JsonProperty("activityType")]
        public int ActivityType { get; set; }

        /// <summary>
        /// The C# name DiscountType is bound to the JSON key activityCalculateId, so search for
        /// that key when tracing the wire format.
        /// </summary>
        [JsonProperty("activityCalculateId")]
        public int DiscountType { get; set; }

        /// <summary>
        /// 时间条件（生效时间、生效周期）
        /// </summary>
        [JsonProperty("timeCondition")]
        public TimeCondition TimeCondition { get; set; }

        /// <summary>
        /// 活动时间内券的使用时间限制（如优惠券）
        /// </summary>
        [JsonProperty("limitCondition")]
        public LimitCondition LimitCondition { get; set; }

        /// <summary>
        /// 低价购活动参与商品
        /// </summary>
        [JsonProperty("dishCondition")]
        public DishCondition DishCondition { get; set; }

        /// <summary>
        /// 活动限制用户群体
        /// </summary>
        [JsonProperty("userCondition")]
        public UserCondition UserCondition { get; set; }

        /// <summary>
        /// 活动生效的渠道
        /// </summary>
        [JsonProperty("channelCondition")]
        public ChannelCondition ChannelCondition { get; set; }

        /// <summary>
        /// 活动生效的桌台（区域）
        /// </summary>
        [JsonProperty("tableCondition")]
        public TableCondition TableCondition { get; set; }

        /// <summary>
        /// 活动生效的门店
        /// </summary>
        [JsonProperty("storeCondition")]
        public StoreCondition StoreCondition { get; set; }

        /// <summary>
        /// 买赠条件设置
        /// </summary>
        [JsonProperty("buyCondition")]
        public BuyCondition BuyCondition { get; set; }

        /// <summary>
        /// 满减条件设置
        /// </summary>
        [JsonProperty("sillCondition")]
        public SillCondition SillCondition { get; set; }

        /// <summary>
        /// 促销优惠权益
        /// </summary>
        [JsonProperty("benefit")]
        public Benefit Benefit { get; set; }

        /// <summary>
        /// 生效状态通知
        /// </summary>
        [JsonProperty("notice")]
        public Notice Notice { get; set; }

    }
}
