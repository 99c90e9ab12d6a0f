namespace Cashier.Common.Enums;

/// <summary>
/// 优惠分摊方式（订单优惠的 DiscType）：0 支付前优惠、未分摊；1 支付前整单优惠，由收银端计算分摊；2 支付时整单优惠，按实付计算
/// </summary>
public enum DiscAllotType
{
    ManualUnallocated = 0,
    PosCalculated = 1,
    PayCalculatedPaidDisc = 2,
}
