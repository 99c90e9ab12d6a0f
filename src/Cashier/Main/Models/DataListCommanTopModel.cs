/*
 * Holds the filter state shown above a data list: its title, start and end times, the date type
 * with its choice list and range text, an inclusion value, a product volume name, the category
 * level and the current view type. Bound properties raise change notifications.
 */
using System.Collections.Generic;
using Cashier.Common.Enums;
using PropertyChanged;

namespace Cashier.Main.Models
{
    [AddINotifyPropertyChangedInterface]
    public class DataListCommanTopModel
    {
        public string Title { get; set; } = "订单来源";

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public DateType DateType { get; set; }

        public string Included { get; set; }

        public string ProductVolumeName { get; set; }

        /// <summary>
        /// The category level is kept as text and starts at "1".
        /// </summary>
        public string Categorylevel { get; set; } = "1";

        public bool IsSecodeCategory { get; set; }

        public DataViewEnumType CurrentType { get; set; }

        /// <summary>
        /// 时间范围
        /// </summary>
        public string DateRange { get; set; }

        /// <summary>
        /// 日期类型数据源
        /// </summary>
        public List<ComboxInfo> Dates { get; set; }
    }
}
