/*
 * Builds the keyboard's key grid in code for four layouts, rebuilding Keys from scratch whenever
 * the handler reports a layout change or navigation asks for one. Letter layouts place keys two
 * columns apart and end with a bottom row that switches to numbers, symbols or Chinese/English
 * input. Number and symbol layouts offer a way back to letters. Navigation can set Chinese mode
 * before the layout is drawn.
 */
using Cashier.UIPro.Controls;
using Prism.Commands;
using Prism.Regions;
using TKeyboard.Main.Enum;

namespace TKeyboard.Main.View
{
    /// <summary>
    /// Full on-screen keyboard: lower and upper letters, numbers and symbols, switched by its own
    /// keys through KeyCommandHandler.KeyboardTypeChanged.
    /// </summary>
    public partial class MivedorKeyBoard
    {
        /// <summary>
        /// 32 characters, split 11, 11 and 10 across three symbol rows.
        /// </summary>
        private const string Symbols = "!@#$%^&*()-_=+[]{};:'\",.<>/?\\|~`";

        public MivedorKeyBoard()
        {
            InitializeComponent();
            // The handler's second argument is ignored; only the new type picks the layout.
            Handler.KeyboardTypeChanged += (type, _) => ShowLayout(type);
            ShowLayout(KeyboardType.LowerLetter);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            var parameters = navigationContext.Parameters;
            if (parameters.ContainsKey("isChineseMode"))
            {
                // Set before ShowLayout below, so the 中/英 key is drawn checked to match.
                Handler.IsChineseMode = parameters.GetValue<bool>("isChineseMode");
            }
            // Without a "type" parameter, every navigation resets to lower-case letters, whatever
            // layout was showing.
            ShowLayout(parameters.ContainsKey("type") ? parameters.GetValue<KeyboardType>("type") : KeyboardType.LowerLetter);
        }

        private void ShowLayout(KeyboardType type)
        {
            // Clearing first stops keys from earlier layouts piling up.
            Keys.Clear();
            switch (type)
            {
                case KeyboardType.Number:
                    AddRow("1234567890", 0, KeyType.Number);
                    AddKey(".", KeyType.Number, Handler.NormalKeyCmd, 1, 0);
                    AddKey("00", KeyType.Number, Handler.NormalKeyCmd, 1, 2);
                    // Row 0 fills columns 0-19 with ten digits two apart; row 1 holds '.', '00',
                    // and a four-wide backspace at columns 18-21.
                    AddKey("⌫", KeyType.Backspace, Handler.BackspaceKeyCmd, 1, 18, 4);
                    break;
                case KeyboardType.Symbol:
                    AddRow(Symbols.Substring(0, 11), 0, KeyType.Symbol);
                    AddRow(Symbols.Substring(11, 11), 1, KeyType.Symbol);
                    AddRow(Symbols.Substring(22), 2, KeyType.Symbol);
                    break;
                default:
                    var upper = type == KeyboardType.UpperLetter;
                    var letterType = upper ? KeyType.UpperLetter : KeyType.LowerLetter;
                    AddRow(upper ? "QWERTYUIOP" : "qwertyuiop", 0, letterType);
                    // Ten letters fill columns 0-19, so backspace sits at 20.
                    AddKey("⌫", KeyType.Backspace, Handler.BackspaceKeyCmd, 0, 20);
                    // Offset by one column for a staggered row: nine letters at columns 1-17, with
                    // confirm spanning 19-21.
                    AddRow(upper ? "ASDFGHJKL" : "asdfghjkl", 1, letterType, 1);
                    AddKey("确定", KeyType.ConfirmKey, Handler.ComfirmKeyCmd, 1, 19, 3);
                    if (upper)
                        AddKey("abc", KeyType.ToLower, Handler.ToLowerKeyCmd, 2, 0, 3);
                    else
                        AddKey("ABC", KeyType.ToUpper, Handler.ToUpperKeyCmd, 2, 0, 3);
                    // Seven letters start at column 3, after the three-wide case switch at 0-2,
                    // and end at column 15.
                    AddRow(upper ? "ZXCVBNM" : "zxcvbnm", 2, letterType, 3);
                    break;
            }
            if (type is KeyboardType.Number or KeyboardType.Symbol)
            {
                AddKey("abc", KeyType.ToAbc, Handler.ToLowerKeyCmd, 3, 0, 4);
                AddKey("返回", KeyType.Return, Handler.ReturnKeyCmd, 3, 4, 4);
                AddKey("确定", KeyType.ConfirmKey, Handler.ComfirmKeyCmd, 3, 18, 4);
            }
            else
            {
                AddKey("123", KeyType.ToNumber, Handler.ToNumberCmd, 3, 0, 3);
                AddKey("#+=", KeyType.ToSymbol, Handler.ToSymbolCmd, 3, 3, 3);
                // Built directly rather than through AddKey because IsChecked must reflect the
                // current Chinese mode.
                Keys.Add(new KeyModel { Content = "中/英", KeyType = KeyType.CnEn, KeyCommand = Handler.SwitchCnEnCmd, Row = 3, Column = 6, ColumnSpan = 3, IsChecked = Handler.IsChineseMode });
                // The space key spans columns 9-17.
                AddKey(" ", KeyType.Normal, Handler.NormalKeyCmd, 3, 9, 9);
            }
            // Fold-up sits at column 18 on letter layouts, but at 14 on number and symbol layouts,
            // where confirm already takes 18-21.
            AddKey("收起", KeyType.ToFoldUp, new DelegateCommand(() => IsVisible = false), 3, 18 + (type is KeyboardType.Number or KeyboardType.Symbol ? -4 : 0), 4);
        }

        private void AddRow(string keys, int row, KeyType keyType, int firstColumn = 0)
        {
            // Symbol rows use SymbolKeyCmd; letter and digit rows share NormalKeyCmd.
            var command = keyType == KeyType.Symbol ? Handler.SymbolKeyCmd : Handler.NormalKeyCmd;
            for (var i = 0; i < keys.Length; i++)
            {
                // Key i lands at firstColumn + 2i; for example, the third key of a row starting at
                // column 1 is at column 5.
                AddKey(keys[i].ToString(), keyType, command, row, firstColumn + i * 2);
            }
        }
    }
}
