/*
 * Dialog code-behind that maps three buttons to a false, true or null Result, kept alongside
 * DialogResult so the choice can still be read after the window closes.
 */
using System.Windows;

namespace Product.Controls.Controls
{
    public partial class PrintingTipWindow : Window
    {
        public PrintingTipWindow()
        {
            InitializeComponent();
        }

        public bool? Result { get; set; }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Result = false;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Result = true;
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            // DialogResult starts out null, so assigning null does not close the window; the Close
            // call ends it here.
            DialogResult = null;
            Result = null;
            Close();
        }
    }
}
