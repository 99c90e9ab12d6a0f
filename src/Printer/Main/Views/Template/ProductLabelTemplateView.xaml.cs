/*
 * Code-behind for the product label-template user control; construction only loads the layout
 * defined in XAML.
 */
using System.Windows.Controls;

namespace Printer.Main.Views.Template
{
    /// <summary>
    /// ProductLabelTemplateView.xaml 的交互逻辑
    /// </summary>
    public partial class ProductLabelTemplateView : UserControl
    {
        public ProductLabelTemplateView()
        {
            InitializeComponent();
        }
    }
}
