namespace Cashier.Dtos.Order
{
    public class SymeDorOrderDto : OrderBaseEntityDto
    {
        /// <summary>
        /// 超值通通联LCPAY 商户号
        /// </summary>
        public string LcpayMerchantNo { get; set; }

        /// <summary>
        /// 商户终端机号
        /// </summary>
        public string LcpayTerminalNo { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 系统流水号
        /// </summary>
        public string TraceNo { get; set; }

        /// <summary>
        /// 系统流水时间
        /// yyyyMMddHHmmss
        /// </summary>
        public string TraceTime { get; set; }

        /// <summary>
        /// 订单下单IP
        /// </summary>
        public string? IpAddress { get; set; }

        /// <summary>
        /// 班次号
        /// </summary>
        public long ShiftId { get; set; }

        /// <summary>
        /// 班次代码
        /// </summary>
        public string ShiftNo { get; set; }

        /// <summary>
        /// 班次名
        /// </summary>
        public string ShiftName { get; set; }

        /// <summary>
        /// 订单类型：堂食(1)/外送(2)/自取(3)/营销会议(4)/其他(0) 
        /// </summary>
        public int OrderChannel { get; set; }

        /// <summary>
        /// 订单来源: 门店(0) / 美团(1) /饿了吗(2) /微信小程序(3) / 百度(4)
        /// </summary>
        public int OrderSource { get; set; }

        /// <summary>
        /// 订单状态: 已接单(1)/已拒绝(2)/已取消(3)/自动审核(4)
        /// </summary>
        public int OrderStatus { get; set; }

        /// <summary>
        /// 订单交易时间
        /// </summary>
        public string OrderTime { get; set; }

        /// <summary>
        /// 订单金额(应收金额) = (菜品标准价+包装费标准价) - discAmt(订单折扣金额) + otherAmt(其他类型活动产生的费用)+serviceAmt(服务费)；
        /// 包括优惠 org表中受理原价减去折扣（消费者实际产生金额）
        /// 表示该笔订单交易应付（受理）总金额
        /// 计算公式：应收金额 == 菜品支付总额 +包装费支付总额
        /// </summary>
        public decimal Amt { get; set; }

        /// <summary>
        /// 订单折扣金额 == 菜品总折扣+包装费总折扣
        /// 计算公式：DiscAmt == 菜品小记总折扣+包装费小记总折扣
        /// </summary>
        public decimal DiscAmt { get; set; }

        /// <summary>
        /// 退款金额 = 菜品退款总金额 + 包装费退款总金额
        /// 退货时退款实付金额
        /// </summary>
        public decimal ReceiveAmt { get; set; }

        /// <summary>
        /// 实际支付总额 = 菜品+包装费的支付总金额
        /// 计算公式：实收金额 == 菜品支付总额 +包装费支付总额
        /// </summary>
        public decimal PaidAmt { get; set; }

        /// <summary>
        /// 菜品-标准价 = 菜品销售金额 (所有菜品标注的价格,不含力度折扣)
        /// 计算公式：菜品标准价 == 菜品数量 *菜品单价
        /// 如果没有折扣 菜品标准价  == 菜品支付总额
        /// </summary>
        public decimal ProdAmt { get; set; }

        /// <summary>
        /// 菜品支付总额 =0+SUM(菜品小记)
        /// 计算公式：菜品支付总额 = Sum(菜品实付单价 * 菜品实际销售数量 )
        /// </summary>
        public decimal ProdPaidAmt { get; set; }

        /// <summary>
        /// 包装费标准价 = SUM(也打包费单价 * 内部菜品件数）小计
        /// </summary>
        public decimal PackageAmt { get; set; }

        /// <summary>
        /// 包装费的实际付款总额
        /// 包装费支付总额
        /// </summary>
        public decimal PackagePaidAmt { get; set; }

        /// <summary>
        /// 菜品种类个数
        /// </summary>
        public decimal ProdNum { get; set; }

        /// <summary>
        /// 临时变量-造单录入金额
        /// </summary>
        public decimal Malingamount { get; set; }

        /// <summary>
        /// 订单付款渠道：微信(WeChat);支付宝(Alipay);会员余额(VIPBalance);备用金(ReservedPetty);
        /// 商场E卡(MallE);唱吧(Changba);银行卡(BankCard);美团(Meituan);小程序(XcxPlatform);
        /// 模拟(MockStatus)
        /// </summary>
        public string PayType { get; set; }

        /// <summary>
        /// LCPay 行业外编码
        /// </summary>
        public string PmSign { get; set; }

        /// <summary>
        /// 订单支付状态: 1已支付,2未支付(已接单),3申请退款,4已退款,5支付异常,6退款异常,7退款撤回,8支付超时,9已取消
        /// </summary>
        public int PayStatus { get; set; }

        /// <summary>
        /// 交易时间
        /// </summary>
        public string PayTime { get; set; }

        /// <summary>
        /// 完成时间 == 支付中取的是支付完成时间 之外其他取的不是
        /// </summary>
        public string CompletedTime { get; set; }

        /// <summary>
        /// 会员账号
        /// </summary>
        public string MemberNo { get; set; }

        /// <summary>
        /// 会员卡号
        /// </summary>
        public string MemberCardNo { get; set; }

        /// <summary>
        /// 会员余额
        /// </summary>
        public decimal MemberBalance { get; set; }

        /// <summary>
        /// 会员积分
        /// </summary>
        public int MemberPoints { get; set; }

        /// <summary>
        /// 天天特价等类型菜品使用的积分
        /// 如果没有打-1
        /// </summary>
        public int UesPoints { get; set; }

        /// <summary>
        /// 消费赠送的积分
        /// 如果没有打-1
        /// </summary>
        public int GivePoints { get; set; }

        /// <summary>
        /// 赠送的经验值
        /// 如果没有打-1
        /// </summary>
        public int GiveExperience { get; set; }

        /// <summary>
        /// 会员姓名
        /// </summary>
        public string ConsumerName { get; set; }

        /// <summary>
        /// 使用的会员登录手机号
        /// 门店订单下单会员先用手机
        /// </summary>
        public string ConsumerPhone { get; set; }

        /// <summary>
        /// 下单的小程序会员账号open_id
        /// </summary>
        public string OpenId { get; set; }

        /// <summary>
        /// 下单的小程序会员账户ID
        /// </summary>
        public long MiniUserId { get; set; }

        /// <summary>
        /// 退货订单编号
        /// </summary>
        public string RefundOrderNo { get; set; }

        /// <summary>
        /// 退货时间
        /// </summary>
        public string RefundOrderTime { get; set; }

        /// <summary>
        /// 退货总数量
        /// </summary>
        public decimal RefundQuantity { get; set; }

        /// <summary>
        /// 退款实付金额总数:退款总额
        /// </summary>
        public decimal RefundPaidAmt { get; set; }

        /// <summary>
        /// 退菜品的实付总金额(0+SUM(退菜品小记金额))
        /// </summary>
        public decimal RefundProdPaidAmt { get; set; }

        /// <summary>
        /// 退款包装费总金额
        /// </summary>
        public decimal RefundPackagePaidAmt { get; set; }

        /// <summary>
        /// 退货原因描述
        /// </summary>
        public string RefundReason { get; set; }

        /// <summary>
        /// 退货状态:未退(0);部分退(1); 全退(2);
        /// </summary>
        public int RefundStatus { get; set; }

        /// <summary>
        /// 上传错误提示: 待处理(1) 成功(2) 403-错误的订单号 404-账号不存在 500-token生成失败 502-响应异常 401-小程序Token过期 511-第三方订单上传异常
        /// </summary>
        public string UploadMessage { get; set; }

        /// <summary>
        /// 订单业务日期(根据【配置项3F232339-E51E-4301-BAB1-981A51700072】当前门店的kcdate值来做判断)
        /// 11点之前，统计业务日期为前一天；11点之后点早餐的统计为下一天
        /// </summary>
        public string BusinessDate { get; set; }

        /// <summary>>
        /// 其他说明
        /// </summary>
        public string Memo { get; set; }

        /// <summary>
        /// CreateDate and ModifyDate are strings, so they carry whatever format the writer used.
        /// </summary>
        public string CreateUser { get; set; }

        public string CreateDate { get; set; }
        public string ModifyUser { get; set; }

        public string ModifyDate { get; set; }

        /// <summary>
        /// 就餐方式  (1堂食,2外带)
        /// </summary>
        public int FoodType { get; set; }

        /// <summary>
        /// 确认时间
        /// </summary>
        public string ConfirmTime { get; set; }

        /// <summary>
        /// 打印时间
        /// </summary>
        public string CloseTime { get; set; }

        /// <summary>
        /// 制餐完成时间
        /// </summary>
        public string ProdCplTime { get; set; }

        /// <summary>
        /// 取餐时间
        /// </summary>
        public string PickUpTime { get; set; }

        /// <summary>
        /// 打包方式	1-个别打包 2-整单打包
        /// </summary>
        public int PackageType { get; set; }

        /// <summary>
        /// 取餐号
        /// </summary>
        public string TakeNo { get; set; }

        public decimal DiscStoreAmt { get; set; }

        /// <summary>
        /// 服务费
        /// </summary>
        public decimal ServiceAmt { get; set; }

        /// <summary>
        /// 配送费
        /// </summary>
        public decimal DeliveryAmt { get; set; }

        /// <summary>
        /// 配送费支付总额
        /// 实际支付配送费小记总额
        /// </summary>
        public decimal DeliveryPaidAmt { get; set; }

        /// <summary>
        /// 其他费用（其它费用指的是不属于菜品/包装费的费用，如平台“其它”订单费用）
        /// 其他费用 标准价
        /// 其他费用,指的是不属于菜品/包装费的费用，如平台“其它”订单费用）
        /// 其他费用指 就是 （堂吃人数*桌位费+沙拉超时费+餐具费+服务费+配送费）
        /// </summary>
        public decimal OtherAmt { get; set; }

        /// <summary>
        /// 其他费用（其它费用指的是不属于菜品/包装费的费用，如平台“其它”订单费用）
        /// 其他费用支付金额，比如美团“其它”订单费用
        /// 其他费用 标准价
        /// 其他费用,指的是不属于菜品/包装费的费用，如平台“其它”订单费用）
        /// 其他费用指 就是 （堂吃人数*桌位费+沙拉超时费+餐具费+服务费+配送费）
        /// </summary>
        public decimal OtherPaidAmt { get; set; }

        /// <summary>
        /// 是否需要发票_外送	1-开发票
        /// </summary>
        public int SqtNeedInvoice { get; set; }

        /// <summary>
        /// 是否是低价商品 0-非 1是 n7系统使用
        /// </summary>
        public int LowIncome { get; set; }

        /// <summary>
        /// 送餐地址_收货人名称
        /// </summary>
        public string RecipientName { get; set; }

        /// <summary>
        /// 送餐地址_收货人电话
        /// </summary>
        public string? RecipientPhone { get; set; }

        /// <summary>
        /// 送餐地址_收货人电话脱敏
        /// </summary>
        public string? RecipientPhoneDesensitization { get; set; }

        /// <summary>
        /// 送餐地址_收货地址
        /// </summary>
        public string? RecipientAddress { get; set; }

        /// <summary>
        /// 配送模式 0-门店配送 1-第三方物流
        /// </summary>
        public int DeliveryType { get; set; }

        /// <summary>
        /// 预约时间  (0-即时 1-预约)
        /// </summary>
        public int ReservationType { get; set; }

        /// <summary>
        /// 预计送达时间
        /// </summary>
        public string? EstimateArrivalTime { get; set; }

        /// <summary>
        /// 配送状态:待取餐8、配送中(待投递9),40==已完成
        /// </summary>
        public int DeliveryStatus { get; set; }

        /// <summary>
        /// 退款实付比	退款金额 =（totalQuantity购买件数-refundQuantity退货件数）* （ake制作时间-prepPrice包装费单价）+ takeHcp包装费单价
        /// </summary>
        public decimal RefundReceiveAmt { get; set; }

        /// <summary>
        /// 退款实付比	
        /// </summary>
        public decimal RefundDeliveryPaidAmt { get; set; }

        /// <summary>
        /// 退款实付比	
        /// </summary>
        public decimal RefundOtherPaidAmt { get; set; }

        /// <summary>
        /// 退餐位费各渠道退餐位费算法 == prepHcp x 退款实付比
        /// </summary>
        public decimal RefundTablePaidAmt { get; set; }

        /// <summary>
        /// 调用平台AppId
        /// </summary>
        public string? ChannelAppId { get; set; }

        /// <summary>
        /// 渠道门店Id
        /// </summary>
        public string? ChannelStoreId { get; set; }

        /// <summary>
        /// 渠道订单号
        /// </summary>
        public string? ChannelOrderNo { get; set; }

        /// <summary>
        /// 人员ID
        /// </summary>
        public long OperatorId { get; set; }

        /// <summary>
        /// 人员
        /// </summary>
        public string? OperatorName { get; set; }

        /// <summary>
        /// 美团/饿了么加菜: yes 1 , no 0	
        /// </summary>
        public int Reminder { get; set; } = 0;

        /// <summary>
        /// 离线状态
        /// </summary>
        public int LocalStatus { get; set; }

        /// <summary>
        /// 订单类型
        /// 订单类型：0-堂吃 1-自取 2-预约自取 3-预约手机下单 4-火锅 5-小程序堂食 6-小程序自取 7-小程序预约自取 8-小程序预约手机下单 9-赊单 11-后台草稿订单 12-收银端点单
        /// </summary>
        public int OrderType { get; set; }

        /// <summary>
        /// 用户是否确认账单为快速支付
        /// </summary>
        public bool IsQuickOrder { get; set; }

        /// <summary>
        /// 找零金额
        /// </summary>
        public decimal ChangeAmount { get; set; }

        /// <summary>
        /// 商户交易单号(条码支付码)
        /// </summary>
        public string? PayCode { get; set; }
        /// <summary>
        /// 是否是手机预结账（1-是 0-不是）
        /// </summary>
        public bool HasMobilePay { get; set; }

        /// <summary>
        /// 是否离线单（1-离线单 0-正常单，针对慧收银订单回传是否为离线单信息使用）
        /// </summary>
        public bool IsOfflineOrder { get; set; }

        /// <summary>
        /// 被扫已完成支付后分享码-地址
        /// </summary>
        public string? SharePayCodeUrl { get; set; }
    }

    /// <summary>
    /// Extension row for an order, matched by OrderNo. Its OrderStatus adds 5 (auto-accept
    /// succeeded) and 33 (partial payment) to the codes on SymeDorOrderDto.OrderStatus. Code 4 means
    /// auto-accept here but auto-review there, so the two fields are not interchangeable.
    /// IsQuickPay, IsCashierSure and IsN7 are ints 0 or 1, while CreteFlowParam carries IsN7 as a
    /// bool. SharePayCodeUrl also exists on SymeDorOrderDto, and nothing here keeps the two equal.
    /// </summary>
    public class SymeDorOrderExtDto
    {
        /// <summary>
        /// 订单扩展Id
        /// </summary>
       public long Id { get; set; }
       /// <summary>
       /// 订单编号
       /// </summary>
       public string OrderNo { get; set; }
       /// <summary>
       /// 是否为快速支付 0=否 1=是  快速支付 指的是打单后直接扫或者刷卡 中间没产生查单交易
       /// </summary>
       public int IsQuickPay { get; set; }
       /// <summary>
       /// 订单状态 已接单(1),已拒绝(2),已取消(3),自动接单(4) ,自动接单成功(5),部分支付(33)
       /// </summary>
       public int OrderStatus { get; set; }
       /// <summary>
       /// 是否已收款确认：0:为未确认，1:已确认
       /// </summary>
       public int IsCashierSure { get; set; }
        /// <summary>
        /// 慧收银保存的支付方式信息
        /// </summary>
        public string? ThridPayContent { get; set; }
       /// <summary>
       /// N7；0/null-普通type，1-n7类型支付
       /// </summary>
       public int IsN7 { get; set; }
       /// <summary>
       /// 被扫已完成支付后分享码-地址
       /// </summary>
       public string? SharePayCodeUrl { get; set; }
       /// <summary>
       /// 未知返回结果标记
       /// </summary>
       public int UnknownResultFlag { get; set; }
    }
}
