namespace Cashier.Device.Transport.Model;

/// <summary>
/// 驱动语言类型
/// </summary>
public enum DriverLanguageType
{
    /// <summary>
    /// None is 0, so it is the default value of this enum.
    /// </summary>
    None,
    /// <summary>
    /// 打印指令
    /// </summary>
    EscPos,
    Tspl,
    Cpcl,
    Zpl,
    Pple,
}
