namespace Cashier.Dtos.Norify
{
    /// <summary>
    /// latestVersion and minVersion are longs, so compare them as numbers rather than as strings.
    /// </summary>
    public class IotNotifyProductIncrInfoDto
    {
        /// <summary>
        /// 压缩包下载路径标签
        /// </summary>
        public string downloadDataTagName { get; set; }
        /// <summary>
        /// 压缩包文件名称
        /// </summary> 
        public string fileName { get; set; }
        /// <summary>
        /// 压缩包版本号
        /// </summary>
        public long latestVersion { get; set; }
        /// <summary>
        /// 本地包版本号
        /// </summary>
        public long minVersion { get; set; } 
    }
}
