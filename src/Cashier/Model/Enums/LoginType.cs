namespace Cashier.Model.Enums;

/// <summary>
/// 登录方式
/// </summary>
public enum LoginType
{
    /// <summary>
    /// Numbers differ from EnumLoginType: here QRCode is 1, there AccountPwd is 1.
    /// </summary>
    AccountPwd,

    QRCode,

    Captcha
}
