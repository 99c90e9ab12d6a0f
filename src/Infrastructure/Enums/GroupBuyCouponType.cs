namespace Infrastructure.Enums
{
    /// <summary>
    /// 团购券类型
    /// </summary>
    public enum GroupBuyCouponType
    {
        /// <summary>
        /// 团购
        /// </summary>
        GroupBuy = 1,
        /// <summary>
        /// 代金券
        /// </summary>
        Voucher = 2,
        /// <summary>
        /// 次卡
        /// </summary>
        TimesCard = 3,
        /// <summary>
        /// POS（撤销团购券时的默认类型）
        /// </summary>
        POS,
        Delete,
        Ecard,
        GroupByWeight,
        Local,
    }
}
