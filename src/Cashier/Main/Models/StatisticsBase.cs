using Cashier.Common.Enums;
using Prism.Mvvm;
using PropertyChanged;

namespace Cashier.Main.Models
{
    /// <summary>
    /// Date range and empty-state fields shared by statistics views. Every setter notifies
    /// bindings. StartTime and EndTime are held as strings, and IsDay starts true.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class StatisticsBase : BindableBase
    {
        /// <summary>
        /// 日期title，如日期选择：昨天等
        /// </summary>
        public string DateTitle { get; set; }

        /// <summary>
        /// 是日期或日期时间
        /// </summary>
        public bool IsDay { get; set; } = true;

        /// <summary>
        /// 是否展示无数据
        /// </summary>
        public bool IsShowNoMessage { get; set; }

        /// <summary>
        /// 无数据文案
        /// </summary>
        public string NoMessageText { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public string StartTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public string EndTime { get; set; }

        /// <summary>
        /// 跳转报表类型，如今日流水
        /// </summary>
        public string ReportType { get; set; }

        public Cashier.Common.Enums.DateType DateType { get; set; }
    }
}
