/*
 * Code-behind for a user control; its constructor only loads the XAML content, and the class
 * defines nothing else.
 */
using Cashier.Device;
using Prism.Events;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// StatisticalDataView.xaml 的交互逻辑
    /// </summary>
    public partial class StatisticalDataView : UserControl
    {
        public StatisticalDataView()
        {
            InitializeComponent();

        }

    }
}
