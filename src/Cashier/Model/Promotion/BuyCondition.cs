/*
 * Holds the JSON shapes for a promotion's purchase threshold, its spend threshold and one
 * cycle-style reduction setting, each bound to camelCase keys through Newtonsoft attributes.
 * PromotionActivity carries BuyCondition and SillCondition directly, while CycleDiscount is
 * reached through SillDiscountRule on Benefit.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Cashier.Model.Promotion
{
    public class BuyCondition
    {
        /// <summary>
        /// 统计方式|sitem_goods_count(数量)，sitem_goods_amount(金额)
        /// </summary>
        [JsonProperty("mode")]
        public string Mode { get; set; }

        /// <summary>
        /// 最小规格
        /// </summary>
        [JsonProperty("minCount")]
        public int MinCount { get; set; }
    }

    public class SillCondition
    {
        /// <summary>
        /// 梯度类型:1=>cycle 2=>ladder
        /// </summary>
        [JsonProperty("type")]
        public int Type { get; set; }

        /// <summary>
        /// 统计方式  ORDINARY_ITEM_RELIEVE_AMOUNT(折扣后时间)，ORDINARY_ITEM_AMOUNT(实际支付金额)
        /// </summary>
        [JsonProperty("mode")]
        public string Mode { get; set; }

        /// <summary>
        /// This list has no initializer, so it is null when the key is absent.
        /// </summary>
        [JsonProperty("amountIncludes")]
        public List<string> AmountIncludes { get; set; }
    }

    /// <summary>
    /// Uses the same keys as LadderStep, but SillDiscountRule holds it as a single object rather
    /// than a list of steps.
    /// </summary>
    public class CycleDiscount
    {
        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("itemsDiscount")]
        public List<ItemDiscount> ItemsDiscount { get; set; }

        [JsonProperty("discountNum")]
        public int DiscountNum { get; set; }

        [JsonProperty("allDiscountSwitch")]
        public bool AllDiscountSwitch { get; set; }


    }
}
