namespace Cashier.Common.Util;

/// <summary>
///     自动更新结果
/// </summary>
public enum OssUpdateResult
{
    /// <summary>
    ///     无更新
    /// </summary>
    NoUpdate = 0,

    /// <summary>
    ///     有更新
    /// </summary>
    Updated,

    /// <summary>
    ///     升级失败
    /// </summary>
    Failed
}
