using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Cashier.Model.Promotion
{
    /// <summary>
    /// Discount rule of a promotion. ItemsDiscount defaults to empty, while SillDiscountRule and
    /// OrderBy stay null when omitted. DiscountValue is a string and must be parsed before
    /// arithmetic.
    /// </summary>
    public class Benefit
    {
        /// <summary>
        /// 优惠权益类型 | type | string | 是 | 枚举
        /// [sitem_discount_item(单项折扣折让)，sitem_fullcut(满折满减)，
        /// sitem_fullcut_enablecoupon(掌上优惠金额)，sitem_fullcut_discount_item(满减打折折让)，
        /// sitem_buygift(买赠优惠)，sitem_specialprice(低价购)，sitem_pointhalfprice(积分价)，
        /// sitem_wxcardfirstaward(会员首单)，sitem_wxcarddayfirstaward(会员单日首单)，
        /// sitem_wxcardweekfirstaward(会员单周首单)，
        /// sitem_wxcardmonthfirstaward(会员单月首单)，
        /// sitem_wxcardmonthseqaward(会员连续X月首单)，
        /// sitem_wxcarddailyaward(会员每日专享价)，
        /// sitem_wxcarddayfirstnewpersonaward(会员单日新人首单)，
        /// sitem_wxcardweekfirstnewpersonaward(会员单周新人首单)，
        /// sitem_wxcardmonthfirstnewpersonaward(会员单月新人首单)]
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// 折扣内容
        /// </summary>
        [JsonProperty("discountValue")]
        public string DiscountValue { get; set; }

        /// <summary>
        /// 折扣对象|sitem_discount_all_order(全单)，sitem_discount_item(单品)
        /// </summary>
        [JsonProperty("objectType")]
        public int ObjectType { get; set; }

        /// <summary>
        /// Carries both a single CycleDiscount and a list of LadderStep side by side; nothing here
        /// enforces that only one is filled. SillCondition.Type names the two kinds as cycle (1)
        /// and ladder (2).
        /// </summary>
        [JsonProperty("sillDiscountRule")]
        public SillDiscountRule SillDiscountRule { get; set; }

        /// <summary>
        /// 优惠范围
        /// </summary>
        [JsonProperty("itemsDiscount")]
        public List<ItemDiscount> ItemsDiscount { get; set; } = new List<ItemDiscount>();

        /// <summary>
        /// 优惠项排序规则
        /// </summary>
        [JsonProperty("orderBy")]
        public OrderBy OrderBy { get; set; }

        /// <summary>
        /// 赠送商品数量
        /// </summary>
        [JsonProperty("goodsNum")]
        public int GoodsNum { get; set; }

        /// <summary>
        /// 赠品是否包含加料
        /// </summary>
        [JsonProperty("addonIncluded")]
        public bool AddonIncluded { get; set; }

        /// <summary>
        /// 赠品是否包含满足条件的套餐
        /// </summary>
        [JsonProperty("addCombo")]
        public bool AddCombo { get; set; }

        /// <summary>
        /// 买赠活动赠送选项
        /// </summary>
        [JsonProperty("selectGoods")]
        public bool SelectGoods { get; set; }
    }

    /// <summary>
    /// RuleType is a free string; both nested settings are null when their keys are absent.
    /// </summary>
    public class SillDiscountRule
    {
        [JsonProperty("ruleType")]
        public string RuleType { get; set; }

        /// <summary>
        /// 周期满减活动设置
        /// </summary>
        [JsonProperty("cycleDiscount")]
        public CycleDiscount CycleDiscount { get; set; }

        /// <summary>
        /// 梯度满减活动设置
        /// </summary>
        [JsonProperty("ladderDiscount")]
        public List<LadderStep> LadderDiscount { get; set; }
    }

    /// <summary>
    /// Field and Direction are unchecked strings, so a value outside the listed ones binds without
    /// error.
    /// </summary>
    public class OrderBy
    {
        /// <summary>
        /// 排序字段|sort_field|string| 否 | 枚举 [price(按价格)]
        /// </summary>
        [JsonProperty("field")]
        public string Field { get; set; }

        /// <summary>
        /// 排序顺序|sort_direction|string| 否 | 枚举[desc(降序)，asc(升序) ]
        /// </summary>
        [JsonProperty("direction")]
        public string Direction { get; set; }
    }
}
