/*
 * Loads the single-document main view's XAML through InitializeComponent and adds no code-behind
 * behavior.
 */
using System;
using System.Windows.Controls;

namespace Product.Stock.Views.Single
{
    /// <summary>
    /// SingleMainView.xaml 的交互逻辑
    /// </summary>
    public partial class SingleMainView : UserControl
    {
        public SingleMainView()
        {
            InitializeComponent();
        }
    }
}
