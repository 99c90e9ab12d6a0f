namespace Cashier.Common.Enums;

/// <summary>
/// 服务端优惠的活动类型（SymeDorOrderDiscountDto.ActivityType：1 整单活动；2 单品活动）
/// </summary>
public enum ServerActivityTypeEnum
{
    /// <summary>
    /// 整单活动
    /// </summary>
    OrderStep = 1
}
