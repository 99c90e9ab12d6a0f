/*
 * One option in the opening-method chooser: its display name, position, which method it stands
 * for, and whether it is checked.
 */
using System.ComponentModel;
using ServiceMark.Main.Enums;

namespace ServiceMark.Main.Model
{
    /// <summary>
    /// 开通方式选项（属性变更通知由 PropertyChanged.Fody 织入）
    /// </summary>
    public class ComboxItemInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 选中
        /// </summary>
        public bool IsCheck { get; set; }

        public int Index { get; set; }

        public string Name { get; set; }

        public OperaTypeEnums OperaTypeEnums { get; set; }
    }
}
