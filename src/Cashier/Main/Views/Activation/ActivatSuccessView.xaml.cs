/*
 * Code-behind for the activation success view; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.Activation
{
    /// <summary>
    /// ActivatSuccessView.xaml 的交互逻辑
    /// </summary>
    public partial class ActivatSuccessView : UserControl
    {
        public ActivatSuccessView()
        {
            InitializeComponent();
        }
    }
}
