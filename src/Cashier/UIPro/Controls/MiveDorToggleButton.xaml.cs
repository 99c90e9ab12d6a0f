/*
 * Code-behind for a switch control exposing an IsOpen flag. Whenever IsOpen takes a different
 * value, whether from a click or a binding, its callback runs CheckedCmd with the new boolean, so
 * the bound view model reacts to each change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cashier.UIPro.Controls
{
    /// <summary>
    /// 扫呗收银打印 关闭/开启 开关按钮
    /// </summary>
    public partial class MiveDorToggleButton : UserControl
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen",                                       // 在xaml页面中绑定使用的属性名
            typeof(bool),                                   // 在属性上绑定相关属性的类型
            typeof(MiveDorToggleButton),                     // 属性定义所在的类
            new PropertyMetadata(default(bool), OnIsOpenChanged)    // PropertyMetadata：用于传入属性默认值，同时可以绑定属性更改时触发的事件
                                                                    // OnIsOpenChanged：属性更改时触发的方法
        );
        /// <summary>
        /// 开关
        /// </summary>
        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public static readonly DependencyProperty CheckedCmdProperty = DependencyProperty.Register(
            "CheckedCmd",                                       // 在xaml页面中绑定使用的属性名
            typeof(Prism.Commands.DelegateCommand<object>),                                   // 在属性上绑定相关属性的类型
            typeof(MiveDorToggleButton),                     // 属性定义所在的类
            new PropertyMetadata(null)    // PropertyMetadata：用于传入属性默认值，同时可以绑定属性更改时触发的事件
        );
        
        public Prism.Commands.DelegateCommand<object> CheckedCmd
        {
            get { return (Prism.Commands.DelegateCommand<object>)GetValue(CheckedCmdProperty); }
            set { SetValue(CheckedCmdProperty, value); }
        }

        
        public MiveDorToggleButton()
        {
            InitializeComponent();
            // Aliased edge mode turns off anti-aliasing of shape edges for this control and its
            // children, giving crisp pixel-aligned lines.
            RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is MiveDorToggleButton toggleButton)
            {
                // Runs without asking CanExecute. WPF calls this only when the value actually
                // differs, so setting the same value again runs nothing. The boolean is boxed into
                // the command's object parameter.
                toggleButton.CheckedCmd?.Execute((bool)e.NewValue);
            }
        }
    }
}
