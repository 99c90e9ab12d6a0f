/*
 * Holds after-sale list query parameters, where size is 15 unless the caller sets it.
 */
namespace Order.Core.Models.TakeOrder.Request
{
    public class AfterSaleListReq
    {
        public long afterSaleId { get; set; }
        public string queryStatus { get; set; }
        public long startId { get; set; }
        public int size { get; set; } = 15;
    }
}
