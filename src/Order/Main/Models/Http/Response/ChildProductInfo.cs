/*
 * Holder for one child product of an order, with numeric ids and quantities. Members have no
 * attributes, so Newtonsoft serializes them under these exact lowercase names.
 */
namespace Order.Main.Models.Http.Response
{
    public class ChildProductInfo
    {
        public string orderNo { get; set; }
        public long productId { get; set; }
        public string productImgUrl { get; set; }
        public string productName { get; set; }
        public decimal quantity { get; set; }
        public decimal saleQuantity { get; set; }
        public string unitName { get; set; }
        public string productType { get; set; }
        public string productSaleNo { get; set; }

        public long specId { get; set; }
    }
}
