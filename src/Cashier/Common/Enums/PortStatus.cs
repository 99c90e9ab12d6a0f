namespace Cashier.Common.Enums;

/// <summary>
/// 端口状态
/// </summary>
public enum PortStatus
{
    /// <summary>
    /// 无操作，或请求失败
    /// </summary>
    None = -1,
    /// <summary>
    /// 已打开端口
    /// </summary>
    Open = 1,
    /// <summary>
    /// 已关闭
    /// </summary>
    Closed = 3
}
