
namespace Cashier.Common.Enums;
/// <summary>
/// 打印商品范围
/// </summary>
public enum LabelPrintProductScope
{
    /// <summary>
    /// 本次打印全部商品
    /// </summary>
    [EnumMeta(Name = "打印全部商品", Order = 0)]
    All = 0,

    /// <summary>
    /// 本次仅打印原价商品
    /// </summary>
    [EnumMeta(Name = "打印原价商品", Order = 1)]
    OnlyOriginals = 1,

    /// <summary>
    /// 本次仅打印特价商品
    /// </summary>
    [EnumMeta(Name = "打印特价商品", Order = 2)]
    OnlySpecials = 2,
}
