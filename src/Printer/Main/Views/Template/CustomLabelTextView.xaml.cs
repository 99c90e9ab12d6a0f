/*
 * Label and text view that, once loaded, waits briefly and then gives keyboard focus to its text
 * box, and that keeps left mouse presses on its grid from bubbling up.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Printer.Main.Views.Template
{
    /// <summary>
    /// CustomLabelTextView.xaml 的交互逻辑
    /// </summary>
    public partial class CustomLabelTextView : UserControl
    {
        public CustomLabelTextView() {
            InitializeComponent();
            Loaded += CustomLabelTextView_Loaded;

        }

        private async void CustomLabelTextView_Loaded(object sender, RoutedEventArgs e)
        {
            await Task.Delay(150);
            textBox1.Focus();
            Keyboard.Focus(textBox1);
            // With the caret placed after the last character, typing appends to the existing text.
            textBox1.CaretIndex = textBox1.Text.Length;
        }

        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
