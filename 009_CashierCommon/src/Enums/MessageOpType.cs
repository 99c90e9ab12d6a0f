namespace Cashier.Common.Enums;

/// <summary>
/// 消息订阅的操作类型
/// </summary>
public enum MessageOpType
{
    /// <summary>
    /// Values are positional from None = 0. Appending keeps earlier numbers, while inserting shifts
    /// every member after it.
    /// </summary>
    None,
    Close,
    Min,
    Max,
    Hidden,
    Refresh,
    ToolBarClick,
    ScanCode,
    QrCode,
    SharePay,
    MemberReg,
    WeighResult,
    WeighUnitName,
    Tip,
    Focus,
    LoginSuccess,
    ManualAdd,
    AutoAdd,
    MemberScanRecharge,
    MemberLoginSuccess,
    Loading,
    Cash,
    N7,
    GroupBuy,
    MergePay,
    MergeN7Pay,
    PayResult,
    CouponUseSuccuse
}
