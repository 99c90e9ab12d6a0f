/*
 * Wraps an API response and exposes its Data as a CountSlideListCashierSaleResp page of
 * per-cashier sales rows. The conversion runs on the first read of ActualData, and the result is
 * then cached in _actualData.
 */
using Newtonsoft.Json;
using Cashier.Common.Http;

namespace Shared.Model.Response
{
    public class CountSlideListCashierSaleResultModel : ApiResponse
    {
        private CountSlideListCashierSaleResp _actualData;
        public new CountSlideListCashierSaleResp ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<CountSlideListCashierSaleResp>();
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
