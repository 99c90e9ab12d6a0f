using Newtonsoft.Json.Linq;
using Order.Main.Http;

namespace Order.Main.Models.Http.Response
{
    /// <summary>
    /// 外卖退款单：退款单详情的响应，也是退款小票的打印内容
    /// </summary>
    public class PrintRefundOrderReq : ApiResponse
    {
        private ActualDataInfo _actualData;
        public ActualDataInfo ActualData
        {
            // Converted once from Data and cached, like GetOrderDetailResultModel.
            get { return _actualData ??= Data?.ToDynamicObject<ActualDataInfo>(); }
            set { _actualData = value; }
        }

        /// <summary>
        /// 退款单详情，加上小票上打印的退款时间
        /// </summary>
        public class ActualDataInfo : OrderDetailResp
        {
            public string refundTime { get; set; }
        }
    }
}
