namespace Cashier.Common.Enums;

/// <summary>
/// QuickCheck is 0, so an unset trigger reason reads as QuickCheck.
/// </summary>
public enum NetWorkCheckTriggerReson
{
    /// <summary>
    /// 默认
    /// </summary>
    QuickCheck = 0,
    /// <summary>
    /// 用户点击
    /// </summary>
    User,
    /// <summary>
    /// 性能计数器触发
    /// </summary>
    PerformanceCounter,
    /// <summary>
    /// 业务Http请求触发
    /// </summary>
    BussnessHttpRequest,
    TriggerByConnect
}
