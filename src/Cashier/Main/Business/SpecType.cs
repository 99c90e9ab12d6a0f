namespace Cashier.Main.Business;

/// <summary>
/// 购物车商品行的规格类型（ShoppingCartItem.SpecType）：1 多规格；多规格转单规格的行按主规格计库存
/// </summary>
public enum SpecType
{
    /// <summary>多规格</summary>
    Multiple = 1,
    /// <summary>多规格转单规格（菜单组合规格）</summary>
    MultSpecToSingel = 2,
}
