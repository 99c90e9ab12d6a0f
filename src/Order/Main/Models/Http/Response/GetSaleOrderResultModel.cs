/*
 * Reads Data as a single OrderNewResp on the first access of ActualData; assigning ActualData
 * replaces the cached value and bypasses Data.
 */
using Newtonsoft.Json.Linq;
using Order.Main.Http;

namespace Order.Main.Models.Http.Response
{
    /// <summary>
    /// 查询订单统计成功结果封装
    /// </summary>
    public class GetSaleOrderResultModel : ApiResponse
    {
        private OrderNewResp _actualData;
        public OrderNewResp ActualData
        {
            get { return _actualData ??= Data?.ToDynamicObject<OrderNewResp>(); }
            set { _actualData = value; }
        }
    }
}
