/*
 * Exposes the response's Data as a typed page of order list rows, built on first read and cached
 * afterwards.
 */
using Newtonsoft.Json.Linq;
using Order.Main.Http;

namespace Order.Main.Models.Http.Response
{
	public class BaseSlideListResultModel : ApiResponse
	{
		private BaseSlideListOrderManageListResp _actualData;
		public BaseSlideListOrderManageListResp ActualData
		{
			get { return _actualData ??= Data?.ToDynamicObject<BaseSlideListOrderManageListResp>(); }
			set { _actualData = value; }
		}
	}
}
