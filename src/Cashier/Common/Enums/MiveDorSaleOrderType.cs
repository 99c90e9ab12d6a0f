
namespace Cashier.Common.Enums;

/// <summary>
/// All = -1 stays apart from the real types 0 to 3. Each Order matches its value.
/// </summary>
public enum MiveDorSaleOrderType
{
    /// <summary>
    /// 全部的
    /// </summary>
    [EnumMeta(Name = "全部", Order = -1)]
    All = -1,
    /// <summary>
    /// 销售
    /// </summary>
    [EnumMeta(Name = "销售", Order = 0)]
    Sale = 0,

    /// <summary>
    /// 退货
    /// </summary>
    [EnumMeta(Name = "退货", Order = 1)]
    Return = 1,
    /// <summary>
    /// 异常
    /// </summary>
    [EnumMeta(Name = "异常订单", Order = 2)]
    Exception = 2,

    /// <summary>
    /// 充值
    /// </summary>
    [EnumMeta(Name = "充值", Order = 3)]
    Recharge = 3,
    OrHM,
}
