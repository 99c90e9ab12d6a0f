using Promotion.Interface;

namespace Promotion.Assist;
public class Log
{
    /// <summary>
    /// 日志组件
    /// </summary>
    public static IPromotionLogger _logger { get; private set; }

    /// <summary>
    /// 配置日志组件
    /// </summary>
    /// <param name="logger"></param>
    public static void Config(IPromotionLogger logger)
    {
        // Set this before calculating, because calculation calls throw while the logger is null.
        Log._logger = logger;
    }
}
