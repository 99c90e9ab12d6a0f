/*
 * Carries a refund request notice for PrintRefundRequest: order and pickup numbers, time, raw
 * status codes, recipient contact, the reason and an IsRevoke flag.
 */
namespace Printer.Core.Models
{
    public class PrintRefundRequestInfo
    {
        public bool IsRevoke { get; set; }
        public string OrderNo { get; set; }
        public string TakeNo { get; set; }
        public string Time { get; set; }
        /// <summary>
        /// Status values are plain ints; nothing here maps them to text.
        /// </summary>
        public int OrderStatus { get; set; }
        public int DeliveryStatus { get; set; }
        public string RecipientPhone { get; set; }
        public string RecipientAddress { get; set; }
        public string Reason { get; set; }
        public string RecipientName { get; set; }
    }
}
