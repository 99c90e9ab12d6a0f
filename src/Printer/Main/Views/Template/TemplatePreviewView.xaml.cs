/*
 * Code-behind for the template preview user control, which only initializes its XAML-declared
 * layout.
 */
using System.Windows.Controls;

namespace Printer.Main.Views.Template
{
    /// <summary>
    /// TemplatePreviewView.xaml 的交互逻辑
    /// </summary>
    public partial class TemplatePreviewView : UserControl
    {
        public TemplatePreviewView()
        {
            InitializeComponent();
        }
    }
}
