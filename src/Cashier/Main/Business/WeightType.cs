namespace Cashier.Main.Business;

/// <summary>
/// 商品称重方式（取值同 ProductWeightWay：0普通，1计重）
/// </summary>
public enum WeightType
{
    /// <summary>普通</summary>
    NotWeighty = 0,
    /// <summary>计重</summary>
    Weighty = 1,
}
