/*
 * Navigation names kept as string constants. A request only resolves if a view was registered
 * under the same name.
 */
namespace Member.Main
{
    /// <summary>
    /// 会员模块导航页面名称（各页面注册导航时使用的名称）
    /// </summary>
    public static class ViewNames
    {
        public const string BuyServiceView = "BuyServiceView";
        public const string LoginMemberView = "LoginMemberView";
        public const string PhoneRegisterMemberView = "PhoneRegisterMemberView";
        public const string ScanQrCodeRegisterMemberView = "ScanQrCodeRegisterMemberView";
    }
}
