/*
 * Code-behind for a user control; its constructor only loads the XAML-defined content, and the
 * class adds no members of its own.
 */
using Cashier.Interfaces;
using Cashier.Main.ViewModels;
using Cashier.UI;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// FreshWeightView.xaml 的交互逻辑
    /// </summary>
    public partial class FreshWeightView : UserControl
    {


        public FreshWeightView()
        {
            InitializeComponent();
        }

    }
}
