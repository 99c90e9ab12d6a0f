/*
 * Code-behind for the unboxing view that only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Product.Main.Views.Pack
{
    /// <summary>
    /// UnboxingView.xaml 的交互逻辑
    /// </summary>
    public partial class UnboxingView : UserControl
    {

        public UnboxingView()
        {
            InitializeComponent();
        }

    }
}
