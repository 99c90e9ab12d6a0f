/*
 * Wraps the detail of one after-sale order: ActualData lazily builds AfterSaleOrderDetailData from
 * Data. That data carries the order totals, the payment flows, the ordered products and the
 * products being refunded. The two product lists share field names but not all field types.
 */
using Cashier.Common.Http;
using System.Collections.Generic;

namespace Order.Core.Models.TakeOrder.Response
{
    public class AfterSaleOrderDetailResp : ApiResponse
    {
        private AfterSaleOrderDetailData _actualData;

        public new AfterSaleOrderDetailData ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<AfterSaleOrderDetailData>();
                }
                return _actualData;
            }
            set => _actualData = value;
        }
    }

    /// <summary>
    /// Every list stays null when the payload leaves it out, so check for null before iterating.
    /// </summary>
    public class AfterSaleOrderDetailData
    {
        public decimal amt { get; set; }
        public decimal deliveryAmt { get; set; }
        public decimal discAmt { get; set; }
        public string orderNo { get; set; }
        public string orderTime { get; set; }
        public decimal paidAmt { get; set; }
        public List<PayFlowInfoListItem> payFlowInfoList { get; set; }
        public List<ProductInfoListItem> productInfoList { get; set; }
        /// <summary>
        /// The other money totals are decimal, but receiveAmt is a string, so it must be parsed
        /// before it can be used in arithmetic with them.
        /// </summary>
        public string receiveAmt { get; set; }
        public string recipientAddress { get; set; }
        public string recipientName { get; set; }
        public string recipientPhone { get; set; }
        public List<RefundProductInfoListItem> refundProductInfoList { get; set; }
        public int foodType { get; set; }
        public decimal refundPaidAmt { get; set; }
        public string cashierName { get; set; }
        public string refundReason { get; set; }
        public string estimateArrivalTime { get; set; }//预计送达时间
        public string outTradeNo { get; set; }
        public string recipientPhoneDesensitization { get; set; }
        /// <summary>
        /// deliveryType has no default, so a missing key gives 0, whereas reservationType below
        /// falls back to 1.
        /// </summary>
        public int deliveryType { get; set; }

        /// <summary>
        /// Newtonsoft keeps this initializer when the key is absent, so a missing reservationType
        /// reads as 1, which other models document as instant.
        /// </summary>
        public int reservationType { get; set; } = 1;
    }

    public class PayFlowInfoListItem
    {
        public string outTradeNo { get; set; }
        public string payFlowNo { get; set; }
        public string payTime { get; set; }
        public decimal paymentAmt { get; set; }
        public string pmSign { get; set; }
        public string pmSignName { get; set; }
    }

    public class ProductInfoListItem
    {
        public string afterSaleNo { get; set; }
        public decimal originalSubtotalAmt { get; set; }
        public decimal prodSalesAmt { get; set; }
        public decimal prodUnitAmt { get; set; }
        public string productId { get; set; }
        public string productName { get; set; }
        public string productSaleNo { get; set; }
        /// <summary>
        /// Quantity is decimal, so fractional amounts are kept.
        /// </summary>
        public decimal quantity { get; set; }
        public string type { get; set; }
        public string unitId { get; set; }
        public string unitName { get; set; }
    }

    public class RefundProductInfoListItem
    {
        public string afterSaleNo { get; set; }
        public decimal originalSubtotalAmt { get; set; }
        public decimal prodSalesAmt { get; set; }
        /// <summary>
        /// prodUnitAmt is a string here but a decimal in ProductInfoListItem, so copying it between
        /// the two lists needs a conversion.
        /// </summary>
        public string prodUnitAmt { get; set; }
        public string productId { get; set; }
        public string productName { get; set; }
        public string productSaleNo { get; set; }
        public decimal quantity { get; set; }
        public string type { get; set; }
        public string unitId { get; set; }
        public string unitName { get; set; }
    }
}
