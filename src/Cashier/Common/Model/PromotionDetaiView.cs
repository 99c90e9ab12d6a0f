namespace Cashier.Common.Model;

/// <summary>
/// 促销详情页当前显示的子页
/// </summary>
public enum PromotionDetaiView
{
    /// <summary>
    /// 未打开
    /// </summary>
    None,

    /// <summary>
    /// 促销活动详情
    /// </summary>
    ActivityDetails,

    /// <summary>
    /// 适用商品详情
    /// </summary>
    ApplicableProducts,

    /// <summary>
    /// 促销规则详情
    /// </summary>
    PromotionRules
}
