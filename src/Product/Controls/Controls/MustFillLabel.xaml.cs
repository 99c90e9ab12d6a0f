/*
 * A label user control exposing two bindable dependency properties: NotMust, which defaults to
 * false, and LableContent, which defaults to a fixed caption.
 */
using System.Windows;
using System.Windows.Controls;

namespace Product.Controls.Controls
{
    /// <summary>
    /// MustFillLabel.xaml 的交互逻辑
    /// </summary>
    public partial class MustFillLabel : UserControl
    {
        public static readonly DependencyProperty NotMustProperty =
            DependencyProperty.Register("NotMust", typeof(bool), typeof(MustFillLabel), new PropertyMetadata(false));
        /// <summary>
        /// The field is named differently from the registered name "LableContent". Bindings and
        /// XAML use the registered name, while the wrapper below reads and writes through this
        /// field.
        /// </summary>
        public static readonly DependencyProperty LableContenttProperty =
            DependencyProperty.Register("LableContent", typeof(string), typeof(MustFillLabel), new PropertyMetadata("必填"));

        public MustFillLabel()
        {
            InitializeComponent();
        }
        public bool NotMust
        {
            get { return (bool)GetValue(NotMustProperty); }
            set { SetValue(NotMustProperty, value); }
        }
        public string LableContent
        {
            get { return (string)GetValue(LableContenttProperty); }
            set { SetValue(LableContenttProperty, value); }
        }
    }
}
