
/*
 * Order receive methods with display names and sort order in EnumMeta; All, at -1, sorts first.
 */
namespace Cashier.Common.Enums;

public enum OrderReceiveType
{
    /// <summary>
    /// 全部的
    /// </summary>
    [EnumMeta(Name = "全部", Order = -1)]
    All = -1,
    [EnumMeta(Name = "配送到家", Order = 0)]
    Delivery = 0,
    [EnumMeta(Name = "到店自提", Order = 1)]
    SelfTaken = 1,
    [EnumMeta(Name = "快递配送", Order = 2)]
    Express = 2,
}
