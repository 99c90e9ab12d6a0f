/*
 * Reads the response Data as a list of OrderNewResp on first access and caches it; while Data is
 * null the getter returns null and tries again on each read.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Order.Main.Http;

namespace Order.Main.Models.Http.Response
{
    /// <summary>
    /// 查询订单统计成功结果封装
    /// </summary>
    public class GetRefundOrderResultModel : ApiResponse
    {
        private List<OrderNewResp> _actualData;
        public List<OrderNewResp> ActualData
        {
            get { return _actualData ??= Data?.ToDynamicObject<List<OrderNewResp>>(); }
            set { _actualData = value; }
        }
    }
}
