using Cashier.Common.Enums;
using Order.Main.Models.Http.Response;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Order.Main.Models.Http.Request
{
    /// <summary>
    /// Campus-pay refund fields. None of them carry JsonProperty, so they serialize under their
    /// lowercase names with no per-property null handling. Every value is a string, including
    /// refundFee.
    /// </summary>
    public class SchoolPayRefundParam
    {
        /// <summary>
        /// payVer 版本号 定值2218
        /// </summary>
        public string payVer { get; set; }

        /// <summary>
        /// payType 支付类型
        /// </summary>
        public string payType { get; set; }

        /// <summary>
        /// groupId 集群编号
        /// </summary>
        public string groupId { get; set; }

        /// <summary>
        /// merchantNo 商户编号
        /// </summary>
        public string merchantNo { get; set; }

        /// <summary>
        /// terminalNo TRADECenter分配的终端号
        /// </summary>
        public string terminalNo { get; set; }

        /// <summary>
        /// terminalTrace 终端交易号 自定义
        /// </summary>
        public string terminalTrace { get; set; }

        /// <summary>
        /// terminalTime 终端交易时间 yyyyMMddHHmmss
        /// </summary>
        public string terminalTime { get; set; }

        /// <summary>
        /// Names and format of the original payment's trace, matched against the refunded
        /// transaction.
        /// </summary>
        public string payTrace { get; set; }

        public string payTime { get; set; }
        public string tradeType { get; set; }
        public string outTradeNo { get; set; }
        public string refundFee { get; set; }
        public string authId { get; set; }
        public string operatorId { get; set; }
    }

    /// <summary>
    /// Full or partial refund request. It inherits every SchoolPayRefundParam field, so those are
    /// sent alongside the refund fields. Type is nullable and is omitted while null.
    /// ReturnOrderData is an int and is always sent, with 0 meaning no order data. AuthCode is
    /// needed only when Type is 4.
    /// </summary>
    public class RefundRequest : SchoolPayRefundParam
    {
        /// <summary>
        /// Order being refunded. It is omitted while null.
        /// </summary>
        [JsonProperty("orderNo", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderNo { get; set; }

        /// <summary>
        /// CashierConst.OPEN_ORDER = "open_order"; // 订单
        /// CashierConst.PAID_ORDER = "paid_order"; // 外卖订单
        /// CashierConst.SUSPEND_ORDER = "suspend_order";  // 挂单
        /// </summary>
        [JsonProperty("orderOperate", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderOperate { get; set; }

        /// <summary>
        /// 退款订单编号 目前没返回
        /// </summary>
        [JsonProperty("refundOrderNo", NullValueHandling = NullValueHandling.Ignore)]
        public string RefundOrderNo { get; set; }

        /// <summary>
        /// 退款金额 默认不传
        /// </summary>
        [JsonProperty("refundPaidAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string RefundPaidAmt { get; set; }

        /// <summary>
        /// 会员手机号；非会员为空
        /// </summary>
        [JsonProperty("memberPhone", NullValueHandling = NullValueHandling.Ignore)]
        public string MemberPhone { get; set; }

        /// <summary>
        /// 原订单实付金额，与 RefundPaidAmt 同格式；相等即整单退款
        /// </summary>
        [JsonProperty("orderPaidAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderPaidAmt { get; set; }

        /// <summary>
        /// 退款支付列表
        /// </summary>
        [JsonProperty("refundPayDetail", NullValueHandling = NullValueHandling.Ignore)]
        public List<RefundPayDetail> RefundPayDetail { get; set; }

        /// <summary>
        /// 退款商品列表
        /// </summary>
        [JsonProperty("refundProdList", NullValueHandling = NullValueHandling.Ignore)]
        public List<RefundProduct> RefundProdList { get; set; }

        /// <summary>
        /// 退款原因
        /// </summary>
        [JsonProperty("refundReason", NullValueHandling = NullValueHandling.Ignore)]
        public string RefundReason { get; set; }

        /// <summary>
        /// 退款类型 1整单退款 2部分退款
        /// </summary>
        [JsonProperty("refundType", NullValueHandling = NullValueHandling.Ignore)]
        public string RefundType { get; set; }

        /// <summary>
        /// 1卡密pin退款 2电子签名密退款 3钱夹pin退款 4授权码退款 5不需要退款密
        /// </summary>
        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public long? Type { get; set; }

        /// <summary>
        /// 操作员id
        /// </summary>
        [JsonProperty("userId", NullValueHandling = NullValueHandling.Ignore)]
        public string UserId { get; set; }

        /// <summary>
        /// 假pin设备上送的退款密
        /// </summary>
        [JsonProperty("phoneId", NullValueHandling = NullValueHandling.Ignore)]
        public string PhoneId { get; set; }

        /// <summary>
        /// 管理员认证码(授权码退款必填）
        /// type=4时需要传入
        /// </summary>
        [JsonProperty("authCode", NullValueHandling = NullValueHandling.Ignore)]
        public string AuthCode { get; set; }

        /// <summary>
        /// 配送费 默认不传
        /// </summary>
        [JsonProperty("deliveryPaidAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string DeliveryPaidAmt { get; set; }

        /// <summary>
        /// 是否返回订单信息  0:不返回，1:返回
        /// </summary>
        [JsonProperty("returnOrderData", NullValueHandling = NullValueHandling.Ignore)]
        public int ReturnOrderData { get; set; }

    }

    /// <summary>
    /// Refund amount for one payment flow. PayFlowNo must match a RefundPayFlow.PayFlowNo from the
    /// refund details. RefundAmt is a string.
    /// </summary>
    public class RefundPayDetail
    {
        /// <summary>
        /// 支付流水号 必填
        /// </summary>
        [JsonProperty("payFlowNo", NullValueHandling = NullValueHandling.Ignore)]
        public string PayFlowNo { get; set; }

        /// <summary>
        /// 支付类型 PayTypeConst定义常量 如WXPAY_NATIVE BIDPAY_NATIVE MEMCARD_STANDARD VIPCARDPAY
        /// </summary>
        [JsonProperty("payType", NullValueHandling = NullValueHandling.Ignore)]
        public string PayType { get; set; }

        /// <summary>
        /// 支付厂商 3收钱吧 1 本地 2 微信 3 支付宝
        /// </summary>
        [JsonProperty("pmSign", NullValueHandling = NullValueHandling.Ignore)]
        public string PmSign { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        [JsonProperty("refundAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string RefundAmt { get; set; }

        /// <summary>
        /// 退款流水号
        /// </summary>
        [JsonProperty("refundFlowNo", NullValueHandling = NullValueHandling.Ignore)]
        public string RefundFlowNo { get; set; }
    }


    /// <summary>
    /// Product line to refund. WeightWay, VerifyNo and ProductTag have no JsonProperty, so they
    /// serialize under their PascalCase names. WeightWay and ProductTag are ints, so they are sent
    /// as 0 when unset.
    /// </summary>
    public class RefundProduct
    {
        /// <summary>
        /// 商品id 必传
        /// </summary>
        [JsonProperty("productId", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductId { get; set; }

        /// <summary>
        /// 商品sale_no 必传
        /// </summary>
        [JsonProperty("productSaleNo", NullValueHandling = NullValueHandling.Ignore)]
        public string ProductSaleNo { get; set; }

        /// <summary>
        /// 包间费退款金额
        /// </summary>
        [JsonProperty("refundPaidAmount", NullValueHandling = NullValueHandling.Ignore)]
        public string RefundPaidAmount { get; set; }

        /// <summary>
        /// 退款数量
        /// </summary>
        [JsonProperty("refundQuantity", NullValueHandling = NullValueHandling.Ignore)]
        public string RefundQuantity { get; set; }


        /// <summary>
        /// 商品计量方式
        /// </summary>
        public int WeightWay { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public string VerifyNo { get; set; }

        /// <summary>
        /// 商品标签 0正常订单 1赠送活动订单 2赠送商品订单
        /// </summary>
        public int ProductTag { get; set; }
    }
}
