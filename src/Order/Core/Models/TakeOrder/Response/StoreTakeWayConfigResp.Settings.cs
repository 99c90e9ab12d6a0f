namespace Order.Core.Models.TakeOrder.Response;

/// <summary>
/// TakeOrderApi also sends this type as the UpdateStoreTakeWayConfig body, so reading and updating
/// the setting use the same fields.
/// </summary>
public partial class StoreTakeWayConfigResp
{
    /// <summary>
    /// 是否开启自动打印
    /// </summary>
    public bool IsAutoPrint { get; set; }

    /// <summary>
    /// 打印份数
    /// </summary>
    public int PrintCount { get; set; }

    /// <summary>
    /// 手机下单优惠
    /// </summary>
    public decimal MobileCutMoney { get; set; }
}
