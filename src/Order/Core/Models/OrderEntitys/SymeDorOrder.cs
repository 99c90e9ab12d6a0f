using CsvHelper.Configuration.Attributes;
using Newtonsoft.Json;
using Order.Core.Enums;
using Order.Infrastructure.Attr;

namespace Order.Core.Models.OrderEntitys
{
    /// <summary>
    /// 订单表
    /// </summary>
    [DownloadDataMeta(TableName = "symedor_order")]
    public class SymeDorOrder:OrderBase
    {
        #region Property
        [Name("id")]
        public long Id { get; set; }

        /// <summary>
        /// 品牌组Id
        /// </summary>
        [Name("brandGroupId")]
        public long BrandGroupId { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary>
        [Name("storeName")]
        public string StoreName { get; set; }

        /// <summary>
        /// 乐刷支付商户号
        /// </summary>
        [Name("lcpayMerchantNo")]
        public string LcpayMerchantNo { get; set; }

        /// <summary>
        /// 乐刷支付终端号
        /// </summary>
        [Name("lcpayTerminalNo")]
        public string LcpayTerminalNo { get; set; }

        /// <summary>
        /// 收银员Id
        /// </summary>
        [Name("cashierId")]
        public long CashierId { get; set; }

        /// <summary>
        /// 收银员名称
        /// </summary>
        [Name("cashierName")]
        public string CashierName { get; set; }

        /// <summary>
        /// 终端编码
        /// </summary>
        [Name("posNo")]
        public string PosNo { get; set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        [Name("orderNo")]
        public string OrderNo { get; set; }

        /// <summary>
        /// 退款订单编号
        /// </summary>
        [Name("refundOrderNo")]
        public string RefundOrderNo { get; set; }

        /// <summary>
        /// 终端订单流水号
        /// </summary>
        [Name("traceNo")]
        public string TraceNo { get; set; }

        /// <summary>
        /// 终端机器上生成的时间戳
        /// </summary>
        [Name("traceTime")]
        public string TraceTime { get; set; }

        /// <summary>
        /// 下单IP
        /// </summary>
        [Name("ipAddress")]
        public string IpAddress { get; set; }

        /// <summary>
        /// 收银员班次日结编号
        /// </summary>
        [Name("shiftNo")]
        public string ShiftNo { get; set; }

        /// <summary>
        /// 订单渠道
        /// </summary>
        [Name("orderChannel")]
        public int OrderChannel { get; set; }

        /// <summary>
        /// 渠道来源
        /// </summary>
        [Name("orderSource")]
        public int OrderSource { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        [Name("orderStatus")]
        public int OrderStatus { get; set; }

        /// <summary>
        /// 下单时间
        /// </summary>
        [Name("orderTime")]
        public string OrderTime { get; set; }

        /// <summary>
        /// 业务日期
        /// </summary>
        [Name("businessDate")]
        public string BusinessDate { get; set; }

        /// <summary>
        /// 支付时间
        /// </summary>
        [Name("payTime")]
        public string PayTime { get; set; }

        /// <summary>
        /// 订单完成时间
        /// </summary>
        [Name("completedTime")]
        public string CompletedTime { get; set; }

        /// <summary>
        /// 订单应付总额
        /// </summary>
        [Name("amt")]
        public decimal Amt { get; set; }

        /// <summary>
        /// 总优惠金额
        /// </summary>
        [Name("discAmt")]
        public decimal DiscAmt { get; set; }

        /// <summary>
        /// 订单实付总金额
        /// </summary>
        [Name("paidAmt")]
        public decimal PaidAmt { get; set; }

        /// <summary>
        /// 订单实收金额
        /// </summary>
        [Name("receiveAmt")]
        public decimal ReceiveAmt { get; set; }

        /// <summary>
        /// 商品应付金额
        /// </summary>
        [Name("prodAmt")]
        public decimal ProdAmt { get; set; }

        /// <summary>
        /// 商品实付金额
        /// </summary>
        [Name("prodPaidAmt")]
        public decimal ProdPaidAmt { get; set; }

        /// <summary>
        /// 打包费应付金额
        /// </summary>
        [Name("packageAmt")]
        public decimal PackageAmt { get; set; }

        /// <summary>
        /// 打包费实付金额
        /// </summary>
        [Name("packagePaidAmt")]
        public decimal PackagePaidAmt { get; set; }

        /// <summary>
        /// 商品总件数
        /// </summary>
        [Name("prodNum")]
        public decimal ProdNum { get; set; }

        /// <summary>
        /// 会员编号
        /// </summary>
        [Name("memberNo")]
        public string MemberNo { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        [Name("memberCardNo")]
        public string MemberCardNo { get; set; }

        /// <summary>
        /// 会员余额
        /// </summary>
        [Name("memberBalance")]
        public decimal MemberBalance { get; set; }

        /// <summary>
        /// 会员积分值
        /// </summary>
        [Name("memberPoints")]
        public int MemberPoints { get; set; }

        /// <summary>
        /// 使用积分值
        /// </summary>
        [Name("uesPoints")]
        public int UesPoints { get; set; }

        /// <summary>
        /// 赠送积分值
        /// </summary>
        [Name("givePoints")]
        public int GivePoints { get; set; }

        /// <summary>
        /// 赠送经验值
        /// </summary>
        [Name("giveExperience")]
        public int GiveExperience { get; set; }

        /// <summary>
        /// 会员名称
        /// </summary>
        [Name("consumerName")]
        public string ConsumerName { get; set; }

        /// <summary>
        /// 会员手机号
        /// </summary>
        [Name("consumerPhone")]
        public string ConsumerPhone { get; set; }

        /// <summary>
        /// 微信OpenId
        /// </summary>
        [Name("openId")]
        public string OpenId { get; set; }

        /// <summary>
        /// 小程序用户Id
        /// </summary>
        [Name("miniUserId")]
        public long MiniUserId { get; set; }

        /// <summary>
        /// 付款方式
        /// </summary>
        [Name("payType")]
        public string PayType { get; set; }

        /// <summary>
        /// 标记
        /// </summary>
        [Name("pmSign")]
        public string PmSign { get; set; }

        /// <summary>
        /// 支付状态
        /// </summary>
        [Name("payStatus")]
        public int PayStatus { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [Name("memo")]
        public string Memo { get; set; }

        /// <summary>
        /// 退款状态
        /// </summary>
        [Name("refundStatus")]
        public int RefundStatus { get; set; }

        /// <summary>
        /// 退款时间
        /// </summary>
        [Name("refundOrderTime")]
        public string RefundOrderTime { get; set; }

        /// <summary>
        /// 退款实付总额
        /// </summary>
        [Name("refundPaidAmt")]
        public decimal RefundPaidAmt { get; set; }

        /// <summary>
        /// 退款效益总金额
        /// </summary>
        [Name("refundProdPaidAmt")]
        public decimal RefundProdPaidAmt { get; set; }

        /// <summary>
        /// 退款打包费总金额
        /// </summary>
        [Name("refundPackagePaidAmt")]
        public decimal RefundPackagePaidAmt { get; set; }

        /// <summary>
        /// 退款商品总件数
        /// </summary>
        [Name("refundQuantity")]
        public decimal RefundQuantity { get; set; }

        /// <summary>
        /// 退款原因
        /// </summary>
        [Name("refundReason")]
        public string RefundReason { get; set; }

        /// <summary>
        /// 创建用户
        /// </summary>
        [Name("createUser")]
        public string CreateUser { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [Name("createDate")]
        public string CreateDate { get; set; }

        /// <summary>
        /// 最后更新用户
        /// </summary>
        [Name("modifyUser")]
        public string ModifyUser { get; set; }

        /// <summary>
        /// 最后更新时间
        /// </summary>
        [Name("modifyDate")]
        public string ModifyDate { get; set; }

        /// <summary>
        /// 出品类型：0热食、1冷食\n”
        /// </summary>
        [Name("foodType")]
        public int FoodType { get; set; }

        /// <summary>
        /// 收银员确认订单时间
        /// </summary>
        [Name("confirmTime")]
        public string ConfirmTime { get; set; }

        /// <summary>
        /// 操作人关闭订单时间
        /// </summary>
        [Name("closeTime")]
        public string CloseTime { get; set; }

        /// <summary>
        /// 制作完成时间
        /// </summary>
        [Name("prodCplTime")]
        public string ProdCplTime { get; set; }

        /// <summary>
        /// 取餐时间"
        /// </summary>
        [Name("pickUpTime")]
        public string PickUpTime { get; set; }

        /// <summary>
        /// 打包方式“0自取 1外送”
        /// </summary>
        [Name("packageType")]
        public int PackageType { get; set; }

        /// <summary>
        /// 门店取餐号
        /// </summary>
        [Name("takeNo")]
        public string TakeNo { get; set; }

        /// <summary>
        /// 平台优惠金额
        /// </summary>
        [Name("discStoreAmt")]
        public decimal DiscStoreAmt { get; set; }

        /// <summary>
        /// 平台服务费
        /// </summary>
        [Name("serviceAmt")]
        public decimal ServiceAmt { get; set; }

        /// <summary>
        /// 配送费收取总额
        /// </summary>
        [Name("deliveryAmt")]
        public decimal DeliveryAmt { get; set; }

        /// <summary>
        /// 配送费优惠总额
        /// </summary>
        [Name("deliveryPaidAmt")]
        public decimal DeliveryPaidAmt { get; set; }

        /// <summary>
        /// 其他费用(商品餐盒费)
        /// </summary>
        [Name("otherAmt")]
        public decimal OtherAmt { get; set; }

        /// <summary>
        /// 其他费用优惠总价
        /// </summary>
        [Name("otherPaidAmt")]
        public decimal OtherPaidAmt { get; set; }

        /// <summary>
        /// 是否需要发票（0不需要1电子2纸质）
        /// </summary>
        [Name("sqtNeedInvoice")]
        public int SqtNeedInvoice { get; set; }

        /// <summary>
        /// 是否低收入优惠0不是1是
        /// </summary>
        [Name("lowIncome")]
        public int LowIncome { get; set; }

        /// <summary>
        /// 收货人姓名
        /// </summary>
        [Name("recipientName")]
        public string RecipientName { get; set; }

        /// <summary>
        /// 收货人手机号
        /// </summary>
        [Name("recipientPhone")]
        public string RecipientPhone { get; set; }

        /// <summary>
        /// 收货人手机号(脱敏)
        /// </summary>
        [Name("recipientPhoneDesensitization")]
        public string RecipientPhoneDesensitization { get; set; }

        /// <summary>
        /// 收货地址
        /// </summary>
        [Name("recipientAddress")]
        public string RecipientAddress { get; set; }

        /// <summary>
        /// 配送方式：“3平台 4门店”
        /// </summary>
        [Name("deliveryType")]
        public int DeliveryType { get; set; }

        /// <summary>
        /// 预约类型：0非预定单 1预定单
        /// </summary>
        [Name("reservationType")]
        public int ReservationType { get; set; }

        /// <summary>
        /// 预计送达时间
        /// </summary>
        [Name("estimateArrivalTime")]
        public string EstimateArrivalTime { get; set; }

        /// <summary>
        /// 配送单状态："1等待骑手接单、4骑手到店、5配送中、6配送完成、7取消配送、9呼叫系统人工配送"
        /// </summary>
        [Name("deliveryStatus")]
        public int DeliveryStatus { get; set; }

        /// <summary>
        /// 退款实收总额
        /// </summary>
        [Name("refundReceiveAmt")]
        public decimal RefundReceiveAmt { get; set; }

        /// <summary>
        /// 退款配送费优惠总额
        /// </summary>
        [Name("refundDeliveryPaidAmt")]
        public decimal RefundDeliveryPaidAmt { get; set; }

        /// <summary>
        /// 退款其他费用优惠总额
        /// </summary>
        [Name("refundOtherPaidAmt")]
        public decimal RefundOtherPaidAmt { get; set; }

        /// <summary>
        /// 退款堂食费用优惠总额
        /// </summary>
        [Name("refundTablePaidAmt")]
        public decimal RefundTablePaidAmt { get; set; }

        /// <summary>
        /// 渠道商应用Id
        /// </summary>
        [Name("channelAppId")]
        public string ChannelAppId { get; set; }

        /// <summary>
        /// 渠道商门店Id
        /// </summary>
        [Name("channelStoreId")]
        public string ChannelStoreId { get; set; }

        /// <summary>
        /// 渠道商订单编 号
        /// </summary>
        [Name("channelOrderNo")]
        public string ChannelOrderNo { get; set; }

        /// <summary>
        /// 操作员ID
        /// </summary>
        [Name("operatorId")]
        public long OperatorId { get; set; }

        /// <summary>
        /// 操作员名称
        /// </summary>
        [Name("operatorName")]
        public string OperatorName { get; set; }

        /// <summary>
        /// 订单提醒：0未提醒，1已提醒",
        /// </summary>
        [Name("reminder")]
        public int Reminder { get; set; }

        /// <summary>
        /// 订单本地处理状态：0未处理，1已处理
        /// </summary>
        [Name("localStatus")]
        public int LocalStatus { get; set; }
        #endregion
    }

}
