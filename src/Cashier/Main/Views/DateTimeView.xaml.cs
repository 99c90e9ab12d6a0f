/*
 * Code-behind for a user control whose constructor only loads its XAML layout; the class holds no
 * other logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// DateTimeView.xaml 的交互逻辑
    /// </summary>
    public partial class DateTimeView : UserControl
    {
        public DateTimeView()
        {
            InitializeComponent();
        }

      
    }
}
