/*
 * Payment result for one shared-pay order: order, trade and channel numbers, status codes, string
 * times, store id and paid amount.
 */
namespace Cashier.Dtos.Order
{
    public class IotSharePayOrderInfoDto
    {
        public string completedTime{ get; set; }
        public string orderNo{ get; set; }
        public string outTradeNo{ get; set; }
        public string channelOrderNo{ get; set; }
        public int payStatus{ get; set; }
        public string payTime{ get; set; }
        public string payType { get; set; }
        public long storeId{ get; set; }
        public int orderStatus{ get; set; }
        public decimal paidAmount{ get; set; }
    }
}
