namespace Member.Main.Enums
{
    /// <summary>
    /// 会员交易类型
    /// </summary>
    public enum MemberTradeType
    {
        /// <summary>
        /// 查询充值订单
        /// </summary>
        MemberRechargeTradeView,
        /// <summary>
        /// 查询余额订单
        /// </summary>
        MemberBalanceTradeView,
     
    }
}
