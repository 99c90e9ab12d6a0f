/*
 * Message box window built from styled text parts, with a configurable caption, button texts and
 * OK width; it reports the choice through DResult. OK and Cancel set DResult to true or false and
 * also set DialogResult. The close command and button set DResult to null and close the window.
 * Keyboard shortcuts come from the window's own KeyBinding list. They are matched by a thread-wide
 * input hook that is added on Loaded and removed on Unloaded, and that hook ignores input for the
 * first 100 ms after loading.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Shared.Language.Helper;
using Prism.Commands;
using Cashier.UIPro.Controls;
using System.Linq;

namespace Cashier.UIPro.Windows;

/// <summary>
/// Message Part
/// </summary>
public class CyMessagePart
{
    /// <summary>
    /// Each part is one run of message text with its own color, weight and optional size.
    /// </summary>
    public string Text { get; set; }

    public Brush Color { get; set; }

    public bool IsBold { get; set; }

    public double? FontSize { get; set; }
}

/// <summary>
/// CyMessageBoxWindow
/// </summary>
public partial class CyMessageBoxWindow
{
    #region Props

    /// <summary>
    /// The default caption, cancel and OK texts are looked up once, when these properties are
    /// registered, so later language changes don't alter the defaults.
    /// </summary>
    public static readonly DependencyProperty CaptionProperty =
        DependencyProperty.Register("Caption", typeof(string), typeof(CyMessageBoxWindow),
            new PropertyMetadata(LocalizationHelper.GetString("Common_Tip")));

    public string Caption
    {
        get => (string)GetValue(CaptionProperty);
        set => SetValue(CaptionProperty, value);
    }

    /// <summary>
    /// The default is one list created at registration and shared by every window that doesn't
    /// assign its own.
    /// </summary>
    public static readonly DependencyProperty MessageBoxTextPartsProperty =
        DependencyProperty.Register("MessageBoxTextParts", typeof(List<CyMessagePart>), typeof(CyMessageBoxWindow),
            new PropertyMetadata(new List<CyMessagePart>()));

    public List<CyMessagePart> MessageBoxTextParts
    {
        get => (List<CyMessagePart>)GetValue(MessageBoxTextPartsProperty);
        set => SetValue(MessageBoxTextPartsProperty, value);
    }

    public static readonly DependencyProperty CancelContextProperty =
        DependencyProperty.Register("CancelContext", typeof(string), typeof(CyMessageBoxWindow),
            new PropertyMetadata(LocalizationHelper.GetString("Common_Cancel")));

    public string CancelContext
    {
        get => (string)GetValue(CancelContextProperty);
        set => SetValue(CancelContextProperty, value);
    }

    public static readonly DependencyProperty OkContentProperty =
        DependencyProperty.Register("OkContent", typeof(string), typeof(CyMessageBoxWindow),
            new PropertyMetadata(LocalizationHelper.GetString("Common_Confirm")));

    public string OkContent
    {
        get => (string)GetValue(OkContentProperty);
        set => SetValue(OkContentProperty, value);
    }

    public static readonly DependencyProperty OkWidthProperty =
        DependencyProperty.Register("OkWidth", typeof(double), typeof(CyMessageBoxWindow),
            new PropertyMetadata(168D));

    public double OkWidth
    {
        get => (double)GetValue(OkWidthProperty);
        set => SetValue(OkWidthProperty, value);
    }

    public static readonly DependencyProperty CyMessageBoxButtonProperty =
        DependencyProperty.Register("CyMessageBoxButton", typeof(CyMessageBoxButton), typeof(CyMessageBoxWindow),
            new PropertyMetadata(CyMessageBoxButton.YesNo, CyMessageBoxButtonChanged));

    public CyMessageBoxButton CyMessageBoxButton
    {
        get => (CyMessageBoxButton)GetValue(CyMessageBoxButtonProperty);
        set => SetValue(CyMessageBoxButtonProperty, value);
    }

    /// <summary>
    /// This runs only on an actual change, so the YesNo default never triggers it. Choosing OK
    /// collapses the cancel button, and switching to another value later does not show it again.
    /// </summary>
    private static void CyMessageBoxButtonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is CyMessageBoxWindow win)
        {
            if (e.NewValue is CyMessageBoxButton cyButton)
            {
                if (cyButton == CyMessageBoxButton.OK)
                {
                    win.btnCancel.Visibility = Visibility.Collapsed;
                }
            }
        }
    }

    /// <summary>
    /// Each read of these properties creates a new DelegateCommand.
    /// </summary>
    public ICommand CloseCommand => new DelegateCommand(OnCloseMethod);
    private void OnCloseMethod()
    {
        Close_Click(null,null);
    }
    public ICommand OKCommand => new DelegateCommand(OnOKMethod);
    private void OnOKMethod()
    {
        OKClick(null, null);
    }
    #endregion

    private bool _isInputReady;
    private DispatcherTimer _inputDelayTimer;

    public CyMessageBoxWindow()
    {
        InitializeComponent();
        DataContext = this;
        // Until this timer ticks, OnPreProcessInput ignores all input, so a key press within 100
        // ms of loading does not fire a shortcut.
        _inputDelayTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(100) }; // 设置延迟间隔，默认为 100ms
        _inputDelayTimer.Tick += (s, e) =>
        {
            _isInputReady = true; // 延迟后恢复输入监听
            _inputDelayTimer.Stop(); // 关闭定时器
        };
        Loaded += (s, e) =>
        {
            // PreProcessInput sees every input on this thread, not only input routed to this
            // window, so shortcuts match even when focus is elsewhere. Unloaded removes the
            // handler so a closed window stops reacting.
            InputManager.Current.PreProcessInput += OnPreProcessInput;
            _inputDelayTimer.Start(); // 启动定时器
        };
        Unloaded += (s, e) =>
        {
            InputManager.Current.PreProcessInput -= OnPreProcessInput;
            _inputDelayTimer.Stop(); // 关闭定时器
        };
    }

    private void OnPreProcessInput(object sender, PreProcessInputEventArgs e)
    {
        if (!_isInputReady)
            return; // 延迟期间不处理输入事件

        // Only key presses are considered; key releases, mouse and text input pass through.
        if (e.StagingItem.Input is not KeyEventArgs keyEventArgs || !keyEventArgs.IsDown)
            return;

        foreach (var binding in InputBindings.OfType<KeyBinding>())
        {
            // Modifiers must match exactly: with Ctrl held, Enter does not match an Enter binding
            // that has no modifiers.
            if (keyEventArgs.Key == binding.Key && Keyboard.Modifiers == binding.Modifiers)
            {
                // Only the first matching binding executes, and then the loop ends.
                binding.Command?.Execute(binding.CommandParameter);
                e.Cancel(); // 防止快捷键触发其他效果
                return;
            }
        }
    }

    /// <summary>
    /// Null means closed without choosing, true means OK and false means cancel.
    /// </summary>
    public bool? DResult { get; set; }

    private void Close_Click(object sender, RoutedEventArgs e)
    {
        DResult = null;
        Close();
    }

    private void OKClick(object sender, RoutedEventArgs e)
    {
        DResult = true;
        // Setting DialogResult closes a window opened with ShowDialog.
        DialogResult = true;
    }

    private void CancelClick(object sender, RoutedEventArgs e)
    {
        DResult = false;
        DialogResult = false;
    }
}
