/*
 * Code-behind for the edit-template user control, which only loads the layout its XAML declares.
 */
using System.Windows.Controls;

namespace Printer.Main.Views.Template
{
    /// <summary>
    /// EditTemplateView.xaml 的交互逻辑
    /// </summary>
    public partial class EditTemplateView : UserControl
    {
        public EditTemplateView()
        {
            InitializeComponent();
        }
    }
}
