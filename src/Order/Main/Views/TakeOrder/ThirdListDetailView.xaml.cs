using System.Windows;
using System.Windows.Controls;

namespace Order.Main.Views.TakeOrder
{
    /// <summary>
    /// Interaction logic for ThirdListDetailView.xaml
    /// </summary>
    public partial class ThirdListDetailView : UserControl
    {
        public ThirdListDetailView()
        {
            // Loads the XAML; its DataContext is the selected take-out order (TakeOrderItem).
            InitializeComponent();
        }
    }
}
