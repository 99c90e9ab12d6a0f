/*
 * Turns on-screen key presses into system input and keyboard layout changes. Each ICommand
 * property wraps one handler that takes the pressed KeyModel. Text and editing keys send
 * keystrokes or text input through UIKeyBoardHelper, while layout keys raise KeyboardTypeChanged
 * with the target keyboard and the pressed key's type so a listener can swap layouts.
 * IsChineseMode is the shared state: the Chinese/English switch sets it, the ABC key clears it,
 * and it decides how Confirm and lowercase letters are sent. A stack of earlier keyboard types,
 * filled through PushHistory, lets the return key go back.
 */
using TKeyboard.Share;
using System.Globalization;
using System.Windows.Input;
using Prism.Commands;
using ShareHelper = Cashier.UIPro.Controls.KeyBoard.Helper;
using Cashier.UIPro.Controls;
using TKeyboard.Main.Enum;
using System;
using System.Collections.Generic;

namespace TKeyboard.Main.Common
{
    /// <summary>
    /// 按钮命令处理类
    /// </summary>
    public class KeyCommandHandler
    {
        // 定义一个事件
        public event Action<KeyboardType, KeyType>? KeyboardTypeChanged;
        /// <summary>
        /// Raised with a message to show the user; fired from the Chinese switch on Windows 7 when
        /// no Chinese input method could be turned on.
        /// </summary>
        public event Action<string>? ShowToastEvent;
        /// <summary>
        /// 当前状态是否是中文
        /// </summary>
        public bool IsChineseMode { get; set; }
        /// <summary>
        /// 记录返回键历史
        /// </summary>
        private readonly Stack<KeyboardType> _commandHistory = new();

        public KeyCommandHandler()
        {
            // Subscribes to the process-wide InputLanguageManager; the handler only writes the new
            // language to the console.
            InputLanguageManager.Current.InputLanguageChanged += Current_InputLanguageChanged;
;        }

        private void Current_InputLanguageChanged(object? sender, InputLanguageEventArgs e)
        {
            Console.WriteLine(e.NewLanguage.Name + e.NewLanguage.KeyboardLayoutId.ToString());
        }

        #region 按键操作
        /// <summary>
        ///    处理常规按钮命令
        /// </summary>
        public ICommand NormalKeyCmd => new DelegateCommand<KeyModel>(OnNormalKeyPressed);

        /// <summary>
        /// 处理Emoji按钮命令
        /// </summary>
        public ICommand SymbolKeyCmd => new DelegateCommand<KeyModel>(OnSymbolKeyPressed);
        /// <summary>
        /// 处理确定键
        /// </summary>
        public ICommand ComfirmKeyCmd => new DelegateCommand<KeyModel>(OnComfirmKeyPressed);
        /// <summary>
        /// 处理退格键
        /// </summary>
        public ICommand BackspaceKeyCmd => new DelegateCommand<KeyModel>(OnBackspaceKeyPressed);
        /// <summary>
        /// 处理数字键触发
        /// </summary>
        public ICommand ToNumberCmd => new DelegateCommand<KeyModel>(OnToNumberKeyPressed);
        /// <summary>
        /// 处理符号键触发
        /// </summary>
        public ICommand ToSymbolCmd => new DelegateCommand<KeyModel>(OnToSymbolKeyPressed);
        /// <summary>
        /// 切换中英文
        /// </summary>
        public ICommand SwitchCnEnCmd => new DelegateCommand<KeyModel>(OnSwitchCnEnKeyPressed);
        /// <summary>
        /// 返回键
        /// </summary>
        public ICommand ReturnKeyCmd => new DelegateCommand<KeyModel>(OnReturnKeyPressed);
        /// <summary>
        /// 转换到小写
        /// </summary>
        public ICommand ToLowerKeyCmd => new DelegateCommand<KeyModel>(OnToLowerKeyPressed);
        /// <summary>
        /// 转换到大写
        /// </summary>
        public ICommand ToUpperKeyCmd => new DelegateCommand<KeyModel>(OnToUpperKeyPressed);
        #endregion

        #region 暂时未用
        /// <summary>
        /// 推送历史记录
        /// </summary>
        /// <param name="type"></param>
        public void PushHistory(KeyboardType type)
        {
            // The most recent type is on top, so OnReturnKeyPressed goes back in last-in,
            // first-out order.
            _commandHistory.Push(type);
        }
        public void ClearHistory()
        {
            _commandHistory.Clear();
        }
        #endregion
        #region 按钮事件处理方法
        private void OnSymbolKeyPressed(KeyModel model)
        {
            ShareHelper.UIKeyBoardHelper.SendTextInput(model.Content);
        }

        /// <summary>
        /// In Chinese mode Confirm sends Space instead of Enter to the focused input.
        /// </summary>
        private void OnComfirmKeyPressed(KeyModel model)
        {
            if (IsChineseMode)
            {
                //处理ComfirmKeyCmd的代码
                // 处理按钮命令的逻辑
                ShareHelper.UIKeyBoardHelper.SendKey("SPACE");
            }
            else
            {
                ShareHelper.UIKeyBoardHelper.SendKey("ENTER");
            }
        }

        private void OnBackspaceKeyPressed(KeyModel model)
        {
            //处理OnBackspaceKeyPressed的代码
            // 处理按钮命令的逻辑
            ShareHelper.UIKeyBoardHelper.SendKey("BACKSPACE");
        }

        private void OnToNumberKeyPressed(KeyModel model)
        {
            // Listeners get both the target layout and the type of the key that asked for it.
            KeyboardTypeChanged?.Invoke(KeyboardType.Number, model.KeyType);
        }

        private void OnToSymbolKeyPressed(KeyModel model)
        {
            // 处理按钮命令的逻辑
            KeyboardTypeChanged?.Invoke(KeyboardType.Symbol, model.KeyType);
        }

        private void OnSwitchCnEnKeyPressed(KeyModel model)
        {
            // IsChecked is the toggle's new state: checked selects Chinese and unchecked selects
            // English. The input language and the IME on/off state are switched together, and
            // IsChineseMode is set to the toggle's state last.
            if (model.IsChecked)
            {
                //判断当前操作系统是否是win7,win7默认为美式键盘，需要切到中文需自行安装微软拼音输入法
                if (ShareHelper.UIKeyBoardHelper.IsWin7() && !ShareHelper.UIInputMethodHelper.SwitchToChinese())
                {
                    // When switching to Chinese fails on Windows 7, the toast and input method
                    // switch run only while IsShowMessage is false, and setting it to true keeps
                    // them from repeating.
                    if (!KeyBoardSettings.Instance.IsShowMessage)
                    {
                        this.ShowToastEvent?.Invoke("建议安装中文输入法！");
                        ShareHelper.UIInputMethodHelperWin7.SwitchInputMethod();
                        KeyBoardSettings.Instance.IsShowMessage = true;
                    }
                }
                // Runs whether or not the Windows 7 step succeeded.
                InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("zh-CN");
                InputMethod.Current.ImeState = InputMethodState.On;
                Console.WriteLine("切换到中文");
            }
            else
            {
                InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("en-US");
                InputMethod.Current.ImeState = InputMethodState.Off;
                Console.WriteLine("切换到英文");
            }
            IsChineseMode = model.IsChecked;
        }
        private void OnReturnKeyPressed(KeyModel model)
        {
            //切换回之前的键盘类型
            if (_commandHistory.Count > 0)
            {
                // Pop removes the entry, so two presses go back two steps; with an empty stack the
                // lowercase letter layout is used.
                KeyboardType keyboardType = _commandHistory.Pop();
                KeyboardTypeChanged?.Invoke(keyboardType, model.KeyType);
            }
            else
            {
                KeyboardTypeChanged?.Invoke(KeyboardType.LowerLetter, model.KeyType);
            }
        }

        private void OnToLowerKeyPressed(KeyModel model)
        {
            // Only the ToAbc key resets Chinese mode; other keys bound to this command keep it.
            if (model.KeyType == KeyType.ToAbc)
            {
                this.IsChineseMode = false;//abc键小写时,默认变为false
            }
            KeyboardTypeChanged?.Invoke(KeyboardType.LowerLetter, model.KeyType);
        }

        private void OnToUpperKeyPressed(KeyModel model)
        {
            KeyboardTypeChanged?.Invoke(KeyboardType.UpperLetter, model.KeyType);
        }

        private void OnNormalKeyPressed(KeyModel model)
        {
            // Dispatches on the key's own type: letters and digits have their own paths, and
            // anything else goes out as text input.
            if(model.KeyType == KeyType.LowerLetter)
            {
                LowerLetterKeyPress(model);
                return;
            }
            else if(model.KeyType==KeyType.Number)
            {
                this.NumberKeyPress(model);
                return;
            }
            else //标点符号等暂时外部没注入
            {
                ShareHelper.UIKeyBoardHelper.SendTextInput(model.Content);
            }
        }
        /// <summary>
        /// 小写英文字母按钮按下
        /// </summary>
        /// <param name="model"></param>
        private void LowerLetterKeyPress(KeyModel model)
        {
            //英文字母需要切换判断当前的输入法状态,默认arm等一些英文框的 arm的键盘默认为大写
            bool currentIsCh = ShareHelper.UILanguageHelper.IsChineseImeActive(KeyboardContext.CurrentUIElement);
            Console.WriteLine("IsChineseImeActive：" + currentIsCh);
            // If the handler's mode and the IME state of KeyboardContext.CurrentUIElement
            // disagree, a SHIFT key is sent before the letter. For example, IsChineseMode true
            // while the IME reports English sends SHIFT, then the letter as a key press.
            if (this.IsChineseMode != currentIsCh)
                ShareHelper.UIKeyBoardHelper.SendKey("SHIFT");
            //外部的中英文文本输入框要进行发送keydown
            //输入框都是在外部的文本框进行试用
            if (this.IsChineseMode) //中文状态下发按键
            {
                //如果开启了大写，则先关闭大写，否则会发现按出来的是大写
                if (Keyboard.IsKeyToggled(Key.CapsLock))
                {
                    ShareHelper.UICapsLockHelper.TurnOffCapsLock();
                }
                // The letter is sent as a key press here, unlike English mode below, which sends
                // the text itself.
                ShareHelper.UIKeyBoardHelper.SendKey(model.Content);
                Console.WriteLine("SendKey");
            }
            else
            {
                //输入框都是在外部的文本框进行试用
                ShareHelper.UIKeyBoardHelper.SendTextInput(model.Content);
                Console.WriteLine("SendTextInput");
            }
        }

        private void NumberKeyPress(KeyModel model)
        {
            //数字在中英文环境下都是半角的
            InputMethodState state = InputMethod.Current.ImeState;
            // Branches on the current input language name, compared case-insensitively with zh-CN,
            // and not on IsChineseMode. Under zh-CN, "00" and "." go as text input and other
            // digits as key presses, so "7" is sent as a key and "00" as two-character text.
            if (InputLanguageManager.Current.CurrentInputLanguage.Name.Equals("zh-CN",StringComparison.InvariantCultureIgnoreCase))
            {
                if (model.Content == "00"||model.Content==".") //00和.需要使用textinput 发送
                {
                    ShareHelper.UIKeyBoardHelper.SendTextInput(model.Content);
                }
                else
                {
                    ShareHelper.UIKeyBoardHelper.SendKey(model.Content);
                }
            }
            else
            {
                // Any other input language sends every digit key's content as text input.
                ShareHelper.UIKeyBoardHelper.SendTextInput(model.Content);
                Console.WriteLine("OnNormalKeyDown=>SendTextInput=>"+model.Content);
            }
        }
        #endregion
    }
}
