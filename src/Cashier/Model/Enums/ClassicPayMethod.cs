/*
 * Common payment methods, numbered implicitly from Cash = 0 to BestPay = 7 in declaration order.
 */
namespace Cashier.Model.Enums;

/// <summary>
/// 常见支付方式
/// </summary>
public enum ClassicPayMethod
{
	Cash,

	Alipay,

	Wechat,

	Bank,

	Pre,

	YunShanFu,

	MemberCard,
	BestPay
}
