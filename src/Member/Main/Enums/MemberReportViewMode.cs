namespace Member.Main.Enums
{
    /// <summary>
    /// 会员报表界面显示状态
    /// </summary>
    public enum MemberReportViewMode
    {
        /// <summary>
        /// 会员列表
        /// </summary>
        MemberListView,
        /// <summary>
        /// 充值明细
        /// </summary>
        MemberRechargeTradeView,
        /// <summary>
        /// 余额交易
        /// </summary>
        MemberBalanceTradeView,
        /// <summary>
        /// 积分交易记录
        /// </summary>
        MemberScoreTradeView,
    }
}
