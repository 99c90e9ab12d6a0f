using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Order.Main.Http;

namespace Order.Main.Models.Http.Response
{
	/// <summary>
	/// 获取订单列表响应
	/// </summary>
	public class BaseSlideListOrderManageListResp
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
		public List<OrderManageListResp> SlideList { get; set; }
    }
}
