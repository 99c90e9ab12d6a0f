namespace Cashier.Common.Share
{
    /// <summary>
    /// Each value equals its member name through nameof, so renaming a member also changes the
    /// navigation target string.
    /// </summary>
    public static class NavigationNames
    {
        /// <summary>
        /// 收银区
        /// </summary>
        public const string Shell = nameof(Shell);
        /// <summary>
        /// 日常收银区
        /// </summary>
        public const string Main = nameof(Main);
        /// <summary>
        /// 收银区-快速收银
        /// </summary>
        public const string MainCashier = nameof(MainCashier);
        /// <summary>
        /// 收银区-会员
        /// </summary>
        public const string MainMember = nameof(MainMember);
        /// <summary>
        /// 收银区-交班
        /// </summary>
        public const string MainChangeShifts = nameof(MainChangeShifts);
    }
}
