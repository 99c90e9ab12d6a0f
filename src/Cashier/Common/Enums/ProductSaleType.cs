namespace Cashier.Common.Enums;

/// <summary>
/// 订单商品行的售卖类型：主商品为 0；关联（子）商品为 1，不单独列出、不计入商品统计，随同 ProductSaleNo 的主商品展示
/// </summary>
public enum ProductSaleType
{
    主商品 = 0,
    关联商品 = 1,
    CommodityDiscount = 关联商品,
    Weight = 2,
}
