namespace Cashier.Common.Interface
{
    /// <summary>
    /// 图表标题提供者
    /// </summary>
    public interface ITooltipDataProvider
    {
        /// <summary>
        /// 时间格式
        /// </summary>
        IList<string> ChartDateTimes { get; }
        /// <summary>
        /// 单位格式
        /// </summary>
        string ValueUnit { get; }
    }
}
