namespace Cashier.Main.Business;

/// <summary>
/// 商品销售单位方式（取值同挂单明细的 WeightWay：0普通，1计重，2计数）
/// </summary>
public enum UnitType
{
    /// <summary>普通，单一单位</summary>
    Single = 0,
    /// <summary>计重，数量可按称重单位换算（kg、斤等）</summary>
    Multi = 1,
    /// <summary>计数</summary>
    Count = 2,
}
