/*
 * Code-behind that only loads the control's XAML-defined layout in its constructor and keeps no
 * state or handlers of its own.
 */
using Cashier.Main.ViewModels.Goods;
using Newtonsoft.Json;
using NLog;
using Prism.Events;
using System.Windows;
using System.Windows.Controls;
using Cashier.UI;

namespace Cashier.Main.Views.Goods
{
    /// <summary>
    /// GetOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class GetOrderView : UserControl
    {
        public GetOrderView()
        {
            InitializeComponent();
        }
    }
}
