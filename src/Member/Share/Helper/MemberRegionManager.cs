namespace Member.Share.Helper
{
    /// <summary>
    /// 会员各区域管理
    /// </summary>
    public class MemberRegionManager
    {
        /// <summary>
        /// 会员标签页区域
        /// </summary>
        public const string MemberTabRegion = nameof(MemberTabRegion);
        /// <summary>
        /// 会员基本信息区域
        /// </summary>
        public const string MemberBasicInfoRegion = nameof(MemberBasicInfoRegion);
        /// <summary>
        /// 会员登录(注册)区域
        /// </summary>
        public const string MemberRegion = nameof(MemberRegion);
        /// <summary>
        /// 会员交易流水区域
        /// </summary>
        public const string MemberTradeInfoRegion = nameof(MemberTradeInfoRegion);
    }
}
