/*
 * Code-behind for a weak-network message view, whose constructor just loads the XAML markup and
 * adds no behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Cashier.Main.Views.Offline.Message
{
    /// <summary>
    /// WeakNetworkView.xaml 的交互逻辑
    /// </summary>
    public partial class WeakNetworkView : UserControl
    {
        public WeakNetworkView()
        {
            InitializeComponent();
        }
    }
    
}
