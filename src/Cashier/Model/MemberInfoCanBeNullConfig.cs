namespace Cashier.Model
{
    /// <summary>
    /// All four flags start false, so a new instance leaves the control off and no member field
    /// optional.
    /// </summary>
    public class MemberInfoCanBeNullConfig
    {

        /// <summary>
        /// 会员密码
        /// </summary>
        public bool memberPassword { get; set; } = false;

        /// <summary>
        /// 会员手机号
        /// </summary>
        public bool memberPhone { get; set; } = false;

        /// <summary>
        /// 会员姓名
        /// </summary>
        public bool memberName { get; set; } = false;
        /// <summary>
        /// 是否开启了这个控制
        /// </summary>
        public bool isEnable { get; set; } = false;
    }
}
