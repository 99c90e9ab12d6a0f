/*
 * A settings window for the label printer that exposes a LabelTitle dependency property and
 * empties its drawing canvas whenever it is hidden, so a later showing starts from a blank,
 * zero-sized surface. A button click closes the window.
 */
using Cashier.UI;
using Cashier.UI.Controls;
using System.CodeDom;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cashier.Main.Views
{
    /// <summary>
    /// LabelPrinterSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class LabelPrinterSettingView : Cashier.UI.Controls.XWindow
    {
        public string LabelTitle
        {
            get { return (string)GetValue(LabelTitleProperty); }
            set { SetValue(LabelTitleProperty, value); }
        }
        /// <summary>
        /// Registered without metadata, so LabelTitle is null until it is set or bound.
        /// </summary>
        public static readonly DependencyProperty LabelTitleProperty =
         DependencyProperty.Register("LabelTitle", typeof(string),
         typeof(LabelPrinterSettingView));
        public LabelPrinterSettingView()
        {
            InitializeComponent();
            this.IsVisibleChanged += LabelPrinterSettingView_IsVisibleChanged;
            this.Loaded += LabelPrinterSettingView_Loaded; ;
        }

        private void LabelPrinterSettingView_Loaded(object sender, RoutedEventArgs e)
        {
            var ctx = this.DataContext;
        }
        /// <summary>
        /// Acts only on the hide transition (NewValue false); becoming visible leaves the canvas as
        /// it is.
        /// </summary>
        private void LabelPrinterSettingView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!((bool)e.NewValue))
            {
                canvas.Children.Clear();
                canvas.Width = 0;
                canvas.Height = 0;
                canvas.Background = new SolidColorBrush(Colors.Transparent);
            }
        }

        private void CustomButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
