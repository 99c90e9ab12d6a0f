/*
 * Request body for updating one product category's name, display order, status and logo.
 */
using Newtonsoft.Json;

namespace Cashier.Model
{
    public class ProductCategoryPutReq
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public long? Id { get; set; }

        [JsonProperty("pcName", NullValueHandling = NullValueHandling.Ignore)]
        public string PcName { get; set; }

        [JsonProperty("showNumber", NullValueHandling = NullValueHandling.Ignore)]
        public long? ShowNumber { get; set; }
        /// <summary>
        /// A non-nullable int is never null, so NullValueHandling.Ignore has no effect here and
        /// dataStatus is always sent, as 0 when unset.
        /// </summary>
        [JsonProperty("dataStatus", NullValueHandling = NullValueHandling.Ignore)]
        public int DataStatus { get; set; }
         [JsonProperty("logo", NullValueHandling = NullValueHandling.Ignore)]
        public string Logo { get; set; }
    }
}
