namespace Cashier.Common.Model;

/// <summary>
/// 促销规则详情的表格布局
/// </summary>
public enum RuleDetaiView
{
    /// <summary>
    /// 普通规则表
    /// </summary>
    Normal,

    /// <summary>
    /// 特殊规则表
    /// </summary>
    Special
}
