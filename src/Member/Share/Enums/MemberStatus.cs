namespace Member.Share.Enums
{
    /// <summary>
    /// Numeric values must stay as they are, because they match the member_status codes 0, 1, 2 and
    /// 99.
    /// </summary>
    public enum MemberStatus
    {
        /// <summary>
        /// 未激活
        /// </summary>
        Inactive = 0,

        /// <summary>
        /// 正常
        /// </summary>
        Normal = 1,

        /// <summary>
        /// 禁用
        /// </summary>
        Disabled = 2,

        /// <summary>
        /// 删除
        /// </summary>
        Deleted = 99,
    }
}
