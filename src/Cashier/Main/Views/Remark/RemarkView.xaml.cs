/*
 * A remark input panel that moves keyboard focus into its text box shortly after it loads, with
 * the caret placed after any existing text.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Remark
{
    public partial class RemarkView : UserControl
    {
        public RemarkView()
        {
            InitializeComponent();
            this.Loaded += RemarkView_Loaded;
        }

        private async void RemarkView_Loaded(object sender, RoutedEventArgs e)
        {
            // The 150 ms wait lets the Loaded handler return to the dispatcher first, so the focus
            // call runs after other work queued at load time.
            await Task.Delay(150);
            textBox1.Focus();
            Keyboard.Focus(textBox1);
            // For existing text "abc" the caret index becomes 3, which puts typing after the last
            // character.
            textBox1.CaretIndex = textBox1.Text.Length;
        }

        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
