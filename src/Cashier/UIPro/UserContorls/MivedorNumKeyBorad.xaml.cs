using System.Windows;
using System.Windows.Controls;
using Cashier.Model.Enums;

namespace Cashier.UIPro.UserContorls
{
    /// <summary>
    /// Wraps user32 keybd_event to synthesize key presses for whatever has keyboard focus.
    /// </summary>
    public class KeyBoard_Event
    {
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "keybd_event", SetLastError = true)]
        public static extern void keybd_event(
                 byte bVk, //虚似键值
                 byte bScan, //0
                 int dwFlags, //0为按下，1按住，2释放
                 int dwExtraInfo //0
         );

        // 声明一个带有 EntryPoint 的 extern 方法。
        /// 检测某个按键的输入状态
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetKeyState")]
        private static extern short GetKeyState(VirtualKeyStates nVirtKey);
        /// <summary>
        /// 检测某个按键的输入状态
        /// </summary>
        /// <param name="testKey"></param>
        /// <returns></returns>
        /// 
        public static bool IsKeyPressed(VirtualKeyStates testKey)
        {
            // Returns true both when the key is down and when it is only toggled on, so a lock key
            // reads as pressed while its toggle is on.
            bool keyPressed = false;
            short result = GetKeyState(testKey);
            switch (result)
            {
                case 0:
                    // Not pressed and not toggled on. 
                    keyPressed = false;
                    break;

                case 1:
                    // Not pressed, but toggled on
                    keyPressed = true;
                    break;

                default:
                    // Pressed (and may be toggled on)
                    keyPressed = true;
                    break;
            }

            return keyPressed;
        }

        /// <summary>
        /// dwFlags values for keybd_event: 0 presses the key and 2 releases it.
        /// </summary>
        public const int KeyDown = 0;
        public const int KeyUp = 2;
        /// <summary>
        /// These match button Tag strings; "-1" is the backspace tag handled in
        /// MivedorNumKeyBorad.
        /// </summary>
        public const string KeyEnter = "-3";
        public const string KeyDelete = "-1";
        public const string KeyClear = "-2";
    }

    /// <summary>
    /// MivedorNumKeyBorad.xaml 的交互逻辑
    /// </summary>
    public partial class MivedorNumKeyBorad : UserControl
    {
        public MivedorNumKeyBorad()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 是否显示小数点,默认显示
        /// </summary>
        public bool ShowDecimalPoint
        {
            get { return (bool)GetValue(ShowDecimalPointProperty); }
            set { SetValue(ShowDecimalPointProperty, value); }
        }
        // Using a DependencyProperty as the backing store for ShowDecimalPoint.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ShowDecimalPointProperty =
            DependencyProperty.Register("ShowDecimalPoint", typeof(bool), typeof(MivedorNumKeyBorad), new PropertyMetadata(true));

        /// <summary>
        /// Keypad buttons are not focusable, so the synthesized keys reach the field that already
        /// has focus.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var tag = (sender as Button).Tag.ToString();
            // Digit tags are added to this base, so "7" sends 96 + 7 = 103.
            byte code=96;
            switch (tag)
            {
                case "-1":
                    code = 8;
                    break;
                case ".":
                    code = 110;
                    break;
                default:
                    short numBt;
                    if(short.TryParse(tag,out numBt))
                    {
                        code=(byte)(code+numBt);
                    }
                    else
                    {
                        // Tags that are neither "-1", "." nor a number send nothing.
                        return;
                    }
                    break;
            }
            // Down then up, so the target sees a complete key press.
            KeyBoard_Event.keybd_event(code, 0, KeyBoard_Event.KeyDown, 0);
            KeyBoard_Event.keybd_event(code, 0, KeyBoard_Event.KeyUp, 0);
        }
    }
}
