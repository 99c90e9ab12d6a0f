/*
 * Code-behind for the printer check view; its constructor loads the XAML layout and subscribes a
 * handler to Loaded, and the class provides a ClearButton click handler.
 */
using System.Windows;
using System.Windows.Controls;

namespace Printer.Main.Views
{
    /// <summary>
    /// CheckPrinterView.xaml 的交互逻辑
    /// </summary>
    public partial class CheckPrinterView : UserControl
    {
        public CheckPrinterView()
        {
            InitializeComponent();
            this.Loaded += (s, e) => {
            };
        }

        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
