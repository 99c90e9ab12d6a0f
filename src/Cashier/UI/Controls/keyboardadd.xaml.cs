/*
 * Routes clicks from a Tag-coded keypad into the TextBox or PasswordBox that has keyboard focus,
 * or into an Enter action. Each button's Tag holds either the text to type or one of the
 * KeyBoard_Event sentinel codes for Enter, Delete and Clear. Enter is handled first and never
 * touches the focused control. EnterAction is read at click time, so it can be set or replaced at
 * any point.
 */
using System;
using System.Windows;
using Cashier.UIPro.Controls;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// KeyBoardAdd.xaml 的交互逻辑
    /// </summary>
    public partial class KeyBoardAdd : UserControl
    {
        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool IsDisable { get; set; }

        /// <summary>
        /// 确认按钮内容
        /// </summary>
        public string ConfirmButtonContent { get; set; } = "确定";

        /// <summary>
        /// 按下Enter动作
        /// </summary>
        public Action EnterAction;

        /// <summary>
        /// 构造方法
        /// </summary>
        public KeyBoardAdd()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 按钮点击事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件参数</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Every button must carry a Tag; a null Tag, or a sender that is not a Button, throws
            // here.
            string key = (sender as Button).Tag.ToString();
            //Enter键优先执行外部动作
            if (key == KeyBoard_Event.KeyEnter)
            {
                // With no EnterAction, an Enter press and release (virtual key 13) goes to
                // whichever window has input focus, so the focused control sees a typed Enter.
                if (EnterAction == null)
                {
                    KeyBoard_Event.keybd_event(13, 0, 0, 0);
                    KeyBoard_Event.keybd_event(13, 0, KeyBoard_Event.KEYEVENTF_KEYUP, 0);
                    return;
                }
                EnterAction?.Invoke();
                return;
            }
            IInputElement focusedElement = Keyboard.FocusedElement;
            if (focusedElement is TextBox txt)
            {
                // While IsDisable is set, a TextBox accepts only the Clear key and every other key
                // is dropped.
                if (IsDisable && key != KeyBoard_Event.KeyClear && key != KeyBoard_Event.KeyEnter)
                {
                    return;
                }
                else
                {
                    //有选中则清空文本框
                    if (txt.SelectedText != "")
                    {
                        // A non-empty selection wipes the whole text, not just the selected part,
                        // before the key is applied, so typing over a selected value replaces all
                        // of it.
                        txt.SelectedText = "";
                        txt.Text = "";
                    }
                }

                //右下角是删除键
                if (key == KeyBoard_Event.KeyDelete)
                {
                    CustomKeyboardHelper.RemoveCursorChar(txt);
                }
                //右下角是清空键
                else if (key == KeyBoard_Event.KeyClear)
                {
                    txt.Text = "";
                }
                else
                {
                    CustomKeyboardHelper.InsertTextToTextBox(txt, key);
                }
            }
            else if (focusedElement is PasswordBox passwordBox)
            {
                // This branch does not check IsDisable. Delete drops the last character whatever
                // the caret position, e.g. "123" becomes "12", and an empty password stays empty.
                if (key == KeyBoard_Event.KeyDelete)
                {
                    if (passwordBox.Password.Length > 0)
                        passwordBox.Password = passwordBox.Password.Remove(passwordBox.Password.Length - 1, 1);
                }
                else if (key == KeyBoard_Event.KeyClear)
                    passwordBox.Password = "";
                else
                    passwordBox.Password += key;
            }
        }
    }
}
