using Cashier.Model.SaleOrder.Sync;
using System;
using System.Collections.Generic;

namespace Cashier.Model
{
    /// <summary>
    /// This is the header of a sale or refund order as uploaded. Newtonsoft.Json uses the
    /// lower-case property names as JSON keys by default, so renaming a property changes the key
    /// that is sent. The lists orderDetails, orderFlows and orderDetailPays start as null and must
    /// be assigned before the details reach the output.
    /// </summary>
    public class UploadOrderModel
    {
        /// <summary>
        /// 会员关怀积分
        /// </summary>
        public decimal aftPoint { set; get; }
        /// <summary>
        /// 售后卡余额
        /// </summary>
        public decimal afterCardAmount { set; get; }
        /// <summary>
        /// 售后卡号
        /// </summary>
        public string cardFaceNo { set; get; }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal amount { set; get; }
        /// <summary>
        /// 找零
        /// </summary>
        public decimal changeAmount { set; get; }
        /// <summary>
        /// 收银机名称
        /// </summary>
        public string deviceName { get; set; }

        /// <summary>
        /// 设备Id
        /// </summary>
        public string deviceId { get; set; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal discountAmount { get; set; }
        /// <summary>
        /// 运费
        /// </summary>
        public decimal freightAmount { get; set; }
        /// <summary>
        /// 订单详情记录
        /// </summary>
        public long id { set; get; }

        /// <summary>
        /// 发票金额
        /// </summary>
        public decimal invoicedAmount { get; set; }

        /// <summary>
        /// IP地址
        /// </summary>
        public string ipAddress { set; get; }

        /// <summary>
        /// 是否Plus会员:0否 1是
        /// </summary>
        public int isPlus { get; set; }
        /// <summary>
        /// 马零转换金额
        /// </summary>
        public decimal maLingAmount { set; get; }
        /// <summary>
        /// MAC地址
        /// </summary>
        public string macAddress { set; get; }

        /// <summary>
        /// 商城订单记录Id
        /// </summary>
        public long mallOrderId { set; get; }
        /// <summary>
        /// 商城订单号
        /// </summary>
        public string mallOrderNo { set; get; }
        /// <summary>
        /// 会员记录Id
        /// </summary>
        public long memberId { set; get; }
        /// <summary>
        /// 会员手机号
        /// </summary>
        public string memberMobileNo { set; get; }

        /// <summary>
        /// 会员名称
        /// </summary>
        public string memberName { set; get; }
        /// <summary>
        /// 会员编号
        /// </summary>
        public string memberNo { set; get; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { set; get; }
        /// <summary>
        /// 单据日期
        /// </summary>
        public string orderDateStr { set; get; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string orderNo { set; get; }
        /// <summary>
        /// 订单来源
        /// </summary>
        public int orderSource { set; get; }
        /// <summary>
        /// 原订单ID
        /// </summary>
        public long orgTradeId { get; set; }
        /// <summary>
        /// 原交易号
        /// </summary>
        public string orgTradeNo { set; get; }
        /// <summary>
        /// 实付金额
        /// </summary>
        public decimal paidAmount { set; get; }
        /// <summary>
        /// 支付状态
        /// </summary>
        public int paymentStatus { set; get; }

        /// <summary>
        /// 积分
        /// </summary>
        public decimal point { get; set; }

        /// <summary>
        /// POS编号
        /// </summary>
        public string posNo { get; set; }

        /// <summary>
        /// prePoint sits beside point and aftPoint. The class computes none of them, so any
        /// relation between the three is left to the code that fills the order.
        /// </summary>
        public decimal prePoint { set; get; }
        /// <summary>
        /// 应收金额
        /// </summary>
        public decimal receivableAmount { get; set; }
        /// <summary>
        /// 收货方式(SELF_TAKING-自提,DISTRIBUTION-配送)
        /// </summary>
        public string receiveType { set; get; }
        /// <summary>
        /// 已收金额
        /// </summary>
        public decimal receivedAmount { set; get; }
        /// <summary>
        /// 退款原因
        /// </summary>
        public string refundCause { set; get; }
        /// <summary>
        /// 销售单类型
        /// </summary>
        public int saleOrderType { get; set; }
        /// <summary>
        /// 销售员账号
        /// </summary>
        public string salesCode { set; get; }
        /// <summary>
        /// 销售员姓名
        /// </summary>
        public string salesName { set; get; }
        /// <summary>
        /// 班次记录Id
        /// </summary>
        public long shiftId { set; get; }
        /// <summary>
        /// 班次名称
        /// </summary>
        public string shiftName { set; get; }
        /// <summary>
        /// 班次编号
        /// </summary>
        public string shiftNo { get; set; }
        /// <summary>
        /// 门店记录Id
        /// </summary>
        public long storeId { set; get; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string storeName { set; get; }
        /// <summary>
        /// 租户记录Id
        /// </summary>
        public long tenantId { set; get; }

        /// <summary>
        /// 仓库Id
        /// </summary>
        public long warehouseId { set; get; }

        /// <summary>
        /// 班员姓名
        /// </summary>
        public string workerName { get; set; }
        /// <summary>
        /// 班员编号
        /// </summary>
        public string workerNo { get; set; }

        /// <summary>
        /// 排队号
        /// </summary>
        public string queueNumber { get; set; }

        /// <summary>
        /// 明细
        /// </summary>
        public List<OrderDetails> orderDetails { get; set; }
        /// <summary>
        /// 付款方式详情
        /// </summary>
        public List<OrderFlows> orderFlows { get; set; }
        /// <summary>
        /// 商品Pay
        /// </summary>
        public List<UploadOrderItemPay> orderDetailPays { set; get; }
        /// <summary>
        /// Plus优惠比例
        /// </summary>
        public decimal plusRate { set; get; }
        /// <summary>
        /// plus优惠金额
        /// </summary>
        public decimal plusDiscountAmount { set; get; }
        /// <summary>
        /// plus会员方案
        /// </summary>
        public long plusSchemeId { set; get; }

        /// <summary>
        /// 退单员记录    Id
        /// </summary>
        public long salesmanId { set; get; }

        /// <summary>
        /// 支付订单号
        /// </summary>
        public string orderPayNo { get; set; }

        /// <summary>
        /// 渠道支付单号
        /// </summary>
        public string channelPayNo { get; set; }

        /// <summary>
        /// 2--云退单  1--POS本地退单
        /// </summary>
        public int stereotype { get { return StereotypeCloudRefund; } }

        /// <summary>
        /// 退单号
        /// </summary>
        public string orderRefundNo { set; get; }
        /// <summary>
        /// 退款渠道单号
        /// </summary>
        public string channelRefundNo { set; get; }

        /// <summary>
        /// This constant is the source of the read-only stereotype property. A const is not
        /// serialized itself, but stereotype is, so every serialized instance carries 2. Stereotype
        /// has no setter, so deserializing JSON into this class cannot change it. Editing the
        /// constant changes every upload at once.
        /// </summary>
        public const Int32 StereotypeCloudRefund = 2;
    }

    /// <summary>
    /// This is one payment line of the order. Dates and times here are plain strings sent as given,
    /// and no format is checked. tenantId is a string in this class and is written as a JSON
    /// string, while tenantId on the order header is a number.
    /// </summary>
    public class OrderFlows
    {
        /// <summary>
        /// 金额
        /// </summary>
        public decimal amount { set; get; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string createDate { set; get; }
        /// <summary>
        /// 创建人账号
        /// </summary>
        public string createUser { set; get; }
        /// <summary>
        /// 明细ID
        /// </summary>
        public long id { set; get; }
        /// <summary>
        /// 流水ID
        /// </summary>
        public long masterId { set; get; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { set; get; }
        /// <summary>
        /// 支付方式修改时间
        /// </summary>
        public string modifyDate { set; get; }
        /// <summary>
        /// 修改人账号
        /// </summary>
        public string modifyUser { set; get; }
        /// <summary>
        /// 支付方式id
        /// </summary>
        public long pmId { set; get; }
        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string pmName { set; get; }
        /// <summary>
        /// 支付方式标识
        /// </summary>
        public string pmSign { set; get; }
        /// <summary>
        /// 排序号
        /// </summary>
        public int showNumber { get; set; }
        /// <summary>
        /// 门店ID
        /// </summary>
        public long storeId { set; get; }
        /// <summary>
        /// 门店名称
        /// </summary>
        public string storeName { set; get; }
        /// <summary>
        /// 租户Id
        /// </summary>
        public string tenantId { set; get; }
        /// <summary>
        /// 积分支付数量 
        /// </summary>
        public int pointPaid { set; get; }

        /// <summary>
        /// 支付订单号
        /// </summary>
        public string orderPayNo { get; set; }
        /// <summary>
        /// 渠道支付单号
        /// </summary>
        public string channelPayNo { get; set; }
        /// <summary>
        /// 找零金额
        /// </summary>
        public decimal changeAmount { get;  set; }
        /// <summary>
        /// 消费钱包扣减金额
        /// </summary>
        public decimal walletAmount { set; get; }

        /// <summary>
        /// 抵用卡消费扣减金额
        /// </summary>
        public decimal faceAmount { set; get; }
        /// <summary>
        /// 会员Id
        /// </summary>
        public long memberId { set; get; }
        /// <summary>
        /// 会员卡编号
        /// </summary>
        public string cardNo { set; get; }
        /// <summary>
        /// 会员券Id
        /// </summary>
        public long masterCouponId { set; get; }
        /// <summary>
        /// 会员券编号
        /// </summary>
        public string couponNo { set; get; }
        /// <summary>
        /// 礼品卡Id
        /// </summary>
        public long giftCardId { set; get; }
        /// <summary>
        /// 礼品卡卡号
        /// </summary>
        public string giftCardNo { set; get; }
        /// <summary>
        /// 支付时间
        /// </summary>
        public string payDate { get;  set; }
        /// <summary>
        /// 凭证单号(微信支付宝流水)
        /// </summary>
        public string terminalTrace { get;  set; }

        /// <summary>
        /// This is kept as a string, like payDate, and no parsing or format rule is applied here.
        /// </summary>
        public string terminalTime { get;  set; }
        /// <summary>
        /// 渠道支付平台订单号
        /// </summary>
        public string channelOrderNo { get;  set; }

        /// <summary>
        /// These two strings stay null unless set. payStatus is text here, while the order header
        /// carries paymentStatus as an int.
        /// </summary>
        public string payTypeConvert { get; set; }
        public string payStatus { get; set; }
    }

    /// <summary>
    /// This is one item line of the order. The comment on amount describes price × quantity, but
    /// nothing here computes it: for price 4.50 and quantity 2, the code that fills the line must
    /// set amount to 9.00 itself. Boolean flags such as activity, promotion and memberVipPrice are
    /// written as true or false. Int codes such as kitchenPrinting (0, 1 or 2) are written as plain
    /// numbers.
    /// </summary>
    public class OrderDetails
    {
        /// <summary>
        /// 售价*数量=小计
        /// </summary>
        public decimal amount { set; get; }
        /// <summary>
        /// 商品条码
        /// </summary>
        public string barCode { set; get; }
        /// <summary>
        /// 议价原因
        /// </summary>
        public string bargainReason { get; set; }
        /// <summary>
        /// 品牌ID
        /// </summary>
        public long brandId { set; get; }
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string brandName { set; get; }
        /// <summary>
        /// 类目ID
        /// </summary>
        public long categoryId { set; get; }
        /// <summary>
        /// 类目名称
        /// </summary>
        public string categoryName { set; get; }
        /// <summary>
        /// 创建日期
        /// </summary>
        public string createDate { set; get; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string createUser { set; get; }
        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal discountAmount { set; get; }
        /// <summary>
        /// 赠送金额
        /// </summary>
        public decimal giftAmount { get; set; }
        /// <summary>
        /// 赠送数量
        /// </summary>
        public decimal giftQuantity { get; set; }
        /// <summary>
        /// 赠送原因
        /// </summary>
        public string giftReason { get; set; }
        /// <summary>
        /// ID
        /// </summary>
        public long id { set; get; }
        /// <summary>
        /// 商城订单详情记录Id
        /// </summary>
        public long mallOrderItemId { set; get; }
        /// <summary>
        /// 主表ID
        /// </summary>
        public long masterId { set; get; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { set; get; }
        /// <summary>
        /// 修改日期
        /// </summary>
        public string modifyDate { set; get; }
        /// <summary>
        /// 修改人
        /// </summary>
        public string modifyUser { set; get; }
        /// <summary>
        /// 原订单明细记录Id
        /// </summary>
        public long orgItemId { get; set; }
        /// <summary>
        /// 原小计金额
        /// </summary>
        public decimal originalAmount { set; get; }
        /// <summary>
        /// 原售价
        /// </summary>
        public decimal originalPrice { set; get; }
        /// <summary>
        /// 实付金额
        /// </summary>
        public decimal paidAmount { set; get; }
        /// <summary>
        /// 父级ID
        /// </summary>
        public long parentId { set; get; }

        /// <summary>
        /// 积分
        /// </summary>
        public decimal pointValue { set; get; }

        /// <summary>
        /// 售价
        /// </summary>
        public decimal price { set; get; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public long productId { set; get; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string productName { set; get; }
        /// <summary>
        /// 商品类型(MERCHANDISE-商品 MARKET_PRICE-时价 PETTY_CASH-零钱 CLOUD_COUPON-云券 COMBINATION-组合商品 PACKAGE-礼包 SKU_PACKAGE-规格礼包)
        /// </summary>
        public int productType { set; get; }
        /// <summary>
        /// 促销方式 (REPLACEMENT_COUPON-会员券-换购 GIVE_GIFT_FOR_NEWMEMBER-新会员赠送 RECEIVE_COUPON_BUY-会员券-优惠购 RECEIVE_COUPON_GIVE-会员券-优惠送 REPLACEMENT_CASH-会员券-直接抵扣) -->
        /// </summary>
        public string promotionInfo { set; get; }
        /// <summary>
        /// 数量
        /// </summary>
        public decimal quantity { set; get; }
        /// <summary>
        /// 理论金额
        /// </summary>
        public decimal receivableAmount { set; get; }

        /// <summary>
        /// 商品简称
        /// </summary>
        public string shortName { get; set; }

        /// <summary>
        /// 显示序号
        /// </summary>
        public int showNumber { get; set; }
        /// <summary>
        /// 规格ID
        /// </summary>
        public long specId { set; get; }
        /// <summary>
        /// 规格名称
        /// </summary>
        public string specName { set; get; }
        /// <summary>
        /// 规格货号
        /// </summary>
        public string subNo { set; get; }
        /// <summary>
        /// 供应商ID
        /// </summary>
        public long supplierId { set; get; }
        /// <summary>
        /// 供应商名称
        /// </summary>
        public string supplierName { set; get; }
        /// <summary>
        /// 租户Id
        /// </summary>
        public long tenantId { set; get; }
        /// <summary>
        /// 单位ID
        /// </summary>
        public long unitId { set; get; }
        /// <summary>
        /// 单位名称
        /// </summary>
        public string unitName { set; get; }

        /// <summary>
        /// 会员经理激活方式
        /// </summary>
        public int managerType { set; get; }

        /// <summary>
        /// 称重方式
        /// </summary>
        public int weightWay { get; set; }

        /// <summary>
        /// 价格是否可变 商品的价格是否可以在销售时进行修改
        /// </summary>
        public int priceVolatile { set; get; }
        /// <summary>
        /// 促销订单记录
        /// </summary>
        public long promotionOrderId { get; set; }
        /// <summary>
        /// 促销类型
        /// SINGLE_PRICE-特价-单品 SINGLE_PRICE_SECOND-特价-第二件半价 SINGLE_PRICE_SECOND_DISCOUNT-特价-第二件打折 STANDARD-常规活动-单品满赠
        /// 不依托Plus收银的单品促销类型：NORMAL_DISCOUNT-单品折扣,
        /// 依托Plus收银的单品促销类型类型：PLUS_DISCOUNT-PLUS单品优惠 PLUS_SEASONAL_DISCOUNT-PLUS单品时令优惠 PLUS_STANDARD-PLUS单品满赠 COMPLETE_CASH-单品促销-完美现金
        /// </summary>
        public int promotionMode { set; get; }
        /// <summary>
        /// 促销订单详情记录Id
        /// </summary>
        public long promotionDetailId { get; set; }
        /// <summary>
        /// 手动确认的pis计划id
        /// </summary>
        public long plusSchemeId { set; get; }
        /// <summary>
        /// 是否plus
        /// </summary>
        public int isPlus { set; get; }
        /// <summary>
        /// 优先使用类型
        /// </summary>
        public int firstPreferentialType { set; get; }
        /// <summary>
        /// 后台价签优惠金额
        /// </summary>
        public decimal manualDiscountAmount { get; set; }
        /// <summary>
        /// 后台价签优惠比率
        /// </summary>
        public decimal manualDiscountRate { set; get; }

        /// <summary>
        /// 是否参与活动
        /// </summary>
        public bool activity { get; set; }

        /// <summary>
        /// 价签编号
        /// </summary>
        public long activityId { get; set; }

        /// <summary>
        /// 价签转码
        /// </summary>
        public int activityType { set; get; }

        /// <summary>
        /// 价签目录Id
        /// </summary>
        public long activityProductId { set; get; }

        /// <summary>
        /// 是否促销商品
        /// </summary>
        public bool promotion { get; set; }

        /// <summary>
        /// 会员价生效
        /// </summary>
        public bool memberVipPrice { get; set; }

        /// <summary>
        /// 厨房打印 0---未知 1--未出单 2--已出单 
        /// </summary>
        public int kitchenPrinting { get; set; }

    }
}
