/*
 * Wraps a take-order view reply: on first read, ActualData converts Data into LsOrderTakeViewData
 * and caches it; it returns null while Data is null.
 */
using Cashier.Common.Http;

namespace Order.Core.Models.TakeOrder.Response
{
    public class LsOrderTakeViewResp : ApiResponse
    {
        private LsOrderTakeViewData _actualData;

        public new LsOrderTakeViewData ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<LsOrderTakeViewData>();
                }
                return _actualData;
            }
            set => _actualData = value;
        }
    }
}
