using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Order.Main.Http;

namespace Order.Main.Models.Http.Response
{
    /// <summary>
    /// 分页列表响应结果
    /// </summary>
    public class BaseSlideListCashierResp
    {
        /// <summary>
        /// 是否为最后一页数据
        /// </summary>
        [JsonProperty("isLastPage", NullValueHandling = NullValueHandling.Ignore)]
        public int IsLastPage { get; set; }

        /// <summary>
        /// 列表数据
        /// </summary>
        [JsonProperty("slideList", NullValueHandling = NullValueHandling.Ignore)]
        public List<CashierResp> SlideList { get; set; }
    }
}
