/*
 * Code-behind for the main take-order view; its constructor only loads the XAML layout, and it
 * defines no handlers or state of its own.
 */
using Cashier.UIPro.Controls;
using Shared.Language;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using ListBox = System.Windows.Controls.ListBox;
using UserControl = System.Windows.Controls.UserControl;

namespace Order.Main.Views.TakeOrder
{
    /// <summary>
    /// Interaction logic for TakingOrderMainView.xaml
    /// </summary>
    public partial class TakingOrderMainView : UserControl
    {
        public TakingOrderMainView()
        {
            // Builds the elements declared in the XAML, so none of them can be used before this
            // call.
            InitializeComponent();
        } 
    }
}
