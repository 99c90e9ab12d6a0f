/*
 * Code-behind for the label-template user control, with no logic beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace Printer.Main.Views.Template
{
    /// <summary>
    /// LabelTemplateView.xaml 的交互逻辑
    /// </summary>
    public partial class LabelTemplateView : UserControl
    {
        public LabelTemplateView()
        {
            InitializeComponent();
        }
    }
}
