using System.Collections.Generic;
using Order.Core.Enums;
using Order.Core.Models.TakeOrder.Response;
using Order.Main.Models.Http.Response;

namespace Order.Main.Models.TakeOrder
{
    /// <summary>
    /// No change notification here. The read-only properties are recomputed on every read, but
    /// nothing tells a bound view that they changed. ProductCount's cast from double throws
    /// OverflowException for NaN, infinity, or values outside decimal range.
    /// </summary>
    public class TakeOrderDetailModel
    {

        /// <summary>
        /// 成交商品明细内容
        /// </summary>
        public List<ProdDetail> ProdDetailList { get; set; }

        /// <summary>
        /// 退单商品明细
        /// </summary>
        public List<ProdDetail> RefundProdDetailList { get; set; }

        /// <summary>
        /// 退款支付流水明细
        /// </summary>
        public List<RefundPayDetail> RefundPayFlowList { get; set; }

        /// <summary>
        /// 退单编号列表
        /// </summary>
        public List<string> RefundOrderNoList { get; set; }

        /// <summary>
        /// 订单类型 1表示堂食 2表示冷链外卖 3表示面包店外卖 4表示团餐零售 5.代客点餐 6.预购提货
        /// </summary>
        public int? OrderType { get; set; }

        /// <summary>
        /// 预约类型 0即时单 1预约单[第三方订单才有指定配送时间] 【优选中的立即送达或指定时间送达，此时orderSource = 优选】
        /// </summary>
        public int ReservationType { get; set; }

        /// <summary>
        /// 预计送达时间 【第三方单才有， 09-12 20:00】
        /// </summary>
        public string EstimateArrivalTime { get; set; }

        /// <summary>
        /// 用餐类型 
        /// </summary>
        public int FoodType { get; set; }

        /// <summary>
        /// 订单编号，就算加了前缀，传回去还是原来的值
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 订单状态 4:待配送;8:配送中;10:确认送达 0：已作废
        /// </summary>
        public int OrderStatus { get; set; }

        /// <summary>
        /// 订单时间，取业务订单表order_time
        /// </summary>
        public string OrderTime { get; set; }

        /// <summary>
        /// 完成时间，取业务订单表completed_time
        /// </summary>
        public string CompletedTime { get; set; }

        /// <summary>
        /// 支付时间，取业务订单表pay_time
        /// </summary>
        public string PayTime { get; set; }

        /// <summary>
        /// 计算后的时间
        /// </summary>
        public string CalcOrderTime { get; set; }

        /// <summary>
        /// 取餐号
        /// </summary>
        public string TakeNo { get; set; }

        /// <summary>
        /// 订单icon
        /// </summary>
        public string OrderIcon { get; set; }

        /// <summary>
        /// 商品总数量（同订单明细的菜品数）
        /// </summary>
        public double ProdNum { get; set; }

        /// <summary>
        /// 退款状态
        /// </summary>
        public int RefundStatus { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Memo { get; set; }

        /// <summary>
        /// 已优惠总额
        /// </summary>
        public decimal Amt { get; set; }

        /// <summary>
        /// 实收总额
        /// </summary>
        public decimal PaidAmt { get; set; }

        /// <summary>
        /// 优惠总额
        /// </summary>
        public decimal DiscAmt { get; set; }

        /// <summary>
        /// 实收配送费
        /// </summary>
        public decimal DeliveryPaidAmt { get; set; }

        /// <summary>
        /// 收银员姓名
        /// </summary>
        public string CashierName { get; set; }

        /// <summary>
        /// 外部交易单号:美团对应美团单号，饿了美团对应饿了单号;只有deliveryTypeld类型为美团，饿了么，美团代金券，饿了么代金券时才会有外部交易单号
        /// </summary>
        public string OutTradeNo { get; set; }

        /// <summary>
        /// 关联的退单单号，有退单的时候才有
        /// </summary>
        public string RefundOrderNo { get; set; }

        /// <summary>
        /// 收件人姓名 外卖特有
        /// </summary>
        public string RecipientName { get; set; }

        /// <summary>
        /// 收件人手机号 外卖特有
        /// </summary>
        public string RecipientPhone { get; set; }

        /// <summary>
        /// 收件人手机号 脱敏后的手机号
        /// </summary>
        public string RecipientPhoneDesensitization { get; set; }

        /// <summary>
        /// 收件人地址 外卖特有
        /// </summary>
        public string RecipientAddress { get; set; }


        /// <summary>
        /// 退款简介内容
        /// </summary>
        public string RefundReason { get; set; }

        /// <summary>
        /// 订单渠道：大写 "美团","京东","饿了么","扫码点餐","小程序","APP"
        /// </summary>
        public string OrderChannel { get; set; }

        #region 只读属性

        /// <summary>
        /// 菜品数
        /// </summary>
        public decimal ProductCount => (decimal)ProdNum;

        /// <summary>
        /// 是否显示【退款】按钮 （非退款订单展示，退款订单、退款中隐藏）
        /// </summary>
        public bool ShowRefundButton => OrderType == (int)Enums.OrderType.Sale && RefundStatus != (int)RefundStatusEnum.Success;

        /// <summary>
        /// 是否进入过【退款界面】
        /// </summary>
        public bool IsRefund => RefundStatus != (int)RefundStatusEnum.None;

        /// <summary>
        /// 是否显示【优惠金额】（void -> 优惠金额）
        /// </summary>
        public bool IsShowDiscAmt => DiscAmt > 0;

        /// <summary>
        /// 是否显示【实收配送费】
        /// </summary>
        public bool IsShowDeliveryPaidAmt => DeliveryPaidAmt > 0;

        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal RefundAmt
        {
            get
            {
                // OrderStatus 0 (voided in the status list) refunds Amt. Any other status,
                // including values not in the list, refunds PaidAmt. With Amt 50 and PaidAmt 45, a
                // voided order gives 50 and any other gives 45.
                return OrderStatus != 0 ? PaidAmt : Amt;
            }
        }

        /// <summary>
        /// 退款金额，显示退款才进去订算
        /// </summary>
        public decimal RefundPaidAmt { get; set; }

        /// <summary>
        /// 实付总额
        /// </summary>
        public decimal SumPaidAmt
        {
            get
            {
                // Not clamped at zero: PaidAmt 50 with RefundPaidAmt 20 gives 30, but 30 with 45
                // gives -15.
                return PaidAmt - RefundPaidAmt;
            }
        }

        /// <summary>
        /// 是否显示【剩余时间】
        /// </summary>
        public bool IsShowRemainingTime => OrderStatus == 4 || RefundStatus == (int)RefundStatusEnum.Success;

        /// <summary>
        /// 下单类型 0.POS机 1.扫码点餐 2.小程序  3.APP 4京东, 5饿了么, 6美团, 7外送 8外卖 9商品售卖 10储值 11美团保险 13美团闪购 14 微商城
        /// </summary>
        public int OrderSource { get; set; }



        #endregion
    }

    /// <summary>
    /// 现在界面上，显示 扣除金额 列表为 hi
    /// </summary>
    public class TakeOrderDiscountItem
    {
        /// <summary>
        /// 活动Id，优惠类型为活动才会有值，[1：抹分，2：抹角，3：整单改价 4：减免，5：整单打折，6赠菜，7角 折] 
        /// </summary>
        public int? Id { get; set; }

        /// <summary>
        /// 优惠类型，1：手动优惠，2：美团优惠
        /// </summary>
        public Cashier.Common.Enums.DiscountObject DiscountType { get; set; }

        /// <summary>
        /// 折扣值(所以打折的地方包括UI铺的时候都需要除以10)
        /// </summary>
        public decimal DiscountRatio { get; set; }

        /// <summary>
        /// 优惠名称
        /// </summary>
        public string ActivityName { get; set; }

        /// <summary>
        /// Label for a discount row, computed on every read.
        /// </summary>
        public string Title
        {
            get
            {
                // With no Id the activity name is used. A null or empty name yields an empty
                // string, never null.
                if (Id == null)
                {
                    if (!string.IsNullOrEmpty(ActivityName))
                    {
                        return ActivityName;
                    }
                    return string.Empty;
                }

                // Ids outside 1–9, including 0 and negatives, fall through to the default label.
                switch (Id)
                {
                    case 1:
                        return "抹分";
                    case 2:
                        return "抹角";
                    case 3:
                        return "整单改价";
                    case 4:
                        return "减免";
                    case 5:
                        return "整单打折";
                    case 6:
                        return "赠菜";
                    case 7:
                        // DiscountRatio is stored at ten times the shown value, so 85 becomes
                        // "8.5折". N1 keeps one decimal and uses the current culture's separators.
                        return $"{DiscountRatio / 10:N1}折";
                    case 8:
                        return "减免";
                    case 9:
                        return "支付优惠";
                    default:
                        return "其他";
                }
            }
        }
    }
}
