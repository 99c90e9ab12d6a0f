/*
 * A modal message window that shows a caption, formatted text parts, and OK/Cancel buttons, with
 * itself as the binding source. While the window is loaded, an application-wide input hook matches
 * key-down events against the window's KeyBindings and runs the matching command. Keys arriving
 * within 100 ms of Loaded are ignored. Confirm and Cancel set DialogResult, which closes the modal
 * window and ends ShowDialog. The close path calls Close and leaves DialogResult null. DResult
 * records which path was taken.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using Prism.Commands;
using System.Windows.Input;
using System.Windows.Media;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Threading;
using Shared.Language.Helper;

namespace Product.Controls.Controls
{
    /// <summary>
    /// PMessageBoxWindow
    /// </summary>
    public partial class PMessageBoxWindow : Window
    {
        public static readonly DependencyProperty CaptionProperty = DependencyProperty.Register("Caption", typeof(string), typeof(PMessageBoxWindow),
            new PropertyMetadata(LocalizationHelper.GetString("Common_Tip")));
        /// <summary>
        /// This default list is a single instance shared by every window that never assigns the
        /// property.
        /// </summary>
        public static readonly DependencyProperty MessageBoxTextPartsProperty = DependencyProperty.Register("MessageBoxTextParts", typeof(List<PMessagePart>), typeof(PMessageBoxWindow),
            new PropertyMetadata(new List<PMessagePart>()));
        public static readonly DependencyProperty CancelContextProperty = DependencyProperty.Register("CancelContext", typeof(string), typeof(PMessageBoxWindow),
            new PropertyMetadata(LocalizationHelper.GetString("Common_Cancel")));
        public static readonly DependencyProperty OkContentProperty = DependencyProperty.Register("OkContent", typeof(string), typeof(PMessageBoxWindow),
            new PropertyMetadata(LocalizationHelper.GetString("Common_Confirm")));
        /// <summary>
        /// The callback fires only on a change away from YesNo, and only Ok collapses Cancel. A
        /// later change back does not make Cancel visible again.
        /// </summary>
        public static readonly DependencyProperty MessageBoxButtonProperty = DependencyProperty.Register("PMessageBoxButton", typeof(PMessageBoxButton), typeof(PMessageBoxWindow),
    new PropertyMetadata(PMessageBoxButton.YesNo, CyMessageBoxButtonChanged));

        /// <summary>
        /// Stays false until the timer's first tick; until then OnPreProcessInput ignores every
        /// key.
        /// </summary>
        private bool _isInputReady = false;
        private DispatcherTimer _inputDelayTimer; // 可选：100ms 延迟
        public PMessageBoxWindow()
        {
            InitializeComponent();
            DataContext = this;

            // 初始化延迟计时器（可选）
            _inputDelayTimer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(100) // 100ms 延迟
            };
            // The timer stops on its first tick, so it fires only once per Loaded.
            _inputDelayTimer.Tick += (s, e) =>
            {
                _isInputReady = true;
                _inputDelayTimer.Stop();
            };

            // 订阅/取消订阅预处理输入事件
            Loaded += (s, e) =>
            {
                // InputManager.Current sees input for the whole application, so the handler must
                // be removed on Unloaded or it keeps handling keys after the window is gone.
                InputManager.Current.PreProcessInput += OnPreProcessInput; // 订阅
                _inputDelayTimer.Start(); // 开始延迟计时
            };
            Unloaded += (s, e) =>
            {
                InputManager.Current.PreProcessInput -= OnPreProcessInput; // 取消订阅（自动清理）
                _inputDelayTimer.Stop();
            };
        }
        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }
        public List<PMessagePart> MessageBoxTextParts
        {
            get { return (List<PMessagePart>)GetValue(MessageBoxTextPartsProperty); }
            set { SetValue(MessageBoxTextPartsProperty, value); }
        }
        public string CancelContext
        {
            get { return (string)GetValue(CancelContextProperty); }
            set { SetValue(CancelContextProperty, value); }
        }
        public string OkContent
        {
            get { return (string)GetValue(OkContentProperty); }
            set { SetValue(OkContentProperty, value); }
        }
        public PMessageBoxButton PMessageBoxButton
        {
            get { return (PMessageBoxButton)GetValue(MessageBoxButtonProperty); }
            set { SetValue(MessageBoxButtonProperty, value); }
        }
        private static void CyMessageBoxButtonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PMessageBoxWindow PMessageBox = d as PMessageBoxWindow;
            if (PMessageBox != null)
            {
                object value = e.NewValue;
                if (value is PMessageBoxButton)
                {
                    PMessageBoxButton messageBoxButton = (PMessageBoxButton)value;
                    if (messageBoxButton == PMessageBoxButton.Ok)
                    {
                        PMessageBox.btnCancel.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }
        #region 键盘事件 Esc 等效 关闭按钮 Enter 等效 确定按钮
        public ICommand CloseCommand
        {
            // Each read returns a new command. Executing it calls the click handler with null
            // arguments, which that handler does not use.
            get { return new DelegateCommand(this.OnCloseMethod); }
        }
        private void OnCloseMethod()
        {
            this.btnClose_Click(null, null);
        }

        public ICommand OKCommand
        {
            get { return new DelegateCommand(this.OnOKMethod); }
        }
        private void OnOKMethod()
        {
            this.Confirm_Click(null, null);
        }


        #endregion
        #region 窗口显示期间监听快捷键
        private void OnPreProcessInput(object sender, PreProcessInputEventArgs e)
        {
            // 延迟检查：如果输入准备未完成，直接返回
            if (!_isInputReady)
            {
                return;
            }

            // 获取当前输入事件
            var inputEventArgs = e.StagingItem.Input as KeyEventArgs;
            // Only key-down events are matched; key releases and non-keyboard input pass through.
            if (inputEventArgs == null || !inputEventArgs.IsDown)
            {
                return;
            }

            // 遍历所有 InputBindings
            foreach (var inputBinding in InputBindings.OfType<KeyBinding>())
            {
                if (inputEventArgs.Key == inputBinding.Key &&
                    Keyboard.Modifiers == inputBinding.Modifiers)
                {
                    //  命中快捷键：执行命令
                    inputBinding.Command?.Execute(inputBinding.CommandParameter);

                    // 阻止事件向下层传递
                    e.Cancel();
                    return;
                }
            }
        }


        #endregion
        /// <summary>
        /// null means the close button was used, true means confirm, and false means cancel.
        /// </summary>
        public bool? DResult
        {
            get;
            set;
        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.DResult = null;
            // DialogResult stays null here, so ShowDialog returns null.
            this.Close();
        }

        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            this.DResult = true;
            //本窗口返回窗口
            this.DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DResult = false;
            //本窗口返回窗口
            this.DialogResult = false;
        }
    }
    /// <summary>
    /// PMessagePart
    /// </summary>
    public class PMessagePart
    {
        public string Text
        {
            get;
            set;
        }
        public Brush Color
        {
            get;
            set;
        }
        public bool IsBold
        {
            get;
            set;
        }
        public double? FontSize
        {
            get;
            set;
        }
    }
}
