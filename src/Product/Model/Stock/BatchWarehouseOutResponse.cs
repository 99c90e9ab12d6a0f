/*
 * Response for a batch stock-out: the ProductResBase envelope plus one OutboundResponse summary
 * with receipt number, quantity and price totals, creator, time, remark and business type text.
 */
using System.ComponentModel.DataAnnotations;
using Product.Model.Response;

namespace Product.Model.Stock
{
    public class BatchWarehouseOutResponse : ProductResBase
    {
        public OutboundResponse OutboundResponse { get; set; }
    }

    public class OutboundResponse
    {
        public string outboundQuantity { get; set; }
        public string outboundTotalPrice { get; set; }
        /// <summary>
        /// This is an int here, while InboundResponse declares productTotal as decimal.
        /// </summary>
        public int productTotal { get; set; }
        public string receiptNo { get; set; }
        public string createUser { get; set; }
        public string createTime { get; set; }
        public string remark { get; set; }
        public string businessTypeConvert { get; set; }
        public string businessNo { get; set; }
    }

}
