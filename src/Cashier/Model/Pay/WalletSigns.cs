namespace Cashier.Model.Pay
{
    /// <summary>
    /// 货币面值
    /// </summary>
    public static class WalletSigns
    {
        /// <summary>
        /// 面额 1角
        /// </summary>
        public static readonly decimal ONE_PART = 0.1m;
        /// <summary>
        /// 面额 5角
        /// </summary>
        public static readonly decimal FIVE_PART = 0.5m;
        /// <summary>
        /// 面额 1元
        /// </summary>
        public static readonly decimal ONE_COIN = 1.0m;
        /// <summary>
        /// 面额 5元
        /// </summary>
        public static readonly decimal FIVE_COIN = 5;
        /// <summary>
        /// 面额 10元
        /// </summary>
        public static readonly decimal TEN_COIN = 10;
    }
}
