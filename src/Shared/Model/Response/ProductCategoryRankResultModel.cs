/*
 * Exposes the response Data as a ProductCategoryRankResp page of category ranking rows with count
 * and isLastPage, converted once and cached.
 */
using Cashier.Common.Http;

namespace Shared.Model.Response
{
    public class ProductCategoryRankResultModel : ApiResponse
    {
        private ProductCategoryRankResp _actualData;
        /// <summary>
        /// Hidden with new, so base-typed references see the base ActualData.
        /// </summary>
        public new ProductCategoryRankResp ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<ProductCategoryRankResp>();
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
