namespace Cashier.Common.Enums.AttrEnums;

/// <summary>
/// 请求参数转字典时属性的处理方式（RequestCustomAttribute）
/// </summary>
public enum AttrType
{
    /// <summary>
    /// 忽略，不加入参数
    /// </summary>
    Ignore,

    /// <summary>
    /// 总是加入参数，空值也加入
    /// </summary>
    Public,

    /// <summary>
    /// 有值时才加入参数
    /// </summary>
    Private,

    /// <summary>
    /// 不加入参数（如请求地址、请求方式）
    /// </summary>
    NoAdd
}
