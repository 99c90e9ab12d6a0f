/*
 * Code-behind for the AI business analysis settings view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// AI经营分析设置视图
    /// </summary>
    public partial class AISettingView : UserControl
    {
        public AISettingView()
        {
            InitializeComponent();
        }
    }
}
