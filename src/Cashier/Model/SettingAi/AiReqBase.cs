namespace Cashier.Model.SettingAi;

/// <summary>
/// Lower-case names are the JSON keys as written, because no renaming attribute is applied.
/// </summary>
public class AiReqBase
{
    /// <summary>
    ///  	成功或失败
    /// </summary>
    public bool success { get; set; }

    /// <summary>
    /// 	返回消息
    /// </summary>
    public string message { get; set; }

    public string key_sign { get; set; }
}
