namespace Cashier.Model.RequestParam.Login;


/// <summary>
/// deviceType defaults to "2", the same as in LoginRequest, so both requests report one device type
/// unless a caller sets it.
/// </summary>
public class LoginConfirmRequest
{
    /// <summary>
    /// api版本
    /// require: true 
    /// <para>example: 1001</para>
    /// </summary>
    public string apiVer { get; set; }

    /// <summary>
    /// 用户id
    /// require: true 
    /// <para>example: 10002</para>
    /// </summary>
    public string userId { get; set; }

    /// <summary>
    /// 调用追踪号
    /// require: true 
    /// </summary>
    public string traceNo { get; set; }

    /// <summary>
    /// 设备mac
    /// require: true 
    /// <para>example: aabbccddeeff</para>
    /// </summary>
    public string deviceMac { get; set; }

    /// <summary>
    /// 设备类型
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
    /// 设备版本名字
    /// require: true 
    /// <para>example: 6.0.0</para>
    /// </summary>
    public string deviceVersionName { get; set; }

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
}
