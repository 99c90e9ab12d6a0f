namespace Cashier.Model.Member.Recharge
{
    /// <summary>
    /// 会员充值返回结果
    /// </summary>
    public class MemberRechargeResult
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }
    }
}
