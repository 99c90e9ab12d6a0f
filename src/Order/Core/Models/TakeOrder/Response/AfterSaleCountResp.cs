/*
 * Wraps the after-sale count reply: on first read, ActualData converts the base Data into
 * AfterSaleCountData and caches the result.
 */
using Cashier.Common.Http;

namespace Order.Core.Models.TakeOrder.Response
{
    public class AfterSaleCountResp : ApiResponse
    {
        private AfterSaleCountData _actualData;

        /// <summary>
        /// The new modifier hides the base member rather than overriding it, so a reference typed
        /// as ApiResponse never reaches this getter.
        /// </summary>
        public new AfterSaleCountData ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<AfterSaleCountData>();
                }
                return _actualData;
            }
            set => _actualData = value;
        }
    }

    public class AfterSaleCountData
    {
        //总数
        public int allTotal { get; set; }
        //审核退款
        public int refundTotal { get; set; }
        //审核拒绝
        public int refuseTotal { get; set; }
        //待审核
        public int waitTotal { get; set; }
    }
}
