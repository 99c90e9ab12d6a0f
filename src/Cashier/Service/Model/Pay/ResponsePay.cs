namespace Cashier.Service.Model.Pay
{
    /// <summary>
    /// Adds return_code, return_msg, result_code, trace_no and key_sign from PayResBase. Money
    /// fields are strings in fen, so total_fee "1050" means 10.50 yuan and must be parsed before
    /// any arithmetic. The int fields experience and score fall back to 0 when no value is set.
    /// </summary>
    public class ResponsePay : PayResBase
    {
        /// <summary>
        /// 支付方式
        /// </summary>
        public string pay_type { get; set; }

        /// <summary>
        /// 商户名
        /// </summary>
        public string merchant_name { get; set; }

        /// <summary>
        /// 商户号
        /// </summary>
        public string merchant_no { get; set; }

        /// <summary>
        /// 上送中的pos的ID
        /// </summary>
        public string terminal_id { get; set; }

        /// <summary>
        /// 终端交易流水号
        /// </summary>
        public string terminal_trace { get; set; }
        /// <summary>
        /// 终端交易时间
        /// </summary>
        public string terminal_time { get; set; }

        /// <summary>
        /// 总金额(分)
        /// </summary>
        public string total_fee { get; set; }
        /// <summary>
        /// 退款金额
        /// </summary>
        public string refund_fee { get; set; }
        /// <summary>
        /// 交易完成时间
        /// </summary>
        public string end_time { get; set; }
        /// <summary>
        /// 商户订单号
        /// </summary>
        public string out_trade_no { get; set; }
        /// <summary>
        /// 微信或支付宝服务商订单号
        /// </summary>
        public string channel_order_no { get; set; }

        /// <summary>
        /// 微信或支付宝交易号
        /// </summary>
        public string channel_trade_no { get; set; }
        /// <summary>
        /// 交易状态
        /// </summary>
        public string trade_state { get; set; }
        /// <summary>
        /// 支付渠道方用户标示
        /// </summary>
        public string user_id { get; set; }
        /// <summary>
        /// 附加数据
        /// </summary>
        public string attach { get; set; }

        /// <summary>
        /// 付款实际金额(分)
        /// </summary>
        public string receipt_fee { get; set; }

        /// <summary>
        /// Pos交易流水号(原样返回)
        /// </summary>
        public string pay_trace { get; set; }
        /// <summary>
        /// Pos交易网络返回时间(原样返回)
        /// </summary>
        public string pay_time { get; set; }

        /// <summary>
        /// Pos交易网络返回码(原样返回)
        /// </summary>
        public string pay_status_code { get; set; }
        /// <summary>
        /// Pos交易网络返回信息(原样返回)
        /// </summary>
        public string pay_status_msg { get; set; }
        /// <summary>
        /// 系统退款单号（退款时返回）
        /// </summary>
        public string out_refund_no { get; set; }
        /// <summary>
        /// 原订单号
        /// </summary>
        public string orig_trade_no { get; set; }

        /// <summary>
        /// 叫卡信息 默认“”
        /// </summary>
        public string coupon_list { get; set; }

        /// <summary>
        /// 实体销售总金额
        /// </summary>
        public string order_amount { get; set; }

        /// <summary>
        /// 线上订单支付金额
        /// </summary>
        public string final_amount { get; set; }
        
        /// <summary>
        /// 线上订单号
        /// </summary>
        public string final_no { get; set; }

        /// <summary>
        /// 交易单号
        /// </summary>
        public string trade_no { get; set; }

        /// <summary>
        /// 结算交易流水号
        /// </summary>
        public string cy_terminal_trace { get; set; }
        /// <summary>
        /// 结算终端交易时间
        /// </summary>
        public string cy_terminal_time { get; set; }

        /// <summary>
        /// 消费获得的经验值
        /// </summary>
        public int experience { get; set; }
        /// <summary>
        /// 消费获得的积分
        /// </summary>
        public int score { get; set; }

        /// <summary>
        /// This is the only camelCase name among snake_case fields. Keep its exact spelling if the
        /// payload is bound by property name.
        /// </summary>
        public string memberOutTradeNo { get; set; }
    }


}
