
namespace Cashier.Common.Enums;
/// <summary>
/// 纸张媒介
/// </summary>
public enum LabelPaperMedia
{
    /// <summary>
    /// 间隙纸
    /// </summary>
    [EnumMeta(Name = "间隙纸", Order = 0)]
    Gap = 0,

    /// <summary>
    /// 黑标纸
    /// </summary>
    [EnumMeta(Name = "黑标纸", Order = 1)]
    BlackMark = 1,
}
