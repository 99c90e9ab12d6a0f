namespace Cashier.Model.Promotion;

/// <summary>
/// 促销计算结果中商品行享受的优惠
/// </summary>
public class PrivilegeDetail
{
    public string ActivityId { get; set; } = "";

    /// <summary>
    /// 优惠（规则）ID
    /// </summary>
    public string OfferId { get; set; } = "";
}
