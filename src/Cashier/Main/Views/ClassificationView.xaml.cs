/*
 * Code-behind for ClassificationView that only loads its XAML layout; it defines no fields,
 * handlers or logic of its own.
 */
using Cashier.UI.Controls;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Cashier.Main.Views
{
    /// <summary>
    /// ClassificationView.xaml 的交互逻辑
    /// </summary>
    public partial class ClassificationView : System.Windows.Controls.UserControl
    {
        public ClassificationView()
        {
            InitializeComponent();
        }
    }
}
