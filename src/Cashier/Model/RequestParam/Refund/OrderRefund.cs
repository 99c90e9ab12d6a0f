/*
 * Refund record with camelCase names and every value a string. The three PascalCase members use
 * JsonProperty, so Newtonsoft.Json writes them as returnMsg, returnCode and resultCode, matching
 * the rest.
 */
using Newtonsoft.Json;

namespace Cashier.Model.RequestParam.Refund;

public class OrderRefund
{
    #region 主扫

    // 是支付类型: 19-建行DCEP,20-农行DCEP
    public string payType { get; set; }

    public string merchantName { get; set; }

    public string merchantNo { get; set; }

    public string terminalId { get; set; }

    /// <summary>
    /// terminalTrace and terminalTime are plain strings, so no format is checked when they are set
    /// or read.
    /// </summary>
    public string terminalTrace { get; set; }

    public string terminalTime { get; set; }

    /// <summary>
    /// 退单金额
    /// </summary>
    public string totalFee { get; set; }

    /// <summary>
    /// 已退款金额
    /// </summary>
    public string refundFee { get; set; }

    public string endTime { get; set; }

    public string outTradeNo { get; set; }

    public string channelOrderNo { get; set; }

    public string channelTradeNo { get; set; }

    public string payTrace { get; set; }

    public string payTime { get; set; }

    /// <summary>
    /// outRefundNo sits beside outTradeNo; both are stored exactly as received.
    /// </summary>
    public string outRefundNo { get; set; }

    /// <summary>
    ///  退款状态 SUCCESS-退款成功,FAIL-退款失败,CHANGE-退款异常
    /// </summary>
    public string tradeState { get; set; }

    /// <summary>
    /// 返回信息，如非空，为错误原因签名失败参数格式校验错误
    /// </summary>
    [JsonProperty("returnMsg")]
    public string ReturnMsg { get; set; }

    /// <summary>
    /// 返回状态码
    /// </summary>
    [JsonProperty("returnCode")]
    public string ReturnCode { get; set; }

    /// <summary>
    /// 业务结果
    /// </summary>
    [JsonProperty("resultCode")]
    public string ResultCode { get; set; }

    #endregion
}
