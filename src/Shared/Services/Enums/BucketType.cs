using AlibabaCloud.OSS.V2;

namespace Shared.Services.Enums
{
    /// <summary>
    /// 存储类型
    /// </summary>
    public enum BucketType
    {
        /// <summary>
        /// 图片
        /// </summary>
        Img = 1,
        /// <summary>
        /// 日志
        /// </summary>
        Log = 2
    }
}
