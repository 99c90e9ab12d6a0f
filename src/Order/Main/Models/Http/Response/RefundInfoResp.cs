/*
 * Models the refund-information response. RefundInfoRespResultModel wraps the API response and
 * converts its Data lazily into a RefundInfoResp, which holds order-level amounts and nests
 * payment flows (RefundPayFlow), product lines (RefundProductDetail) and their sub-items
 * (ChildProduct). Newtonsoft JsonProperty attributes map most members to camelCase keys. A few
 * members carry a CsvHelper Name attribute or no attribute at all, and those fall back to
 * Newtonsoft's default naming. Most amounts and quantities are strings, so callers must parse them
 * before doing any arithmetic.
 */
using CsvHelper.Configuration.Attributes;
using System.Collections.Generic;
using Newtonsoft.Json;
using Order.Main.Http;
using System.Text.Json;


namespace Order.Main.Models.Http.Response
{
    /// <summary>
    /// Result wrapper for the refund-information call. Data comes from ApiResponse and is converted
    /// only when ActualData is first read.
    /// </summary>
    public class RefundInfoRespResultModel : ApiResponse
    {
        /// <summary>
        /// Cache of the converted payload. Null means it has not been converted yet, or the
        /// conversion produced nothing.
        /// </summary>
        private RefundInfoResp _actualData;

        /// <summary>
        /// Read this member rather than Data to get the typed RefundInfoResp.
        /// </summary>
        public RefundInfoResp ActualData
        {
            get
            {
                // Converts only when nothing is cached and Data exists. Once a non-null value is
                // stored, later changes to Data are not picked up, while a null result leads to
                // another attempt on the next read.
                if (_actualData == null && Data != null)
                {
                    // The result is stored so that repeat reads skip the conversion.
                    _actualData = Data?.ToDynamicObject<RefundInfoResp>();
                }
                // Null when Data is null and no value has been set.
                return _actualData;
            }
            // Setting a value replaces the cache outright, and a later read returns it without
            // touching Data. Setting null turns the conversion back on for the next read.
            set { _actualData = value; }
        }
    }


    /// <summary>
    /// Order-level refund view whose string amounts are left out of the output when null.
    /// RefundQuantity has no JsonProperty, so Newtonsoft writes it under the key RefundQuantity
    /// and, when reading, matches names case-insensitively, so refundQuantity also binds. Its
    /// comment makes -1 mean no limit, so a comparison such as requested &lt;= RefundQuantity must
    /// handle -1 separately. OrderSource is a non-nullable int, so it is always written and is 0
    /// when missing from the input. PartialRefund is a string, not a bool.
    /// </summary>
    public class RefundInfoResp
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        [JsonProperty("orderNo", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderNo { get; set; }

        /// <summary>
        /// 商品总金额
        /// </summary>
        [JsonProperty("amt", NullValueHandling = NullValueHandling.Ignore)]
        public string Amt { get; set; }

        /// <summary>
        /// 退款包装费
        /// </summary>
        [JsonProperty("cbRefundPackagePaidAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string CbRefundPackagePaidAmt { get; set; }

        /// <summary>
        /// 退款打包费
        /// </summary>
        [JsonProperty("cbRefundPaidAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string CbRefundPaidAmt { get; set; }

        /// <summary>
        /// 退款商品金额
        /// </summary>
        [JsonProperty("cbRefundProdPaidAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string CbRefundProdPaidAmt { get; set; }

        /// <summary>
        /// 包装费
        /// </summary>
        [JsonProperty("packagePaidAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string PackagePaidAmt { get; set; }

        /// <summary>
        /// 打包费
        /// </summary>
        [JsonProperty("paidAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string PaidAmt { get; set; }

        /// <summary>
        /// 可退数量,-1为无限制
        /// </summary>
        public int RefundQuantity { get; set; }

        /// <summary>
        /// 是否部分退款
        /// </summary>
        [JsonProperty("partialRefund", NullValueHandling = NullValueHandling.Ignore)]
        public string PartialRefund { get; set; }

        /// <summary>
        /// 支付流水详情
        /// </summary>
        [JsonProperty("payFlowList", NullValueHandling = NullValueHandling.Ignore)]
        public List<RefundPayFlow> PayFlowList { get; set; }

        /// <summary>
        /// 学科POS终端号
        /// </summary>
        [JsonProperty("eduTerminalNo", NullValueHandling = NullValueHandling.Ignore)]
        public string EduTerminalNo { get; set; }

        /// <summary>
        /// 学科POS商户号
        /// </summary>
        [JsonProperty("eduMerchantNo", NullValueHandling = NullValueHandling.Ignore)]
        public string EduMerchantNo { get; set; }

        /// <summary>
        /// 学科POS学校号
        /// </summary>
        [JsonProperty("eduSchoolNo", NullValueHandling = NullValueHandling.Ignore)]
        public string EduSchoolNo { get; set; }

        /// <summary>
        /// 商品数量集合
        /// </summary>
        [JsonProperty("prodDetailArray", NullValueHandling = NullValueHandling.Ignore)]
        public List<RefundProductDetail> ProdDetailArray { get; set; }

        /// <summary>
        /// 商品负担费
        /// </summary>
        [JsonProperty("prodPaidAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string ProdPaidAmt { get; set; }

        /// <summary>
        /// 消费者姓名
        /// </summary>
        [JsonProperty("consumerName", NullValueHandling = NullValueHandling.Ignore)]
        public string ConsumerName { get; set; }

        /// <summary>
        /// 消费者手机号
        /// </summary>
        [JsonProperty("consumerPhone", NullValueHandling = NullValueHandling.Ignore)]
        public string ConsumerPhone { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        [JsonProperty("memberNo", NullValueHandling = NullValueHandling.Ignore)]
        public string MemberNo { get; set; }

        /// <summary>
        /// 订单状态:1-已受理 2-已接单 4-已完成 5已取消,0-已退款
        /// </summary>
        [JsonProperty("orderStatus", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderStatus { get; set; }

        /// <summary>
        /// 订单来源 参见OrderSourceConst
        /// </summary>
        [JsonProperty("orderSource", NullValueHandling = NullValueHandling.Ignore)]
        public int OrderSource { get; set; }

        /// <summary>
        /// 退款配送费
        /// </summary>
        [JsonProperty("cbDeliveryPaidAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string CbDeliveryPaidAmt { get; set; }

        /// <summary>
        /// 优惠详情
        /// </summary>
        [JsonProperty("discDetailList", NullValueHandling = NullValueHandling.Ignore)]
        public List<DiscDetail> DiscDetailList { get; set; }
    }

    /// <summary>
    /// One payment record of the order. PaidAmt, RefundableAmt and RefundedAmt are all strings, and
    /// their comments mark RefundableAmt as the part of PaidAmt that can still be refunded. The
    /// request-side RefundPayDetail uses the same payFlowNo, payType and pmSign keys. OutTradeNo is
    /// the external trade number for this payment.
    /// </summary>
    public class RefundPayFlow
    {
        /// <summary>
        /// 订单号
        /// </summary>
        [JsonProperty("orderNo", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderNo { get; set; }

        /// <summary>
        /// 已支付金额
        /// </summary>
        [JsonProperty("paidAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string PaidAmt { get; set; }

        /// <summary>
        /// 支付流水号
        /// </summary>
        [JsonProperty("payFlowNo", NullValueHandling = NullValueHandling.Ignore)]
        public string PayFlowNo { get; set; }

        /// <summary>
        /// 交易时间
        /// </summary>
        [JsonProperty("traceTime", NullValueHandling = NullValueHandling.Ignore)]
        public string TraceTime { get; set; }

        /// <summary>
        /// 付款方式名称
        /// </summary>
        [JsonProperty("payName", NullValueHandling = NullValueHandling.Ignore)]
        public string PayName { get; set; }

        /// <summary>
        /// 付款方式 1现金 2微信 3支付宝 4支付宝刷卡 5支付宝二维码 6VIP卡 7VIP卡充值 8学校卡 9学校卡充值，参见字典《pay_type》或 PmSign常量
        /// </summary>
        [JsonProperty("payType", NullValueHandling = NullValueHandling.Ignore)]
        public string PayType { get; set; }

        /// <summary>
        /// 支付公司标识
        /// </summary>
        [JsonProperty("pmSign", NullValueHandling = NullValueHandling.Ignore)]
        public string PmSign { get; set; }

        /// <summary>
        /// 该笔已支付金额中可退金额
        /// </summary>
        [JsonProperty("refundableAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string RefundableAmt { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        [JsonProperty("refundedAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string RefundedAmt { get; set; }

        /// <summary>
        /// 交易外部订单号
        /// </summary>
        [JsonProperty("outTradeNo", NullValueHandling = NullValueHandling.Ignore)]
        public string OutTradeNo { get; set; }
    }

    /// <summary>
    /// One purchased product line. Quantities and money are strings, except ProductTag, an int that
    /// is always serialized. VerifyNo and ProductTag carry CsvHelper Name attributes instead of
    /// JsonProperty, so CSV headers use verifyNo and productTag while Newtonsoft falls back to the
    /// property names. Several fields match RefundProduct in the refund request, but WeightWay is a
    /// string here and an int there, so it must be parsed when building a request. ChildProducts is
    /// omitted from the JSON when null.
    /// </summary>
    public class RefundProductDetail
    {
        /// <summary>
        /// 退款打包费
        /// </summary>
        [JsonProperty("cbRefundPaidAmount", NullValueHandling = NullValueHandling.Ignore)]
        public string CbRefundPaidAmount { get; set; }

        /// <summary>
        /// 退款商品数量
        /// </summary>
        [JsonProperty("cbRefundQuantity", NullValueHandling = NullValueHandling.Ignore)]
        public string CbRefundQuantity { get; set; }

        /// <summary>
        /// 商品单价
        /// </summary>
        [JsonProperty("prodPrice", NullValueHandling = NullValueHandling.Ignore)]
        public string ProdPrice { get; set; }

        /// <summary>
        /// 已支付的打包费
        /// </summary>
        [JsonProperty("paidAmount", NullValueHandling = NullValueHandling.Ignore)]
        public string PaidAmount { get; set; }

        /// <summary>
        /// 父商品id
        /// </summary>
        [JsonProperty("parentId", NullValueHandling = NullValueHandling.Ignore)]
        public string ParentId { get; set; }

        /// <summary>
        /// 商品id
        /// </summary>
        [JsonProperty("productId", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductId { get; set; }

        /// <summary>
        /// 商品图片URL
        /// </summary>
        [JsonProperty("productImgUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductImgUrl { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        [JsonProperty("productName", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductName { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        [JsonProperty("productSaleNo", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductSaleNo { get; set; }

        /// <summary>
        /// 商品类型
        /// </summary>
        [JsonProperty("productType", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductType { get; set; }

        /// <summary>
        /// 购买数量
        /// </summary>
        [JsonProperty("quantity", NullValueHandling = NullValueHandling.Ignore)]
        public string Quantity { get; set; }

        /// <summary>
        /// 计量方式
        /// </summary>
        [JsonProperty("weightWay", NullValueHandling = NullValueHandling.Ignore)]
        public string WeightWay { get; set; }

        /// <summary>
        /// 商品已售数量
        /// </summary>
        [JsonProperty("saleQuantity", NullValueHandling = NullValueHandling.Ignore)]
        public string SaleQuantity { get; set; }

        /// <summary>
        /// 商品条码
        /// </summary>
        [JsonProperty("barCode", NullValueHandling = NullValueHandling.Ignore)]
        public string BarCode { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        [Name("verifyNo")]
        public string VerifyNo { get; set; }

        /// <summary>
        /// 商品标签 0正常订单 1赠送活动订单 2赠送商品订单
        /// </summary>
        [Name("productTag")]
        public int ProductTag { get; set; }

        /// <summary>
        /// 商品总金额
        /// </summary>
        [JsonProperty("cbProdOrderAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string CbProdOrderAmt { get; set; }

        /// <summary>
        /// 子商品
        /// </summary>
        [JsonProperty("childProducts", NullValueHandling = NullValueHandling.Ignore)]
        public List<ChildProduct> ChildProducts { get; set; }
    }

    /// <summary>
    /// A sub-item nested under a product line. Every member is a string except SaleQuantity, a
    /// decimal that is always written and is 0 when absent from the input, so it differs in type
    /// from the string Quantity. ChildProductInfo carries similar data with numeric ids and
    /// quantities.
    /// </summary>
    public class ChildProduct
    {
        /// <summary>
        /// 主商品规格
        /// </summary>
        [JsonProperty("specId", NullValueHandling = NullValueHandling.Ignore)]
        public string SpecId { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        [JsonProperty("orderNo", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderNo { get; set; }

        /// <summary>
        /// 商品数量
        /// </summary>
        [JsonProperty("quantity", NullValueHandling = NullValueHandling.Ignore)]
        public string Quantity { get; set; }

        /// <summary>
        /// 商品图片URL
        /// </summary>
        [JsonProperty("productImgUrl", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductImgUrl { get; set; }

        /// <summary>
        /// 商品id
        /// </summary>
        [JsonProperty("productId", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductId { get; set; }

        /// <summary>
        /// 商品编号
        /// </summary>
        [JsonProperty("productSaleNo", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductSaleNo { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        [JsonProperty("productName", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductName { get; set; }

        /// <summary>
        /// 商品已售量
        /// </summary>
        [JsonProperty("saleQuantity", NullValueHandling = NullValueHandling.Ignore)]
        public decimal SaleQuantity { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        [JsonProperty("unitName", NullValueHandling = NullValueHandling.Ignore)]
        public string UnitName { get; set; }

        /// <summary>
        /// 商品类型
        /// </summary>
        [JsonProperty("productType", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductType { get; set; }
    }
}
