using System.ComponentModel;
using System.Windows.Media;

namespace Order.Main.Models.TakeOrder
{
    /// <summary>
    /// Because the class implements INotifyPropertyChanged, PropertyChanged.Fody weaves change
    /// raising into these plain setters. The event is not raised by hand anywhere in this class.
    /// </summary>
    public class TagLabel : INotifyPropertyChanged
    {
        private string id;
        private string txt;
        private bool isSelected;
        /// <summary>
        /// Each tag gets its own unfrozen brushes, so recoloring one tag leaves the others
        /// unchanged. Unfrozen brushes belong to the thread that created them, so tags shown in the
        /// UI should be created on the UI thread.
        /// </summary>
        private SolidColorBrush txtBg = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F5F5F5"));
        private SolidColorBrush txtFor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#666666"));
        private SolidColorBrush txtBor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#AEBDCD"));
        /// <summary>
        /// IsSelected and IsVis start false, so a new tag stays hidden until IsVis is set.
        /// </summary>
        private bool isVis;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 标签ID
        /// </summary>

        /// <summary>
        /// 标签ID
        /// </summary>
        public string Id
        {
            get => id;
            set => id = value;
        }

        /// <summary>
        /// 返回的汉字是什么 标签文本
        /// </summary>
        /// 

        /// <summary>
        /// 返回的汉字是什么 标签文本
        /// </summary>
        public string Txt
        {
            get => txt;
            set => txt = value;
        }

        /// <summary>
        /// 是否选中：默认未选中
        /// </summary>

        /// <summary>
        /// 是否选中：默认未选中
        /// </summary>
        public bool IsSelected
        {
            get => isSelected;
            set => isSelected = value;
        }

        /// <summary>
        /// 标签文本背景色
        /// </summary>

        /// <summary>
        /// 标签文本背景色
        /// </summary>
        public SolidColorBrush TxtBg
        {
            get => txtBg;
            set => txtBg = value;
        }

        /// <summary>
        /// 标签文本前景色
        /// </summary>

        /// <summary>
        /// 标签文本前景色
        /// </summary>
        public SolidColorBrush TxtFor
        {
            get => txtFor;
            set => txtFor = value;
        }

        /// <summary>
        /// 标签文本边框色
        /// </summary>

        /// <summary>
        /// 标签文本边框色
        /// </summary>
        public SolidColorBrush TxtBor
        {
            get => txtBor;
            set => txtBor = value;
        }

        /// <summary>
        /// 标签状态 展示/隐藏
        /// </summary>

        /// <summary>
        /// 标签状态 展示/隐藏
        /// </summary>
        public bool IsVis
        {
            get => isVis;
            set => isVis = value;
        }
    }
}
