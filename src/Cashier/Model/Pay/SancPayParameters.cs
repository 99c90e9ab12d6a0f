/*
 * Extends PayParameters with member information held as an untyped object.
 */
namespace Cashier.Model.Pay
{
    public class SancPayParameters : PayParameters
    {
        /// <summary>
        /// 会员信息
        /// </summary>
        public object MemberInfo { get; set; }
    }
}
