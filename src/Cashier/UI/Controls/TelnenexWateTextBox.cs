/*
 * A text box that checks every edit against its DataType rules and refuses input that would fail
 * them, with an optional watermark, clear button and on-screen keyboard button from its template.
 * PreviewKeyDown records the last key and, when AllowScannerOnly is set, times keystrokes to tell
 * scanner bursts from manual typing. PreviewTextInput and OnPasting build the text an input would
 * produce and pass it through CheckText, cancelling the event on failure. TextChanged stores the
 * resulting Text for the next PreviewTextInput comparison and shows or hides the clear button.
 * Loaded wires the template buttons and the paste and text-input-start handlers, and Unloaded
 * detaches the clear-button, paste and text-input-start handlers.
 */
using Cashier.Common.Util;
using Cashier.Model.Enums;
using Cashier.UI.Manage;
using NLog;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.UI.Controls
{
    public class TelnenexWateTextBox : TextBox, INotifyPropertyChanged
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Side length given to the clear and keyboard buttons on Loaded, and the default size of
        /// the sub-button and the keyboard button height.
        /// </summary>
        private const int IconButtonHeight = 28;
        /// <summary>
        /// Holds the text of keys swallowed in scanner-only mode while no scan has been detected;
        /// once fast keys reach ScanFactor of its length plus one, its content replaces Text.
        /// </summary>
        private readonly StringBuilder _scanBuffer = new StringBuilder();
        /// <summary>
        /// Set by every PreviewKeyDown and cleared by the next TextChanged, so a text change with
        /// no key before it (set from code or by the clear button) moves the caret to the end.
        /// </summary>
        private bool _isKeyboardInputting;
        /// <summary>
        /// Time of the last accepted key in scanner-only mode; the gap to it decides whether the
        /// next key counts as scanner speed.
        /// </summary>
        private DateTime _lastKeyDown = DateTime.Now;
        private readonly KeyConverter _keyConverter = new KeyConverter();
        private Button _PART_OSK;
        private Button _deleButton;

        /// <summary>
        /// Plain CLR properties like this one raise no change notification, unlike the dependency
        /// properties declared alongside them.
        /// </summary>
        public Thickness WateTextBorderThickness { get; set; } = new Thickness(1);

        /// <summary>
        /// 边界画刷
        /// </summary>
        public static readonly DependencyProperty WateTextBorderBrushProperty =
            DependencyProperty.Register("WateTextBorderBrush", typeof(Brush), typeof(TelnenexWateTextBox),
                new PropertyMetadata(
                    new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFD0D9E8"))));

        /// <summary>
        /// Swapped by the focus handlers: GotFocus sets the main brush from ResourceUtil and
        /// LostFocus restores the same color as this default.
        /// </summary>
        public Brush WateTextBorderBrush
        {
            get => (Brush)GetValue(WateTextBorderBrushProperty);
            set => SetValue(WateTextBorderBrushProperty, value);
        }

        public CornerRadius CornerRadius { get; set; } = new CornerRadius(4);

        public Thickness TextMargin { get; set; } = new Thickness(18, 0, 0, 0);

        public Thickness WateMargin { get; set; } = new Thickness(20, 0, 0, 0);

        public bool IsSelectAll { get; set; } = true;

        /// <summary>
        /// 提示的抬头，必须放在主容器中合适的位置
        /// </summary>
        public static readonly DependencyProperty LiftTitleProperty =
            DependencyProperty.Register("LiftTitle", typeof(string), typeof(TelnenexWateTextBox),
                new PropertyMetadata(""));

        public string LiftTitle
        {
            get => (string)GetValue(LiftTitleProperty);
            set => SetValue(LiftTitleProperty, value);
        }

        public Thickness LiftTitleMargin { get; set; }

        /// <summary>
        /// 控制icon资源宽，用于不套UserControl引用时使用
        /// </summary>
        public double IcoWidth { get; set; }

        /// <summary>
        /// 控制icon资源高，用于不套UserControl引用时使用
        /// </summary>
        public double IcoHeight { get; set; }

        /// <summary>
        /// 控制icon资源边距，用于不套UserControl引用时使用
        /// </summary>
        public Thickness IcoMargin { get; set; }

        public static readonly DependencyProperty IconVisibilityProperty =
            DependencyProperty.Register("IconVisibility", typeof(Visibility), typeof(TelnenexWateTextBox),
                new PropertyMetadata(Visibility.Visible));

        public Visibility IconVisibility
        {
            get => (Visibility)GetValue(IconVisibilityProperty);
            set { SetValue(IconVisibilityProperty, value); }
        }

        /// <summary>
        /// Applied to the template's wateText block on Loaded, and on GotFocus when
        /// IsWateForgroundChange is true.
        /// </summary>
        public Brush WateForground { get; set; } =
            new SolidColorBrush((Color)ColorConverter.ConvertFromString("#A3A3A3"));

        /// <summary>
        /// Applied to the wateText block on LostFocus, and only when IsWateForgroundChange is true.
        /// </summary>
        public Brush WateFocusForground { get; set; } =
            new SolidColorBrush((Color)ColorConverter.ConvertFromString("#A3A3A3"));

        public bool IsWateForgroundChange { get; set; }

        public Visibility WateVisibility { get; set; }

        public Visibility MaskVisibility { get; set; } = Visibility.Hidden;

        public Brush MaskBackground { get; set; }

        public Thickness MaskMargin { get; set; }
        public double SubButtonHeight { get; set; } = TelnenexWateTextBox.IconButtonHeight;

        public double SubButtonWidth { get; set; } = TelnenexWateTextBox.IconButtonHeight;
        public Brush SubButtonBackground { get; set; }
        public Brush SubButtonForground { get; set; }

        public double SubButtonFontSize { get; set; }

        public Thickness SubButtonThickness { get; set; }

        public Thickness SubButtonMargin { get; set; } = new Thickness(0, 0, 12, 0);

        public Brush SubButtonBorderBrush { get; set; }

        public CornerRadius SubButtonCorderRadius { get; set; }

        /// <summary>
        /// When true, KeyDown marks Space as handled so the key event stops bubbling; this is
        /// separate from the IsInputMethodEnabled test in PreviewKeyDown.
        /// </summary>
        public bool IsInputMethod { get; set; } = true;

        /// <summary>
        /// 图片资源
        /// </summary>
        public static readonly DependencyProperty IcoSourceProperty =
            DependencyProperty.Register("IcoSource", typeof(ImageSource), typeof(TelnenexWateTextBox),
                new PropertyMetadata(new System.Windows.Media.Imaging.BitmapImage()));

        public ImageSource IcoSource
        {
            get => (ImageSource)GetValue(IcoSourceProperty);
            set => SetValue(IcoSourceProperty, value);
        }
        
        public static readonly DependencyProperty WateContentProperty =
            DependencyProperty.Register("WateContent", typeof(string), typeof(TelnenexWateTextBox),
                new PropertyMetadata(""));

        public string WateContent
        {
            get => (string)GetValue(WateContentProperty);
            set => SetValue(WateContentProperty, value);
        }
        public static readonly DependencyProperty SubButtonContentProperty =
            DependencyProperty.Register("SubButtonContent", typeof(string), typeof(TelnenexWateTextBox),
                new PropertyMetadata(""));
        
        public string SubButtonContent
        {
            get => (string)GetValue(SubButtonContentProperty);
            set => SetValue(SubButtonContentProperty, value);
        }

        /// <summary>
        /// Defaults to false, and while it is false CheckText refuses every DEC text except a lone
        /// "-".
        /// </summary>
        public static readonly DependencyProperty PointEnbaleProperty =
            DependencyProperty.Register("PointEnbale", typeof(bool), typeof(TelnenexWateTextBox));

        public bool PointEnbale
        {
            get => (bool)GetValue(PointEnbaleProperty);
            set => SetValue(PointEnbaleProperty, value);
        }

        public string SubText { get; set; } = "天";
        public InputCharacterMode CharacterMode { get; set; } = InputCharacterMode.All;
        
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value does not
        /// change.
        /// </summary>
        private Visibility oskVisibility = Visibility.Hidden;

        public Visibility OskVisibility
        {
            get => oskVisibility;
            set
            {
                oskVisibility = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("OskVisibility"));
            }
        }

        public int oskWidth { get; set; } = 40;
        public int oskHeight { get; set; } = IconButtonHeight;

        /// <summary>
        /// With the default 0 or any non-negative minimum, PreviewKeyDown blocks the OemMinus key
        /// for LONG and DEC.
        /// </summary>
        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register("MinValue", typeof(long), typeof(TelnenexWateTextBox),
                new PropertyMetadata(0L));

        public long MinValue
        {
            get => (long)GetValue(MinValueProperty);
            set => SetValue(MinValueProperty, value);
        }
        /// <summary>
        /// Inclusive upper bound for LONG and DEC values; the default is 10,000,000.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(long), typeof(TelnenexWateTextBox),
                new PropertyMetadata(10000000L));

        public long MaxValue
        {
            get => (long)GetValue(MaxValueProperty);
            set => SetValue(MaxValueProperty, value);
        }
        public static readonly DependencyProperty DataTypeProperty =
            DependencyProperty.Register("DataType", typeof(DataType), typeof(TelnenexWateTextBox),
                new PropertyMetadata(DataType.STRING));

        public DataType DataType
        {
            get => (DataType)GetValue(DataTypeProperty);
            set => SetValue(DataTypeProperty, value);
        }

        /// <summary>
        /// When false, SetOperability leaves the clear button's visibility as it is instead of
        /// tying it to whether the text is empty.
        /// </summary>
        public static readonly DependencyProperty IsDeleEnableProperty =
            DependencyProperty.Register("IsDeleEnable", typeof(bool), typeof(TelnenexWateTextBox),
                new PropertyMetadata(true));

        public bool IsDeleEnable
        {
            get => (bool)GetValue(IsDeleEnableProperty);
            set => SetValue(IsDeleEnableProperty, value);
        }

        /// <summary>
        /// Maximum digits after the '.' for DEC values, checked only when the text contains a dot.
        /// </summary>
        public static readonly DependencyProperty PointLengthProperty =
            DependencyProperty.Register("PointLength", typeof(int), typeof(TelnenexWateTextBox),
                new PropertyMetadata(2));

        public int PointLength
        {
            get => (int)GetValue(PointLengthProperty);
            set => SetValue(PointLengthProperty, value);
        }

        /// <summary>
        /// When true, Loaded moves keyboard focus to this box.
        /// </summary>
        public bool focus { get; set; }
        /// <summary>
        /// When true, the keyboard button is made visible on Loaded (if the template has one) and
        /// on every GotFocus.
        /// </summary>
        public bool ShowOsk { get; set; }

        /// <summary>
        /// Defaults to false; when true, PreviewKeyDown runs the scanner timing logic.
        /// </summary>
        public static readonly DependencyProperty AllowScannerOnlyProperty =
            DependencyProperty.Register(
                "AllowScannerOnly",
                typeof(bool),
                typeof(TelnenexWateTextBox));

        /// <summary>
        /// 是否只允许扫入
        /// </summary>
        public bool AllowScannerOnly
        {
            get { return (bool)GetValue(AllowScannerOnlyProperty); }
            set { SetValue(AllowScannerOnlyProperty, value); }
        }

        /// <summary>
        /// Only string data is checked, and the pasted text is validated as merged into the current
        /// text. Non-string data passes unchecked.
        /// </summary>
        private void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            var clipboardType = typeof(string);
            if (e.DataObject.GetDataPresent(clipboardType))
            {
                var pastedText = (string)e.DataObject.GetData(clipboardType);
                // With a selection the paste replaces it: Text "12345" with selection start 1 and
                // length 2, pasting "9", gives "1945". Without a selection GetNextText inserts at
                // the caret.
                var nextText = SelectionLength > 0
                    ? Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, pastedText ?? "")
                    : GetNextText(pastedText);
                if (!CheckText(nextText))
                {
                    // Cancelling the paste command leaves Text unchanged, so a refused paste
                    // inserts nothing at all rather than part of its text.
                    e.CancelCommand();
                }
            }
        }

        /// <summary>
        /// Handlers added here live as long as the object; the paste and text-input-start handlers
        /// are added in Loaded instead, because Unloaded removes them.
        /// </summary>
        public TelnenexWateTextBox()
        {
            PreviewKeyDown += TelnenexWateTextBox_PreviewKeyDown;

            KeyDown += TelnenexWateTextBox_KeyDown;

            PreviewTextInput += TelnenexWateTextBox_PreviewTextInput;

            TextChanged += TelnenexWateTextBox_TextChanged;

            GotFocus += WateTextBox_GotFocus;

            LostFocus += WateTextBox_LostFocus;

            Loaded += WateTextBox_Loaded;

            Unloaded += TelnenexWateTextBox_Unloaded;
        }

        private void TelnenexWateTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Kept so PreviewTextInput can tell whether its text came from this key press.
            _lastDownKey = e.Key;
            _isKeyboardInputting = true;
            if (DataType == DataType.DEC || DataType == DataType.LONG)
            {
                // A non-negative minimum can never accept a negative value, so the minus key is
                // dropped before it reaches text input.
                if (MinValue >= 0 && (e.Key == Key.OemMinus))
                {
                    e.Handled = true;
                    return;
                }
            }
            // Space is refused up front when IsInputMethodEnabled is false and a lone space fails
            // CheckText; the test is on " " alone, not on the merged text.
            if (!IsInputMethodEnabled && e.Key == Key.Space && !CheckText(" "))
            {
                e.Handled = true;
                return;
            }
            if (AllowScannerOnly)
            {
                // Without a ValidInputPredicate every key counts as valid; keys it rejects are
                // swallowed in the else branch further down.
                var validInput = ValidInputPredicate?.Invoke(e) ?? true;
                // Auto-repeat from a held key is never taken as scanner output, so it is dropped.
                if (e.IsRepeat)
                {
                    e.Handled = true;
                    return;
                }
                #region 处理回车
                if (e.Key == Key.Enter)
                {
                    // Enter ends the scan session: flag, counter and buffer are reset, and Enter
                    // itself is left unhandled for the text box and its ancestors.
                    _isScan = false;
                    _scanCharCount = 0;
                    _scanBuffer.Clear();
                    return;
                }
                #endregion
                // Escape skips the scanner logic and goes on to KeyDown, which may close the
                // window.
                if (e.Key != Key.Escape)
                {
                    if (validInput)
                    {
                        var span = (DateTime.Now - _lastKeyDown).TotalMilliseconds;
                        var interval = span.ToInt();
                        // Gaps of 50 ms or less count as scanner speed, gaps over 1000 ms clear
                        // the buffer, and gaps in between neither count nor clear. The counter
                        // itself is reset only on Enter.
                        if (interval <= ScanInputThreshold)
                        {
                            // 小于指定时间表示输入的字符，非手动输入
                            _scanCharCount++;
                        }
                        // 如果超过了指定的阈值间隔，不影响判断，因为不会按照小于阈值一直判断
                        else if (interval > DifferentInputSerialThreshold)
                        {
                            _scanBuffer.Clear();
                            if (_logger.IsDebugEnabled)
                                _logger.Debug($"由于两次输入间隔时间{interval}ms超出了既定值，判断为不同的输入序列，已清空之前输入");
                        }

                        _lastKeyDown = DateTime.Now;
                        if (!_isScan)
                        {
                            // Example after a long pause: the first key gives 0/(0+1) = 0, so its
                            // text is buffered and swallowed; a second key 20 ms later makes the
                            // count 1 with buffer length 1, so 1/2 = 0.5 reaches the factor, the
                            // buffered text replaces all of Text, the scan flag is set and this
                            // key goes on into the box unhandled.
                            if (_scanCharCount * 1d / (_scanBuffer.Length + 1) >= ScanFactor)
                            {
                                SetTextNextInput(_scanBuffer.ToString());
                                _scanBuffer.Clear();
                                _isScan = true;
                                return;
                            }
                            // Below the ratio, the key's text is buffered and the
                            // key is swallowed, so manual typing never reaches Text. After a scan
                            // is detected, keys pass through unbuffered until Enter.
                            var keyStr = KeyToScanText(e.Key);
                            _scanBuffer.Append(keyStr);
                            e.Handled = true;
                        }
                    }
                    else
                    {
                        e.Handled = true;
                    }
                }
            }
        }

        private void TelnenexWateTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the hosting window only when it is a CustomWindow whose IsClose is
            // true.
            if (e.Key == Key.Escape)
            {
                if (Window.GetWindow(this) is CustomWindow window && window.IsClose == true)
                {
                    window.Close();
                }
            }
            if (IsInputMethod && e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Registered through TextCompositionManager in Loaded. Clearing here means the equality
        /// test in PreviewTextInput only matches text recorded by a TextChanged that fired after
        /// this composition started.
        /// </summary>
        private void TelnenexWateTextBox_PreviewTextInputStart(object sender, TextCompositionEventArgs e)
        {
            // 每次textInput触发都清空，里面再根据条件判断
            _lastChangedTextCurrentInput = "";
        }

        private Key _lastDownKey;
        private string _lastChangedTextCurrentInput;

        /// <summary>
        /// Picks one of two paths. If the last key converts to the same string as the input, this
        /// is ordinary typing: the text that would result is built and checked before the box
        /// applies it. Otherwise, when Text equals what the last TextChanged recorded, the input is
        /// taken as already in Text, so Text itself is checked and, on failure, the input is cut
        /// out again.
        /// </summary>
        private void TelnenexWateTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // 键盘输入没改变textbox的text仍要执行并验证，如：0.短时间产生TextInput事件，随后又输入.导致输入. 改变了textbox的text，输出0..
            // 手动点击公式按键并没有产生keyDown事件，仅触发textChanged和TextInput事件，此种情况TextInput事件要去继续操作
            bool variableFlag; // 变量是指当textChanged与preInput触发顺序: textch->prein->keydown时，是否和键盘keydown的键一致，因为要手动丢弃本次preInput的text
            // None and ImeProcessed are excluded because they carry no character to compare with
            // the composed text.
            if (_lastDownKey != Key.None && _lastDownKey != Key.ImeProcessed &&
                string.Equals(_keyConverter.ConvertToString(_lastDownKey), e.Text, StringComparison.OrdinalIgnoreCase))
            {
                variableFlag = false;
            }
            else
            {
                // 这里得区分是键盘发出来的textChange事件还是代码引起的
                variableFlag = !string.IsNullOrEmpty(_lastChangedTextCurrentInput) && Text == _lastChangedTextCurrentInput;
            }
            var inputText = e.Text;
            if (variableFlag)
            {
                // 先判断是否能变，再决定删除
                if (!HandleTextChanged(Text))
                {
                    var currInput = Text;
                    // 手动丢弃这个本次的输入，让textbox的text不改变，为了避免在中间选择插入问题，通过caretIndex来控制删除
                    if (CaretIndex >= 0 && CaretIndex <= currInput.Length)
                    {
                        int pos;
                        // pos is where the input starts, just before the caret. Example: Text
                        // "ab9", caret 3, input "9" gives pos 2, Text "ab" and caret 2. A negative
                        // pos means the caret is too near the start, and nothing is removed.
                        if ((pos = CaretIndex - inputText.Length) > -1)
                        {
                            currInput = currInput.Remove(pos, inputText.Length);
                            var caretPos = CaretIndex - inputText.Length;
                            if (caretPos > currInput.Length)
                            {
                                caretPos = currInput.Length;
                            }
                            else if (caretPos < 0)
                            {
                                caretPos = 0;
                            }

                            Text = currInput;
                            CaretIndex = caretPos;
                        }
                    }

                    // The event is marked handled even when the caret tests skipped the removal.
                    e.Handled = true;
                }
            }
            else
            {
                string currInput = Text;
                string newInput;
                // 如果存在选中字符的情况要覆盖
                if (SelectionStart > -1 && SelectionLength > 0)
                {
                    // A selection is replaced by the input, the same way OnPasting builds its
                    // candidate.
                    newInput = currInput
                        .Remove(SelectionStart, SelectionLength)
                        .Insert(SelectionStart, inputText);
                }
                else
                {
                    newInput = currInput.Insert(CaretIndex, inputText);
                }

                // Example for DEC with PointEnbale and PointLength 2: Text "12.34" with the caret
                // at the end and input "5" gives "12.345", whose three decimals fail CheckText, so
                // the character is refused.
                if (!HandleTextChanged(newInput))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Inserts at the caret and ignores any selection; for empty input Text is returned
        /// unchanged.
        /// </summary>
        private string GetNextText(string textInput)
        {
            if (!textInput.IsNullOrEmpty())
            {
                return Text.Insert(CaretIndex, textInput);
            }

            return Text;
        }

        /// <summary>
        /// Reports whether inserting the text at the caret would pass CheckText, without changing
        /// Text.
        /// </summary>
        public bool TryInput(string textInput)
        {
            string nextText = GetNextText(textInput);
            return CheckText(nextText);
        }

        private void TelnenexWateTextBox_Unloaded(object sender, RoutedEventArgs e)
        {
            // Detaches what Loaded attached, so a later Loaded does not add the same handlers
            // twice.
            if (_deleButton != null)
                _deleButton.Click -= DeleButton_Click;
            DataObject.RemovePastingHandler(this, OnPasting);
            TextCompositionManager.RemoveTextInputStartHandler(this, TelnenexWateTextBox_PreviewTextInputStart);
        }

        private void TelnenexWateTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Recorded for PreviewTextInput's test of whether an input has already reached Text.
            _lastChangedTextCurrentInput = Text;
            SetOperability(Text);
            // A change with no key press before it, such as from SetTextNextInput or the clear
            // button, puts the caret at the end.
            if (!_isKeyboardInputting)
            {
                SetCaretIndexAtEnd();
            }

            _isKeyboardInputting = false;
        }

        /// <returns>true可更改</returns>
        private bool HandleTextChanged(string text)
        {
            // Refreshes the clear button from the candidate before checking it, so the button may
            // show even when the candidate is then refused.
            SetOperability(text);
            if (!CheckText(text))
            {
                return false;
            }
            return true;
        }

        private void SetOperability(string text)
        {
            if (_deleButton != null)
            {
                if (IsDeleEnable)
                {
                    // Visible only when there is text; with IsDeleEnable false the current
                    // visibility is kept.
                    _deleButton.Visibility = !string.IsNullOrEmpty(text) ? Visibility.Visible : Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Returns whether the text is acceptable for the current DataType; any type other than
        /// LONG, DEC and STRING is refused.
        /// </summary>
        private bool CheckText(string text)
        {
            var len = text.Length;
            var deDotOrDbCmp = "-";
            switch (DataType)
            {
                case DataType.LONG:
                    // A lone "-" passes regardless of MinValue so a negative number can be typed
                    // one character at a time. An empty string fails TryParse, so empty text is
                    // refused for LONG and DEC.
                    if (text == deDotOrDbCmp)
                        return true;
                    if (long.TryParse(text, out var longValue) && longValue <= MaxValue && longValue >= MinValue)
                        return true;
                    return false;

                case DataType.DEC:
                    if (text == deDotOrDbCmp)
                        return true;
                    if (PointEnbale)
                    {
                        if (decimal.TryParse(text, out var decimalValue))
                        {
                            if (text.IndexOf('.') > -1)
                            {
                                // Decimals are counted from the dot: "12.345" has length 6 and the
                                // dot at 2, so 6 - 2 - 1 = 3 digits, above the default PointLength
                                // of 2.
                                if (len - text.IndexOf('.') - 1 <= PointLength && decimalValue <= MaxValue && decimalValue >= MinValue)
                                    return true;
                            }
                            else
                            {
                                if (decimalValue <= MaxValue && decimalValue >= MinValue)
                                    return true;
                            }
                        }

                        return false;
                    }
                    else
                    {
                        return false;
                    }
                case DataType.STRING:
                    // MaxLength 0 means no length limit, as with a plain TextBox.
                    var isValid = MaxLength == 0 || len <= MaxLength;
                    if (isValid)
                    {
                        switch (CharacterMode)
                        {
                            case InputCharacterMode.Alpha:
                                isValid = StringUtils.IsAlpha(text);
                                break;
                            case InputCharacterMode.Number:
                                isValid = StringUtils.IsNumber(text);
                                break;
                            case InputCharacterMode.AlphaNumber:
                                isValid = StringUtils.IsAlphaNumber(text);
                                break;
                            case InputCharacterMode.MobileNumber:
                                isValid = StringUtils.IsMobilePhone(text);
                                break;
                            case InputCharacterMode.All:
                                break;
                        }

                        // 自定义校验规则
                        if (CustomCharacterValidator != null)
                        {
                            // When set, the validator's result replaces the character-mode result,
                            // so a text the Number mode refuses can still pass if the validator
                            // returns true.
                            isValid = CustomCharacterValidator(text);
                        }

                        return isValid;
                    }

                    // Over MaxLength, the character-mode checks and the validator are skipped and
                    // the text is refused.
                    return isValid;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Scanner timing: keys within 50 ms of the last count as fast, a gap above 1000 ms starts
        /// a new sequence, and a scan is detected when fast keys reach half of the buffer length
        /// plus one.
        /// </summary>
        public const int ScanInputThreshold = 50;
        private const int DifferentInputSerialThreshold = 1000;
        private const double ScanFactor = 0.5d;
        private bool _isScan;
        private int _scanCharCount;
        /// <summary>
        /// Public fields: ValidInputPredicate filters keys in scanner-only mode, and
        /// CustomCharacterValidator overrides the character mode for STRING.
        /// </summary>
        public Func<KeyEventArgs, bool> ValidInputPredicate;
        public Func<string, bool> CustomCharacterValidator;

        /// <summary>
        /// Replaces all of Text, null becoming empty, and puts the caret at the end; the new text
        /// is not passed through CheckText.
        /// </summary>
        public void SetTextNextInput(string text)
        {
            Text = text ?? "";
            SetCaretIndexAtEnd();
        }

        private void SetCaretIndexAtEnd()
        {
            CaretIndex = Text.Length;
        }

        /// <summary>
        /// Maps a key to the text a scanner meant to send: top-row and numpad digits become
        /// '0'-'9', and letters are upper case only when exactly one of Shift held and Caps Lock on
        /// is true, so Shift with Caps Lock on gives lower case. Modifier keys add nothing; other
        /// keys use KeyConverter's string for the key.
        /// </summary>
        private string KeyToScanText(Key key)
        {
            if (key >= Key.D0 && key <= Key.D9)
                return ((char)('0' + (key - Key.D0))).ToString();
            if (key >= Key.NumPad0 && key <= Key.NumPad9)
                return ((char)('0' + (key - Key.NumPad0))).ToString();
            if (key >= Key.A && key <= Key.Z)
            {
                var letter = (char)('a' + (key - Key.A));
                var upper = ((Keyboard.Modifiers & ModifierKeys.Shift) != 0) ^ Keyboard.IsKeyToggled(Key.CapsLock);
                return (upper ? char.ToUpperInvariant(letter) : letter).ToString();
            }
            if (key == Key.LeftShift || key == Key.RightShift || key == Key.LeftCtrl || key == Key.RightCtrl ||
                key == Key.LeftAlt || key == Key.RightAlt || key == Key.System || key == Key.LWin ||
                key == Key.RWin || key == Key.CapsLock)
                return "";
            return _keyConverter.ConvertToString(key);
        }

        private void WateTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (focus == true)
            {
                Focus();
            }

            var view = UiComponentHelper.FindVisualChildItem<TextBlock>(this, "wateText");
            if (view != null)
            {
                view.Foreground = WateForground;
            }

            if (IsSelectAll)
            {
                SelectAll();
            }

            // ClearBtn is looked up again on every Loaded, and its Click handler is removed on
            // Unloaded to keep one subscription.
            _deleButton = GetTemplateChild("ClearBtn") as Button;
            if (_deleButton != null)
            {
                _deleButton.Width = IconButtonHeight;
                _deleButton.Height = IconButtonHeight;
                _deleButton.Click += DeleButton_Click;
            }

            // PART_OSK is looked up here only if OnApplyTemplate did not find it; the -= before +=
            // keeps a single Click subscription.
            if (_PART_OSK == null)
            {
                _PART_OSK = GetTemplateChild("PART_OSK") as Button;
                if (_PART_OSK != null)
                {
                    _PART_OSK.Width = IconButtonHeight;
                    _PART_OSK.Height = IconButtonHeight;
                    _PART_OSK.Click -= PART_OSK_Click;
                    _PART_OSK.Click += PART_OSK_Click;

                    if (ShowOsk)
                    {
                        OskVisibility = Visibility.Visible;
                    }
                }
            }

            // Added on every Loaded and removed on Unloaded, so they stay balanced across reloads.
            DataObject.AddPastingHandler(this, OnPasting);
            TextCompositionManager.AddTextInputStartHandler(this, TelnenexWateTextBox_PreviewTextInputStart);
        }

        /// <summary>
        /// Caches PART_OSK as soon as the template applies; a later template application keeps the
        /// first button because only a null field is replaced.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (_PART_OSK == null)
            {
                _PART_OSK = GetTemplateChild("PART_OSK") as Button;
                if (_PART_OSK != null)
                {
                    _PART_OSK.Click -= PART_OSK_Click;
                    _PART_OSK.Click += PART_OSK_Click;
                }
            }
        }


        /// <summary>
        /// 清除内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleButton_Click(object sender, RoutedEventArgs e)
        {
            // Clearing fires TextChanged, which, with IsDeleEnable, hides the clear button and
            // puts the caret at the end; Focus returns keyboard focus to the box after the button
            // click.
            Text = "";
            Focus();
        }

        private void WateTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (IsWateForgroundChange)
            {
                var view = UiComponentHelper.FindVisualChildItem<TextBlock>(this, "wateText");
                if (view != null)
                {
                    view.Foreground = WateFocusForground;
                }
            }

            // On losing focus the clear and keyboard buttons are hidden and the border returns to
            // its default color; GotFocus brings them back.
            if (_deleButton != null)
            {
                _deleButton.Visibility = Visibility.Hidden;
            }

            OskVisibility = Visibility.Hidden;
            WateTextBorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFD0D9E8"));
        }

        private void WateTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (IsWateForgroundChange)
            {
                var view = UiComponentHelper.FindVisualChildItem<TextBlock>(this, "wateText");
                if (view != null)
                {
                    view.Foreground = WateForground;
                }
            }

            if (ShowOsk)
            {
                OskVisibility = Visibility.Visible;
            }

            // Select-all on focus lets the next input replace the whole value; otherwise the caret
            // goes to the end.
            if (IsSelectAll)
            {
                SelectAll();
            }
            else
            {
                CaretIndex = Text.Length;
            }

            // Shows the clear button again if there is text, since LostFocus hid it.
            SetOperability(Text);
            WateTextBorderBrush = ResourceUtil.GetMainBrush();
        }

        /// <summary>
        /// Looks for a host in order: a KeyBoardNewCanvas in the window, then a posKeyBoardCanvas,
        /// then a popup named __osk__ in the window's root Panel. In either canvas the first click
        /// creates the keyboard and later clicks toggle the single child's visibility; a canvas
        /// holding more than one child is left alone.
        /// </summary>
        private void PART_OSK_Click(object sender, RoutedEventArgs e)
        {
            var topWindow = Window.GetWindow(this);
            var newKbCanvas = topWindow?.FindName("KeyBoardNewCanvas") as Canvas;
            if (newKbCanvas != null)
            {
                if (newKbCanvas.Children.Count == 0)
                {
                    var kb = new KeyBoardNew(newKbCanvas);
                    newKbCanvas.Children.Add(kb);
                }
                else if (newKbCanvas.Children.Count == 1)
                {
                    newKbCanvas.Children[0].Visibility =
                        newKbCanvas.Children[0].Visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
                }
                return;
            }
            var posKbCanvas = topWindow?.FindName("posKeyBoardCanvas") as Canvas;
            if (posKbCanvas != null)
            {
                if (posKbCanvas.Children.Count == 0)
                {
                    var topKb = new PosKeyBoard(posKbCanvas);
                    posKbCanvas.Children.Add(topKb);
                }
                else if (posKbCanvas.Children.Count == 1)
                {
                    posKbCanvas.Children[0].Visibility =
                        posKbCanvas.Children[0].Visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
                }
                return;
            }
            if (topWindow?.Content is Panel panel)
            {
                XPopup popup = null;
                // If several children match, the last one found is used.
                foreach (var child in panel.Children)
                {
                    if (child is XPopup p && p.Name == "__osk__")
                    {
                        popup = p;
                    }
                }

                // The popup is created once, 740 by 260 and placed at the mouse; closing the
                // keyboard or pressing Enter on it closes the popup, and each click toggles
                // IsOpen.
                if (popup == null)
                {
                    popup = new XPopup
                    {
                        Name = "__osk__",
                        Width = 740,
                        Height = 260,
                        AllowsTransparency = true,
                        AllowMove = true,
                        Placement = System.Windows.Controls.Primitives.PlacementMode.Mouse,
                        PlacementTarget = WindowManager.MainWindow
                    };
                    // 弹出创建新的
                    var kb = new KeyBoardNew(null)
                    {
                        left = 0,
                        top = 0,
                    };
                    kb.OnClosed += () => { popup.IsOpen = false; };
                    kb.OnEnter += () => { popup.IsOpen = false; };
                    popup.ContentCanvas.Children.Add(kb);
                    panel.Children.Add(popup);
                }

                popup.IsOpen = !popup.IsOpen;
            }
            else
            {
                // With a root that is not a Panel, no keyboard is added and a warning is logged.
                _logger.Warn("由于当前窗口[" + topWindow.GetType().FullName + "]顶层窗口不是Panel，无法动态添加虚拟键盘。若要支持，请修改windows的顶层容器为Panel类控件");
            }
        }
    }
}
