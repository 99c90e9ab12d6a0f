using System;
using Cashier.Infrastructure.Http.Request;

namespace Cashier.Model.RequestParam.Pay;


/// <summary>
/// [Serializable] lets runtime serializers handle the reply as well as JSON. Amounts and times
/// arrive as strings and are never parsed here, so callers convert them. If a reply lacks
/// IsOfflineOrder it stays false, the default Json.NET keeps for absent members. Status codes are
/// compared as text, and INPROCESS counts as neither success nor failure.
/// </summary>
[Serializable]
public class ResponsePay : LcResponseBase
{
    /// <summary>
    ///     主键
    /// </summary>
    public string id { get; set; }

    /// <summary>
    ///     支付类型
    /// </summary>
    public string pay_type { get; set; }

    public string merchant_name { get; set; }

    /// <summary>
    ///     商户号
    /// </summary>
    public string merchant_no { get; set; }

    /// <summary>
    ///     终端号
    /// </summary>
    public string terminal_id { get; set; }

    /// <summary>
    ///     支付流水号
    /// </summary>
    public string terminal_trace { get; set; }

    /// <summary>
    ///     交易时间
    /// </summary>
    public string terminal_time { get; set; }

    /// <summary>
    ///     交易金额
    /// </summary>
    public string total_fee { get; set; }

    /// <summary>
    ///     已退款金额
    /// </summary>
    public string refund_fee { get; set; }

    /// <summary>
    ///     交易完成结束时间
    /// </summary>
    public string end_time { get; set; }

    /// <summary>
    /// 外单号
    /// </summary>
    public string out_trade_no { get; set; }

    /// <summary>
    ///     渠道订单号
    /// </summary>
    public string channel_order_no { get; set; }

    /// <summary>
    ///     渠道交易号
    /// </summary>
    public string channel_trade_no { get; set; }

    /// <summary>
    ///     交易状态
    /// </summary>
    public string trade_state { get; set; }

    /// <summary>
    ///     付款人
    /// </summary>
    public string user_id { get; set; }

    /// <summary>
    ///     附加数据，在支付查询中原路返回
    /// </summary>
    public string attach { get; set; }

    /// <summary>
    ///     商家实际到账金额，商户实际到账金额小于等于交易金额
    /// </summary>
    public string receipt_fee { get; set; }
    /// <summary>
    ///     支付平台交易流水号（日期+交易日内唯一序列号）
    /// </summary>
    public string pay_trace { get; set; }

    /// <summary>
    ///     支付平台交易时间（yyyyMMddHHmmss）
    /// </summary>
    public string pay_time { get; set; }

    /// <summary>
    /// 支付平台状态码（"SUCCESS：成功；FALL：失败；UNKNOWN：未知异常；INPROCESS：支付中"）
    /// </summary>
    public string pay_status_code { get; set; }

    /// <summary>
    /// 支付平台状态描述
    /// </summary>
    public string pay_status_msg { get; set; }

    /// <summary>
    /// 退款流水号
    /// </summary>
    public string out_refund_no { get; set; }

    /// <summary>
    /// 原支付交易流水号
    /// </summary>
    public string orig_trade_no { get; set; }

    /// <summary>
    /// 云商通用
    /// </summary>
    public string coupon_list { get; set; }

    /// <summary>
    /// 订单金额
    /// </summary>
    public string order_amount { get; set; }

    /// <summary>
    /// 付款金额【集采】
    /// </summary>
    public string final_amount { get; set; }

    /// <summary>
    /// 最终交易号【集采】
    /// </summary>
    public string final_no { get; set; }

    /// <summary>
    /// 集采聚合交易流水号
    /// </summary>
    public string trade_no { get; set; }

    /// <summary>
    /// 旧优惠字段【集采】
    /// </summary>
    public string discount_money { get; set; }

    /// <summary>
    /// 是否线下单
    /// </summary>
    public bool IsOfflineOrder { get; set; }
}
