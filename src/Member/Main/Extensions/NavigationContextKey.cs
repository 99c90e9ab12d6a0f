namespace Member.Main.Extensions
{
    /// <summary>
    /// 扫码充值页面之间传递的导航参数名
    /// </summary>
    public static class NavigationContextKey
    {
        /// <summary>
        /// 充值支付请求
        /// </summary>
        public const string PayContext = "PayContext";

        /// <summary>
        /// 是否打印小票
        /// </summary>
        public const string IsPrint = "IsPrint";
    }
}
