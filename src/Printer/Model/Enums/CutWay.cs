namespace Printer.Model.Enums;

/// <summary>
/// 切纸方式
/// </summary>
public enum CutWay
{
    /// <summary>
    /// 不切纸
    /// </summary>
    None,
    /// <summary>
    /// 半切纸
    /// </summary>
    Hemisection,
    /// <summary>
    /// 全切纸
    /// </summary>
    FullCut
}
