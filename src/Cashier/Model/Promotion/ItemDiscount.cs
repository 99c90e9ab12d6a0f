/*
 * Collects small value types reused across the promotion model: per-item discount entries, ladder
 * steps, discount calculations, notice settings and product-spec pairs. ItemDiscount lists appear
 * in Benefit, CycleDiscount and LadderStep, and Sku lists appear in DishCondition. Discount values
 * travel as strings, so any arithmetic needs parsing first.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Cashier.Model.Promotion
{
    /// <summary>
    /// The C# property Id is bound to the JSON key productId. Code reads Id, while the wire format,
    /// like Sku.ProductId, uses productId.
    /// </summary>
    public class ItemDiscount
    {
        /// <summary>
        /// 商品菜品或分类id
        /// </summary>
        [JsonProperty("productId")]
        public string Id { get; set; }

        /// <summary>
        /// 买赠商品特价或赠送时使用，与菜品规格对应
        /// </summary>
        [JsonProperty("specId")]
        public string SpecId { get; set; }

        /// <summary>
        /// 折扣内容
        /// </summary>
        [JsonProperty("value")]
        public string Value { get; set; }
    }

    public class Calculation
    {
        /// <summary>
        /// 折扣类型|sitem_discount(折扣) , sitem_reduced_price(打折后金额)
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// 折扣值
        /// </summary>
        [JsonProperty("value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// One step of SillDiscountRule.LadderDiscount. Key and Value are strings with no numeric or
    /// ordering check here, so the list keeps the steps in the order they appear in the JSON.
    /// </summary>
    public class LadderStep
    {
        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

        /// <summary>
        /// 梯度折扣信息
        /// </summary>
        [JsonProperty("itemsDiscount")]
        public List<ItemDiscount> ItemsDiscount { get; set; }

        /// <summary>
        /// 单品折扣时指定折扣的菜品份数 0=>1
        /// </summary>
        [JsonProperty("discountNum")]
        public int DiscountNum { get; set; }

        /// <summary>
        /// 是否全部打折
        /// </summary>
        [JsonProperty("allDiscountSwitch")]
        public bool AllDiscountSwitch { get; set; }
    }

    /// <summary>
    /// DayNum is nullable, so an absent value stays null instead of becoming zero.
    /// </summary>
    public class Notice
    {
        /// <summary>
        /// 优惠开始是否通知
        /// </summary>
        [JsonProperty("startNotice")]
        public bool StartNotice { get; set; }

        /// <summary>
        /// 优惠活动结束是否通知
        /// </summary>
        [JsonProperty("endNotice")]
        public bool EndNotice { get; set; }

        /// <summary>
        /// 前N天活动开始前N天提醒
        /// </summary>
        [JsonProperty("dayNum")]
        public int? DayNum { get; set; }

        [JsonProperty("type")]
        public NoticeType Type { get; set; }
    }

    public class NoticeType
    {
        /// <summary>
        /// 短信提醒
        /// </summary>
        [JsonProperty("shortMessage")]
        public bool ShortMessage { get; set; }

        /// <summary>
        /// 小程序
        /// </summary>
        [JsonProperty("applet")]
        public bool Applet { get; set; }
    }

    public class Sku
    {
        [JsonProperty("specId")]
        public string SpecId { get; set; }

        [JsonProperty("productId")]
        public string ProductId { get; set; }
    }
}
