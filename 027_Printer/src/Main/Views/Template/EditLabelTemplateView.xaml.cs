using System.Windows.Controls;

namespace Printer.Main.Views.Template
{
    /// <summary>
    /// EditLabelTemplateView.xaml 的交互逻辑
    /// </summary>
    public partial class EditLabelTemplateView : UserControl
    {
        public EditLabelTemplateView()
        {
            // Loads the XAML markup; without this call the view renders empty.
            InitializeComponent();
        }
    }
}
