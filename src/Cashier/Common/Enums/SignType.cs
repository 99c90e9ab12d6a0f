namespace Cashier.Common.Enums;

/// <summary>
/// 请求签名方式（sign_type）：MD5_PARTNER_ID 为用 PosToken 与 pos_no 签名
/// </summary>
public enum SignType
{
    MD5_PARTNER_ID = 4,
}
