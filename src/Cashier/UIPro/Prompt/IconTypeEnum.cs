namespace Cashier.UIPro.Prompt;

/// <summary>
/// 提示图标类型
/// </summary>
public enum IconTypeEnum
{
    /// <summary>
    /// 不显示
    /// </summary>
    None,

    /// <summary>
    /// 成功
    /// </summary>
    Success,

    /// <summary>
    /// 信息
    /// </summary>
    Info,

    /// <summary>
    /// 警告
    /// </summary>
    Warning,

    /// <summary>
    /// 错误
    /// </summary>
    Error
}
