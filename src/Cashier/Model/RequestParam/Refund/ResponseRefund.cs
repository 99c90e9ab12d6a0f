/*
 * Refund reply with snake_case names, built on LcBase. It holds the same fields as OrderRefund's
 * camelCase ones and has no JSON attributes, so keys are matched by the names as written.
 */
using Cashier.Common.Model.Pay;

namespace Cashier.Model.RequestParam.Refund;

public class ResponseRefund : LcBase
{
    // 是支付类型: 19-建行DCEP,20-农行DCEP
    public string pay_type { get; set; }
    public string merchant_name { get; set; }
    public string merchant_no { get; set; }
    public string terminal_id { get; set; }
    public string terminal_trace { get; set; }
    public string terminal_time { get; set; }
    public string total_fee { get; set; }
    /// <summary>
    /// refund_fee, like total_fee, is text, so any amount arithmetic needs parsing first.
    /// </summary>
    public string refund_fee { get; set; }
    public string end_time { get; set; }
    public string out_trade_no { get; set; }
    public string channel_order_no { get; set; }
    public string channel_trade_no { get; set; }
    public string pay_trace { get; set; }
    public string pay_time { get; set; }
    public string out_refund_no { get; set; }

    /// <summary>
    ///  退款状态 SUCCESS-退款成功,FAIL-退款失败,CHANGE-退款异常
    /// </summary>
    public string trade_state { get; set; }
}
