namespace Member.Share.Models
{
    /// <summary>
    /// 销售-隐私授权（手机号/会员号/姓名）
    /// </summary>
    public class ReceptionHideMemberInfoConfig
    {
        /// <summary>
        /// 需要隐藏的会员号
        /// </summary>
        public bool memberNo { get; set; } = true;

        /// <summary>
        /// 需要隐藏的手机号
        /// </summary>
        public bool memberPhone { get; set; } = true;

        /// <summary>
        /// 需要隐藏的姓名
        /// </summary>
        public bool memberName { get; set; } = true;

        /// <summary>
        /// 是否开启隐藏会员信息
        /// </summary>
        public bool isEnable { get; set; } = true;
    }
}
