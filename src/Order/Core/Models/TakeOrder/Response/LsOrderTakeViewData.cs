/*
 * Shapes a takeaway order view record whose products come as a list of ProductListItem name and
 * count entries.
 */
using CsvHelper.Configuration.Attributes;
using Order.Infrastructure.Attr;
using System.Collections.Generic;

namespace Order.Core.Models.TakeOrder.Response
{
    public class LsOrderTakeViewData
    {
        public string channelOrderNo { get; set; }
        public string createTime { get; set; }
        public int dataStatus { get; set; }
        public int deliveryStatus { get; set; }
        public int deliveryType { get; set; }
        public string estimateArrivalTime { get; set; }
        public int foodType { get; set; }
        public string id { get; set; }
        public string invoiceTitle { get; set; }
        public string memo { get; set; }
        public int orderChannel { get; set; }
        public string orderNo { get; set; }
        public int orderStatus { get; set; }
        public string orderTag { get; set; }
        public string orderTime { get; set; }
        /// <summary>
        /// LsOrderTakeView keeps products as the ProductListJson string, so moving data between the
        /// two types needs this list serialized to that string or parsed from it.
        /// </summary>
        public List<ProductListItem> productList { get; set; }
        public int productNum { get; set; }
        public string recipientAddress { get; set; }
        public string recipientName { get; set; }
        public string recipientPhone { get; set; }
        public int reservationType { get; set; }
        public string rollbackMemo { get; set; }
        public string storeCode { get; set; }
        /// <summary>
        /// storeId and tenantId are int here but strings in LsOrderTakeView, and id is a string, so
        /// values cross between the types only after conversion.
        /// </summary>
        public int storeId { get; set; }
        public string storeName { get; set; }
        public string takeNo { get; set; }
        public string taxpayerId { get; set; }
        public int tenantId { get; set; }
        public string updateTime { get; set; }
    }
    public class ProductListItem
    {
        public string name { get; set; }
        /// <summary>
        /// num is a string, so a quantity must be parsed before any arithmetic, and an unparseable
        /// value has to be handled there.
        /// </summary>
        public string num { get; set; }
    }
}
