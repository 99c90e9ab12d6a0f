/*
 * Extends TextBox into a search box that raises a bubbling SearchStarted event carrying the
 * current text and then runs the optional Command. A search starts on Enter, on the Search routed
 * command, or on every text change when IsRealTime is set. The control enables or disables itself
 * by following the bound command's CanExecuteChanged, which is unhooked from the old command and
 * hooked to the new one whenever Command is replaced. The icon, placeholder and clear or search
 * button visibility are properties for the template, and IsLoadClearText empties the text each
 * time the control is loaded or unloaded.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;


namespace Cashier.UI.Controls
{
    /// <summary>
    /// 输入框扩展
    /// </summary>
    public class SearchBarTextBox : TextBox, ICommandSource
    {
        /// <summary>
        /// Returns a plain FrameworkElementAutomationPeer instead of the TextBox-specific peer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new FrameworkElementAutomationPeer(this);
        }

        public SearchBarTextBox()
        {
            // Binds the static Search command on this instance, so executing it with this box as
            // the target starts the same search as pressing Enter.
            this.CommandBindings.Add(new CommandBinding(SearchBarTextBox.Search, delegate (object s, ExecutedRoutedEventArgs e)
            {
                this.OnSearchStarted();
            }));
            // These subscriptions are made once per instance and are never removed.
            this.KeyDown += this.SearchBarTextBox_KeyDown;
            this.Loaded += this.SearchBarTextBox_Loaded;
            this.Unloaded += this.SearchBarTextBox_Unloaded;
        }

        private void SearchBarTextBox_Unloaded(object sender, RoutedEventArgs e)
        {
            // Because the text is cleared on both Loaded and Unloaded, it is empty when the
            // control comes back into view and when it leaves. If IsRealTime is on and the text
            // was not already empty, each clear also raises SearchStarted with an empty string
            // through OnTextChanged.
            if (this.IsLoadClearText)
            {
                this.Text = string.Empty;
            }
        }

        private void SearchBarTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.IsLoadClearText)
            {
                this.Text = string.Empty;
            }
        }

        /// <summary>
        /// 回车搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchBarTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Marked handled before searching, which stops this KeyDown from bubbling on to
                // handlers on parent elements.
                e.Handled = true;
                this.OnSearchStarted();
            }
        }



        /// <summary>
        /// 搜索
        /// </summary>
        public static RoutedCommand Search { get; } = new RoutedCommand("Search", typeof(SearchBarTextBox));

        /// <summary>
        /// 内建搜索事件                                        
        /// </summary>
        public static readonly RoutedEvent SearchStartedEvent = EventManager.RegisterRoutedEvent("SearchStarted", RoutingStrategy.Bubble, typeof(EventHandler<FunctionEventArgs<string>>), typeof(SearchBarTextBox));


        /// <summary>
        /// 图标
        /// </summary>
        public static readonly DependencyProperty IcoSourceProperty = DependencyProperty.Register("IcoSource", typeof(ImageSource),
            typeof(SearchBarTextBox), new PropertyMetadata(new System.Windows.Media.Imaging.BitmapImage()));


        /// <summary>
        /// 默认显示
        /// </summary>
        public static readonly new DependencyProperty PlaceholderProperty = DependencyProperty.Register("Placeholder", typeof(string),
            typeof(SearchBarTextBox), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 实时搜索
        /// </summary>
        public static readonly DependencyProperty IsRealTimeProperty = DependencyProperty.Register("IsRealTime", typeof(bool), typeof(SearchBarTextBox), new PropertyMetadata(false));

        /// <summary>
        /// 委托命令
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand),
         typeof(SearchBarTextBox), new PropertyMetadata((object)null, (PropertyChangedCallback)
          ((d, e) => SearchBarTextBox.OnCommandChanged(d, e))));


        /// <summary>
        /// 委托命令
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(SearchBarTextBox),
          new PropertyMetadata(default));


        /// <summary>
        /// 委托命令
        /// </summary>
        public static readonly DependencyProperty CommandTargetProperty = DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(SearchBarTextBox),
           new PropertyMetadata(default));

        /// <summary>
        /// 清除按键显示和隐藏
        /// </summary>
        public static readonly DependencyProperty ShowClearBtnProperty = DependencyProperty.Register("ShowClearBtn", typeof(Visibility),
            typeof(SearchBarTextBox), new PropertyMetadata(Visibility.Collapsed));


        /// <summary>
        /// 查询显示和隐藏
        /// </summary>
        public static readonly DependencyProperty ShowSearchBtnProperty = DependencyProperty.Register("ShowSearchBtn", typeof(Visibility),
            typeof(SearchBarTextBox), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// 重复加载是否清除text文本
        /// </summary>
        public static readonly DependencyProperty IsLoadClearTextProperty = DependencyProperty.Register("IsLoadClearText", typeof(bool),
            typeof(SearchBarTextBox), new PropertyMetadata(false));


        /// <summary>
        /// 增加内建事件
        /// </summary>
        public event EventHandler<FunctionEventArgs<string>> SearchStarted
        {
            // Forwards to AddHandler and RemoveHandler, so handlers added here and handlers
            // attached on ancestors in XAML use the same routed event.
            add
            {
                this.AddHandler(SearchBarTextBox.SearchStartedEvent, value);
            }
            remove
            {
                this.RemoveHandler(SearchBarTextBox.SearchStartedEvent, value);
            }
        }

        /// <summary>
        /// 值发生改变
        /// </summary>
        /// <param name="e"></param>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            // base.OnTextChanged runs first, so the TextChanged event has already been raised
            // before a real-time search starts. In real-time mode every keystroke triggers a full
            // search, including running the command.
            base.OnTextChanged(e);
            if (this.IsRealTime)
            {
                this.OnSearchStarted();
            }
        }

        /// <summary>
        /// 搜索
        /// </summary>
        private void OnSearchStarted()
        { //触发自定义事件
            // The event is raised before the Command checks, so SearchStarted listeners get the
            // text even when no command is bound. Info is set through the initializer because the
            // (RoutedEvent, source) constructor leaves it unset.
            this.RaiseEvent(new FunctionEventArgs<string>(SearchBarTextBox.SearchStartedEvent, this)
            {
                Info = this.Text
            });

            if (this.Command == null)
            {
                return;
            }

            // A RoutedCommand runs against CommandTarget, and a null target lets WPF route it from
            // the element that has keyboard focus. Any other ICommand receives only
            // CommandParameter. CanExecute is not consulted here before running.
            if (this.Command is RoutedCommand r_cmd)//如果参数可以转换为RoutedCommand类型的对象，返回r_cmd
                r_cmd.Execute(CommandParameter, CommandTarget);
            else
                this.Command.Execute(this.CommandParameter);//执行参数为某个确定类型
        }

        #region 属性

        /// <summary>
        /// 标题
        /// </summary>
        public ImageSource IcoSource
        {
            get { return (ImageSource)GetValue(IcoSourceProperty); }
            set { SetValue(IcoSourceProperty, value); }
        }

        /// <summary>
        /// 图标的宽度
        /// </summary>
        public double IcoWidth { get; set; }

        /// <summary>
        /// 图标的高度
        /// </summary>
        public double IcoHeight { get; set; }

        /// <summary>
        /// 外间距
        /// </summary>
        public Thickness IcoMargin { get; set; }

        /// <summary>
        /// 相对应的搜索显示值
        /// </summary>
        public string? Placeholder
        {
            get { return (string?)GetValue(PlaceholderProperty); }
            set { SetValue(PlaceholderProperty, value); }
        }

        /// <summary>
        /// 可实时搜索
        /// </summary>
        public bool IsRealTime
        {
            get { return (bool)GetValue(IsRealTimeProperty); }
            set { SetValue(IsRealTimeProperty, value); }
        }

        /// <summary>
        /// Static callback for Command changes. It detaches CanExecuteChanged from the old command
        /// and attaches it to the new one, so only the current command drives IsEnabled. A null on
        /// either side fails the pattern match and is skipped. IsEnabled is not re-evaluated at
        /// assignment; it changes only when the new command raises CanExecuteChanged.
        /// </summary>
        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (SearchBarTextBox)d;
            if (e.OldValue is ICommand oldCommand)
            {
                oldCommand.CanExecuteChanged -= control.CanExecuteChanged;
            }

            if (e.NewValue is ICommand newCommand)
            {
                newCommand.CanExecuteChanged += control.CanExecuteChanged;
            }
        }

        /// <summary>
        /// With no command, IsEnabled is left as it is.
        /// </summary>
        private void CanExecuteChanged(object? sender, EventArgs e)
        {
            if (this.Command == null)
            {
                return;
            }

            // Uses the same RoutedCommand split as OnSearchStarted. Because the whole TextBox is
            // disabled, a command whose CanExecute returns false also blocks typing until it
            // reports true again.
            if (this.Command is RoutedCommand command)
                this.IsEnabled = command.CanExecute(CommandParameter, CommandTarget);
            else
                this.IsEnabled = Command.CanExecute(CommandParameter);
        }

        /// <summary>
        /// 执行搜索
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }


        /// <summary>
        /// 执行时传原值
        /// </summary>
        public object CommandParameter
        {
            // Passed unchanged to Execute and CanExecute; it defaults to null.
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// 命令目标
        /// </summary>
        public IInputElement CommandTarget
        {
            // Used only when Command is a RoutedCommand; other ICommand implementations never see
            // it.
            get { return (IInputElement)GetValue(CommandTargetProperty); }
            set { SetValue(CommandTargetProperty, value); }
        }

        /// <summary>
        /// 显示清除
        /// </summary>
        public Visibility ShowClearBtn
        {
            get { return (Visibility)GetValue(ShowClearBtnProperty); }
            set { SetValue(ShowClearBtnProperty, value); }
        }

        /// <summary>
        /// 显示查询
        /// </summary>
        public Visibility ShowSearchBtn
        {
            get { return (Visibility)GetValue(ShowSearchBtnProperty); }
            set { SetValue(ShowSearchBtnProperty, value); }
        }

        /// <summary>
        /// 重复加载是否清除text文本
        /// </summary>
        public bool IsLoadClearText
        {
            get { return (bool)GetValue(IsLoadClearTextProperty); }
            set { SetValue(IsLoadClearTextProperty, value); }
        }
        #endregion
    }

    /// <summary>
    /// Routed event arguments with a typed Info payload; here they carry the search text for
    /// SearchStarted.
    /// </summary>
    public class FunctionEventArgs<T> : RoutedEventArgs
    {
        /// <summary>
        /// This constructor sets no RoutedEvent, so RoutedEvent must be assigned before these
        /// arguments are passed to RaiseEvent.
        /// </summary>
        public FunctionEventArgs(T info)
        {
            this.Info = info;
        }

        /// <summary>
        /// Sets the event and its source but leaves Info at its default until a caller assigns it.
        /// </summary>
        public FunctionEventArgs(RoutedEvent routedEvent, object source)
        : base(routedEvent, source)
        {

        }

        public T? Info { get; set; }
    }

}
