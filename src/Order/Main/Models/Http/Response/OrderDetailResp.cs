using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using PropertyChanged;
using Shared.Language.Strings;
using Order.Main.Enums;

namespace Order.Main.Models.Http.Response;

/// <summary>
/// 订单详情响应模型
/// </summary>
[AddINotifyPropertyChangedInterface]
public class OrderDetailResp
{
    /// <summary>
    /// 订单金额
    /// </summary>
    [JsonProperty("amt",NullValueHandling = NullValueHandling.Ignore)]
    public decimal Amt { get; set; }
    
    /// <summary>
    /// 收银员Id
    /// </summary>
    [JsonProperty("cashierId",NullValueHandling = NullValueHandling.Ignore)]
    public long? CashierId { get; set; }
    
    /// <summary>
    /// 收银员昵称
    /// </summary>
    [JsonProperty("cashierName",NullValueHandling = NullValueHandling.Ignore)]
    public string CashierName { get; set; }
    
    /// <summary>
    /// 下单人名字
    /// </summary>
    [JsonProperty("consumerName",NullValueHandling = NullValueHandling.Ignore)]
    public string ConsumerName { get; set; }
    
    /// <summary>
    /// 下单人号码
    /// </summary>
    [JsonProperty("consumerPhone",NullValueHandling = NullValueHandling.Ignore)]
    public string ConsumerPhone { get; set; }

    /// <summary>
    /// 优惠金额
    /// </summary>
    [JsonProperty("discAmt",NullValueHandling = NullValueHandling.Ignore)]
    public decimal? DiscAmt { get; set; }
    
    /// <summary>
    /// 优惠详情
    /// </summary>
    [JsonProperty("discDetailList",NullValueHandling = NullValueHandling.Ignore)]
    public List<DiscDetail> DiscDetailList { get; set; }
    
    /// <summary>
    /// 会员编码
    /// </summary>
    [JsonProperty("memberNo",NullValueHandling = NullValueHandling.Ignore)]
    public string MemberNo { get; set; }
    
    /// <summary>
    /// 会员积分(可用积分)
    /// </summary>
    [JsonProperty("memberPoints",NullValueHandling = NullValueHandling.Ignore)]
    public int MemberPoints { get; set; }

    /// <summary>
    /// 使用积分
    /// </summary>
    [JsonProperty("uesPoints",NullValueHandling = NullValueHandling.Ignore)]
    public int UesPoints { get; set; }
    
    /// <summary>
    /// 会员余额（本单可用余额）
    /// </summary>
    [JsonProperty("memberBalance",NullValueHandling = NullValueHandling.Ignore)]
    public decimal MemberBalance { get; set; }
    
    /// <summary>
    /// 赠送积分
    /// </summary>
    [JsonProperty("givePoints",NullValueHandling = NullValueHandling.Ignore)]
    public int GivePoints { get; set; }
    
    /// <summary>
    /// 赠送经验
    /// </summary>
    [JsonProperty("giveExperience",NullValueHandling = NullValueHandling.Ignore)]
    public int GiveExperience { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [JsonProperty("memo",NullValueHandling = NullValueHandling.Ignore)]
    public string Memo { get; set; }
    
    /// <summary>
    /// 订单号
    /// </summary>
    [JsonProperty("orderNo",NullValueHandling = NullValueHandling.Ignore)]
    public string OrderNo { get; set; }
    
    /// <summary>
    /// 订单来源：0线下收银客户端 1微信点单 2h5点单
    /// </summary>
    [JsonProperty("orderSource",NullValueHandling = NullValueHandling.Ignore)]
    public int OrderSource { get; set; }
    
    /// <summary>
    /// 订单来源名称
    /// </summary>
    [JsonProperty("orderSourceName",NullValueHandling = NullValueHandling.Ignore)]
    public string OrderSourceName { get; set; }
    
    /// <summary>
    /// 订单状态：0处理中，1已完成（订单完成），2挂单中
    /// </summary>
    [JsonProperty("orderStatus",NullValueHandling = NullValueHandling.Ignore)]
    public int OrderStatus { get; set; }
    
    /// <summary>
    /// 创建订单时间 yyyy-MM-dd HH:mm:ss
    /// </summary>
    [JsonProperty("orderTime",NullValueHandling = NullValueHandling.Ignore)]
    public string OrderTime { get; set; }
    
    /// <summary>
    /// 订单类型 1销售订单 2退货订单
    /// </summary>
    [JsonProperty("orderType",NullValueHandling = NullValueHandling.Ignore)]
    public int? OrderType { get; set; }
    
    /// <summary>
    /// 实付金额
    /// </summary>
    [JsonProperty("paidAmt",NullValueHandling = NullValueHandling.Ignore)]
    public decimal? PaidAmt { get; set; }
    
    /// <summary>
    /// 支付完成时间 yyyy-MM-dd HH:mm:ss
    /// </summary>
    [JsonProperty("completedTime",NullValueHandling = NullValueHandling.Ignore)]
    public string CompletedTime { get; set; }
    
    /// <summary>
    /// 收银流水列表
    /// </summary>
    [JsonProperty("payFlowList",NullValueHandling = NullValueHandling.Ignore)]
    public List<PayFlow> PayFlowList { get; set; }
    
    /// <summary>
    /// 收款状态 0未支付 1支付中 2支付失败 3已支付
    /// </summary>
    [JsonProperty("payStatus",NullValueHandling = NullValueHandling.Ignore)]
    public int PayStatus { get; set; }
    
    /// <summary>
    /// 支付状态陈述
    /// </summary>
    [JsonProperty("payStatusEnum",NullValueHandling = NullValueHandling.Ignore)]
    public string PayStatusEnum { get; set; }

    /// <summary>
    /// posNo,空字符串为来点订单,"自营外卖"
    /// </summary>
    [JsonProperty("posNo",NullValueHandling = NullValueHandling.Ignore)]
    public string PosNo { get; set; }
    
    /// <summary>
    /// 商品金额（其中不含打包车费金额）
    /// </summary>
    [JsonProperty("prodAmt",NullValueHandling = NullValueHandling.Ignore)]
    public decimal? ProdAmt { get; set; }
    
    /// <summary>
    /// 商品明细
    /// </summary>
    [JsonProperty("prodDetailList",NullValueHandling = NullValueHandling.Ignore)]
    public List<ProdDetail> ProdDetailList { get; set; }
    
    /// <summary>
    /// 订单对应所有退款商品明细
    /// </summary>
    [JsonProperty("prodDetailListForBack",NullValueHandling = NullValueHandling.Ignore)]
    public List<ProdDetailForBack> ProdDetailListForBack { get; set; }
    
    /// <summary>
    /// 订单商品数量
    /// </summary>
    [JsonProperty("prodNum",NullValueHandling = NullValueHandling.Ignore)]
    public decimal ProdNum { get; set; }
    
    /// <summary>
    /// 应收金额
    /// </summary>
    [JsonProperty("receiveAmt",NullValueHandling = NullValueHandling.Ignore)]
    public decimal? ReceiveAmt { get; set; }
    
    /// <summary>
    /// 退款订单号
    /// </summary>
    [JsonProperty("refundOrderNo",NullValueHandling = NullValueHandling.Ignore)]
    public string RefundOrderNo { get; set; }
    
    /// <summary>
    /// 退款订单时间 yyyy-MM-dd HH:mm:ss
    /// </summary>
    [JsonProperty("refundOrderTime",NullValueHandling = NullValueHandling.Ignore)]
    public string RefundOrderTime { get; set; }
    
    /// <summary>
    /// 退款实付金额
    /// </summary>
    [JsonProperty("refundPaidAmt",NullValueHandling = NullValueHandling.Ignore)]
    public decimal? RefundPaidAmt { get; set; }

    /// <summary>
    /// 退款收银流水列表
    /// </summary>
    [JsonProperty("refundPayFlowList",NullValueHandling = NullValueHandling.Ignore)]
    public List<PayFlow> RefundPayFlowList { get; set; }
    
    /// <summary>
    /// 本地销售订单对应所有退货订单商品明细
    /// </summary>
    [JsonProperty("refundProdDetailList",NullValueHandling = NullValueHandling.Ignore)]
    public List<ProdDetail> RefundProdDetailList { get; set; }
    
    /// <summary>
    /// 退货原因
    /// </summary>
    [JsonProperty("refundReason",NullValueHandling = NullValueHandling.Ignore)]
    public string RefundReason { get; set; }

    /// <summary>
    /// 退款订单状态 0未退款 1退款中 2已退款
    /// </summary>
    [JsonProperty("refundStatus",NullValueHandling = NullValueHandling.Ignore)]
    public int? RefundStatus { get; set; }
    
    /// <summary>
    /// 开票状态 1已开票 2未开票
    /// </summary>
    [JsonProperty("invStatus",NullValueHandling = NullValueHandling.Ignore)]
    public int InvStatus { get; set; }
    
    /// <summary>
    /// 门店Id
    /// </summary>
    [JsonProperty("storeId",NullValueHandling = NullValueHandling.Ignore)]
    public long? StoreId { get; set; }
    
    /// <summary>
    /// 门店名词
    /// </summary>
    [JsonProperty("storeName",NullValueHandling = NullValueHandling.Ignore)]
    public string StoreName { get; set; }
    
    /// <summary>
    /// 流水号
    /// </summary>
    [JsonProperty("traceNo",NullValueHandling = NullValueHandling.Ignore)]
    public string TraceNo { get; set; }
    
    /// <summary>
    /// 是否本地订单 本地订单交易完成会同步订单到云端 
    /// </summary>
    public bool IsLocal { get; set; }
    
    /// <summary>
    /// 本地订单同步状态 0:未同步 1:已同步
    /// </summary>
    public int LocalStatus { get; set; }
    
    /// <summary>
    /// 退货数量
    /// </summary>
    [DependsOn(nameof(RefundProdDetailList))]
    public int RefundNumb => GetTotalRefund();

    /// <summary>
    /// 开票退货类型
    /// </summary>
    [DependsOn("InvStatus")]
    public string InvStatusText => InvStatus == 0  ? Strings.退货退款 : Strings.仅退款;

    /// <summary>
    /// 控制订单是否显示流水开关
    /// </summary>
    public bool IsShowFlowList { get; set; }

    /// <summary>
    /// 是否显示收银员,有收银员或者收银员编号存在，则显示该信息
    /// </summary>
    [DependsOn("CashierId", "CashierName")]
    public bool IsShowCashierName => !(string.IsNullOrEmpty(CashierName) && CashierId == 0);

    /// <summary>
    /// Sums units across RefundProdDetailList for RefundNumb. Because of the DependsOn attribute,
    /// RefundNumb is re-announced only when the list property itself is assigned; adding or
    /// removing items in place sends no change to the view.
    /// </summary>
    private int GetTotalRefund()
    {
        var refundCount = 0;

        // A null list and an empty list both give 0.
        if (RefundProdDetailList != null)
        {
            foreach (var item in RefundProdDetailList)
            {
                // A line with WeightWay 1 adds exactly one, whatever its SaleQuantity, so a
                // SaleQuantity of 2.35 on such a line still counts as 1.
                if (item.WeightWay == 1)
                {
                    refundCount += 1;
                }
                else
                {
                    // Other lines add their SaleQuantity truncated toward zero with the sign
                    // dropped. So -2 and 3 add 5 in total, 1.9 adds 1 and -0.5 adds 0. A
                    // SaleQuantity outside the int range throws OverflowException at the cast.
                    refundCount += Math.Abs((int)item.SaleQuantity);
                }
            }
        }

        return refundCount;
    }

    /// <summary>
    /// 订单类型 枚举
    /// </summary>
    public OrderType OrderTypeEnum => OrderType switch
    {
        1 => Enums.OrderType.Sale,
        2 => Enums.OrderType.Refund,
        _ => Enums.OrderType.All
    };

    /// <summary>
    /// 订单渠道：0自营外卖 1美团 2抖音 3饿了么
    /// </summary>
    public int OrderChannel { get; set; }

    /// <summary>
    /// Values 4 and 5 are named here although the OrderChannel summary lists only 0 to 3. Any other
    /// value, negatives included, falls through to the unknown label.
    /// </summary>
    public string OrderChannelName => OrderChannel switch
    {
        0 => "自营外卖",
        1 => "美团",
        2 => "抖音",
        3 => "饿了么",
        4 => "京东秒送",
        5 => "扫贝外卖",
        _ => "未知"
    };

    /// <summary>
    /// 预订单类型:0非预订单 1普通预订单 2预售商品预订单
    /// </summary>
    public int ReservationType { get; set; }

    /// <summary>
    /// 预计到店(配送)时间:yyyy-MM-dd HH:mm:ss
    /// </summary>
    public string EstimateArrivalTime { get; set; }

    /// <summary>
    /// 用餐类型
    /// </summary>
    public int FoodType { get; set; }

    /// <summary>
    /// 收货人地址
    /// </summary>
    public string RecipientAddress { get; set; }

    /// <summary>
    /// 收货人姓名
    /// </summary>
    public string RecipientName { get; set; }

    /// <summary>
    /// 收货人电话号
    /// </summary>
    public string RecipientPhone { get; set; }

    /// <summary>
    /// 收货人电话号（脱敏）
    /// </summary>
    public string RecipientPhoneDesensitization { get; set; }

    /// <summary>
    /// 计算下单时间
    /// </summary>
    public string CalcOrderTime { get; set; }

    /// <summary>
    /// 是否退款订单
    /// </summary>
    [DependsOn(nameof(OrderType))]
    public bool IsRefund => OrderType == (int)Enums.OrderType.Refund;

    /// <summary>
    /// 是否含有退款标识
    /// </summary>
    [DependsOn(nameof(OrderType), nameof(RefundStatus))]
    public bool HasRefund => OrderType == (int)Enums.OrderType.Refund || (RefundStatus ?? 0) != 0;

    /// <summary>
    /// 显示申请退款按钮的条件：销售单 &&　非已退款 && 来自线下
    /// </summary>
    [DependsOn(nameof(OrderType), nameof(RefundStatus), nameof(OrderSource))]
    public bool ShowRefundButton => OrderType == (int)Enums.OrderType.Sale && RefundStatus != 2 && OrderSource != 6;

    /// <summary>
    /// 订单数量总数
    /// </summary>
    public decimal ProductCount => ProdNum;

    /// <summary>
    /// 退款金额
    /// </summary>
    [DependsOn(nameof(OrderStatus), nameof(ReceiveAmt), nameof(RefundPaidAmt))]
    public decimal? RefundAmt => OrderStatus == 0 ? ReceiveAmt : RefundPaidAmt;

    /// <summary>
    /// 实际支付金额 优先读取字段
    /// </summary>
    [DependsOn(nameof(OrderStatus), nameof(PaidAmt), nameof(PayFlowList), nameof(RefundPaidAmt))]
    public decimal? ActualPaidAmt => GetPaidAmt();

    /// <summary>
    /// 优先处理
    /// 计算实际支付金额：(用户实付金额 = 实收 - 退款) == 0 或 (用户实付金额 = 0 && 余额支付) & 流水号支付失败
    /// </summary>
    /// <returns></returns>
    private decimal? GetPaidAmt()
    {
        // decimal? subtraction is lifted, so if PaidAmt is null the result is null; a null
        // RefundPaidAmt counts as 0. For example, PaidAmt 50 and RefundPaidAmt 20 give 30, while
        // PaidAmt 50 with RefundPaidAmt null gives 50.
        decimal? amt = PaidAmt - (RefundPaidAmt ?? 0);

        // The difference above is computed first so that this block can replace it. Only
        // OrderStatus 4 skips the flow check and keeps the difference; every other status,
        // including 0, 1 and 2, goes through it.
        if (OrderStatus != 4)
        {
            // Only whether some flow has PmSign "06" matters, and the first one found is used. A
            // null or empty PayFlowList skips the override and leaves the difference unchanged.
            var balancePayFlowModel = PayFlowList?.FirstOrDefault(f => f.PmSign == "06");
            if (balancePayFlowModel != null)
            {
                // A matching flow forces the result to 0, whatever PaidAmt and RefundPaidAmt hold
                // and whatever else the flow carries. So PaidAmt 50 with such a flow shows 0, not
                // 50.
                amt = 0;
            }
        }

        // The result can be null. It is negative when RefundPaidAmt exceeds PaidAmt and the
        // override above did not apply, for example 20 - 30 = -10.
        return amt;
    }

    /// <summary>
    /// 订单图标
    /// </summary>
    public string OrderIcon { get; set; }

    /// <summary>
    /// 取餐码
    /// </summary>
    public string TakeNo { get; set; }

    /// <summary>
    /// 配送费
    /// </summary>
    public decimal DeliveryPaidAmt { get; set; }

    /// <summary>
    /// 操作人名称
    /// </summary>
    public string OpertionName { get; set; }

    /// <summary>
    /// 外部支付单号
    /// </summary>
    public string PayNo { get; set; }

    /// <summary>
    /// 是否显示优惠金额
    /// </summary>
    [DependsOn("DiscAmt")]
    public bool IsShowDiscAmt => DiscAmt > 0;


    /// <summary>
    /// 是否显示打印按钮
    /// </summary>
    public bool IsShowPrintBtn { get; set; } = true;

    /// <summary>
    /// 分享支付订单
    /// </summary>
    public bool IsSharePayOrder { get; set; }

    /// <summary>
    /// 分享码
    /// </summary>
    public bool IsShowShareCodeBtn { get; set; }

    /// <summary>
    /// 支付方式Id.0 线上预定没有传(分享赏金,转卡余额继续支付需要)
    /// </summary>
    public string PmSign { get; set; }

    /// <summary>
    /// 作废取消按钮
    /// </summary>
    public bool IsShowSharePayOrderCancel { get; set; }

    /// <summary>
    /// 分享订单作废取消发起方
    /// </summary>
    public string SharePayOrderCancelSource { get; set; }

    /// <summary>
    /// 剩余时长 00:00:00
    /// </summary>
    public string RemainingTime { get; set; }
}
