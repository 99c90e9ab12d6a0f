/*
 * A search box that turns keystrokes and typing into bound commands. PreviewKeyDown on the inner
 * textBox sends Enter to DoEnterCommand with Text, Up/PageUp, Down/PageDown, Right and Left to the
 * four Move commands, and swallows every key while IsPay is true. Text changes made while
 * SearchVisibility is Visible are debounced through _cts and run RealSearchCommand after 300 ms of
 * quiet. A left press on the box sets SearchVisibility to Visible, which also swaps the border
 * brush, and ExitSearch or the clear button empties Text and collapses it.
 */
using Prism.Commands;
using Prism.Mvvm;
using Shared.Language.Strings;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.Main.Views.NavigationBar
{
    /// <summary>
    /// FreshSearchText.xaml 的交互逻辑
    /// </summary>
    public partial class FreshSearchText : UserControl
    {
        /// <summary>
        /// Class logger; used here only to trace keys dropped during payment.
        /// </summary>
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// While true, TextBox_PreviewKeyDown marks each key handled and runs none of the Enter or
        /// Move commands.
        /// </summary>
        public static readonly DependencyProperty IsPayProperty = DependencyProperty.Register("IsPay", typeof(bool), typeof(FreshSearchText), new PropertyMetadata(false));
        /// <summary>
        /// Defaults to Collapsed, so debounced searching stays off until the box is clicked or the
        /// property is set.
        /// </summary>
        public static readonly DependencyProperty SearchVisibilityProperty = DependencyProperty.Register("SearchVisibility", typeof(Visibility), typeof(FreshSearchText), new PropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(FreshSearchText), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Default watermark comes from the shared localized Strings resource rather than a
        /// literal.
        /// </summary>
        public static readonly DependencyProperty WaterMarkContentProperty = DependencyProperty.Register("WaterMarkContent", typeof(string), typeof(FreshSearchText), new PropertyMetadata(Strings.Common_ShoppingCart_SearchTip));
        public static readonly DependencyProperty ClearButtonTextProperty = DependencyProperty.Register("ClearButtonText", typeof(string), typeof(FreshSearchText), new PropertyMetadata("清空"));
        /// <summary>
        /// Written as 270.0 because the property type is double; a boxed int default would fail the
        /// DependencyProperty type check at registration.
        /// </summary>
        public static readonly DependencyProperty ControlWidthProperty = DependencyProperty.Register("ControlWidth", typeof(double), typeof(FreshSearchText), new PropertyMetadata(270.0));

        /// <summary>
        /// Receives the current Text after the 300 ms debounce in textBox_TextChanged.
        /// </summary>
        public static readonly DependencyProperty RealSearchCommandProperty = DependencyProperty.Register("RealSearchCommand", typeof(ICommand), typeof(FreshSearchText), new PropertyMetadata(null));

        /// <summary>
        /// 回车制定命令
        /// </summary>
        public static readonly DependencyProperty DoEnterCommandProperty = DependencyProperty.Register("DoEnterCommand", typeof(ICommand), typeof(FreshSearchText), new PropertyMetadata(null));
        /// <summary>
        /// Run with a null parameter whenever a key other than the arrows or PageUp/PageDown is
        /// pressed in an empty box.
        /// </summary>
        public static readonly DependencyProperty CloseCheckCommandProperty = DependencyProperty.Register("CloseCheckCommand", typeof(ICommand), typeof(FreshSearchText), new PropertyMetadata(null));

        /// <summary>
        /// Move commands get a null parameter and fire for their keys even when the box has text;
        /// none fire while IsPay is true.
        /// </summary>
        public static readonly DependencyProperty MoveUpCommandProperty = DependencyProperty.Register("MoveUpCommand", typeof(ICommand), typeof(FreshSearchText), new PropertyMetadata(null));
        public static readonly DependencyProperty MoveDownCommandProperty = DependencyProperty.Register("MoveDownCommand", typeof(ICommand), typeof(FreshSearchText), new PropertyMetadata(null));
        public static readonly DependencyProperty MoveLeftCommandProperty = DependencyProperty.Register("MoveLeftCommand", typeof(ICommand), typeof(FreshSearchText), new PropertyMetadata(null));
        public static readonly DependencyProperty MoveRightCommandProperty = DependencyProperty.Register("MoveRightCommand", typeof(ICommand), typeof(FreshSearchText), new PropertyMetadata(null));
        public static readonly DependencyProperty KeyBoardVisibilityProperty = DependencyProperty.Register("KeyBoardVisibility", typeof(Visibility), typeof(FreshSearchText), new PropertyMetadata(Visibility.Collapsed));



        public bool IsPay
        {
            get { return (bool)GetValue(IsPayProperty); }
            set { SetValue(IsPayProperty, value); }
        }

        DateTime _lastKeyDown;
        /// <summary>
        /// Source of the pending debounced search; each text change made while searching cancels
        /// and replaces it.
        /// </summary>
        CancellationTokenSource _cts;

        public FreshSearchText()
        {
            InitializeComponent();
            // Hooked after InitializeComponent, since textBox is only assigned once the XAML
            // loads.
            textBox.PreviewKeyDown += TextBox_PreviewKeyDown;
        }

        /// <summary>
        /// Runs before the TextBox applies the key, so textBox.Text still holds the text from
        /// before this press.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The empty-box check comes before the IsPay guard, so it fires even during payment;
            // typing the first character into an empty box also triggers it, and Enter on an empty
            // box runs both CloseCheckCommand and DoEnterCommand.
            if (string.IsNullOrEmpty(textBox.Text) &&
                e.Key != Key.Up &&
                e.Key != Key.PageUp &&
                e.Key != Key.Down &&
                e.Key != Key.PageDown &&
                e.Key != Key.Right &&
                e.Key != Key.Left)
                this.CloseCheckCommand?.Execute(null);

            if (IsPay)
            {
                if (_logger.IsDebugEnabled)
                    _logger.Debug($"正在付款中，忽略本次按键[{e.Key}]操作");
                // Handled stops the TextBox from receiving the key, so nothing is typed while
                // paying.
                e.Handled = true;
                return;
            }
            if (e.Key == Key.Enter)
            {
                // Enter is left unhandled, so the TextBox still processes it after the command
                // runs.
                DoEnterCommand?.Execute(this.Text);
                return;
            }

            // Navigation keys are not marked handled either; each early return keeps it to one
            // command per press.
            if (e.Key == Key.Up || e.Key == Key.PageUp)
            {
                MoveUpCommand?.Execute(null);
                return;
            }
            if (e.Key == Key.Down || e.Key == Key.PageDown)
            {
                MoveDownCommand?.Execute(null);
                return;
            }
            if (e.Key == Key.Right)
            {
                MoveRightCommand?.Execute(null);
                return;
            }
            if (e.Key == Key.Left)
            {
                MoveLeftCommand?.Execute(null);
                return;
            }
        }

        /// <summary>
        /// 是否显示
        /// </summary>
        public Visibility SearchVisibility
        {
            get=> (Visibility)GetValue(SearchVisibilityProperty);
            // The brush swap happens only in this CLR setter, as used by ExitSearch and the click
            // handler; a binding or direct SetValue changes the value without touching
            // bd.Background.
            set
            {
                if (value == Visibility.Visible)
                    bd.Background = Application.Current.FindResource("FreshSearchQueryBackBrush") as Brush;
                else
                    bd.Background = Application.Current.FindResource("FreshSearchScanBackBrush") as Brush;
                SetValue(SearchVisibilityProperty, value);
            }
        }

        /// <summary>
        /// 搜索内容
        /// </summary>
        public string Text
        {
            get => GetValue(TextProperty) as string;
            set => SetValue(TextProperty, value);
        }

        /// <summary>
        /// 水印内容
        /// </summary>
        public string WaterMarkContent
        {
            get => (string)GetValue(WaterMarkContentProperty);
            set => SetValue(WaterMarkContentProperty, value);
        }

        /// <summary>
        /// 清除按钮文字
        /// </summary>
        public string ClearButtonText
        {
            get => (string)GetValue(ClearButtonTextProperty);
            set => SetValue(ClearButtonTextProperty, value);
        }

        /// <summary>
        /// 控件宽度
        /// </summary>
        public double ControlWidth
        {
            get => (double)GetValue(ControlWidthProperty);
            set => SetValue(ControlWidthProperty, value);
        }

        /// <summary>
        /// 实时搜索命令
        /// </summary>
        public ICommand RealSearchCommand
        {
            get => (ICommand)GetValue(RealSearchCommandProperty);
            set => SetValue(RealSearchCommandProperty, value);
        }

        /// <summary>
        /// 回车制定命令
        /// </summary>
        public ICommand DoEnterCommand
        {
            get => (ICommand)GetValue(DoEnterCommandProperty);
            set => SetValue(DoEnterCommandProperty, value);
        }


        public ICommand CloseCheckCommand
        {
            get => this.GetValue(CloseCheckCommandProperty) as ICommand;
            set => this.SetValue(CloseCheckCommandProperty, value);
        }


        public ICommand MoveUpCommand
        {
            get => this.GetValue(MoveUpCommandProperty) as ICommand;
            set => this.SetValue(MoveUpCommandProperty, value);
        }

        public ICommand MoveDownCommand
        {
            get => this.GetValue(MoveDownCommandProperty) as ICommand;
            set => this.SetValue(MoveDownCommandProperty, value);
        }

        public ICommand MoveLeftCommand
        {
            get => this.GetValue(MoveLeftCommandProperty) as ICommand;
            set => this.SetValue(MoveLeftCommandProperty, value);
        }

        public ICommand MoveRightCommand
        {
            get => this.GetValue(MoveRightCommandProperty) as ICommand;
            set => this.SetValue(MoveRightCommandProperty, value);
        }


        public Visibility KeyBoardVisibility
        {
            get => (Visibility)GetValue(KeyBoardVisibilityProperty);
            set => SetValue(KeyBoardVisibilityProperty, value);
        }

        /// <summary>
        /// 设置TextBox的焦点
        /// </summary>
        public void SetFocus() => this.textBox.Focus();

        /// <summary>
        /// 触发键盘的显示
        /// </summary>
        public void TiggerKeyboard()
        {
            // Builds a synthetic left-button press stamped with Environment.TickCount and raises
            // it as PreviewMouseLeftButtonDown on textBox, so handlers of that event there run as
            // if the user clicked.
            var arg = new MouseButtonEventArgs(Mouse.PrimaryDevice, Environment.TickCount, MouseButton.Left)
            { RoutedEvent = UIElement.PreviewMouseLeftButtonDownEvent, Source = textBox };
            this.textBox.RaiseEvent(arg);
        }

        /// <summary>
        /// 退出
        /// </summary>
        public void ExitSearch()
        {
            // Goes through the property setters, so the border is also reset to
            // FreshSearchScanBackBrush.
            this.Text = string.Empty;
            this.SearchVisibility = Visibility.Collapsed;
        }

        private void textBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Uses the CLR setter so the FreshSearchQueryBackBrush background is applied along
            // with Visible.
            SearchVisibility = Visibility.Visible;
        }

        private async void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Edits made while the search is collapsed never reach RealSearchCommand.
            if (this.SearchVisibility != Visibility.Visible)
                return;

            // Example: typing a then b within 300 ms cancels the first wait; its
            // TaskCanceledException is swallowed and only one search runs, with ab.
            _cts?.Cancel();
            _cts = new CancellationTokenSource();
            var token = _cts.Token;

            try
            {
                await Task.Delay(300, token);

                // Reads Text after the wait, so the search uses the latest value rather than the
                // one at this keystroke; await resumes on the UI context, so the command runs on
                // the dispatcher thread.
                RealSearchCommand?.Execute(this.Text);   // 真正执行搜索 
            }
            catch (TaskCanceledException)
            {
                //  用户又输入了新内容搜索通知
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.ExitSearch();
        }
    }
}
