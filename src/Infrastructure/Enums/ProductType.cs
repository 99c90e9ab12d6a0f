using System.ComponentModel;

namespace Infrastructure.Enums;

/// <summary>
/// 商品类型
/// </summary>
public enum ProductType
{
    /// <summary>
    /// 普通
    /// </summary>
    [Description("普通商品")]
    Common = 0,

    /// <summary>
    /// 可拆零
    /// </summary>
    [Description("可拆零商品")]
    Split = 1,

    /// <summary>
    /// 捆绑商品
    /// </summary>
    [Description("捆绑商品")]
    Binding = 2,

    /// <summary>
    /// 自动转货商品
    /// </summary>
    [Description("自动转货")]
    Transshipment = 3,

    /// <summary>
    /// 捆绑商品的子商品
    /// </summary>
    [Description("捆绑商品的子商品")]
    BindingChild = 4,

    /// <summary>
    /// 混售商品
    /// </summary>
    [Description("混售商品")]
    Mixed = 5,

    /// <summary>
    /// 混售商品的子商品
    /// </summary>
    [Description("混售商品的子商品")]
    MixedChild = 6,
    Composition,
    PackProductChild,
    PackProductParent,
}
