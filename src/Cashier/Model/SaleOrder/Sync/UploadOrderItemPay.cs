/*
 * One payment share for an order line, prepared for upload. Its ids link the order, flow, detail,
 * product, spec, supplier and pay method, and the shared amount, percent and point are decimals.
 */
namespace Cashier.Model.SaleOrder.Sync
{
    public class UploadOrderItemPay
    {
        public long id { get; set; }
        public long orderId { get; set; }
        public long orderFlowId { get; set; }
        public long orderDetailId { get; set; }
        public long productId { get; set; }
        public long specId { get; set; }
        public long supplierId { get; set; }
        public long payMethodId { get; set; }
        public string payMethodSign { get; set; }
        public string payMethodName { get; set; }
        public decimal sharedAmount { get; set; }
        public decimal sharedPercent { get; set; }
        public decimal sharedPoint { get; set; }
    }
}
