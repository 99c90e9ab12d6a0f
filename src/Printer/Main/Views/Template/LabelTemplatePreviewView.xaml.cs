/*
 * Code-behind for the label-template preview user control; its constructor only builds the
 * XAML-declared layout.
 */
using System.Windows.Controls;

namespace Printer.Main.Views.Template
{
    /// <summary>
    /// LabelTemplatePreviewView.xaml 的交互逻辑
    /// </summary>
    public partial class LabelTemplatePreviewView : UserControl
    {
        public LabelTemplatePreviewView()
        {
            InitializeComponent();
        }
    }
}
