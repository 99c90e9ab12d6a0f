/*
 * Describes which goods take part in a promotion by scope, category, brand, SKU and dish type,
 * with include and exclude lists side by side. Only DishTypes is initialized, so the category,
 * brand and SKU lists stay null when their keys are absent, and readers must check for null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Cashier.Model.Promotion
{
    public class DishCondition
    {
        /// <summary>
        /// 针对商品分类|all(全部)，COMBO(套餐)，DISH(非菜肴商品)，NON_COMBO(非套餐)，NON_DISH(非菜肴商品)
        /// </summary>
        [JsonProperty("scope")]
        public string Scope { get; set; }

        /// <summary>
        /// 低价购活动参与商品类目
        /// </summary>
        [JsonProperty("includeCategories")]
        public List<string> IncludeCategories { get; set; }

        /// <summary>
        /// 低价购活动参与商品
        /// </summary>
        [JsonProperty("includeSkus")]
        public List<Sku> IncludeSkus { get; set; }

        /// <summary>
        /// 参与商品品牌|sitem_include_brands| String | 否 | List<string>
        /// </summary>
        [JsonProperty("includeBrands")]
        public List<string> IncludeBrands { get; set; }

        /// <summary>
        /// 低价购活动不参与商品类目
        /// </summary>
        [JsonProperty("excludeCategories")]
        public List<string> ExcludeCategories { get; set; }

        /// <summary>
        /// Each Sku pairs a productId with a specId, so an exclusion can name one spec of a
        /// product.
        /// </summary>
        [JsonProperty("excludeSkus")]
        public List<Sku> ExcludeSkus { get; set; }

        /// <summary>
        /// 参与商品类型（菜品类型）|sitem_dish_types|List<string>| 否 | [time_goods(分时类)，weight_goods(称重类)，normal(一般商品)]
        /// </summary>
        [JsonProperty("dishTypes")]
        public List<string> DishTypes { get; set; } = new List<string>();
    }
}
