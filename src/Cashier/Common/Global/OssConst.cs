namespace Cashier.Common.Global;

/// <summary>
/// Values must match the update server's metadata key names exactly.
/// </summary>
public static class OssConst
{
    /// <summary>
    /// metadata 大版本号，格式 X.X.X。用于限制客户端更新（如：服务端改动 api，升级大版本号，客户端则禁止升级到该版本）
    /// 默认为3.0.0
    /// </summary>
    public const string X_OSS_META_MIN_VERSION = "x-oss-meta-version";
}
