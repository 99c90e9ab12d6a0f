/*
 * Exposes the response Data as a ProductRankResp page of product ranking rows, converted on the
 * first ActualData read and cached.
 */
using Cashier.Common.Http;

namespace Shared.Model.Response
{
    public class ProductRankResultModel : ApiResponse
    {
        private ProductRankResp _actualData;
        public new ProductRankResp ActualData
        {
            get
            {
                // A cached value wins over Data, so later changes to Data are not seen.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<ProductRankResp>();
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
