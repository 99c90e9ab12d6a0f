using Cashier.Common.Http;

namespace ServiceMark.Share.Model.Response
{
    public class FindSpuResultModel : ApiResponse
    {
        SpuRsp _actualData;

        public SpuRsp ActualData
        {
            get
            {
                // Same lazy, cached conversion of Data: null while Data is null, and not refreshed
                // if Data changes afterwards.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<SpuRsp>();
                }
                return _actualData;
            }
            set => _actualData = value;
        }
    }

    /// <summary>
    /// Detail of one service. The usage amounts and expiry arrive as strings, so parse them before
    /// any arithmetic or comparison.
    /// </summary>
    public class SpuRsp
    {
        public long productSpuId { get; set; }

        public string productName { get; set; }

        public string mainPicUrl { get; set; }

        public string introduction { get; set; }

        /// <summary>
        /// 销售模式 1：无限制 2：多要少补  3：多赔少退 4：买多少补多少 5：买多少赔多少
        /// </summary>
        public string saleModel { get; set; }

        /// <summary>
        /// 使用状态 0：未使用 1：使用中 2：已失效
        /// </summary>
        public int useStatus { get; set; }

        /// <summary>
        /// 有效期 永久或具体日期
        /// </summary>
        public string expirationTime { get; set; }

        /// <summary>
        /// 总用量
        /// </summary>
        public string funcUsage { get; set; }

        /// <summary>
        /// 剩余量
        /// </summary>
        public string funcResidualUsage { get; set; }

        /// <summary>
        /// 单位换算描述
        /// </summary>
        public string? unitConvert { get; set; }
    }
}
