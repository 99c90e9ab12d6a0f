namespace Cashier.Model.Enums;

/// <summary>
/// 会员价决定方式
/// </summary>
public enum MemberPriceDecidedType
{
    /// <summary>
    /// Member takes 0 even though it is listed first, because None is -1.
    /// </summary>
    Member,

    None = -1,
}
