namespace Cashier.Common.Enums.PayEnums;

/// <summary>
/// 付款状态
/// <para>用于订单开单与支付</para>
/// </summary>
public enum PaymentStatus
{
    /// <summary>
    /// 未付款
    /// </summary>
    UnPaid = 0,

    /// <summary>
    /// 付款完成
    /// </summary>
    FullyPaid = 1,

    /// <summary>
    /// 付款超出
    /// </summary>
    OverPaid = 2,
    Unknown
}
