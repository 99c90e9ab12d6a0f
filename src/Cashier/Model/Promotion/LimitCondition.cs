/*
 * Groups the usage caps of a promotion: goods quantity, per-user use, overall frequency and
 * budget, plus payment-method limits and display texts. UserLimit, FrequencyLimit and BudgetLimit
 * share one shape: a periodLimit and a totalLimit switch beside a Period string and the
 * periodCount and total numbers.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Cashier.Model.Promotion
{
    /// <summary>
    /// Every member except PayMethods has no initializer, so the nested limit objects are null when
    /// their keys are missing.
    /// </summary>
    public class LimitCondition
    {
        [JsonProperty("goodsLimit")]
        public GoodsLimit GoodsLimit { get; set; }

        [JsonProperty("userLimit")]
        public UserLimit UserLimit { get; set; }

        /// <summary>
        /// 频次（总处理次数）限制
        /// </summary>
        [JsonProperty("frequencyLimit")]
        public FrequencyLimit FrequencyLimit { get; set; }

        /// <summary>
        /// 费用（预算）限制 活动的总使用预算
        /// </summary>
        [JsonProperty("budgetLimit")]
        public BudgetLimit BudgetLimit { get; set; }

        /// <summary>
        /// 抵价掌上优惠多少钱（如低价购）
        /// </summary>
        [JsonProperty("sharevipPrice")]
        public string ShareVipPrice { get; set; }

        /// <summary>
        /// 活动限制文案
        /// </summary>
        [JsonProperty("limitDesc")]
        public string LimitDesc { get; set; }

        /// <summary>
        /// 抵价文案
        /// </summary>
        [JsonProperty("sharePriceDesc")]
        public string SharePriceDesc { get; set; }

        /// <summary>
        /// 优惠活动支付方式限制|支付方式枚举[WX(微信),ALIPAY(支付宝),DY(抖音)]|
        /// </summary>
        [JsonProperty("payMethods")]
        public List<string> PayMethods { get; set; } = new List<string>();
    }

    /// <summary>
    /// AllLimit and SameLimit are nullable, so an absent cap stays null and can be told apart from
    /// zero. Each cap has its own boolean switch beside it.
    /// </summary>
    public class GoodsLimit
    {
        [JsonProperty("allLimitSwitch")]
        public bool AllLimitSwitch { get; set; }

        [JsonProperty("sameLimitSwitch")]
        public bool SameLimitSwitch { get; set; }

        /// <summary>
        /// 放置位置
        /// </summary>
        [JsonProperty("direction")]
        public string Direction { get; set; }

        [JsonProperty("allLimit")]
        public int? AllLimit { get; set; }

        [JsonProperty("sameLimit")]
        public int? SameLimit { get; set; }


    }

    /// <summary>
    /// The count and total are doubles, while the goods caps are nullable ints, so fractional
    /// values round-trip here.
    /// </summary>
    public class UserLimit
    {
        [JsonProperty("periodLimit")]
        public bool PeriodLimit { get; set; }

        [JsonProperty("totalLimit")]
        public bool TotalLimit { get; set; }

        [JsonProperty("period")]
        public string Period { get; set; }

        [JsonProperty("periodCount")]
        public double PeriodCount { get; set; }

        [JsonProperty("total")]
        public double Total { get; set; }


    }

    /// <summary>
    /// This type has the same members and JSON keys as UserLimit and BudgetLimit. The three are
    /// separate types, so a value of one cannot be assigned to another.
    /// </summary>
    public class FrequencyLimit
    {
        [JsonProperty("periodLimit")]
        public bool PeriodLimit { get; set; }

        [JsonProperty("totalLimit")]
        public bool TotalLimit { get; set; }

        [JsonProperty("period")]
        public string Period { get; set; }

        [JsonProperty("periodCount")]
        public double PeriodCount { get; set; }

        [JsonProperty("total")]
        public double Total { get; set; }


    }

    /// <summary>
    /// Total is a double here too, so a budget amount keeps its fractional part after
    /// deserialization.
    /// </summary>
    public class BudgetLimit
    {
        [JsonProperty("periodLimit")]
        public bool PeriodLimit { get; set; }

        [JsonProperty("totalLimit")]
        public bool TotalLimit { get; set; }

        [JsonProperty("period")]
        public string Period { get; set; }

        [JsonProperty("periodCount")]
        public double PeriodCount { get; set; }

        [JsonProperty("total")]
        public double Total { get; set; }


    }
}
