/*
 * Code-behind for a secondary-page title bar: it exposes a bindable SecondTitle string, empty by
 * default, and handles the back button's click.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Assests
{
    /// <summary>
    /// 商家主扫二级页面标题栏
    /// </summary>
    public partial class MivedorSecondTitleBar : UserControl
    {
        public MivedorSecondTitleBar()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty SecondTitleProperty =
            DependencyProperty.Register("SecondTitle", typeof(string), typeof(MivedorSecondTitleBar), new PropertyMetadata(""));
        public string SecondTitle
        {
            get { return (string)GetValue(SecondTitleProperty); }
            set { SetValue(SecondTitleProperty, value); }
        }

        /// <summary>
        /// The shell's sub-content is closed here only when there is no DataContext or backBtn has
        /// no Command. Otherwise the click is left to the bound command.
        /// </summary>
        private void CustomButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (DataContext == null || backBtn.Command == null)
            {
                Pos.Instance.ShellViewModel.CloseSubContent();
            }
        }
    }
}
