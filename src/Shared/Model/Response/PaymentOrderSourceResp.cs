/*
 * Payload row that pairs an order source with its payment amount, proportion and paid amount.
 */
namespace Shared.Model.Response
{
    public class PaymentOrderSourceResp
    {
        public string orderSource { get; set; }
        public string orderSourceName { get; set; }
        public decimal paymentAmount { get; set; }
        public decimal proportion { get; set; }
        public decimal paidAmt { get; set; }
    }
}
