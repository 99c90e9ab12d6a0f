/*
 * Wraps the SMS-count response, converting Data into a QuerySmsCountResp with the remaining count
 * and product SPU code on the first read of ActualData.
 */
using Cashier.Common.Http;

namespace ServiceMark.Share.Model.Response
{
    public class QuerySmsCountResultModel : ApiResponse
    {
        QuerySmsCountResp _actualData;

        public QuerySmsCountResp ActualData
        {
            get
            {
                // Conversion is skipped after a value is cached or assigned, and while Data is
                // null.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<QuerySmsCountResp>();
                }
                return _actualData;
            }
            set => _actualData = value;
        }
    }

    public class QuerySmsCountResp
    {
        /// <summary>
        /// 剩余条数
        /// </summary>
        public int count { get; set; }

        public string productSpuCode { get; set; }
    }
}
