/*
 * Code-behind for the whole-order discount view, whose constructor only loads the content defined
 * in XAML and adds no handlers.
 */
using System.Windows.Controls;
using Cashier.Service;
using System.Windows;
using Prism.Events;
using Cashier.Common.Model;
using Cashier.Infrastructure;

namespace Cashier.Main.Views.Pay.Operate
{
    /// <summary>
    /// WholeOrderDiscountedView.xaml 的交互逻辑
    /// </summary>
    public partial class WholeOrderDiscountedView : UserControl
    {
        public WholeOrderDiscountedView()
        {
            InitializeComponent();
        }
    }
}
