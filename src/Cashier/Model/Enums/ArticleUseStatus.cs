namespace Cashier.Model.Enums;

/// <summary>
/// 文章使用状态
/// </summary>
public enum ArticleUseStatus
{
    /// <summary>
    /// 未使用
    /// </summary>
    Unused,

    /// <summary>
    /// 已使用
    /// </summary>
    Used,

    /// <summary>
    /// 过期
    /// </summary>
    Expired,

    /// <summary>
    /// 已作废
    /// </summary>
    Discarded,
}
