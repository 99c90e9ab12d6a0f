/*
 * Deserialization targets for the reply to a batch product add: a nullable success flag, a
 * message, a trace number and a nested list of records, each naming a table and the primary key of
 * a row in it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Product.Model
{
    public class BatchAddProductResponse
    {
        [JsonProperty("data")]
        public List<List<ProductAddDataResp>> Data { get; set; }

        [JsonProperty("key_sign")]
        public string KeySign { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("success")]
        public bool? Success { get; set; }

        [JsonProperty("trace_no")]
        public string TraceNo { get; set; }
    }

    public class ProductAddDataResp
    {
        /// <summary>
        /// 主键id
        /// </summary>
        [JsonProperty("dataId")]
        public string DataId { get; set; }

        [JsonProperty("tableName")]
        public string TableName { get; set; }
    }
}
