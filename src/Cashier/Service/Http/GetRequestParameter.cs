using System.Net;

namespace Cashier.Service.Http;

/// <summary>
/// Http Get 请求参数
/// </summary>
public class GetRequestParameter
{
    /// <summary>
    /// URL
    /// </summary>
    public string Url { get; set; }
    /// <summary>
    /// 地址
    /// </summary>
    public string ServiceAddress { get; set; }


    /// <summary>
    /// 是否权限认证
    /// </summary>
    public bool IsAuthorization { get; set; } = true;

    /// <summary>
    /// 认证参数
    /// </summary>
    public string AuthorizationPar { get; set; }

    /// <summary>
    /// get参数
    /// </summary>
    public string ParameterValue { get; set; }

    /// <summary>
    /// 超时时间
    /// </summary>
    public int? Timeout { get; set; }

    /// <summary>
    /// UserAgent
    /// </summary>
    public string UserAgent { get; set; }

    /// <summary>
    /// WebProxy
    /// </summary>
    public IWebProxy WebProxy { get; set; }

    /// <summary>
    ///  cookies
    /// </summary>
    public CookieCollection Cookies { get; set; }
}
