/*
 * A title-bar user control with a bindable SecondTitle string, empty by default, and a button that
 * closes the shell's sub content.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Cashier.Main;

namespace Cashier.Assests
{
    /// <summary>
    /// SecondTitleBar.xaml 的交互逻辑
    /// </summary>
    public partial class SecondTitleBar : UserControl
    {
        /// <summary>
        /// Registered as a dependency property so that XAML can bind to it or style it.
        /// </summary>
        public static readonly DependencyProperty SecondTitleProperty = DependencyProperty.Register(
            name: "SecondTitle",
            propertyType: typeof(string),
            ownerType: typeof(SecondTitleBar),
            typeMetadata: new PropertyMetadata(defaultValue: ""));

        public string SecondTitle
        {
            get { return (string)GetValue(SecondTitleProperty); }
            set { SetValue(SecondTitleProperty, value); }
        }

        public SecondTitleBar()
        {
            InitializeComponent();
        }

        private void CustomButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes the sub content only when the control has no DataContext. When a DataContext
            // is set, this handler does nothing on click.
            if (DataContext == null)
            {
                Pos.Instance.ShellViewModel.CloseSubContent();
            }
        }
    }
}
