using Infrastructure.Interfaces;
using Newtonsoft.Json;

namespace Order.Main
{
    /// <summary>
    /// 日志扩展
    /// </summary>
    public static class LsLoggerExtensions
    {
        /// <summary>
        /// 以 INFO 级别输出标题和对象的 JSON 内容（如请求参数）；INFO 未开启时不序列化
        /// </summary>
        public static void PrintConfiguration(this ILsLogger logger, string title, object data)
        {
            if (logger == null || !logger.IsInfoEnabled)
            {
                return;
            }
            logger.Info($"{title}:{JsonConvert.SerializeObject(data)}");
        }
    }
}
