/*
 * A numeric keypad that turns each button's Tag into a simulated Windows virtual-key press, so the
 * focused input receives it as if it were typed. Digit tags map onto the numeric-keypad key codes,
 * "-1" maps to Backspace and "." maps to the keypad decimal point. Each key is sent as a down
 * event followed by an up event. ShowDecimalPoint is a dependency property that defaults to true.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// MivedorNumKeyBorad.xaml 的交互逻辑
    /// </summary>
    public partial class MivedorNumKeyBorad : UserControl
    {
        /// <summary>
        /// Backspace 键码
        /// </summary>
        private const byte VK_BACK = 8;

        /// <summary>
        /// 小键盘. 键码
        /// </summary>
        private const byte VK_DECIMAL = 110;

        /// <summary>
        /// 小数点可用
        /// </summary>
        public bool ShowDecimalPoint
        {
            get { return (bool)GetValue(ShowDecimalPointProperty); }
            set { SetValue(ShowDecimalPointProperty, value); }
        }

        public static readonly DependencyProperty ShowDecimalPointProperty =
            DependencyProperty.Register("ShowDecimalPoint", typeof(bool), typeof(MivedorNumKeyBorad), new PropertyMetadata(true));


        public MivedorNumKeyBorad()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 处理按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            string result = (sender as Button).Tag.ToString();

            //键码：96 为小键盘0，数字按键在此基础上累加
            byte iKey = 96;
            // Numeric-keypad key codes run from 96 upward, so tag "7" gives 96 + 7 = 103, which is
            // keypad 7.
            switch (result)
            {

                case "-1":
                    iKey = VK_BACK;
                    break;
                case ".":
                    iKey = VK_DECIMAL;
                    break;
                // A tag that does not parse as a short returns without sending a key. Numbers
                // outside 0–9 still parse and produce other codes, and the byte sum wraps modulo
                // 256 in the default unchecked context.
                default:
                    short vtag = 0;
                    if (short.TryParse(result, out vtag))
                    {
                        iKey += (byte)vtag;
                    }
                    else
                        return;
                    break;
            }

            // Key-down and then KEYEVENTF_KEYUP make up a single full keystroke for the focused
            // control.
            KeyBoard_Event.keybd_event(iKey, 0, 0, 0);
            KeyBoard_Event.keybd_event(iKey, 0, KeyBoard_Event.KEYEVENTF_KEYUP, 0);
        }
    }
}
