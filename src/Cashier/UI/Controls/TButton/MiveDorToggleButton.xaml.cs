/*
 * Code-behind for a toggle control whose IsOpen state drives two Prism commands. Whenever IsOpen
 * changes, the first command runs with the new true/false value and the second runs with the
 * control's DataContext. Nothing else in the class reacts to the state, so the commands are its
 * only outputs.
 */
using Prism.Commands;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cashier.UI.Controls.TButton
{
    /// <summary>
    /// MiveDorToggleButton.xaml 的交互逻辑
    /// </summary>
    public partial class MiveDorToggleButton : UserControl
    {
        public MiveDorToggleButton()
        {
            InitializeComponent();
            // EdgeMode is inherited down the visual tree, so setting Unspecified locally overrides
            // any Aliased value from an ancestor for this control and its children.
            RenderOptions.SetEdgeMode(this, EdgeMode.Unspecified);
        }

        /// <summary> 快捷键的状态当改变时触发 </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // WPF invokes this callback only when the value actually changes, so a control that
            // stays at its default false never runs either command.
            if (d is MiveDorToggleButton miveDorToggleButton)
            {
                // Either command may be unset, and the null checks skip it. The first command
                // always runs before the second, and it receives the new value as a boxed bool.
                miveDorToggleButton.CheckedCmd?.Execute((bool)e.NewValue);
                miveDorToggleButton.CheckedCmd2?.Execute( miveDorToggleButton.DataContext);
            }
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public DelegateCommand<object> CheckedCmd
        {
            get { return (DelegateCommand<object>)GetValue(CheckedCmdProperty); }
            set { SetValue(CheckedCmdProperty, value); }
        }

        public DelegateCommand<object> CheckedCmd2
        {
            get { return (DelegateCommand<object>)GetValue(CheckedCmdProperty2); }
            set { SetValue(CheckedCmdProperty2, value); }
        }

        /// <summary> 选中状态 </summary>
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(MiveDorToggleButton), new PropertyMetadata(false, new PropertyChangedCallback(OnIsOpenChanged)));

        /// <summary>
        /// 命令
        /// </summary>
        public static readonly DependencyProperty CheckedCmdProperty = DependencyProperty.Register("CheckedCmd", typeof(DelegateCommand<object>), typeof(MiveDorToggleButton));
        /// <summary> 命令2 </summary>
        public static readonly DependencyProperty CheckedCmdProperty2 = DependencyProperty.Register("CheckedCmd2", typeof(DelegateCommand<object>), typeof(MiveDorToggleButton));
    }
}
