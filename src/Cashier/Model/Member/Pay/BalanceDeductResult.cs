namespace Cashier.Model.Member.Pay;

/// <summary>
/// 会员卡支付（余额扣减）的结果
/// </summary>
public class BalanceDeductResult
{
}
