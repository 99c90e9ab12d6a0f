/*
 * Price tag brands, each with an EnumMeta display Name and an Order equal to its value, from None
 * 0 to 自研价签 4.
 */
using Cashier.Common.Enums;

namespace Cashier.Model.Enums;

/// <summary>
/// 吊牌品牌
/// </summary>
public enum PriceTagBrand
{
    [EnumMeta(Name = "None", Order = 0)]
    None,

    [EnumMeta(Name = "小飞", Order = 1)]
    Fly,

    [EnumMeta(Name = "汉朔", Order = 2)]
    Handshow,

    [EnumMeta(Name = "易捷通", Order = 3)]
    Egetong,

    [EnumMeta(Name = "自研价签", Order = 4)]
    自研价签,
}
