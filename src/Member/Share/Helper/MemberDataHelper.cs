/*
 * Builds the member identifier shown on screen. It takes the first non-empty of phone, member
 * number and name, in that order, and masks it through MobileReplace when the config enables
 * masking for that field. The overload for a member detail reads the fields from it and passes the
 * nickname only on request.
 */
namespace Member.Share.Helper
{
    public static class MemberDataHelper
    {
        /// <summary>
        /// 66.XXX 应用config，脱敏会员标识，优先手机号，会员编号次之
        /// </summary>
        /// <param name="memberMobile">会员手机号</param>
        /// <param name="memberNo">会员编号</param>
        /// <returns></returns>
        public static string MaskMemberIdentityAuto(string memberMobile, string memberNo, string memberName = "")
        {
            string showText = "";
            // A new config object is created on each call. Its isEnable flag and the flag for the
            // chosen field must both be true for masking.
            var conf = new Models.ReceptionHideMemberInfoConfig();
            if (!string.IsNullOrEmpty(memberMobile))
            {
                showText = conf.isEnable && conf.memberPhone ? CommonMemberHelper.MobileReplace(memberMobile) : memberMobile;
            }
            else if (!string.IsNullOrEmpty(memberNo))
            {
                // The member number and the name are masked with the same routine as phone
                // numbers, so the same length rules apply.
                showText = conf.isEnable && conf.memberNo ? CommonMemberHelper.MobileReplace(memberNo) : memberNo;
            }
            else if (!string.IsNullOrEmpty(memberName))
            {
                showText = conf.isEnable && conf.memberName ? CommonMemberHelper.MobileReplace(memberName) : memberName;
            }

            // Returns an empty string when phone, member number and name are all empty.
            return showText;
        }

        /// <summary>
        /// 66.XXX 应用config，脱敏会员标识，优先手机号，会员编号次之
        /// 主要是结账时，脱敏了手机号，而姓名字段和会员实体对象并不遵照config，这里重载，使获取会员编号时直接应用config脱敏
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        public static string MaskMemberIdentityAuto(Models.MemberDetail member, bool useMemberName = false)
        {
            // A null member yields an empty string rather than an exception.
            if (member == null)
            {
                return "";
            }
            // Without useMemberName, a member with no phone or number gets an empty identifier.
            string memberName = useMemberName ? member.nick_name : "";
            return MemberDataHelper.MaskMemberIdentityAuto(member.phone, member.member_no, memberName);
        }
    }
}
