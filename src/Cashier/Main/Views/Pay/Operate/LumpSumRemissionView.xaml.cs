/*
 * Code-behind for the lump-sum remission view, whose constructor only loads the content defined in
 * XAML and adds no handlers.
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
    /// LumpSumRemissionView.xaml 的交互逻辑
    /// </summary>
    public partial class LumpSumRemissionView : UserControl
    {
        public LumpSumRemissionView()
        {
            InitializeComponent();
        }
    }
}
