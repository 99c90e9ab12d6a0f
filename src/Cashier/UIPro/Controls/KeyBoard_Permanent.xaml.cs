/*
 * An on-screen touch keyboard control that keeps a collection of key models for the current layout
 * and turns each key press into a simulated keystroke or text input for whatever element has
 * keyboard focus. The KeyboardType dependency property selects the layout: its change callback
 * empties KeyItems and refills it from a lazily built, cached list for that layout. Each key
 * carries a command whose handler either sends input through the helper classes or changes
 * KeyboardType. Layout-switch keys push the current layout on a history stack that the return key
 * pops. IsChineseMode decides whether lowercase letters go through the IME, and it is copied into
 * the Chinese/English key whenever a layout is loaded.
 */
using Cashier.UIPro.Controls.KeyBoard.Helper;
using TKeyboard.Main.Enum;
using Prism.Commands;
using Shared.Language.Strings;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Cashier.UIPro.Controls
{
    /// <summary>
    /// KeyBoard_Permanent.xaml 的交互逻辑
    /// </summary>
    public partial class KeyBoard_Permanent : UserControl
    {
        /// <summary>
        /// CLR wrapper for the layout selector. WPF only runs OnKeyboardTypeChanged when the stored
        /// value actually changes, so assigning the layout that is already shown does not rebuild
        /// the keys.
        /// </summary>
        public KeyboardType KeyboardType
        {
            get => (KeyboardType)GetValue(KeyboardTypeProperty);
            set => SetValue(KeyboardTypeProperty, value);
        }


        /// <summary>
        /// The default is LowerLetter, and the default value never raises the change callback,
        /// which is why the constructor fills KeyItems with the lowercase layout itself.
        /// </summary>
        public static readonly DependencyProperty KeyboardTypeProperty =
            DependencyProperty.Register("KeyboardType", typeof(KeyboardType), typeof(KeyBoard_Permanent), new PropertyMetadata(
                KeyboardType.LowerLetter, OnKeyboardTypeChanged));

        /// <summary>
        /// Runs synchronously inside every KeyboardType assignment, so the handlers that push
        /// history before assigning have already stored the old layout by the time this runs. It
        /// reads control.KeyboardType, which already holds the new value.
        /// </summary>
        private static void OnKeyboardTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control=d as KeyBoard_Permanent;
            // The cached lists return the same KeyModel instances every time, so clearing and
            // re-adding shows the same objects again, including any state stored on them.
            control.KeyItems.Clear();
            IEnumerable<KeyModel> keys = null;
            switch (control.KeyboardType) 
            {
                case KeyboardType.LowerLetter:
                    // Reaching the lowercase layout resets navigation history. For example, from
                    // lowercase the 123/symbol key pushes LowerLetter and shows Number. The symbol
                    // key then pushes Number and shows Symbol. Return pops Number, and Return
                    // again pops LowerLetter, which clears the now-empty stack. This reset keeps
                    // the stack from growing over a session.
                    control._commandHistory.Clear();
                    keys = control.CreateLowerLetter();
                    break;
                case KeyboardType.UpperLetter:
                    keys = control.CreateUpperLetter();
                    break;
                case KeyboardType.Number:
                    keys = control.CreateNumber();
                    break;
                case KeyboardType.Symbol:
                    keys = control.CreateSymbol();
                    break;
                default:
                    break;
            }
            foreach (var k in keys)
            {
                control.KeyItems.Add(k);
            }

            // Only the letter layouts contain a CnEn key, so for Number and Symbol this finds
            // nothing. IsChineseMode can change while that key is off screen (the Pinyin key on
            // the symbol layout clears it), so the key's check state is reset from the field here.
            var checkKey = control.KeyItems.FirstOrDefault(x => x.KeyType == KeyType.CnEn);
            if (checkKey!=null)
            {
                checkKey.IsChecked= control.IsChineseMode;
            }
           
        }

        /// <summary>
        /// Holds the keys of the current layout. It is assigned once in the constructor and
        /// afterwards only cleared and refilled, so anything observing the collection receives
        /// Clear and Add notifications rather than a new instance.
        /// </summary>
        public ObservableCollection<KeyModel> KeyItems
        {
            get => (ObservableCollection<KeyModel>)GetValue(KeyItemsProperty);
            set => SetValue(KeyItemsProperty, value);
        }

        public static readonly DependencyProperty KeyItemsProperty =
            DependencyProperty.Register("KeyItems", typeof(ObservableCollection<KeyModel>), typeof(KeyBoard_Permanent));

        /// <summary>
        /// One cache per layout. Each is built on first request and reused, so every KeyModel and
        /// its command instance lives as long as the control.
        /// </summary>
        private IReadOnlyList<KeyModel> _cachedLowerLetterKeys;
        private IReadOnlyList<KeyModel> _cachedUpperLetterKeys;
        private IReadOnlyList<KeyModel> _cachedNumberKeys;
        private IReadOnlyList<KeyModel> _cachedSymbolKeys;
        private IReadOnlyList<KeyModel> _cachedOnlyNumberKeys;

        /// <summary>
        /// Executed with a null parameter by the fold key before the keyboard hides itself.
        /// </summary>
        public ICommand CloseCommand
        {
            get => (ICommand)GetValue(CloseCommandProperty);
            set => SetValue(CloseCommandProperty, value);
        }

        public static readonly DependencyProperty CloseCommandProperty =
            DependencyProperty.Register("CloseCommand", typeof(ICommand), typeof(KeyBoard_Permanent));

        /// <summary>
        /// Raised with a message when switching to a Chinese input method fails on Windows 7.
        /// </summary>
        public event Action<string> ShowToastEvent;

        /// <summary>
        /// When true, lowercase letters are sent as key presses for the IME to compose, and the
        /// search key sends SPACE instead of ENTER. It is set by the CnEn key and cleared by the
        /// Pinyin key on the symbol layout.
        /// </summary>
        public bool IsChineseMode { get; set; } = false;

        //历史模式
        private readonly Stack<KeyboardType> _commandHistory = new Stack<KeyboardType>();

        /// <summary>
        /// 键盘
        /// </summary>
        public KeyBoard_Permanent()
        {
            // KeyItems gets its collection before anything can switch layouts, because
            // OnKeyboardTypeChanged clears it without a null check.
            InitializeComponent();
            KeyItems = new ObservableCollection<KeyModel>();
            foreach (var k in CreateLowerLetter())
            {
                KeyItems.Add(k);
            }
        }

        #region 键盘生成

        /// <summary>
        /// Builds three rows by eleven columns. Row 1 has ten cells, because the search key starts
        /// at column 9 with ColumnSpan 2. Backspace, shift and the CnEn key carry no Content. Each
        /// KeyCommand initializer reads a command property, which creates a new DelegateCommand per
        /// key.
        /// </summary>
        public IEnumerable<KeyModel> CreateLowerLetter()
        {
            if (_cachedLowerLetterKeys == null)
            { // 惰性加载，只初始化一次
                _cachedLowerLetterKeys = new List<KeyModel>
                {
                    new KeyModel { Content = "q", Row = 0, Column = 0, KeyCommand = NormalKeyCmd,KeyType=KeyType.LowerLetter },
                    new KeyModel { Content = "w", Row = 0, Column = 1, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "e", Row = 0, Column = 2, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "r", Row = 0, Column = 3, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "t", Row = 0, Column = 4, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "y", Row = 0, Column = 5, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "u", Row = 0, Column = 6, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "i", Row = 0, Column = 7, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "o", Row = 0, Column = 8, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "p", Row = 0, Column = 9, KeyCommand = NormalKeyCmd,KeyType=KeyType.LowerLetter },
                    new KeyModel { Row = 0, Column = 10, KeyCommand = BackspaceKeyCmd, KeyType = KeyType.Backspace },

                    new KeyModel { Content = "a", Row = 1, Column = 0, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "s", Row = 1, Column = 1, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "d", Row = 1, Column = 2, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "f", Row = 1, Column = 3, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "g", Row = 1, Column = 4, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "h", Row = 1, Column = 5, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "j", Row = 1, Column = 6, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "k", Row = 1, Column = 7, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "l", Row = 1, Column = 8, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = Strings.Common_Search, Row = 1, Column = 9, KeyCommand = ComfirmKeyCmd, KeyType = KeyType.ConfirmKey,ColumnSpan=2 },

                    new KeyModel { Row = 2, Column = 0, KeyCommand = ToUpperKeyCmd, KeyType = KeyType.ToUpper },
                    new KeyModel { Content = "z", Row = 2, Column = 1, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "x", Row = 2, Column = 2, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "c", Row = 2, Column = 3, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "v", Row = 2, Column = 4, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "b", Row = 2, Column = 5, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "n", Row = 2, Column = 6, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Content = "m", Row = 2, Column = 7, KeyCommand = NormalKeyCmd, KeyType = KeyType.LowerLetter },
                    new KeyModel { Row = 2, Column = 8, KeyCommand = SwitchCnEnCmd, KeyType=KeyType.CnEn,IsChecked=false },
                    new KeyModel { Content = "123/"+Strings.Symbol, Row = 2, Column = 9, KeyCommand = SwitchNumberSymbolCmd, KeyType = KeyType.NumberSymbol },
                    new KeyModel { Content = Strings.Fold, Row = 2, Column = 10, KeyCommand = CloseCmd, KeyType = KeyType.ToFoldUp },
                };
            }
            // Later calls return this same list, so the key layout and per-key state are fixed
            // after first use.
            return _cachedLowerLetterKeys;
        }

        /// <summary>
        /// Uses the same grid as the lowercase layout, with a ToLower key in place of ToUpper.
        /// Letters are typed UpperLetter, so OnNormalKeyPressed sends them as plain text input and
        /// never routes them through the IME logic.
        /// </summary>
        public IEnumerable<KeyModel> CreateUpperLetter()
        {
            if (_cachedUpperLetterKeys == null)
            { // 惰性加载，只初始化一次
                _cachedUpperLetterKeys = new List<KeyModel>
                {
                    new KeyModel { Content = "Q", Row = 0, Column = 0, KeyCommand = NormalKeyCmd,KeyType=KeyType.UpperLetter},
                    new KeyModel { Content = "W", Row = 0, Column = 1, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter},
                    new KeyModel { Content = "E", Row = 0, Column = 2, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter},
                    new KeyModel { Content = "R", Row = 0, Column = 3, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter },
                    new KeyModel { Content = "T", Row = 0, Column = 4, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter },
                    new KeyModel { Content = "Y", Row = 0, Column = 5, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter },
                    new KeyModel { Content = "U", Row = 0, Column = 6, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter},
                    new KeyModel { Content = "I", Row = 0, Column = 7, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter },
                    new KeyModel { Content = "O", Row = 0, Column = 8, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter},
                    new KeyModel { Content = "P", Row = 0, Column = 9, KeyCommand = NormalKeyCmd,KeyType=KeyType.UpperLetter},
                    new KeyModel { Row = 0, Column = 10, KeyCommand = BackspaceKeyCmd, KeyType = KeyType.Backspace },

                    new KeyModel { Content = "A", Row = 1, Column = 0, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter },
                    new KeyModel { Content = "S", Row = 1, Column = 1, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter },
                    new KeyModel { Content = "D", Row = 1, Column = 2, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter},
                    new KeyModel { Content = "F", Row = 1, Column = 3, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter },
                    new KeyModel { Content = "G", Row = 1, Column = 4, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter},
                    new KeyModel { Content = "H", Row = 1, Column = 5, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter},
                    new KeyModel { Content = "J", Row = 1, Column = 6, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter},
                    new KeyModel { Content = "K", Row = 1, Column = 7, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter},
                    new KeyModel { Content = "L", Row = 1, Column = 8, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter },
                    new KeyModel { Content = Strings.Common_Search, Row = 1, Column = 9, KeyCommand = ComfirmKeyCmd, KeyType = KeyType.ConfirmKey,ColumnSpan=2 },

                    new KeyModel { Row = 2, Column = 0, KeyCommand = ToLowerKeyCmd, KeyType = KeyType.ToLower},
                    new KeyModel { Content = "Z", Row = 2, Column = 1, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter},
                    new KeyModel { Content = "X", Row = 2, Column = 2, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter},
                    new KeyModel { Content = "C", Row = 2, Column = 3, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter},
                    new KeyModel { Content = "V", Row = 2, Column = 4, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter },
                    new KeyModel { Content = "B", Row = 2, Column = 5, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter},
                    new KeyModel { Content = "N", Row = 2, Column = 6, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter},
                    new KeyModel { Content = "M", Row = 2, Column = 7, KeyCommand = NormalKeyCmd, KeyType = KeyType.UpperLetter},
                     new KeyModel { Row = 2, Column = 8, KeyCommand = SwitchCnEnCmd, KeyType=KeyType.CnEn,IsChecked=false },
                    new KeyModel { Content = "123/"+Strings.Symbol, Row = 2, Column = 9, KeyCommand = SwitchNumberSymbolCmd, KeyType = KeyType.NumberSymbol },
                    new KeyModel { Content = Strings.Fold, Row = 2, Column = 10, KeyCommand = CloseCmd, KeyType = KeyType.ToFoldUp },
                };
            }
            return _cachedUpperLetterKeys;
        }

        /// <summary>
        /// Three rows by seven columns. Digits use NormalKeyCmd, so NumberKeyPress decides how they
        /// are sent. The operators + - * . / use SymbolKeyCmd and are always sent as text, even
        /// though they are also typed Number. The symbol key pushes Number onto history, and the
        /// back key pops it.
        /// </summary>
        public IEnumerable<KeyModel> CreateNumber()
        {
            if (_cachedNumberKeys == null)
            { // 惰性加载，只初始化一次
                _cachedNumberKeys = new List<KeyModel>
                {
                    new KeyModel { Content = "1", Row = 0, Column = 0, KeyCommand = NormalKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = "2", Row = 0, Column = 1, KeyCommand = NormalKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = "3", Row = 0, Column = 2, KeyCommand = NormalKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Row = 0, Column = 3, KeyCommand = BackspaceKeyCmd, KeyType = KeyType.Backspace },
                    new KeyModel { Content = "+", Row = 0, Column = 4, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Number},
                    new KeyModel { Content = "-", Row = 0, Column = 5, KeyCommand = SymbolKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content =Strings.Symbol, Row = 0, Column = 6, KeyCommand = ToSymbolCmd,KeyType = KeyType.ToSymbol},

                    new KeyModel { Content = "4", Row = 1, Column = 0, KeyCommand = NormalKeyCmd ,KeyType=KeyType.Number},
                    new KeyModel { Content = "5", Row = 1, Column = 1, KeyCommand = NormalKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = "6", Row = 1, Column = 2, KeyCommand = NormalKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = "0", Row = 1, Column = 3, KeyCommand = NormalKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = "*", Row = 1, Column = 4, KeyCommand = SymbolKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = Strings.Common_Search, Row = 1, Column = 5, KeyCommand = ComfirmKeyCmd, KeyType = KeyType.ConfirmKey,ColumnSpan=2 },

                    new KeyModel { Content = "7", Row = 2, Column = 0, KeyCommand = NormalKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = "8", Row = 2, Column = 1, KeyCommand = NormalKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = "9", Row = 2, Column = 2, KeyCommand = NormalKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = ".", Row = 2, Column = 3, KeyCommand = SymbolKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = "/", Row = 2, Column = 4, KeyCommand = SymbolKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = Strings.Back, Row = 2, Column = 5, KeyCommand = ReturnKeyCmd, KeyType = KeyType.Return },
                    new KeyModel { Content = Strings.Fold, Row = 2, Column = 6, KeyCommand = CloseCmd, KeyType = KeyType.ToFoldUp },
                };
            }
            return _cachedNumberKeys;
        }

        /// <summary>
        /// Three rows by eleven columns, all sent as text input. The 123 key pushes Symbol and
        /// shows Number. The Pinyin key reuses ToLowerKeyCmd, and its ToAbc type makes
        /// OnToLowerKeyPressed also leave Chinese mode.
        /// </summary>
        public IEnumerable<KeyModel> CreateSymbol()
        {
            if (_cachedSymbolKeys == null)
            { // 惰性加载，只初始化一次
                _cachedSymbolKeys = new List<KeyModel>
                {
                    new KeyModel { Content = "!", Row = 0, Column = 0, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Symbol},
                    new KeyModel { Content = "@", Row = 0, Column = 1, KeyCommand = SymbolKeyCmd,KeyType=KeyType.Symbol },
                    new KeyModel { Content = "#", Row = 0, Column = 2, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Symbol},
                    new KeyModel { Content = "¥", Row = 0, Column = 3, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Symbol},
                    new KeyModel { Content = "%", Row = 0, Column = 4, KeyCommand = SymbolKeyCmd,KeyType=KeyType.Symbol },
                    new KeyModel { Content = "^", Row = 0, Column = 5, KeyCommand = SymbolKeyCmd,KeyType=KeyType.Symbol },
                    new KeyModel { Content = "&", Row = 0, Column = 6, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Symbol},
                    new KeyModel { Content = "*", Row = 0, Column = 7, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Symbol},
                    new KeyModel { Content = "(", Row = 0, Column = 8, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Symbol},
                    new KeyModel { Content = ")", Row = 0, Column = 9, KeyCommand = SymbolKeyCmd,KeyType=KeyType.Symbol },
                    new KeyModel { Row = 0, Column = 10, KeyCommand = BackspaceKeyCmd, KeyType = KeyType.Backspace },

                    new KeyModel { Content = "~", Row = 1, Column = 0, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Symbol},
                    new KeyModel { Content = "-", Row = 1, Column = 1, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Symbol},
                    new KeyModel { Content = "+", Row = 1, Column = 2, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Symbol},
                    new KeyModel { Content = "=", Row = 1, Column = 3, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Symbol},
                    new KeyModel { Content = "_", Row = 1, Column = 4, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Symbol},
                    new KeyModel { Content = "[", Row = 1, Column = 5, KeyCommand = SymbolKeyCmd,KeyType=KeyType.Symbol },
                    new KeyModel { Content = "]", Row = 1, Column = 6, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Symbol},
                    new KeyModel { Content = "|", Row = 1, Column = 7, KeyCommand = SymbolKeyCmd,KeyType=KeyType.Symbol },
                    new KeyModel { Content = "/", Row = 1, Column = 8, KeyCommand = SymbolKeyCmd,KeyType=KeyType.Symbol },
                    new KeyModel { Content = Strings.Common_Search, Row = 1, Column = 9, KeyCommand = ComfirmKeyCmd, KeyType = KeyType.ConfirmKey,ColumnSpan=2 },

                    new KeyModel { Content = "123", Row = 2, Column = 0, KeyCommand = ToNumberCmd,KeyType=KeyType.ToNumber },
                    new KeyModel { Content = ":", Row = 2, Column = 1, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Symbol},
                    new KeyModel { Content = ";", Row = 2, Column = 2, KeyCommand = SymbolKeyCmd,KeyType=KeyType.Symbol },
                    new KeyModel { Content = "'", Row = 2, Column = 3, KeyCommand = SymbolKeyCmd,KeyType=KeyType.Symbol },
                    new KeyModel { Content = "\"", Row = 2, Column = 4, KeyCommand = SymbolKeyCmd,KeyType=KeyType.Symbol },
                    new KeyModel { Content = ",", Row = 2, Column = 5, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Symbol},
                    new KeyModel { Content = ".", Row = 2, Column = 6, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Symbol},
                    new KeyModel { Content = "?", Row = 2, Column = 7, KeyCommand = SymbolKeyCmd ,KeyType=KeyType.Symbol},
                     new KeyModel { Content = Strings.Pinyin, Row = 2, Column = 8, KeyCommand = ToLowerKeyCmd ,KeyType=KeyType.ToAbc},
                    new KeyModel { Content = Strings.Back, Row = 2, Column = 9, KeyCommand = ReturnKeyCmd, KeyType = KeyType.Return },
                    new KeyModel { Content =Strings.Fold, Row = 2, Column = 10, KeyCommand = CloseCmd, KeyType = KeyType.ToFoldUp },
                };
            }
            return _cachedSymbolKeys;
        }

        /// <summary>
        /// A four-row by three-column numeric pad with 7-8-9 on top, and '.', '0' and backspace on
        /// the bottom row. Here '.' uses NormalKeyCmd with type Number, so under a zh-CN input
        /// language NumberKeyPress sends it as text while the digits are sent as key presses.
        /// </summary>
        public IEnumerable<KeyModel> CreateOnlyNumber()
        {
            if (_cachedOnlyNumberKeys == null)
            { // 惰性加载，只初始化一次
                _cachedOnlyNumberKeys = new List<KeyModel>
                {
                    new KeyModel { Content = "7", Row = 0, Column = 0, KeyCommand = NormalKeyCmd ,KeyType=KeyType.Number},
                    new KeyModel { Content = "8", Row = 0, Column = 1, KeyCommand = NormalKeyCmd ,KeyType=KeyType.Number},
                    new KeyModel { Content = "9", Row = 0, Column = 2, KeyCommand = NormalKeyCmd ,KeyType=KeyType.Number},
                    new KeyModel { Content = "4", Row = 1, Column = 0, KeyCommand = NormalKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = "5", Row = 1, Column = 1, KeyCommand = NormalKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = "6", Row = 1, Column = 2, KeyCommand = NormalKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = "1", Row = 2, Column = 0, KeyCommand = NormalKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = "2", Row = 2, Column = 1, KeyCommand = NormalKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = "3", Row = 2, Column = 2, KeyCommand = NormalKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Content = ".", Row = 3, Column = 0, KeyCommand = NormalKeyCmd ,KeyType=KeyType.Number},
                    new KeyModel { Content = "0", Row = 3, Column = 1, KeyCommand = NormalKeyCmd,KeyType=KeyType.Number },
                    new KeyModel { Row = 3, Column = 2, KeyCommand = BackspaceKeyCmd, KeyType = KeyType.Backspace },
                };
            }
            return _cachedOnlyNumberKeys;
        }
        #endregion
        #region 按键命令

        /// <summary>
        /// Each getter builds a new Prism DelegateCommand with no CanExecute delegate, so the
        /// commands are always executable. The handlers expect the pressed KeyModel as the command
        /// parameter and read its KeyType, Content or IsChecked.
        /// </summary>
        public ICommand NormalKeyCmd => new DelegateCommand<KeyModel>(OnNormalKeyPressed);
        public ICommand SymbolKeyCmd => new DelegateCommand<KeyModel>(OnSymbolKeyPressed);
        public ICommand ComfirmKeyCmd => new DelegateCommand<KeyModel>(OnComfirmKeyPressed);
        public ICommand BackspaceKeyCmd => new DelegateCommand<KeyModel>(OnBackspaceKeyPressed);
        public ICommand ToNumberCmd => new DelegateCommand<KeyModel>(OnToNumberKeyPressed);
        public ICommand ToSymbolCmd => new DelegateCommand<KeyModel>(OnToSymbolKeyPressed);
        public ICommand SwitchCnEnCmd => new DelegateCommand<KeyModel>(OnSwitchCnEnKeyPressed);
        public ICommand SwitchNumberSymbolCmd => new DelegateCommand<KeyModel>(OnSwitchNumberSymbolKeyPressed);
        public ICommand ReturnKeyCmd => new DelegateCommand<KeyModel>(OnReturnKeyPressed);
        public ICommand CloseCmd => new DelegateCommand<KeyModel>(OnCloseKeyPressed);
        public ICommand ToLowerKeyCmd => new DelegateCommand<KeyModel>(OnToLowerKeyPressed);
        public ICommand ToUpperKeyCmd => new DelegateCommand<KeyModel>(OnToUpperKeyPressed);

        /// <summary>
        /// Chooses the path by KeyType rather than by layout. Lowercase letters take the IME-aware
        /// path and digits take the language-aware path. Anything else, in practice uppercase
        /// letters, is inserted as text, so pressing "Q" calls SendTextInput("Q").
        /// </summary>
        private void OnNormalKeyPressed(KeyModel model)
        {
            if (model.KeyType == KeyType.LowerLetter)
            {
                LowerLetterKeyPress(model);
                return;
            }
            if (model.KeyType == KeyType.Number)
            {
                NumberKeyPress(model);
                return;
            }
            UIKeyBoardHelper.SendTextInput(model.Content);
        }
        /// <summary>
        /// 小写字母输入处理-中文输入法
        /// </summary>
        /// <param name="model"></param>
        private void LowerLetterKeyPress(KeyModel model)
        {
            //检测是否中文
            var input = UILanguageHelper.IsChineseImeActive((UIElement)Keyboard.FocusedElement);
            System.Console.WriteLine("IsChineseImeActive：" + input);
            // The focused element's IME state and IsChineseMode can drift apart, for example after
            // the Pinyin key clears the flag without touching the IME. When they differ, a SHIFT
            // press is sent before the letter so the IME state is brought in line with the flag.
            if (this.IsChineseMode != input)
            {
                UIKeyBoardHelper.SendKey("SHIFT");
            }
            if (this.IsChineseMode)
            {
                // In Chinese mode the letter must reach the IME as a key press so it can be
                // composed. A toggled Caps Lock changes how that key is interpreted, so it is
                // turned off first.
                if (Keyboard.IsKeyToggled(Key.CapsLock))
                {
                    UICapsLockHelper.TurnOffCapsLock();
                }
                UIKeyBoardHelper.SendKey(model.Content);
                System.Console.WriteLine("SendKey");
            }
            else
            {
                // In English mode the character is inserted directly as text and does not depend
                // on the IME or Caps Lock.
                UIKeyBoardHelper.SendTextInput(model.Content);
                System.Console.WriteLine("SendTextInput");
            }
        }
        /// <summary>
        /// 数字输入处理
        /// </summary>
        /// <param name="model"></param>
        private void NumberKeyPress(KeyModel model)
        {
            // Checks the WPF input language, not IsChineseMode. Under zh-CN, digits are sent as
            // key presses while "00" and "." are inserted as text. Any other input language sends
            // everything as text.
            if (InputLanguageManager.Current.CurrentInputLanguage.Name.Equals("zh-CN", StringComparison.InvariantCultureIgnoreCase))
            {
                if (model.Content == "00" || model.Content == ".")
                {
                    UIKeyBoardHelper.SendTextInput(model.Content);
                }
                else
                {
                    // 数字直接输出
                    UIKeyBoardHelper.SendKey(model.Content);
                }
            }
            else
            {
                UIKeyBoardHelper.SendTextInput(model.Content);
                System.Console.WriteLine($"OnNormalKeyDown=>SendTextInput=>{model.Content}");
            }
        }

        /// <summary>
        /// Symbols skip the IME entirely, so the exact character on the key is inserted whatever
        /// the input language or Chinese mode.
        /// </summary>
        private void OnSymbolKeyPressed(KeyModel model) 
        {
            UIKeyBoardHelper.SendTextInput(model.Content);
        }

        /// <summary>
        /// The same key is labelled Search in every layout. In Chinese mode it sends SPACE to the
        /// IME, and otherwise it sends ENTER to the focused element.
        /// </summary>
        private void OnComfirmKeyPressed(KeyModel model) 
        {
            if (this.IsChineseMode)
            {
                UIKeyBoardHelper.SendKey("SPACE");
            }
            else
            {
                UIKeyBoardHelper.SendKey("ENTER");
            }
        }
        /// <summary>
        /// Sent as a real key, so the IME can handle it during composition or the focused control
        /// can handle it otherwise.
        /// </summary>
        private void OnBackspaceKeyPressed(KeyModel model)
        {
            UIKeyBoardHelper.SendKey("BACKSPACE");
        }

        /// <summary>
        /// The current layout is pushed before the assignment, because the assignment immediately
        /// rebuilds the keys and changes KeyboardType.
        /// </summary>
        private void OnToNumberKeyPressed(KeyModel model) 
        {
            this._commandHistory.Push(this.KeyboardType);
            this.KeyboardType = KeyboardType.Number;
        }
        private void OnToSymbolKeyPressed(KeyModel model) 
        {
            this._commandHistory.Push(this.KeyboardType);
            this.KeyboardType = KeyboardType.Symbol;
        }
        /// <summary>
        /// Reads model.IsChecked as the requested state and never flips it itself. It therefore
        /// relies on the CnEn key's IsChecked having been updated before the command runs; true
        /// means switch to Chinese.
        /// </summary>
        private void OnSwitchCnEnKeyPressed(KeyModel model) 
        {
            if (model.IsChecked)
            {
                // Only on Windows 7 does it first try the helper's switch. A false result raises a
                // toast and falls back to the Win7-specific switch, and execution then continues
                // with the WPF language change below in either case.
                if (UIKeyBoardHelper.IsWin7())
                {
                    //win7默认输入法
                    var res = UIInputMethodHelper.SwitchToChinese();
                    if (!res)
                    {
                        //需要下载
                        ShowToastEvent?.Invoke("建议安装中文输入法！");
                        UIInputMethodHelperWin7.SwitchInputMethod();
                    }
                }
                // Sets the WPF input language and turns the IME on. The English branch does the
                // reverse with en-US and turns the IME off.
                InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("zh-CN");
                InputMethod.Current.ImeState = InputMethodState.On;
                System.Console.WriteLine("切换到中文");
            }
            else
            {
                InputLanguageManager.Current.CurrentInputLanguage = new CultureInfo("en-US");
                InputMethod.Current.ImeState = InputMethodState.Off;
                System.Console.WriteLine("切换到英文");
            }

            // Stored last. Later lowercase presses compare the IME state against this value, and
            // OnKeyboardTypeChanged copies it back into the CnEn key.
            this.IsChineseMode = model.IsChecked; //更新切换状态
        }

        /// <summary>
        /// The combined 123/symbol key on the letter layouts opens the number layout first. Symbols
        /// are then reached through that layout's symbol key, and each step pushes its own history
        /// entry.
        /// </summary>
        private void OnSwitchNumberSymbolKeyPressed(KeyModel model)
        {
            this._commandHistory.Push(this.KeyboardType);
            this.KeyboardType = KeyboardType.Number;
        }
        /// <summary>
        /// Runs CloseCommand before touching the focused element. A focused TextBox has its text
        /// cleared and keeps focus, while any other focused element is left as is. The control is
        /// then collapsed, with its layout and history left unchanged.
        /// </summary>
        private void OnCloseKeyPressed(KeyModel model) 
        {
            CloseCommand?.Execute(null);
            if (Keyboard.FocusedElement is TextBox txtbox)
            {
                txtbox.Text = string.Empty;
                txtbox.Focus();
            }
            this.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Returns to the most recently pushed layout. With an empty history it falls back to
        /// lowercase, and assigning LowerLetter also clears the history.
        /// </summary>
        private void OnReturnKeyPressed(KeyModel model)
        {
            if (this._commandHistory.Count > 0)
            {
                var previousType = this._commandHistory.Pop();
                this.KeyboardType = previousType;
            }
            else
            {
                this.KeyboardType = KeyboardType.LowerLetter;
            }
        }

        /// <summary>
        /// The ToAbc key only clears the flag and does not change the IME or input language. The
        /// next lowercase press detects the mismatch and sends SHIFT, and the layout change resets
        /// the CnEn key to unchecked.
        /// </summary>
        private void OnToLowerKeyPressed(KeyModel model)
        {
            if (model.KeyType == KeyType.ToAbc)
            {
                this.IsChineseMode = false;
            }
            this.KeyboardType = KeyboardType.LowerLetter;
        }

        /// <summary>
        /// Switches without touching history or Chinese mode. Uppercase letters are sent as text,
        /// so the IME is bypassed while this layout is shown.
        /// </summary>
        private void OnToUpperKeyPressed(KeyModel model)
        {
            this.KeyboardType = KeyboardType.UpperLetter;
        }
        #endregion
    }
}
