namespace Cashier.Common.Enums;

/// <summary>
/// 本地订单状态值
/// <para>orderStatus：0 退款单，4 已完成；订单扩展表 orderStatus 0 为待确认（分摊未完成），分摊后为 1</para>
/// <para>OrderSuccess / OrderPayFailed 为写入流水与订单的支付结果（payStatus 1 已支付）</para>
/// <para>RefundingPaidSuccess 为本地订单已上传（localStatus 3）、可发起退款</para>
/// </summary>
public enum OrderStatusEnum
{
    Refund = 0,
    Confirm = 0,
    OrderSuccess = 1,
    OrderPayFailed = 2,
    RefundingPaidSuccess = 3,
    Finish = 4,
}
