namespace Cashier.Model.Enums;

/// <summary>
/// 商品项的类型
/// </summary>
public enum ProductItemType
{
    /// <summary>
    /// 商品
    /// </summary>
    Product,

    /// <summary>
    /// 商品分类
    /// </summary>
    Category,
}
