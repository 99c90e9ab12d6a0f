/*
 * Code-behind for the label-printing product picker that only loads its XAML.
 */
using System.Windows.Controls;

namespace Product.Main.Views.LabelPrinting
{
    /// <summary>
    /// LabelPrintingSelectProductView.xaml 的交互逻辑
    /// </summary>
    public partial class LabelPrintingSelectProductView : UserControl
    {
        public LabelPrintingSelectProductView()
        {
            InitializeComponent();
        }
    }
}
