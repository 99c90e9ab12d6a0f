/*
 * Sources of a member record, numbered implicitly from None = 0 to FreshLogin = 5.
 */
namespace Cashier.Model.Enums;


public enum MemberSource
{
    None,

    //在线状态下完成的快速会员
    Merge,

    Quick,

    //会员支付中完成的快速会员
    MemberPay,

    Register,

    //刷新登录完成的会员（平板门店专用）
    FreshLogin
}
