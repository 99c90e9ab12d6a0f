using PropertyChanged;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Product.Controls.Controls
{
    /// <summary>
    /// PropertyChanged.Fody weaves change notification into these auto-property setters because the
    /// class implements INotifyPropertyChanged. TagSelected does not subscribe to it.
    /// </summary>
    public class TagModel : INotifyPropertyChanged
    {
        /// <summary>
        /// 属性名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// 图标链接
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 属性id
        /// </summary>
        public string Id { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// 拓展Model
    /// </summary>
    public class TagModelExtend : TagModel
    {
        /// <summary>
        /// 是否是添加按钮
        /// </summary>
        public bool IsAddBtn { get; set; }
    }
}
