/*
 * Exposes the response Data as a ProductOverviewResp with discount, sale and refund totals,
 * converted on the first ActualData read and cached.
 */
using Cashier.Common.Http;

namespace Shared.Model.Response
{
    public class ProductOverviewResultModel : ApiResponse
    {
        private ProductOverviewResp _actualData;
        public new ProductOverviewResp ActualData
        {
            get
            {
                // While Data is null this returns null and caches nothing.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<ProductOverviewResp>();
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
