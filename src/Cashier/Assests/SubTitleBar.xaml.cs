/*
 * A title bar control that exposes its close-button command as a bindable dependency property, so
 * a hosting view can supply its own close action; the command is null until something sets or
 * binds it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Assests
{
    /// <summary>
    /// SubTitleBar.xaml 的交互逻辑
    /// </summary>
    public partial class SubTitleBar : UserControl
    {
        /// <summary>
        /// Registered as a dependency property so XAML bindings and styles can set it; the CLR
        /// wrapper below only forwards to GetValue and SetValue, and bindings skip the wrapper.
        /// </summary>
        public static readonly DependencyProperty SubTitleBarCloseCommandProperty = DependencyProperty.Register(
            name: "SubTitleBarCloseCommand",
            propertyType: typeof(ICommand),
            ownerType: typeof(SubTitleBar),
            typeMetadata: new PropertyMetadata(defaultValue: null));

        /// <summary>
        /// 关闭按钮命令
        /// </summary>
        public ICommand SubTitleBarCloseCommand
        {
            get { return (ICommand)GetValue(SubTitleBarCloseCommandProperty); }
            set { SetValue(SubTitleBarCloseCommandProperty, value); }
        }

        public SubTitleBar()
        {
            InitializeComponent();
        }
    }
}
