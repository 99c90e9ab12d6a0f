/*
 * Text box user control with a clear button that shows only while Text is non-empty. Text and
 * MaxLength are dependency properties whose change callbacks keep the clear button and the inner
 * InputBox in step.
 */
using System.Windows;
using System.Windows.Controls;

namespace Scales.Main.UserControls
{
    public partial class ClearableTextBox : UserControl
    {
        /// <summary>
        /// Binds two-way by default, so bindings on Text write changes back to their source without
        /// Mode=TwoWay; every change refreshes the clear button.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(
                nameof(Text),
                typeof(string),
                typeof(ClearableTextBox),
                new FrameworkPropertyMetadata(
                    string.Empty,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnTextChanged));

        /// <summary>
        /// Defaults to 0, which a WPF TextBox treats as no length limit.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty =
           DependencyProperty.Register(
               nameof(MaxLength),
               typeof(int),
               typeof(ClearableTextBox),
               new PropertyMetadata(0, OnMaxLengthChanged));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        public ClearableTextBox()
        {
            InitializeComponent();
            // Sets the button state once for the default empty text, because the callback fires
            // only on a change.
            UpdateClearButtonVisibility();
            // Values set after construction reach InputBox through OnMaxLengthChanged.
            InputBox.MaxLength = MaxLength;
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ClearableTextBox control)
            {
                control.UpdateClearButtonVisibility();
            }
        }

        private static void OnMaxLengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ClearableTextBox control)
            {
                control.InputBox.MaxLength = (int)e.NewValue;
            }
        }

        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            // Clearing through the property runs OnTextChanged, which collapses the button; focus
            // then returns to the input.
            Text = string.Empty;
            InputBox.Focus();
        }

        private void UpdateClearButtonVisibility()
        {
            ClearButton.Visibility = string.IsNullOrEmpty(Text)
                ? Visibility.Collapsed
                : Visibility.Visible;
        }
    }
}
