using Cashier.Common.Enums;

namespace Cashier.Common.Model
{
    /// <summary>
    /// Query filter for offline orders, with dates passed as strings. There is no JsonProperty
    /// here, so each property name is the JSON key, and renaming one, such as OrderSourec, changes
    /// the payload.
    /// </summary>
    public class ToOffLineOrderListModel
    {
        /// <summary>
        /// 开始时间
        /// </summary>
        public string StartDateTime { get; set; }
        
        /// <summary>
        /// 结束时间
        /// </summary>
        public string EndDateTime { get; set; }
        
        /// <summary>
        /// 渠道
        /// </summary>
        public int OrderSourec { get; set; }
        
        /// <summary>
        /// 支付状态
        /// </summary>
        public string PayStatusEnum { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public string OrderStatusEnum { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }
        /// <summary>
        /// 支付方式 0-二维码支付   1-混合支付
        /// </summary>
        public PmSignType PmSignType { get; set; }
        /// <summary>
        /// 支付方式 0-购物车支付  1-快捷支付
        /// </summary>
        public PaySource PaySource { get; set; }
    }
}
