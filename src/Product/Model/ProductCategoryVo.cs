/*
 * JSON request bodies for product categories, with wire names fixed by JsonProperty and null
 * values left out.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Product.Model
{
    public class ProductCategoryVo
    {
        [JsonProperty("pcName", NullValueHandling = NullValueHandling.Ignore)]
        public string PcName { get; set; }

        [JsonProperty("showNumber", NullValueHandling = NullValueHandling.Ignore)]
        public long? ShowNumber { get; set; }
    }
    public class ProductCategoryDelReq
    {
        /// <summary>
        /// Id is not nullable, so it is always written, as 0 when unset.
        /// </summary>
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public long Id { get; set; }
    }
  
}
