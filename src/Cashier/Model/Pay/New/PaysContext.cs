/*
 * Shared state for one payment attempt: the request parameters, source, payment type and flags,
 * the returned flow number and group-buy amount. It also carries success and failure callbacks,
 * each taking a PayResultDataDto.
 */
using System;
using Cashier.Common.Enums;
using Cashier.Dtos.Pay;

namespace Cashier.Model.Pay.New;

public class PaysContext
{
    /// <summary>
    /// Plain delegate fields that stay null until assigned.
    /// </summary>
    public Action<PayResultDataDto> OnSuccess;
    public Action<PayResultDataDto> OnFail;
    /// <summary>
    /// PayParamter has its own isMergePay flag; nothing here keeps it in step with
    /// IsCombinedPayment.
    /// </summary>
    public PayParamter PayParamter { get; set; }
    public PaySource ScanPaySource { get; set; }

    /// <summary>
    /// 是否合并支付
    /// </summary>
    public bool IsCombinedPayment { get; set; }

    public PayTypeEnumsDto PayType { get; set; }

    public bool IsPay { get; set; }

    /// <summary>
    /// 返回支付流水号
    /// </summary>
    public string PayFlowNo { get; set; }

    /// <summary>
    /// Independent of GroupBuyPayAmount; neither is set from the other here.
    /// </summary>
    public bool IsContionsGroupBuy { get; set; }

    /// <summary>
    /// 团购支付的金额
    /// </summary>
    public decimal GroupBuyPayAmount { get; set; }
}
