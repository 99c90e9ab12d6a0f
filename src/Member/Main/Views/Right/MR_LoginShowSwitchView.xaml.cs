/*
 * MR_LoginShowSwitchView's code-behind only loads its XAML; it defines no handlers or state.
 */
using System.Windows;
using System.Windows.Controls;

namespace Member.Main.Views.Right
{
    /// <summary>
    /// MR_LoginShowSwitchView.xaml 的交互逻辑
    /// </summary>
    public partial class MR_LoginShowSwitchView : UserControl
    {
        public MR_LoginShowSwitchView()
        {
            InitializeComponent();
        }
    }
}
