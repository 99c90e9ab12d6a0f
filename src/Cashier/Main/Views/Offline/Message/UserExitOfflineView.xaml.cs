/*
 * Code-behind for an offline message view that only loads its XAML markup and declares no other
 * members.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views.Offline.Message
{
    /// <summary>
    /// UserExitOfflineView.xaml 的交互逻辑
    /// </summary>
    public partial class UserExitOfflineView : UserControl
    {
        public UserExitOfflineView()
        {
            InitializeComponent();
        }
    }
    
}
