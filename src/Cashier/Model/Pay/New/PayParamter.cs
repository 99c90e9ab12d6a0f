using Cashier.Common.Enums;
using Cashier.Model.RequestParam.Pay;
using Infrastructure.Enums;

namespace Cashier.Model.Pay.New;

/// <summary>
/// Input for one payment. isMergePay starts false and groupBuyType starts at
/// GroupBuyChannelType.None.
/// </summary>
public class PayParamter
{
    /// <summary>
    /// 商户针对该请求的唯一标识
    /// </summary>
    public string terminal_trace { get; set; }

    /// <summary>
    /// Kept as a string, so the time format is whatever the caller writes.
    /// </summary>
    public string terminal_time { get; set; }

    /// <summary>
    /// 支付方式
    /// </summary>
    public PayTypeEnumsDto PayTypeEnum { get; set; }

    /// <summary>
    /// 支付金额
    /// </summary>
    public decimal Amount { get; set; }

    /// <summary>
    ///授权码
    /// </summary>
    public string auth_no { get; set; }

    /// <summary>
    /// 通用支付请求
    /// </summary>
    public AggregatePayReq AggregatePayReq { get; set; }

    /// <summary>
    /// 是否合并支付
    /// </summary>
    public bool isMergePay { get; set; } = false;

    /// <summary>
    /// 团购类型
    /// </summary>
    public GroupBuyChannelType groupBuyType { get; set; } = GroupBuyChannelType.None;
}
