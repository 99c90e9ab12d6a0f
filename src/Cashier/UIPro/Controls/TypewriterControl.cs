/*
 * Animates a list of strings in typewriter style on one DispatcherTimer driven by a four-state
 * machine. Typing adds one character per TypingInterval tick, Pausing holds the full text for
 * PauseDuration, and Deleting removes one character per DeletingInterval tick before the next
 * string is typed. Results are published through DisplayText and IsEmpty. ItemsSource is copied
 * into a private string list, and Start, Stop, Loaded, Unloaded and ItemsSource changes restart or
 * end playback; after the last string is erased, playback stops unless IsLoop is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Cashier.UIPro.Controls;

/// <summary>
/// 打字机文本展示，可以传入多个字符串，每个字符串之后有一个固定间隔的时间，然后逐个字符地进行动画显示
/// 最后字符全部显示后，会摆一段时间，然后逐个字符地擦除所有字符，然后继续下一条字符串的操作，最后一条字符串用擦除后停住
/// </summary>
public class TypewriterControl : Control
{
    public static readonly DependencyProperty ItemsSourceProperty =
        DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(TypewriterControl),
            new PropertyMetadata(null, OnItemsSourceChanged));

    public static readonly DependencyProperty TypingIntervalProperty =
        DependencyProperty.Register("TypingInterval", typeof(int), typeof(TypewriterControl),
            new PropertyMetadata(110));

    public static readonly DependencyProperty DeletingIntervalProperty =
        DependencyProperty.Register("DeletingInterval", typeof(int), typeof(TypewriterControl),
            new PropertyMetadata(60));

    public static readonly DependencyProperty PauseDurationProperty =
        DependencyProperty.Register("PauseDuration", typeof(int), typeof(TypewriterControl),
            new PropertyMetadata(2000));

    public static readonly DependencyProperty IsLoopProperty =
        DependencyProperty.Register("IsLoop", typeof(bool), typeof(TypewriterControl),
            new PropertyMetadata(false));

    public static readonly DependencyProperty AutoStartProperty =
        DependencyProperty.Register("AutoStart", typeof(bool), typeof(TypewriterControl),
            new PropertyMetadata(true));

    public static readonly DependencyProperty DisplayTextProperty =
        DependencyProperty.Register("DisplayText", typeof(string), typeof(TypewriterControl),
            new PropertyMetadata(""));

    public static readonly DependencyProperty IsEmptyProperty =
        DependencyProperty.Register("IsEmpty", typeof(bool), typeof(TypewriterControl),
            new PropertyMetadata(true));

    public IEnumerable ItemsSource
    {
        get => (IEnumerable)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public int TypingInterval
    {
        get => (int)GetValue(TypingIntervalProperty);
        set => SetValue(TypingIntervalProperty, value);
    }

    public int DeletingInterval
    {
        get => (int)GetValue(DeletingIntervalProperty);
        set => SetValue(DeletingIntervalProperty, value);
    }

    public int PauseDuration
    {
        get => (int)GetValue(PauseDurationProperty);
        set => SetValue(PauseDurationProperty, value);
    }

    public bool IsLoop
    {
        get => (bool)GetValue(IsLoopProperty);
        set => SetValue(IsLoopProperty, value);
    }
    public bool AutoStart
    {
        get => (bool)GetValue(AutoStartProperty);
        set => SetValue(AutoStartProperty, value);
    }
    public string DisplayText
    {
        get => (string)GetValue(DisplayTextProperty);
        set => SetValue(DisplayTextProperty, value);
    }
    public bool IsEmpty
    {
        get => (bool)GetValue(IsEmptyProperty);
        set => SetValue(IsEmptyProperty, value);
    }

    /// <summary>
    /// Idle means no timer, and the other states decide what the next tick does.
    /// </summary>
    private enum PlayState { Idle, Typing, Pausing, Deleting }

    private PlayState _state = PlayState.Idle;
    /// <summary>
    /// Non-null only while playing; OnItemsSourceChanged uses this to decide whether to restart.
    /// </summary>
    private DispatcherTimer? _timer;
    private List<string> _texts = new List<string>();
    private int _textIndex;
    /// <summary>
    /// Count of characters of the current string on display: it rises while typing and falls while
    /// deleting.
    /// </summary>
    private int _charIndex;

    public TypewriterControl()
    {
        Loaded += (s, e) =>
        {
            // Loaded starts again from the first string, so an Unloaded and Loaded pair restarts
            // the animation instead of resuming it.
            if (AutoStart && _texts.Count > 0)
            {
                Start();
            }
        };

        Unloaded += (s, e) => Stop();
    }

    private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var ctrl = (TypewriterControl)d;
        // The items are copied once, so only assigning a new ItemsSource refreshes them, and null
        // items are skipped.
        ctrl._texts.Clear();
        if (e.NewValue is IEnumerable items)
        {
            foreach (var item in items)
            {
                if (item != null)
                    ctrl._texts.Add(item.ToString()!);
            }
        }

        // A running animation restarts with the new list even when AutoStart is false; if the new
        // list is empty, Start stops it and sets IsEmpty.
        if ((ctrl.AutoStart && ctrl._texts.Count > 0) || ctrl._timer != null)
        {
            ctrl.Start();
        }
    }

    public void Start()
    {
        // Stopping first discards any earlier timer, so it never keeps ticking alongside the new
        // one.
        Stop();

        if (_texts.Count == 0)
        {
            IsEmpty = true;
            return;
        }

        _textIndex = 0;
        _charIndex = 0;
        DisplayText = "";
        IsEmpty = false;
        _state = PlayState.Typing;

        // A new timer is made on each start and ticks on the dispatcher at Render priority, so the
        // handler sets the dependency properties directly.
        _timer = new DispatcherTimer(DispatcherPriority.Render);
        _timer.Tick += OnTimerTick;
        UpdateInterval();
        _timer.Start();
    }

    public void Stop()
    {
        _timer?.Stop();
        _timer = null;
        _state = PlayState.Idle;
    }

    private void UpdateInterval()
    {
        if (_timer == null) return;

        // Pausing has no case here because OnTimerTick sets the pause interval itself; interval
        // properties changed while playing take effect at the next state change.
        if (_state == PlayState.Typing)
        {
            _timer.Interval = TimeSpan.FromMilliseconds(TypingInterval);
        }
        else if (_state == PlayState.Deleting)
        {
            _timer.Interval = TimeSpan.FromMilliseconds(DeletingInterval);
        }
    }

    private void OnTimerTick(object? sender, EventArgs e)
    {
        if (_texts.Count == 0)
        {
            Stop();
            return;
        }

        var currentText = _texts[_textIndex];

        switch (_state)
        {
            case PlayState.Typing:
                // With the defaults and "abc": ticks at 110, 220 and 330 ms show "a", "ab" and
                // "abc"; the 440 ms tick starts the 2000 ms pause; at 2440 ms deleting begins;
                // 2500 to 2620 ms remove the characters; and the 2680 ms tick moves to the next
                // string.
                if (_charIndex < currentText.Length)
                {
                    _charIndex++;
                    DisplayText = currentText.Substring(0, _charIndex);
                    IsEmpty = false;
                }
                else
                {
                    _state = PlayState.Pausing;
                    // The timer restarts after Interval changes, so the pause is measured from
                    // this tick.
                    _timer!.Stop();
                    _timer.Interval = TimeSpan.FromMilliseconds(PauseDuration);
                    _timer.Start();
                }
                break;

            case PlayState.Pausing:
                _state = PlayState.Deleting;
                UpdateInterval();
                break;

            case PlayState.Deleting:
                if (_charIndex > 0)
                {
                    _charIndex--;
                    DisplayText = currentText.Substring(0, _charIndex);
                }
                else
                {
                    // IsEmpty turns true one tick after the last character disappears.
                    IsEmpty = true;

                    _textIndex++;
                    // Past the last string, IsLoop wraps to the first; otherwise Stop ends
                    // playback with the display empty.
                    if (_textIndex >= _texts.Count) 
                    {
                        if (IsLoop)
                        {
                            _textIndex = 0;
                        }
                        else
                        {
                            Stop();
                            return;
                        }
                    }

                    _charIndex = 0;
                    _state = PlayState.Typing;
                    UpdateInterval();
                }
                break;
        }
    }
}
