/*
 * Loads the single-document head view's XAML through InitializeComponent and adds no other logic.
 */
using System;
using System.Windows.Controls;

namespace Product.Stock.Views.Single
{
    /// <summary>
    /// HeadView.xaml 的交互逻辑
    /// </summary>
    public partial class HeadView : UserControl
    {
        public HeadView()
        {
            InitializeComponent();
        }
    }
}
