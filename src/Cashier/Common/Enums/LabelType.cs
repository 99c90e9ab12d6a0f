namespace Cashier.Common.Enums;


/// <summary>
/// 标签类型
/// </summary>
public enum LabelType
{
    /// <summary>
    /// Values run 0 to 4 by position, so add new types only at the end.
    /// </summary>
    ProductPriceLabel,
    ProductLabel,
    Prepackage,
    All,
    Picking, //拣货
    Group,
    ZenraRel,
    销售会员价
}
