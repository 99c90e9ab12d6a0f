/*
 * Code-behind for one selectable payment entry that pairs a toggle button with a text box taken
 * from that button's template. It exposes amount, title, member balance and commands as dependency
 * properties. On load, the text box is looked up by name and cached. Checking the button focuses
 * that box, puts the caret at the end and raises Selected, while focusing the box checks the
 * button, so either action selects the entry. Typing is forwarded through TextChanged with the
 * block as sender, and the caret is kept at the end after each change.
 */
using HandyControl.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Cashier.UI.Controls.Pay.Merge
{
    /// <summary>
    /// MergePayBlock.xaml 的交互逻辑
    /// </summary>
    public partial class MergePayBlock
    {
        /// <summary>
        /// Stays null until the toggle button loads and its template yields an element named
        /// textbox. While it is null, checking the button does nothing.
        /// </summary>
        private HandyControl.Controls.TextBox _textBox;

        /// <summary>
        /// Raised with the block as both sender and argument, so a handler gets the selected block
        /// without casting the sender.
        /// </summary>
        public event EventHandler<MergePayBlock> Selected;

        /// <summary>
        /// Re-raised from the inner text box with this block, not the box, as sender.
        /// </summary>
        public event EventHandler<TextChangedEventArgs> TextChanged;

        public MergePayBlock()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty MemberBalanceVisProperty =
            DependencyProperty.Register("MemberBalanceVis", typeof(bool), typeof(MergePayBlock), new PropertyMetadata(false));

        public bool MemberBalanceVis
        {
            get { return (bool)GetValue(MemberBalanceVisProperty); }
            set { SetValue(MemberBalanceVisProperty, value); }
        }

        /// <summary>
        /// The balance is held as text and shows "0.00" until a value is set.
        /// </summary>
        public static readonly DependencyProperty MemberBalanceProperty =
            DependencyProperty.Register("MemberBalance", typeof(string), typeof(MergePayBlock), new PropertyMetadata("0.00"));

        public string MemberBalance
        {
            get { return (string)GetValue(MemberBalanceProperty); }
            set { SetValue(MemberBalanceProperty, value); }
        }

        public static readonly DependencyProperty InputMoneyProperty =
            DependencyProperty.Register("InputMoney", typeof(string), typeof(MergePayBlock), new PropertyMetadata(""));

        public string InputMoney
        {
            get { return (string)GetValue(InputMoneyProperty); }
            set { SetValue(InputMoneyProperty, value); }
        }

        public static readonly DependencyProperty NumberProperty =
          DependencyProperty.Register("Number", typeof(int), typeof(MergePayBlock), new PropertyMetadata(1));

        public int Number
        {
            get { return (int)GetValue(NumberProperty); }
            set { SetValue(NumberProperty, value); }
        }

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(MergePayBlock), new PropertyMetadata(""));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public static readonly DependencyProperty MemberDetialCmdProperty =
            DependencyProperty.Register("MemberDetialCmd", typeof(ICommand), typeof(MergePayBlock), new PropertyMetadata(null));

        public ICommand MemberDetialCmd
        {
            get { return (ICommand)GetValue(MemberDetialCmdProperty); }
            set { SetValue(MemberDetialCmdProperty, value); }
        }

        public static readonly DependencyProperty ClearCmdProperty =
            DependencyProperty.Register("ClearCmd", typeof(ICommand), typeof(MergePayBlock), new PropertyMetadata(null));

        public ICommand ClearCmd
        {
            get { return (ICommand)GetValue(ClearCmdProperty); }
            set { SetValue(ClearCmdProperty, value); }
        }

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(MergePayBlock), new PropertyMetadata(null));

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public static readonly DependencyProperty IsAutoCalculateProperty =
            DependencyProperty.Register("IsAutoCalculate", typeof(bool), typeof(MergePayBlock), new PropertyMetadata(false));

        public bool IsAutoCalculate
        {
            get { return (bool)GetValue(IsAutoCalculateProperty); }
            set { SetValue(IsAutoCalculateProperty, value); }
        }

        private static readonly DependencyProperty IsManualInputProperty =
            DependencyProperty.Register("IsManualInput", typeof(bool), typeof(MergePayBlock), new PropertyMetadata(false));

        public bool IsManualInput
        {
            get { return (bool)GetValue(IsManualInputProperty); }
            set { SetValue(IsManualInputProperty, value); }
        }


        public static readonly DependencyProperty ClearVisProperty =
            DependencyProperty.Register("ClearVis", typeof(bool), typeof(MergePayBlock), new PropertyMetadata(false));

        public bool ClearVis
        {
            get { return (bool)GetValue(ClearVisProperty); }
            set { SetValue(ClearVisProperty, value); }
        }

        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(MergePayBlock), new PropertyMetadata(false));

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        private void toggleButton_Checked(object sender, RoutedEventArgs e)
        {
            // Guards against a Checked that arrives before Loaded has cached the box. The Loaded
            // handler runs these steps again for a button that is already checked.
            if (_textBox == null) return;
            _textBox.Focus();
            // Caret placement is skipped when the text is null or empty. Otherwise the caret goes
            // after the last character, for example index 5 for "12.50".
            if (!string.IsNullOrEmpty(_textBox.Text))
            {
                _textBox.CaretIndex = _textBox.Text.Length;
            }

            // Selected is raised last, so handlers see the box already focused with its caret
            // placed.
            Selected?.Invoke(this, this);
        }

        private void toggleButton_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is ToggleButton toggleButton)
            {
                // FindName searches the template applied to this button. It yields null when
                // nothing has that name, and the hard cast throws if the named element is a
                // different type.
                _textBox = (HandyControl.Controls.TextBox)toggleButton.Template.FindName("textbox", toggleButton);
                // A button that is checked by load time may have had its Checked handler return
                // early for lack of the box, so the same steps run here; that handler never reads
                // the null event args.
                if (toggleButton.IsChecked == true)
                {
                    toggleButton_Checked(toggleButton, null);
                }
            }
        }

        private void textbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Subscribers are notified first. SelectionStart is then set to the text length so the
            // caret stays after newly typed or replaced text.
            TextChanged?.Invoke(this, e);
            (sender as System.Windows.Controls.TextBox).SelectionStart = (sender as System.Windows.Controls.TextBox).Text.Length;
        }

        private void textbox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Setting IsChecked to true raises Checked only when the button was not already
            // checked, so focusing the box of an entry that is already selected does not raise
            // Selected again.
            toggleButton.IsChecked = true;
        }
    }
}
