/*
 * Code-behind that, once the view has loaded, focuses the scan input box and selects its text so
 * that the next scan replaces it.
 */
using System.Windows.Controls;

namespace Product.Main.Views
{
    /// <summary>
    /// LabelPrintingView.xaml 的交互逻辑
    /// </summary>
    public partial class LabelPrintingView : UserControl
    {
        public LabelPrintingView()
        {
            InitializeComponent();
            this.Loaded += (s, e) =>
            {
                ScanInputBox.Focus();
                ScanInputBox.SelectAll();
            };
        }
    }
}
