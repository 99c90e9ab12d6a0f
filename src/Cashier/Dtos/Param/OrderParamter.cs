using Infrastructure.DTO.Paramter;

namespace Cashier.Dtos.Param
{
    /// <summary>
    /// Order request from the till. IsQuickPay and IsN7 default to 0, so a request that leaves them
    /// out is treated as a normal payment. OrderChannel is a nullable string here but an int on
    /// SymeDorOrderDto.
    /// </summary>
    public class OrderParamter
    {
        /// <summary>
        /// 造单 包装费
        /// </summary>
        public decimal packageAmt { get; set; }
        /// <summary>
        /// 造单 订单号
        /// </summary>
        public string orderNo { get; set; }
        /// <summary>
        /// 订单类型
        /// </summary>
        public int OrderType { get; set; }
        /// <summary>
        /// TraceTime uses the same 14-digit yyyyMMddHHmmss form as SymeDorOrderDto.TraceTime.
        /// </summary>
        public string TraceNo { get; set; }
        public string TraceTime { get; set; }
        /// <summary>
        /// 行业外编码
        /// </summary>
        public string PmSign { get; set; }
        /// <summary>
        /// 就餐方式（0-堂食 1-外带）
        /// </summary>
        public int FoodType { get; set; }
        /// <summary>
        /// 造单 打包方式
        /// </summary>
        public int PackageType { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo { get; set; }

        /// <summary>
        /// Same member type as CreteFlowParam.memberInfo.
        /// </summary>
        public MemberDetailDto MemberInfo { get; set; }

        /// <summary>
        /// 取餐单 取餐号
        /// </summary>
        public string TakeNo { get; set; }

        /// <summary>
        /// 是否打印小票
        /// 0-不打印，1-打印
        /// </summary>
        public int SaleBillPrint { get; set; }
        /// <summary>
        /// 是否打印退货小票
        /// 0-不打印，1-打印
        /// </summary>
        public int RefundBillPrint { get; set; }

        /// <summary>
        /// 是否为快速支付 0=否 1=是  快速支付 指的是打单后直接扫或者刷卡 中间没产生查单交易
        /// </summary>
        public int IsQuickPay { get; set; } = 0;

        /// <summary>
        /// 退款 原订单号
        /// </summary>
        public string RefundOrderNo { get; set; }
        /// <summary>
        /// N7；0/null-普通type，1-n7类型支付
        /// </summary>
        public int IsN7 { get; set; } = 0;
        public decimal DeliveryPaidAmt { get; set; }

        /// <summary>
        /// 退款时交易时间
        /// </summary>
        public string RefundOrderTime { get; set; }


        /// <summary>
        /// 订单渠道
        /// OrderChannel
        /// </summary>
        public string? OrderChannel { get; set; }

        /// <summary>
        /// 订单来源
        /// </summary>
        public int OrderSource { get; set; }
    }
}
