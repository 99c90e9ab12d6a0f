using Cashier.Common.Enums;

namespace Cashier.Model.Home;

/// <summary>
/// One discount line shown in the pay screen's preferential list.
/// </summary>
public class PreferentialItem
{
    /// <summary>
    /// 优惠名称
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// 优惠金额
    /// </summary>
    public decimal Money { get; set; }

    /// <summary>
    /// 是否为券优惠
    /// </summary>
    public bool HasCoupon { get; set; }

    /// <summary>
    /// 抹分
    /// </summary>
    public bool IsRoundFen { get; set; }

    /// <summary>
    /// 抹角
    /// </summary>
    public bool IsRoundJiao { get; set; }

    /// <summary>
    /// 整单改价/减免/折扣
    /// </summary>
    public bool IsWholeSale { get; set; }

    public bool IsCancel { get; set; }

    /// <summary>
    /// 未取消的优惠为有效
    /// </summary>
    public bool IsEnabled => !IsCancel;

    public ActivityType ActivityType { get; set; }

    /// <summary>
    /// 活动编号
    /// </summary>
    public string ActivityNumber { get; set; }
}
