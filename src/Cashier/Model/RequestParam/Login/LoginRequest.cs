namespace Cashier.Model.RequestParam.Login;


/// <summary>
/// password holds either a password or an SMS code depending on loginType, so set the two together.
/// oemCode is the only optional member and stays null when unset.
/// </summary>
public class LoginRequest
{
    /// <summary>
    /// api版本号
    /// require: true 
    /// <para>example: 1001</para>
    /// </summary>
    public string apiVer { get; set; }

    /// <summary>
    /// 登录类型，1.账号密码/2.手机号验证码
    /// require: true 
    /// <para>example: 1</para>
    /// </summary>
    public string loginType { get; set; }

    /// <summary>
    /// 账号
    /// require: true 
    /// <para>example: admin</para>
    /// </summary>
    public string userName { get; set; }

    /// <summary>
    /// 密码或验证码
    /// require: true 
    /// </summary>
    public string password { get; set; }

    /// <summary>
    /// 调用追踪号
    /// require: true 
    /// </summary>
    public string traceNo { get; set; }

    /// <summary>
    /// 移动设备mac地址，唯一
    /// require: true 
    /// <para>example: aabbccddeeff</para>
    /// </summary>
    public string deviceMac { get; set; }

    /// <summary>
    /// The Device Type.
    /// require: true 
    /// <para>example: 2</para>
    /// </summary>
    public string deviceType { get; set; } = "2";

    /// <summary>
    /// 设备版本
    /// require: true 
    /// <para>example: 23</para>
    /// </summary>
    public string deviceVersion { get; set; }

    /// <summary>
    /// 设备版本名称
    /// require: true 
    /// <para>example: 6.0.1</para>
    /// </summary>
    public string deviceVersionName { get; set; }

    /// <summary>
    /// 请求IP地址
    /// require: true 
    /// <para>example: 192.168.0.1</para>
    /// </summary>
    public string requestIp { get; set; }

    /// <summary>
    /// 时间戳
    /// require: true 
    /// </summary>
    public string timestamp { get; set; }

    /// <summary>
    /// 秘钥
    /// require: true 
    /// </summary>
    public string keySign { get; set; }

    /// <summary>
    /// 收银端OEM版本号
    /// require: false 
    /// </summary>
    public string oemCode { get; set; }
}
