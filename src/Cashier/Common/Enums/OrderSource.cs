
namespace Cashier.Common.Enums;

/// <summary>
/// 订单来源渠道
/// </summary>
public enum OrderSource
{
    /// <summary>
    /// 全部的
    /// </summary>
    [EnumMeta(Name = "全部", Order = -1)]
    All = -1,
    /// <summary>
    /// 收银台
    /// </summary>
    [EnumMeta(Name = "收银台", Order = 0)]
    Pos = 0,

    /// <summary>
    /// 自助收银台
    /// </summary>
    [EnumMeta(Name = "自助收银台", Order = 1)]
    SelfServicePos = 1,

    /// <summary>
    /// 微pos
    /// </summary>
    [EnumMeta(Name = "微pos", Order = 2)]
    TinyPos = 2,

    /// <summary>
    /// 微商店
    /// </summary>
    [EnumMeta(Name = "微商店", Order = 3)]
    Mall = 3,
}
