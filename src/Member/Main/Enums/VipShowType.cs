namespace Member.Main.Enums
{
    /// <summary>
    /// vip显示状态
    /// </summary>
    public enum VipShowType
    {
        /// <summary>
        /// 扫码
        /// </summary>
        SacnImage,
        /// <summary>
        /// 显示会员列表
        /// </summary>
        MemberList,
        /// <summary>
        /// 不是会员
        /// </summary>
        NotMember
    }
}
