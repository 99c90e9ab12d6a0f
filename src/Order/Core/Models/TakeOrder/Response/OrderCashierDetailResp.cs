/*
 * Describes the cashier-facing detail of a takeaway order and the response that carries it.
 * OrderCashierDetailResp extends ApiResponse. On the first read of ActualData with Data present,
 * it builds an OrderCashierDetailData from Data via ToDynamicObject and caches it.
 * OrderCashierDetailData holds order totals, payment and recipient fields. It also holds lists of
 * sold lines, refunded lines, after-sale items, refund payment records and refund order numbers.
 */
using Cashier.Common.Http;
using CsvHelper.Configuration.Attributes;
using Newtonsoft.Json;
using Order.Infrastructure.Attr;
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Order.Core.Models.TakeOrder.Response
{
    /// <summary>
    /// orderChannel and payType are strings here, while Order in the response models keeps
    /// orderChannel as int, so values must be compared as text or converted first.
    /// </summary>
    public class OrderCashierDetailData
    {
        /// <summary>
        /// None of the list properties has an initializer, so each stays null unless assigned and
        /// must be checked before iterating.
        /// </summary>
        public List<AfterSaleCashierItem> afterSaleCashier { get; set; }
        public string cashierName { get; set; }
        public decimal deliveryPaidAmt { get; set; }
        public int deliveryType { get; set; }
        public decimal discAmt { get; set; }
        public string estimateArrivalTime { get; set; }
        public int foodType { get; set; }
        public string memo { get; set; }
        public string orderChannel { get; set; }
        public List<OrderDetailCashiersItem> orderDetailCashiers { get; set; }
        public String orderNo { get; set; }
        public int orderSource { get; set; }
        public int orderStatus { get; set; }
        public string orderTime { get; set; }
        /// <summary>
        /// 订单完成时间
        /// </summary>
        public string completedTime { get; set; }
        public decimal otherPaidAmt { get; set; }
        public string outTradeNo { get; set; }
        public decimal packagePaidAmt { get; set; }
        public decimal paidAmt { get; set; }
        public string payFlowNo { get; set; }
        public string payTime { get; set; }
        /// <summary>
        /// '0现金,1支付宝,2微信,3会员卡,9自定义'
        /// </summary>
        public string payType { get; set; }
        public string payTypeName { get; set; }
        public string pmSign { get; set; }
        public string pmSignName { get; set; }
        public int prodNum { get; set; }
        public decimal receiveAmt { get; set; }
        public string recipientAddress { get; set; }
        public string recipientName { get; set; }
        public string recipientPhone { get; set; }
        public string recipientPhoneDesensitization { get; set; }
        public List<RefundDetailCashiersItem> refundDetailCashiers { get; set; }
        public decimal refundPaidAmt { get; set; }
        public List<RefundPayDetail> refundPayDetails { get; set; }
        public List<string> refundOrderNoList { get; set; }
        public string refundReason { get; set; }
        public int refundStatus { get; set; }
        public int reservationType { get; set; }
        public decimal serviceAmt { get; set; }
        public string takeNo { get; set; }
    }
    /// <summary>
    /// Every price and quantity in this item is a string, unlike the decimal amounts of the detail
    /// items. Arithmetic or comparison therefore needs parsing first.
    /// </summary>
    public class AfterSaleCashierItem
    {
        /// <summary>
        /// 商品应减金额
        /// </summary>
        public string productDiscountPrice { get; set; }
        public long productId { get; set; }
        public string productName { get; set; }
        /// <summary>
        /// 商品退或数量
        /// </summary>
        public string productNum { get; set; }
        /// <summary>
        /// 商品退或单价
        /// </summary>
        public string productPrice { get; set; }
        public string productSaleNo { get; set; }
        /// <summary>
        /// 商品退或总价
        /// </summary>
        public string productTotalPrice { get; set; }
        public string productUrl { get; set; }
    }
    /// <summary>
    /// OrderDetailCashiersItem and RefundDetailCashiersItem share their property names. productId
    /// is long here but string in the refund item, so values cannot be copied between them without
    /// converting.
    /// </summary>
    public class OrderDetailCashiersItem
    {
        public string orderProductNo { get; set; }
        public decimal prodUnitAmt { get; set; }
        public decimal originalSubtotalAmt { get; set; }
        public decimal prodSubtotalAmt { get; set; }
        public long productId { get; set; }
        public string specId { get; set; }
        public string productName { get; set; }
        public string productSaleNo { get; set; }
        public decimal quantity { get; set; }
        public decimal prodPrice { get; set; }
    }
    /// <summary>
    /// The status and processing fields are free-text strings rather than codes, so matching them
    /// depends on exact wording. refundedAmt is the only numeric member.
    /// </summary>
    public class RefundPayDetail
    {
        /// <summary>
        /// 售后状态
        /// 申请中
        /// 拒绝退单
        /// 退货成功
        /// </summary>
        public string afterSalesStatus { get; set; }
        public string payFlowNo { get; set; }
        public string payTime { get; set; }
        /// <summary>
        /// 订单退款金额
        /// </summary>
        public decimal refundedAmt { get; set; }
        /// <summary>
        /// 售后退款上下文结果
        /// </summary>
        public string storeProcessingUserName { get; set; }
        /// <summary>
        /// 售后退款申请原因
        /// </summary>
        public string userApplyDescription { get; set; }

        /// <summary>
        /// 售后退款处理结果
        /// 同意退货
        /// 拒绝退货
        /// 申请退货
        /// </summary>
        public string storeProcessingDescription { get; set; }
    }
    /// <summary>
    /// Refunded-line counterpart of OrderDetailCashiersItem. Its amounts are decimal like that
    /// type's, but productId is a string.
    /// </summary>
    public class RefundDetailCashiersItem
    {
        public string orderProductNo { get; set; }
        public decimal prodUnitAmt { get; set; }
        public decimal originalSubtotalAmt { get; set; }
        public decimal prodSubtotalAmt { get; set; }
        public string productId { get; set; }
        public string specId { get; set; }
        public string productName { get; set; }
        public string productSaleNo { get; set; }
        public decimal quantity { get; set; }
        public decimal prodPrice { get; set; }
    }
    public partial class OrderCashierDetailResp : ApiResponse
    {
        /// <summary>
        /// Holds the converted payload once a conversion yields a value. The setter writes it
        /// directly and bypasses Data.
        /// </summary>
        private OrderCashierDetailData _actualData;
        public OrderCashierDetailData ActualData { get {
                // Conversion runs only when nothing is cached and Data is non-null. A null result
                // is not cached, so the next read converts again, while a cached value is returned
                // even if Data later changes.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<OrderCashierDetailData>();
                }
                return _actualData;
            } set => _actualData = value; }
    }
}
