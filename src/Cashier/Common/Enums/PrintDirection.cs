
namespace Cashier.Common.Enums;
/// <summary>
/// 打印方向
/// </summary>
public enum PrintDirection
{
    /// <summary>
    /// 无旋转
    /// </summary>
    [EnumMeta(Name = "无旋转", Order = 0)]
    Rotate0 = 0,

    /// <summary>
    /// 顺时针旋转180°
    /// </summary>
    [EnumMeta(Name = "旋转180\u00AD°", Order = 1)]
    Rotate180 = 1,
}
