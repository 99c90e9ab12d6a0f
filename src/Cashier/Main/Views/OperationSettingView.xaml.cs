/*
 * Code-behind for the operation settings view; the constructor loads the XAML layout and adds no
 * further logic.
 */
using Cashier.Main.ViewModels;
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// OperationSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class OperationSettingView : UserControl
    {
        public OperationSettingView()
        {
            InitializeComponent();
        }
    }
}
