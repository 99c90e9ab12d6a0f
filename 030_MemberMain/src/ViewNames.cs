namespace Member.Main
{
    /// <summary>
    /// 会员模块导航页面名称 (names the views are registered under for navigation)
    /// </summary>
    public static class ViewNames
    {
        public const string BuyServiceView = "BuyServiceView";
        public const string LoginMemberView = "LoginMemberView";
        public const string PhoneRegisterMemberView = "PhoneRegisterMemberView";
        public const string ScanQrCodeRegisterMemberView = "ScanQrCodeRegisterMemberView";
    }
}
