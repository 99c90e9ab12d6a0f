/*
 * Wraps an API response whose Data is read as an OrderDetailResp on the first access of ActualData
 * and then cached in _actualData.
 */
using Newtonsoft.Json.Linq;
using Order.Main.Http;

namespace Order.Main.Models.Http.Response
{
    /// <summary>
    /// 订单详情
    /// </summary>
    public class GetOrderDetailResultModel : ApiResponse
    {
        private OrderDetailResp _actualData;

        /// <inheritdoc cref="OrderDetailResp" />
        public OrderDetailResp ActualData
        {
            get { return _actualData ??= Data?.ToDynamicObject<OrderDetailResp>(); }
            set { _actualData = value; }
        }
    }
}
