namespace Promotion.Enum;
/// <summary>
/// Running marks loading in progress, and only Started allows calculation calls.
/// </summary>
public enum V8Status
{
    /// <summary>
    /// 引擎未运行
    /// </summary>
    NotRunning = 0,
    /// <summary>
    /// 引擎运行中
    /// </summary>
    Running = 1,
    /// <summary>
    /// 引擎初始化完成可用
    /// </summary>
    Started = 2
}
