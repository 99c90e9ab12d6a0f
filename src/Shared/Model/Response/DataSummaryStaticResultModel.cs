/*
 * Exposes the response Data as one DataSummaryStaticResp summary, converted on the first
 * ActualData read and kept in _actualData.
 */
using Newtonsoft.Json;
using Cashier.Common.Http;

namespace Shared.Model.Response
{
    public class DataSummaryStaticResultModel : ApiResponse
    {
        private DataSummaryStaticResp _actualData;
        /// <summary>
        /// Declared with new, so code holding an ApiResponse reference reads the base ActualData
        /// instead of this one.
        /// </summary>
        public new DataSummaryStaticResp ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<DataSummaryStaticResp>();
                }

                return _actualData;
            }
            set
            {
                _actualData = value;
            }
        }
    }
}
