/*
 * Wraps an after-sale reply: ActualData lazily converts Data into AgreeAfterData, which bundles
 * the order header, its product detail lines and its payment flow lines. All three are plain
 * records matched to payload keys by their lowercase names, and none of them holds logic. A list
 * stays null when the payload leaves it out. Most money fields are decimal, but a few are double
 * and need an explicit conversion before they can be mixed with decimal.
 */
using Cashier.Common.Http;
using System.Collections.Generic;

namespace Order.Core.Models.TakeOrder.Response
{
    public class AgreeAfterResp : ApiResponse
    {
        /// <summary>
        /// Cache for the converted data; once it is set, later reads return it without converting
        /// Data again.
        /// </summary>
        private AgreeAfterData _actualData;

        public new AgreeAfterData ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    // Runs only while the cache is null; if Data is null, nothing is converted and
                    // the getter returns null.
                    _actualData = Data.ToDynamicObject<AgreeAfterData>();
                }
                return _actualData;
            }
            // Assigning here replaces the cache, and a non-null value stops any later conversion
            // from Data; assigning null lets the next read convert again.
            set => _actualData = value;
        }
    }

    /// <summary>
    /// One product line of the order, with per-line sale, discount, package and refunded amounts;
    /// refundQuantity sits next to quantity so both the refunded and the ordered amount of the line
    /// are on the same record.
    /// </summary>
    public class OrderDetailNewListItem
    {
        public decimal refundPackagePaidAmt { get; set; }
        public decimal refundProdTotalPaidAmt { get; set; }
        public string payTime { get; set; }
        public decimal refundProdPaidAmt { get; set; }
        public string groupId { get; set; }
        public string memo { get; set; }
        public string consumerPhone { get; set; }
        public string channelProductId { get; set; }
        public decimal purchasePrice { get; set; }
        public string productName { get; set; }
        public string lcPayTerminalNo { get; set; }
        public int weightWay { get; set; }
        public int showNumber { get; set; }
        public string productSaleNo { get; set; }
        /// <summary>
        /// id and productId are long here, while storeId, tenantId and unitId are int, so matching
        /// them against the string-typed ids in the view models needs a conversion.
        /// </summary>
        public long id { get; set; }
        public decimal packageSubtotalAmt { get; set; }
        public long specId { get; set; }
        public string lcPayMerchantNo { get; set; }
        public string orderNo { get; set; }
        public long productId { get; set; }
        public string unitName { get; set; }
        public decimal prodDiscAmt { get; set; }
        public string refundProductNo { get; set; }
        public string barCode { get; set; }
        public decimal packagePaidAmt { get; set; }
        public decimal packageUnitAmt { get; set; }
        public decimal refundProdSalesAmt { get; set; }
        public string groupName { get; set; }
        public string specName { get; set; }
        public string channelUniqueId { get; set; }
        public int brandId { get; set; }
        public string storeCode { get; set; }
        public decimal saleQuantity { get; set; }
        public string productImgUrl { get; set; }
        public int supplierId { get; set; }
        public decimal prodUnitAmt { get; set; }
        public decimal originalSubtotalAmt { get; set; }
        public string openId { get; set; }
        /// <summary>
        /// 退款状态（0：未退款；1：申请中；2：已完成；3：已拒绝；4：撤销退款；9：不可退款）
        /// </summary>
        public int refundStatus { get; set; }
        public decimal packageDiscAmt { get; set; }
        public string categoryName { get; set; }
        public string businessDate { get; set; }
        public decimal refundProdDiscAmt { get; set; }
        public decimal prodPaidAmt { get; set; }
        public int unitId { get; set; }
        public string storeName { get; set; }
        public int productType { get; set; }
        public string cashierName { get; set; }
        public string createDate { get; set; }
        public string supplierName { get; set; }
        /// <summary>
        /// prodSalesAmt is double, unlike the decimal amounts around it; C# needs an explicit cast
        /// to combine the two, so any sum over lines must convert it first.
        /// </summary>
        public double prodSalesAmt { get; set; }
        public decimal packageSubtotalDiscAmt { get; set; }
        /// <summary>
        /// quantity, saleQuantity and refundQuantity are decimal, so fractional quantities survive
        /// deserialization.
        /// </summary>
        public decimal quantity { get; set; }
        public int invStatus { get; set; }
        public string posNo { get; set; }
        public int miniUserId { get; set; }
        public int storeId { get; set; }
        public decimal refundQuantity { get; set; }
        public int parentId { get; set; }
        public string channelSpecId { get; set; }
        public string orderProductNo { get; set; }
        public int priceVolatile { get; set; }
        public decimal packageSalesAmt { get; set; }
        public int tenantId { get; set; }
        public decimal prodSubtotalDiscAmt { get; set; }
        public decimal prodPrice { get; set; }
        public decimal prodSubtotalAmt { get; set; }
        public string createUser { get; set; }
        public int categoryId { get; set; }
    }

    /// <summary>
    /// One payment flow of the order; refundFlowNo and refundOutTradeNo sit beside payFlowNo and
    /// outTradeNo, so a single record carries identifiers for both the payment and its refund.
    /// </summary>
    public class OrderFlowNewListItem
    {
        public decimal paymentAmt { get; set; }
        public decimal changeAmt { get; set; }
        public string payTime { get; set; }
        public string openId { get; set; }
        public string traceNo { get; set; }
        public decimal refundDiscAmt { get; set; }
        public string consumerPhone { get; set; }
        public int refundStatus { get; set; }
        public int payStatusCode { get; set; }
        public int orderChannel { get; set; }
        public string refundFlowNo { get; set; }
        public string lcPayTerminalNo { get; set; }
        public string businessDate { get; set; }
        /// <summary>
        /// payType is an int here but a string on Order, so comparing the two needs a conversion.
        /// </summary>
        public int payType { get; set; }
        public string refundOrderNo { get; set; }
        public string outTradeNo { get; set; }
        public string traceTime { get; set; }
        public string storeName { get; set; }
        public long id { get; set; }
        public string pmSign { get; set; }
        public string payName { get; set; }
        public decimal refundAmt { get; set; }
        public string lcPayMerchantNo { get; set; }
        public int orderSource { get; set; }
        public string orderNo { get; set; }
        public decimal poundageAmt { get; set; }
        public decimal paidAmt { get; set; }
        public string updateTime { get; set; }
        public int miniUserId { get; set; }
        public int storeId { get; set; }
        public string refundOutTradeNo { get; set; }
        public decimal discAmt { get; set; }
        public string memberNo { get; set; }
        public string createTime { get; set; }
        public int tenantId { get; set; }
        /// <summary>
        /// 支付流水号
        /// </summary>
        public string payFlowNo { get; set; }
        public string storeCode { get; set; }
        public string consumerName { get; set; }
    }

    /// <summary>
    /// Order header. Inside this namespace the simple name Order resolves to this class, which is
    /// how AgreeAfterData's order field types itself; code elsewhere may need the full name to
    /// avoid a clash with the Order root namespace.
    /// </summary>
    public class Order
    {
        public decimal refundPackagePaidAmt { get; set; }
        public string payTime { get; set; }
        public decimal refundProdPaidAmt { get; set; }
        public string traceNo { get; set; }
        public decimal discStoreAmt { get; set; }
        public string consumerPhone { get; set; }
        public string memo { get; set; }
        public int packageType { get; set; }
        public string modifyUser { get; set; }
        public string orderTime { get; set; }
        public string payType { get; set; }
        public decimal refundDeliveryPaidAmt { get; set; }
        public string traceTime { get; set; }
        public string recipientName { get; set; }
        public int cashierId { get; set; }
        /// <summary>
        /// Lines and flows all carry orderNo, which links them to this header; the numeric ids
        /// differ in width, int here and long on the items.
        /// </summary>
        public int id { get; set; }
        public string pmSign { get; set; }
        /// <summary>
        /// receiveAmt, deliveryAmt, amt and prodAmt are double while the other money fields are
        /// decimal, so totals that mix them need explicit casts.
        /// </summary>
        public double receiveAmt { get; set; }
        public decimal packageAmt { get; set; }
        public decimal refundOtherPaidAmt { get; set; }
        public int operatorId { get; set; }
        public decimal otherPaidAmt { get; set; }
        /// <summary>
        /// prodNum is decimal, so fractional item counts are kept.
        /// </summary>
        public decimal prodNum { get; set; }
        public string recipientPhone { get; set; }
        public string lcpayMerchantNo { get; set; }
        public string orderNo { get; set; }
        public int sqtNeedInvoice { get; set; }
        public string modifyDate { get; set; }
        public int foodType { get; set; }
        public string ipAddress { get; set; }
        public decimal otherAmt { get; set; }
        public string confirmTime { get; set; }
        public decimal refundPaidAmt { get; set; }
        public decimal packagePaidAmt { get; set; }
        public double deliveryAmt { get; set; }
        public int deliveryStatus { get; set; }
        public string shiftNo { get; set; }
        public string openId { get; set; }
        public decimal refundReceiveAmt { get; set; }
        public int lowIncome { get; set; }
        /// <summary>
        /// orderStatus, deliveryStatus and refundStatus are ints, unlike SlideListItem's string
        /// orderStatus, so comparing a value from the list with one from this header needs a
        /// conversion.
        /// </summary>
        public int orderStatus { get; set; }
        public double amt { get; set; }
        public int refundStatus { get; set; }
        public decimal refundTablePaidAmt { get; set; }
        public string channelOrderNo { get; set; }
        public int brandGroupId { get; set; }
        public string estimateArrivalTime { get; set; }
        public int orderChannel { get; set; }
        public string operatorName { get; set; }
        public string recipientPhoneDesensitization { get; set; }
        public string lcpayTerminalNo { get; set; }
        public string businessDate { get; set; }
        public string takeNo { get; set; }
        public string channelStoreId { get; set; }
        public string refundOrderNo { get; set; }
        /// <summary>
        /// 实物商品支付金额
        /// </summary>
        public decimal prodPaidAmt { get; set; }
        public string channelAppId { get; set; }
        public string storeName { get; set; }
        public decimal deliveryPaidAmt { get; set; }
        public string recipientAddress { get; set; }
        public string cashierName { get; set; }
        public string createDate { get; set; }
        public int orderSource { get; set; }
        public decimal serviceAmt { get; set; }
        public int reminder { get; set; }
        public string refundReason { get; set; }
        public int deliveryType { get; set; }
        public decimal paidAmt { get; set; }
        public string posNo { get; set; }
        public int miniUserId { get; set; }
        public int storeId { get; set; }
        /// <summary>
        /// 商品退款数量（整个订单所有商品退款数量）
        /// </summary>
        public decimal refundQuantity { get; set; }
        public decimal discAmt { get; set; }
        public int tenantId { get; set; }
        /// <summary>
        /// 订单预约类型(1即时、2预约)
        /// </summary>
        public int reservationType { get; set; }
        public string createUser { get; set; }
        public double prodAmt { get; set; }
        /// <summary>
        /// Like the other int status fields, payStatus reads as 0 when the payload omits it.
        /// </summary>
        public int payStatus { get; set; }
    }

    /// <summary>
    /// Root of the converted data; each member stays null when its key is absent, so check order
    /// and both lists before using them.
    /// </summary>
    public class AgreeAfterData
    {
        public List<OrderDetailNewListItem> orderDetailNewList { get; set; }
        public List<OrderFlowNewListItem> orderFlowNewList { get; set; }
        public Order order { get; set; }
    }
}
