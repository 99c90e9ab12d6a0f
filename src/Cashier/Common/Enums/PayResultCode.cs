namespace Cashier.Common.Enums;

/// <summary>
/// 支付网关的结果码（return_code / result_code）：01 成功，02 失败，03 支付中
/// </summary>
public enum PayResultCode
{
    [EnumMeta(Code = "01", Name = "成功")]
    SUCCESS,

    [EnumMeta(Code = "02", Name = "支付失败")]
    UNSUCCESSTOPAY,

    [EnumMeta(Code = "03", Name = "支付中")]
    SUBMIT,
}
