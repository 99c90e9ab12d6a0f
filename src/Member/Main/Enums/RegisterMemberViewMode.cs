namespace Member.Main.Enums
{
    /// <summary>
    /// 会员开卡界面展示状态
    /// </summary>
    public enum RegisterMemberViewMode
    {
        /// <summary>
        /// 登陆会员
        /// </summary>
        LoginMember,
        /// <summary>
        /// 验证
        /// </summary>
        Phone,
        /// <summary>
        /// 扫码
        /// </summary>
        ScanQrCode,
    }
}
