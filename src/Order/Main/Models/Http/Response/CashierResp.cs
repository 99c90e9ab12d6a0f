using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Order.Main.Models.Http.Response
{
    /// <summary>
    /// 收银人员列表响应
    /// </summary>
    public class CashierResp
    {
        /// <summary>
        /// 收银员姓名-uname
        /// </summary>
        [JsonProperty("uname", NullValueHandling = NullValueHandling.Ignore)]
        public string CashierName { get; set; }

        /// <summary>
        /// 收银员ID-id
        /// </summary>
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public long? Id { get; set; }
    }
}
