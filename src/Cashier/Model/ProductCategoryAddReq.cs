/*
 * Request body for adding product categories: a list of names with display order, plus the level
 * and level-one id they belong under. Null members are omitted when serialized.
 */
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Cashier.Model
{
    public class ProductCategoryAddReq
    {
        /// <summary>
        /// 要新增的分类等级列表
        /// </summary>
        [JsonProperty("categoryVoList", NullValueHandling = NullValueHandling.Ignore)]
        public List<ProductCategoryVo> CategoryVoList { get; set; }

        [JsonProperty("level1Id", NullValueHandling = NullValueHandling.Ignore)]
        public string Level1Id { get; set; }

        /// <summary>
        /// The property is nullable, so leaving it unset drops pcLevel from the body instead of
        /// sending 0.
        /// </summary>
        [JsonProperty("pcLevel", NullValueHandling = NullValueHandling.Ignore)]
        public long? PcLevel { get; set; }
    }

    public class ProductCategoryVo
    {
        [JsonProperty("pcName", NullValueHandling = NullValueHandling.Ignore)]
        public string PcName { get; set; }

        [JsonProperty("showNumber", NullValueHandling = NullValueHandling.Ignore)]
        public long? ShowNumber { get; set; }
    }
}
