namespace Cashier.Model.Enums.Member;

/// <summary>
/// 充值单类型
/// </summary>
public enum RechargeOrderType
{
}
