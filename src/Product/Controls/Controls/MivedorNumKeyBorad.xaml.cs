/*
 * An on-screen numeric keypad: each button's Tag is mapped to a virtual-key code, and a press and
 * release is sent to whatever control has keyboard focus.
 */
using System.Windows.Controls;

namespace Product.Controls.Controls
{
    /// <summary>
    /// MivedorNumKeyBorad.xaml 的交互逻辑
    /// </summary>
    public partial class MivedorNumKeyBorad : UserControl
    {
        public MivedorNumKeyBorad()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string key = (sender as Button).Tag.ToString();
            // 0x60 is the numpad-0 key, so a digit tag is added to it. For example, "7" gives
            // 0x67, numpad 7. "-1" becomes backspace (0x08), "." becomes numpad decimal (0x6E),
            // and a tag that does not parse sends nothing.
            byte t = 0x60;
            switch (key)
            {
                case KeyBoard_Event.KeyDelete:
                    t = 0x08;
                    break;
                case ".":
                    t = 0x6E;
                    break;
                default:
                    short a;
                    if (!short.TryParse(key, out a))
                    {
                        return;
                    }
                    t += (byte)a;//0~9 在 0x60 的基础上顺延;
                    break;
            }
            //键盘按下
            KeyBoard_Event.keybd_event(t, 0, KeyBoard_Event.KeyDown, 0);
            //键盘弹起
            KeyBoard_Event.keybd_event(t, 0, KeyBoard_Event.KeyUp, 0);
        }
    }
}
