namespace Member.Main.Enums
{
    /// <summary>
    /// 会员交易类型
    /// </summary>
    public enum ManualType
    {
        /// <summary>
        /// 充值
        /// </summary>
        Recharge,
        /// <summary>
        /// 消费
        /// </summary>
        Pay
     
    }
}
