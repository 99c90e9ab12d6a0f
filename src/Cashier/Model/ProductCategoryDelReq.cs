/*
 * Request body carrying the numeric ids of the entries to delete; a null list omits the ids key.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace Cashier.Model
{
    public class ProductCategoryDelReq
    {
        /// <summary>
        /// 要删除的卡券id集 List<Object> [string long]
        /// </summary>
        [JsonProperty("ids", NullValueHandling = NullValueHandling.Ignore)]
        public List<long> Ids { get; set; }
    }
}
