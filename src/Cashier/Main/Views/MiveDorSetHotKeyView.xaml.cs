/*
 * A user control that takes keyboard focus once it is loaded and keeps left clicks on a border
 * from bubbling further up.
 */
using Cashier.Common;
using Cashier.UI;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Cashier.Main.Views
{
    /// <summary>
    /// MiveDorSetHotKeyView.xaml 的交互逻辑
    /// </summary>
    public partial class MiveDorSetHotKeyView : UserControl
    {
      
        public MiveDorSetHotKeyView()
        {
            InitializeComponent();
            Loaded += MiveDorSetHotKeyView_Loaded;
        }

        private void MiveDorSetHotKeyView_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus() does nothing on an element that isn't Focusable, so the flag is set first;
            // key input then goes to this control.
            this.Focusable = true;
            this.Focus();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

    }

}
