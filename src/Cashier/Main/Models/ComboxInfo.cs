using Cashier.Common.Enums;

namespace Cashier.Main.Models
{
    /// <summary>
    /// 所有时间类型对象
    /// </summary>
    public class ComboxInfo
    {
        /// <summary>
        /// 主键索引
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// 时间类型显示名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 时间类型
        /// </summary>
        public DateType DateType { get; set; }

        /// <summary>
        /// 往期类型
        /// </summary>
        public string OtherType { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked { get; set; } = false;
    }
}
