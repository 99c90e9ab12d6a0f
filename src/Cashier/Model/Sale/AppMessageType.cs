namespace Cashier.Model.Sale;

/// <summary>
/// 程序内消息的类型
/// </summary>
public enum AppMessageType
{
    /// <summary>
    /// 收银参数配置变更
    /// </summary>
    SaleConfigChanged,

    /// <summary>
    /// AI功能设置变更
    /// </summary>
    AiSettingChanged
}
