/*
 * Code-behind for this view: it marks every mouse press on the border as handled during tunneling,
 * so the press is stopped before other handlers see it.
 */
using System.Windows.Input;

namespace Product.Main.Views
{
    /// <summary>
    /// SelectImageView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectImageView
    {
        public SelectImageView()
        {
            InitializeComponent();
        }

        private void Border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
