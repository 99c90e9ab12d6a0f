namespace Cashier.Model.RequestParam.Login;

/// <summary>
/// authCode is always required. smsCodeInfo matters only when requestType is "3", as its own
/// comment says.
/// </summary>
public class LoginResetpwdRequest
{
    public string apiVer { get; set; }
    public string traceNo { get; set; }

    /// <summary>
    /// 修改密码方式（1：短信修改，2：邮件修改，3：短信验证修改）
    /// </summary>
    public string requestType { get; set; }

    /// <summary>
    /// 介质修改鉴权码（必填）
    /// </summary>
    public string authCode { get; set; }

    /// <summary>
    /// 短信验证类型修改需要传验证码信息
    /// </summary>
    public string smsCodeInfo { get; set; }

    /// <summary>
    /// 设置的新密码
    /// </summary>
    public string password { get; set; }
    public string token { get; set; }
}
