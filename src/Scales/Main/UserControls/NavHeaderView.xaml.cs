/*
 * Header bar control with a bindable Title and a ReturnCommand that the return click runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Scales.Main.UserControls
{
    /// <summary>
    /// NavHeaderView.xaml 的交互逻辑
    /// </summary>
    public partial class NavHeaderView : UserControl
    {
        /// <summary>
        /// Registered without metadata, so both properties default to null.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
    "Title",
    typeof(string),
    typeof(NavHeaderView));

        public static readonly DependencyProperty ReturnCommandProperty = DependencyProperty.Register(
    "ReturnCommand",
    typeof(System.Windows.Input.ICommand),
    typeof(NavHeaderView));

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public System.Windows.Input.ICommand ReturnCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(ReturnCommandProperty);
            set => SetValue(ReturnCommandProperty, value);
        }

        public NavHeaderView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs ReturnCommand with a null parameter and does nothing when no command is bound.
        /// </summary>
        private void ReturnClick(object sender, RoutedEventArgs e)
        {
            if (ReturnCommand != null)
                ReturnCommand.Execute(null);
        }
    }
}
