/*
 * The code-behind just runs InitializeComponent; layout and bindings live in the XAML.
 */
using System.Windows.Controls;

namespace Product.Stock.Views.Bullet
{
    /// <summary>
    /// RegistrationView.xaml 的交互逻辑
    /// </summary>
    public partial class RegistrationView : UserControl
    {
        public RegistrationView()
        {
            InitializeComponent();
        }
    }
}
