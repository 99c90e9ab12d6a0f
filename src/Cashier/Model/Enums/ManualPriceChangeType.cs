namespace Cashier.Model.Enums;

/// <summary>
/// 手动指定的改价方式
/// </summary>
public enum ManualPriceChangeType
{
    /// <summary>
    /// 通过直接设置商品单价改
    /// </summary>
    UnitPrice,

    /// <summary>
    /// 通过直接设置商品项小计金额改
    /// </summary>
    ItemAmount,
}
