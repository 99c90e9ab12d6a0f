namespace Cashier.Model.RequestParam.Refund;

/// <summary>
/// Refund request whose snake_case names are used directly as JSON keys. Fees are strings in yuan,
/// for example "12.50". Times use yyyy-MM-dd HH:mm:ss. pay_ver starts at 201 on every new instance.
/// </summary>
public class MiveDorRefundParam
{
    /// <summary>
    /// 终端交易流水序列号，可按照此序列号查询,确保同台扫呗订单查询机设备,交易终端号每次值不同
    /// </summary>
    public string terminal_trace { get; set; }

    /// <summary>
    /// 终端交易时间,格式为yyyy-MM-dd HH:mm:ss
    /// </summary>
    public string terminal_time { get; set; }

    /// <summary>
    /// 商户订单号
    /// </summary>
    public string out_trade_no { get; set; }

    /// <summary>
    /// 原扫呗订单号
    /// </summary>
    public string pay_trace { get; set; }

    /// <summary>
    /// 原扫呗订单交易时间,格式为yyyy-MM-dd HH:mm:ss
    /// </summary>
    public string pay_time { get; set; }

    /// <summary>
    /// 退款金额,单位：元
    /// </summary>
    public string refund_fee { get; set; }

    /// <summary>
    /// 操作员
    /// </summary>
    public string operator_id { get; set; }
    /// <summary>
    /// 扫码付款的传入ChannelType线上支付的传入
    /// </summary>
    public string auth_code { get; set; }

    /// <summary>
    /// 线上支付的传入ChannelType
    /// </summary>
    public string auth_id { get; set; }
    /// <summary>
    /// 扫呗退款方法必须带这个参数，值为201
    /// </summary>
    public int pay_ver { get; set; } = 201;
}
