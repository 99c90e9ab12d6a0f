/*
 * Extends the WPF TextBox with dependency properties that a style or template can bind to
 * (watermark, corner radius, trailing icon or text, counter layout, command), plus a few
 * behaviours wired in code. Turning IsAutoFocus or IsAutoSelectAll on focuses or selects the text
 * once, after loading if needed, and then resets the flag. Turning IsMoney on attaches static
 * keyboard handlers that rewrite a lone "0" or "." and blocks paste, copy and cut. HasError
 * together with ErrorText drives an ErrorAdorner on the adorner layer, and any text edit clears
 * HasError. A left mouse press runs Command with CommandParameter.
 */
using Cashier.UIPro.Controls;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Shared.Util.Business;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.UIPro.Controls
{
    /// <summary>
    /// 自定义TextBox控件（常用）
    /// </summary>
    ///<example>
    /// <code>
    /// <TextBox Style="{DynamicResource CustomTextBoxBaseStyle}"/>
    /// <TextBox Style="{DynamicResource CustomTextBoxBaseStyle}" Text="-￥-.-" IsReadOnly="True"/>
    ///</code>
    ///</example>
    public class CyTextBox : TextBox
    {
        #region 依赖属性定义

        /// <summary>
        /// 可接收小数的简化数据类型
        /// </summary>
        public static readonly DependencyProperty AllowDecimalProperty;


        /// <summary>
        /// 尾部的Geometry样式依赖属性(KeyId)
        /// </summary>
        public static readonly DependencyProperty TrailingTypeProperty;

        /// <summary>
        /// 当前文本长度
        /// </summary>
        public static readonly DependencyProperty CurrentLengthProperty;

        /// <summary>
        /// 尾部的Geometry样式依赖属性(Text)
        /// </summary>
        public static readonly DependencyProperty TrailingTextProperty;

        /// <summary>
        /// 清除按钮
        /// </summary>
        public static readonly DependencyProperty CommandProperty;
        /// <summary>
        /// Passed unchanged to Command.Execute on each left mouse press; it is registered in the
        /// static constructor.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty;

        /// <summary>
        /// 控制点击按钮（具有开启/关闭的功能）
        /// </summary>
        public static readonly DependencyProperty IsCustomEnabledProperty;

        /// <summary>
        /// 水印文本
        /// </summary>
        public static readonly DependencyProperty WatermarkProperty;

        /// <summary>
        /// 错误提示文本
        /// </summary>
        public static readonly DependencyProperty ErrorTextProperty;

        /// <summary>
        /// 是否有错误（用于显示错误边框）
        /// </summary>
        public static readonly DependencyProperty HasErrorProperty;

        /// <summary>
        /// 角半径属性
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty;

        /// <summary>
        /// 尾部的Geometry样式依赖属性(PathData)
        /// </summary>
        public static readonly DependencyProperty TrailingPathDataProperty;



        /// <summary>
        /// 是否自动获得焦点
        /// </summary>
        public static readonly DependencyProperty IsAutoFocusProperty =
            DependencyProperty.Register("IsAutoFocus", typeof(bool), typeof(CyTextBox),
                new PropertyMetadata(false, OnIsAutoFocusChanged));

        /// <summary>
        /// 是否自动选中全部文本
        /// </summary>
        public static readonly DependencyProperty IsAutoSelectAllProperty =
            DependencyProperty.Register("IsAutoSelectAll", typeof(bool), typeof(CyTextBox),
                new PropertyMetadata(false, OnIsAutoSelectAllChanged));

        /// <summary>
        /// 小数点长度属性（默认为2）
        /// </summary>
        public static readonly DependencyProperty PointLengthProperty =
    DependencyProperty.Register("PointLength", typeof(int), typeof(CyTextBox),
        new PropertyMetadata(2));

        /// <summary>
        /// 是否为金额输入
        /// </summary>
        public static readonly DependencyProperty IsMoneyProperty =
            DependencyProperty.Register("IsMoney", typeof(bool), typeof(CyTextBox),
                new PropertyMetadata(false, OnIsMoneyChanged));
        /// <summary>
        /// 是否字符串
        /// </summary>
        public static readonly DependencyProperty IsStrProperty =
            DependencyProperty.Register("IsStr", typeof(bool), typeof(CyTextBox),
                new PropertyMetadata(false));

        /// <summary>
        /// 最大值属性
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(decimal), typeof(CyTextBox),
                new PropertyMetadata(decimal.MaxValue));

        /// <summary>
        /// 是否允许输入小数
        /// </summary>
        public static readonly DependencyProperty IsAllowDecimalProperty =
            DependencyProperty.Register("IsAllowDecimal", typeof(bool), typeof(CyTextBox),
                new PropertyMetadata(false));

        /// <summary>
        /// 光标自动移动到末尾属性
        /// </summary>
        public static readonly DependencyProperty IsAutoCursorMoveLastProperty =
          DependencyProperty.Register("IsAutoCursorMoveLast", typeof(bool), typeof(CyTextBox),
              new PropertyMetadata(false));

        /// <summary>
        /// 数字
        /// </summary>
        public static readonly DependencyProperty IsNumberProperty =
          DependencyProperty.Register("IsNumber", typeof(bool), typeof(CyTextBox),
              new PropertyMetadata(false));

        public static readonly DependencyProperty AllowDecimalsProperty =
          DependencyProperty.Register("AllowDecimals", typeof(bool), typeof(CyTextBox),
              new PropertyMetadata(true));

        /// <summary>
        /// 是否显示左侧图标
        /// </summary>
        public static readonly DependencyProperty IsShowLeftIconProperty =
          DependencyProperty.Register("IsShowLeftIcon", typeof(bool), typeof(CyTextBox),
              new PropertyMetadata(true));

        /// <summary>
        /// 数字计数器垂直对齐方式
        /// </summary>
        public static readonly DependencyProperty VerticalAlignmentCounterProperty =
            DependencyProperty.Register("VerticalAlignmentCounter", typeof(VerticalAlignment), typeof(CyTextBox),
                new PropertyMetadata(VerticalAlignment.Center));

        /// <summary>
        /// 数字计数器外边距
        /// </summary>
        public static readonly DependencyProperty MarginCounterProperty =
            DependencyProperty.Register("MarginCounter", typeof(Thickness), typeof(CyTextBox),
                new PropertyMetadata(new Thickness(0, 0, 12, 0)));

        /// <summary>
        /// 设置样式
        /// </summary>
        static CyTextBox()
        {
            // Fields with initializers are set before this body runs, so only the fields declared
            // without one are still null here. The default watermark is read from the Strings
            // resource once, when the type is initialized, so it stays fixed as the property's
            // default for every control that does not set its own.
            WatermarkProperty = DependencyProperty.Register("Watermark", typeof(string), typeof(CyTextBox),
                new PropertyMetadata(Strings.Common_PleaseEnter));

            // AffectsRender makes a change re-render the control. The callback rebuilds the
            // adorner, so a new message replaces the old one while HasError is true.
            ErrorTextProperty = DependencyProperty.Register("ErrorText", typeof(string), typeof(CyTextBox),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnErrorTextChanged));

            // HasError and ErrorText share the same rebuild, so the adorner appears once both
            // hold, whichever of them is set last.
            HasErrorProperty = DependencyProperty.Register("HasError", typeof(bool), typeof(CyTextBox),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender, OnHasErrorChanged));

            CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(CyTextBox),
                new PropertyMetadata(new CornerRadius(4)));

            // Points the default style lookup at the style keyed by this type; without it the
            // control would fall back to the inherited TextBox style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CyTextBox), new FrameworkPropertyMetadata(typeof(CyTextBox)));

            // CurrentLength starts at 0 and is kept equal to Text.Length by OnTextChanged.
            CurrentLengthProperty = DependencyProperty.Register("CurrentLength", typeof(int), typeof(CyTextBox), new PropertyMetadata(0));
            // TrailingType defaults to None and TrailingText to an empty string; TrailingPathData,
            // Command and CommandParameter default to null.
            TrailingTypeProperty = DependencyProperty.Register("TrailingType", typeof(CyTextBoxTrailingType), typeof(CyTextBox), new PropertyMetadata(CyTextBoxTrailingType.None));
            TrailingTextProperty = DependencyProperty.Register("TrailingText", typeof(string), typeof(CyTextBox), new PropertyMetadata(string.Empty));
            TrailingPathDataProperty = DependencyProperty.Register("TrailingPathData", typeof(Geometry), typeof(CyTextBox));
            CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(CyTextBox));
            CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(CyTextBox));
            IsCustomEnabledProperty = DependencyProperty.Register("IsCustomEnabled", typeof(bool), typeof(CyTextBox), new PropertyMetadata(true));
        }

        /// <summary>
        /// 临时记录自定义adorner
        /// </summary>
        private AdornerLayer _adornerLayer;

        /// <summary>
        /// 错误文本
        /// </summary>
        ErrorAdorner _errorAdorner;

        #endregion

        #region 属性

        /// <summary>
        /// 是否自动获得焦点
        /// </summary>
        public bool IsAutoFocus
        {
            get => (bool)GetValue(IsAutoFocusProperty);
            set => SetValue(IsAutoFocusProperty, value);
        }

        /// <summary>
        /// 水印文本
        /// </summary>
        public string Watermark
        {
            get => (string)GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }
        /// <summary>
        /// 错误提示文本
        /// </summary>
        public string ErrorText
        {
            get => (string)GetValue(ErrorTextProperty);
            set => SetValue(ErrorTextProperty, value);
        }

        /// <summary>
        /// 错误文本改变事件处理
        /// </summary>
        private static void OnErrorTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = (CyTextBox)d;
            textBox.UpdateErrorAdorner();
        }

        /// <summary>
        /// 是否有错误（用于显示错误边框）
        /// </summary>
        public bool HasError
        {
            get => (bool)GetValue(HasErrorProperty);
            set => SetValue(HasErrorProperty, value);
        }

        /// <summary>
        /// 错误状态改变事件处理
        /// </summary>
        private static void OnHasErrorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = (CyTextBox)d;
            textBox.UpdateErrorAdorner();
        }

        /// <summary>
        /// 角半径属性
        /// </summary>
        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// Treats IsAutoFocus as a one-shot trigger. When it turns true on a loaded control, focus
        /// is taken at once and the flag goes back to false, so assigning true again focuses again.
        /// On a control that is not yet loaded, the work waits for Loaded.
        /// </summary>
        private static void OnIsAutoFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = (CyTextBox)d;
            if ((bool)e.NewValue)
            {
                if (textBox.IsLoaded)
                {
                    textBox.Focus();
                    // Resetting the flag re-enters this callback with false, which only detaches a
                    // Loaded handler that is not attached; removing an absent handler does
                    // nothing.
                    textBox.IsAutoFocus = false;
                }
                else
                {
                    textBox.Loaded += OnLoadedFocus;
                }
            }
            else
            {
                // Turning the flag off before the control loads cancels the pending focus.
                textBox.Loaded -= OnLoadedFocus;
            }
        }

        /// <summary>
        /// Runs on the first Loaded after the flag was set: it focuses, clears the flag and
        /// detaches itself, so a later reload does not take focus again.
        /// </summary>
        private static void OnLoadedFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (CyTextBox)sender;
            textBox.Focus();
            textBox.IsAutoFocus = false;
            textBox.Loaded -= OnLoadedFocus;
        }

        /// <summary>
        /// 是否自动选中全部文本
        /// </summary>
        public bool IsAutoSelectAll
        {
            get => (bool)GetValue(IsAutoSelectAllProperty);
            set => SetValue(IsAutoSelectAllProperty, value);
        }

        /// <summary>
        /// Follows the same pattern as IsAutoFocus. SelectAll runs at once if the control is
        /// loaded, otherwise on the first Loaded, and the flag is reset so it acts once per true
        /// assignment.
        /// </summary>
        private static void OnIsAutoSelectAllChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = (CyTextBox)d;
            if ((bool)e.NewValue)
            {
                if (textBox.IsLoaded)
                {
                    textBox.SelectAll();
                    textBox.IsAutoSelectAll = false;
                }
                else
                {
                    textBox.Loaded += OnLoadedSelectAll;
                }
            }
            else
            {
                textBox.Loaded -= OnLoadedSelectAll;
            }
        }

        /// <summary>
        /// Selects all text on load, clears the flag and detaches itself.
        /// </summary>
        private static void OnLoadedSelectAll(object sender, RoutedEventArgs e)
        {
            var textBox = (CyTextBox)sender;
            textBox.SelectAll();
            textBox.IsAutoSelectAll = false;
            textBox.Loaded -= OnLoadedSelectAll;
        }

        /// <summary>
        /// 小数点长度属性
        /// </summary>
        public int PointLength
        {
            get => (int)GetValue(PointLengthProperty);
            set => SetValue(PointLengthProperty, value);
        }

        /// <summary>
        /// 是否为金额输入
        /// </summary>
        public bool IsMoney
        {
            get => (bool)GetValue(IsMoneyProperty);
            set => SetValue(IsMoneyProperty, value);
        }

        /// <summary>
        /// 是否为文本
        /// </summary>
        public bool IsStr
        {
            get => (bool)GetValue(IsStrProperty);
            set => SetValue(IsStrProperty, value);
        }

        /// <summary>
        /// Change callbacks fire only when the value actually changes, so the handlers are added
        /// once when the value goes from false to true and removed when it goes back. Because the
        /// handlers are static methods, the same delegates can be found and removed later.
        /// </summary>
        private static void OnIsMoneyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox textBox)
            {
                if ((bool)e.NewValue)
                {
                    // 添加粘贴事件处理
                    textBox.PreviewTextInput += OnPreviewTextInputMoney;
                    textBox.PreviewKeyDown += OnPreviewKeyDownMoney;
                    // The pasting handler cancels paste transfers, and the CanExecute handler
                    // disables the Paste, Copy and Cut commands, so an amount can only be typed.
                    DataObject.AddPastingHandler(textBox, OnPasting);
                    CommandManager.AddPreviewCanExecuteHandler(textBox, OnPreviewCanExecute);
                }
                else
                {
                    textBox.PreviewTextInput -= OnPreviewTextInputMoney;
                    textBox.PreviewKeyDown -= OnPreviewKeyDownMoney;
                    DataObject.RemovePastingHandler(textBox, OnPasting);
                    CommandManager.RemovePreviewCanExecuteHandler(textBox, OnPreviewCanExecute);
                }
            }
        }

        /// <summary>
        /// 处理输入金额特殊情况
        /// </summary>
        private static void OnPreviewTextInputMoney(object sender, TextCompositionEventArgs e)
        {
            // Runs before the typed character is inserted and looks only at the whole current
            // text, not at the caret or selection.
            var textBox = sender as TextBox;
            // A lone "0" is cleared so that the typed digit replaces it: "0" then "5" gives "5". A
            // typed "." keeps the zero and gives "0.".
            if (textBox.Text == "0" && e.Text != ".")
            {
                textBox.Text = string.Empty;
            }
            else if (textBox.Text == ".")
            {
                // A lone "." gains a leading zero and the caret moves to the end. The event is not
                // handled, so the typed character still follows: "." then "5" gives "0.5".
                textBox.Text = "0.";
                textBox.CaretIndex = textBox.Text.Length;
            }
            else if (string.IsNullOrWhiteSpace(textBox.Text) && e.Text == ".")
            {
                // On empty or whitespace text, a typed "." becomes "0." directly. The event is
                // marked handled so the "." is not inserted a second time.
                textBox.Text = "0.";
                textBox.CaretIndex = textBox.Text.Length;
                e.Handled = true;
            }
        }

        /// <summary>
        /// 处理输入金额特殊情况
        /// </summary>
        private static void OnPreviewKeyDownMoney(object sender, KeyEventArgs e)
        {
            // Space is swallowed at key-down, so no space character reaches text input.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
            else
            {
                var textBox = sender as TextBox;
                // Key-down fires before text input, so for a digit this clearing has already
                // happened when OnPreviewTextInputMoney runs. Decimal and OemPeriod are the keypad
                // and main-keyboard period keys, which keep the zero so "0." can be formed. Any
                // other key, including navigation and editing keys, also clears a lone "0".
                if (textBox.Text == "0" && e.Key != Key.Decimal && e.Key != Key.OemPeriod)
                {
                    textBox.Text = string.Empty;
                }
                else if (textBox.Text == ".")
                {
                    // Unlike the text-input handler, this branch does not move the caret.
                    textBox.Text = "0.";
                }
            }
        }

        /// <summary>
        /// 最大值属性
        /// </summary>
        public decimal MaxValue
        {
            get => (decimal)GetValue(MaxValueProperty);
            set => SetValue(MaxValueProperty, value);
        }

        /// <summary>
        /// 是否允许输入小数
        /// </summary>
        public bool IsAllowDecimal
        {
            get => (bool)GetValue(IsAllowDecimalProperty);
            set => SetValue(IsAllowDecimalProperty, value);
        }

        /// <summary>
        /// 光标自动移动到末尾属性
        /// </summary>
        public bool IsAutoCursorMoveLast
        {
            get => (bool)GetValue(IsAutoCursorMoveLastProperty);
            set => SetValue(IsAutoCursorMoveLastProperty, value);
        }

        public bool IsNumber
        {
            get => (bool)GetValue(IsNumberProperty);
            set => SetValue(IsNumberProperty, value);
        }

        public bool AllowDecimals
        {
            get => (bool)GetValue(AllowDecimalsProperty);
            set => SetValue(AllowDecimalsProperty, value);
        }

        /// <summary>
        /// 是否显示左侧图标
        /// </summary>
        public bool IsShowLeftIcon
        {
            get => (bool)GetValue(IsShowLeftIconProperty);
            set => SetValue(IsShowLeftIconProperty, value);
        }

        /// <summary>
        /// 数字计数器垂直对齐方式
        /// </summary>
        public VerticalAlignment VerticalAlignmentCounter
        {
            get => (VerticalAlignment)GetValue(VerticalAlignmentCounterProperty);
            set => SetValue(VerticalAlignmentCounterProperty, value);
        }

        /// <summary>
        /// 数字计数器外边距
        /// </summary>
        public Thickness MarginCounter
        {
            get => (Thickness)GetValue(MarginCounterProperty);
            set => SetValue(MarginCounterProperty, value);
        }

        /// <summary>
        /// 当前文本长度
        /// </summary>
        public int CurrentLength
        {
            get => (int)GetValue(CurrentLengthProperty);
            set => SetValue(CurrentLengthProperty, value);
        }

        /// <summary>
        /// 尾部的Geometry样式类型（通过KeyId）
        /// </summary>
        public CyTextBoxTrailingType TrailingType
        {
            get => (CyTextBoxTrailingType)GetValue(TrailingTypeProperty);
            set => SetValue(TrailingTypeProperty, value);
        }

        /// <summary>
        /// 尾部的Geometry样式类型（通过Text）
        /// </summary>
        public string TrailingText
        {
            get => (string)GetValue(TrailingTextProperty);
            set => SetValue(TrailingTextProperty, value);
        }

        /// <summary>
        /// 尾部的Geometry样式（通过pathdata）
        /// </summary>
        public Geometry TrailingPathData
        {
            get => (Geometry)GetValue(TrailingPathDataProperty);
            set => SetValue(TrailingPathDataProperty, value);
        }

        /// <summary>
        /// 清除按钮
        /// </summary>
        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>
        /// 命令参数
        /// </summary>
        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// 控制点击按钮（具有开启/关闭的功能）
        /// </summary>
        public bool IsCustomEnabled
        {
            get => (bool)GetValue(IsCustomEnabledProperty);
            set => SetValue(IsCustomEnabledProperty, value);
        }

        #endregion

        /// <summary>
        /// Adds the mouse handler on Loaded and removes it on Unloaded, so there is one
        /// subscription per load cycle.
        /// </summary>
        public CyTextBox()
        {
            this.Loaded += CyTextBox_Loaded;
            this.Unloaded += CyTextBox_Unloaded;
        }

        /// <summary>
        /// Keeps CurrentLength equal to Text.Length for bindings, and treats any actual edit as
        /// resolving the error. With HasError true, typing one character sets it to false, and
        /// OnHasErrorChanged then removes the adorner while ErrorText keeps its value.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            this.CurrentLength = this.Text.Length;
            if (this.HasError && e.Changes.Count > 0)
            {
                this.HasError = false;
            }
        }

        /// <summary>
        /// Re-evaluates the error adorner once the template exists. An error set before the control
        /// was in a visual tree found no adorner layer then, and gets another attempt here.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            UpdateErrorAdorner();
        }

        /// <summary>
        /// 更新错误Adorner
        /// </summary>
        private void UpdateErrorAdorner()
        {
            // Both conditions are needed: HasError true with a null or empty ErrorText shows
            // nothing.
            if (this.HasError && !string.IsNullOrEmpty(this.ErrorText))
            {
                ShowErrorAdorner();
            }
            else
            {
                RemoveErrorAdorner();
            }
        }

        /// <summary>
        /// 显示错误Adorner
        /// </summary>
        private void ShowErrorAdorner()
        {
            // Removing first keeps this control from stacking adorners on the layer. A changed
            // ErrorText appears through a newly built adorner rather than an update to the old
            // one.
            RemoveErrorAdorner();

            this._errorAdorner = new ErrorAdorner(this, ErrorText);
            // The layer is looked up again each time. It is null when no ancestor provides one,
            // and the new adorner is then kept in the field but not shown.
            this._adornerLayer = AdornerLayer.GetAdornerLayer(this);

            if (this._adornerLayer != null)
            {
                this._adornerLayer.Add(this._errorAdorner);
            }
        }

        /// <summary>
        /// 移除错误Adorner
        /// </summary>
        private void RemoveErrorAdorner()
        {
            // Needs both a layer and an adorner. Only the adorner field is cleared; the layer
            // field is overwritten by the next ShowErrorAdorner.
            if (this._adornerLayer != null && this._errorAdorner != null)
            {
                this._adornerLayer.Remove(this._errorAdorner);
                this._errorAdorner = null;
            }
        }

        /// <summary>
        /// 阻止复制、剪切、粘贴
        /// </summary>
        private static void OnPreviewCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // 拦截粘贴、复制、剪切操作
            if (e.Command == ApplicationCommands.Paste || e.Command == ApplicationCommands.Copy || e.Command == ApplicationCommands.Cut)
            {
                // Setting CanExecute to false disables the command, and Handled stops later
                // CanExecute handlers from enabling it again. Shortcuts and menu items bound to
                // these commands then do nothing in this box.
                e.CanExecute = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// 阻止拖拽或粘贴操作
        /// </summary>
        private static void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            // Cancels the paste as a whole, so none of the clipboard text is inserted.
            e.CancelCommand();
        }

        private void CyTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            this.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
        }

        private void CyTextBox_Unloaded(object sender, RoutedEventArgs e)
        {
            this.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
        }

        /// <summary>
        /// 点击时执行命令
        /// </summary>
        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Runs on every left press anywhere on the control, including the text area, before
            // the text box handles it. The event is not marked handled, so caret placement and
            // focus still happen. With Command null, the press is an ordinary click.
            if (Command != null)
            {
                Command.Execute(CommandParameter);
            }
        }
    }
}
