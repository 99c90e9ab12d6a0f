/*
 * Paging request whose null StartId or StoreId is left out of the JSON, serialized under the names
 * startId and storeId.
 */
using Newtonsoft.Json;

namespace Order.Main.Models.Http.Request
{
    public class SlidingReq
    {
        /// <summary>
        /// 每页第一个序号
        /// </summary>
        [JsonProperty("startId", NullValueHandling = NullValueHandling.Ignore)]
        public long? StartId { get; set; }

        [JsonProperty("storeId", NullValueHandling = NullValueHandling.Ignore)]
        public long? StoreId { get; set; }
    }
}
