/*
 * A text box limited to 60 bytes as counted in GBK, where ASCII letters take 1 byte and Chinese
 * characters take 2. The limit is therefore 60 letters or 30 Chinese characters. PreviewTextInput
 * blocks or reverts input that would exceed the limit. TextChanged keeps the counter label showing
 * "used/60". Pressing Enter runs the bound EnterCommand.
 */
using System.Windows;
using System.Windows.Input;
using HandyControl.Controls;
using System.Text;
using System.Windows.Controls;
using Product.Infrastructure.Utils;

namespace Product.Controls.Controls
{
    /// <summary>
    /// LimitLenEditTextBox.xaml 的交互逻辑
    /// </summary>
    public partial class LimitLenEditTextBox : UserControl
    {
        public static readonly DependencyProperty EnterCommandProperty =
            DependencyProperty.Register("EnterCommand", typeof(ICommand), typeof(LimitLenEditTextBox), new PropertyMetadata(null));

        public ICommand EnterCommand
        {
            get { return (ICommand)GetValue(EnterCommandProperty); }
            set { SetValue(EnterCommandProperty, value); }
        }

        public static readonly DependencyProperty TextContentProperty =
            DependencyProperty.Register("TextContent", typeof(string), typeof(LimitLenEditTextBox), new PropertyMetadata("", OnTextContentChanged));
        public static readonly DependencyProperty PlaceholderProperty =
            DependencyProperty.Register("Placeholder", typeof(string), typeof(LimitLenEditTextBox), new PropertyMetadata("支持60个字符(30个汉字"));
        /// <summary>
        /// One shared encoding instance does all the byte counting for both the counter and the
        /// input limit.
        /// </summary>
        static readonly Encoding encoding = Encoding.GetEncoding("GBK");
        public LimitLenEditTextBox()
        {
            InitializeComponent();
        }
        public string TextContent
        {
            get { return (string)GetValue(TextContentProperty); }
            set { SetValue(TextContentProperty, value); }
        }
        public string Placeholder
        {
            get { return (string)GetValue(PlaceholderProperty); }
            set { SetValue(PlaceholderProperty, value); }
        }
        static void OnTextContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(txt.Text))
            {
                lenLab.Text = "0/60";
                return;
            }
            // Example: "abc中" counts 3 + 2 = 5 bytes and shows "5/60". Longer text, such as a
            // paste past the limit, is clamped to show "60/60".
            var len = encoding.GetByteCount(txt.Text);
            if (len <= 60)
            {
                lenLab.Text = len.ToString() + "/60";
            }
            else
            {
                lenLab.Text = "60/60";
            }
        }

        private void txt_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only input from a HandyControl TextBox is checked; input from any other source
            // passes through unchanged.
            var textBox = e.OriginalSource as HandyControl.Controls.TextBox;
            if (textBox == null)
            {
                return;
            }

            var textLen = encoding.GetByteCount(textBox.Text);
            var inputLen = encoding.GetByteCount(e.Text);
            // When Chinese input already appears in the box, it is treated as already inserted and
            // costs 0 extra bytes, so only the current text length is tested.
            if (ValidatorHelper.hasChinese(e.Text) && textBox.Text.Contains(e.Text))
            {
                inputLen = 0;
            }

            // Example: 58 bytes plus "中" gives 60, which is allowed, while 58 bytes plus "abc"
            // gives 61, which is blocked.
            if ((textLen + inputLen) > 60)
            {
                e.Handled = true; //取消事件
                if (inputLen == 0)// inputLen==0 继续向后输入字符情况
                {
                    try
                    {
                        // The characters just typed are assumed to sit immediately before the
                        // caret, so they are cut from there. Any failure, such as a negative
                        // start, leaves the text as it was.
                        int start = txt.CaretIndex - e.Text.Length;
                        txt.Text = textBox.Text.Remove(start, e.Text.Length);//取消输入的字符
                        txt.CaretIndex = start;
                    }
                    catch
                    {
                    }
                }
            }

        }

        private void root_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // EnterCommand runs with a null parameter, and the key event is not marked handled, so
            // Enter still reaches the inner controls.
            if (e.Key == Key.Enter)
            {
                if (this.EnterCommand != null)
                {
                    EnterCommand.Execute(null);
                }
            }
        }
    }
}
