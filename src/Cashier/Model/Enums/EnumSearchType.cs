namespace Cashier.Model.Enums;

/// <summary>
/// 查询类型
/// </summary>
public enum EnumSearchType
{
    /// <summary>
    /// 订单号
    /// </summary>
    orderNo = 1,

    /// <summary>
    /// 手机号
    /// </summary>
    memberMobileNo = 2,

    /// <summary>
    /// 会员卡号
    /// </summary>
    memberNo = 3
}
