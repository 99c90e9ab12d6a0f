namespace Promotion.Interface;
/// <summary>
/// 日志接口
/// </summary>
public interface IPromotionLogger
{
    /// <summary>
    /// 记录 Debug 级日志
    /// </summary>
    /// <param name="message">日志内容</param>
    void Debug(string message);

    /// <summary>
    /// 记录 Info 级日志
    /// </summary>
    /// <param name="message">日志内容</param>
    void Info(string message);

    /// <summary>
    /// 记录 Warn 级日志
    /// </summary>
    /// <param name="message">日志内容</param>
    void Warn(string message);

    /// <summary>
    /// 记录 Error 级日志
    /// </summary>
    /// <param name="message">日志内容</param>
    /// <param name="ex">异常对象</param>
    void Error(string message, Exception? ex = null);

    /// <summary>
    /// 记录 Error 级日志（带异常和自定义消息）
    /// </summary>
    /// <param name="ex">异常对象</param>
    /// <param name="message">自定义消息</param>
    void Error(Exception? ex, string message);
}
