/*
 * Summary of one finished stock-in: receipt number, creator, time, remark and business type text,
 * with quantity and total price as strings and productTotal as decimal.
 */
using Newtonsoft.Json.Linq;

namespace Product.Model.Stock
{
    public class InboundResponse
    {
        public string receiptNo { get; set; }
        public string createUser { get; set; }
        public string createTime { get; set; }
        public string remark { get; set; }
        public string businessTypeConvert { get; set; }
        public string inboundQuantity { get; set; }
        public string inboundTotalPrice { get; set; }
        public decimal productTotal { get; set; }
        public string businessNo { get; set; }
    }


}
