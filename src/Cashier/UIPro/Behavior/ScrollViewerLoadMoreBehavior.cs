/*
 * Runs LoadMoreCommand when the user scrolls near the bottom of a PosScrollViewer. The
 * ScrollChanged hook is added on Loaded, and the timer is also created then. A burst of scroll
 * events starts a single 300 ms timer. When it ticks, CheckScrollPosition tests Threshold and
 * HasMoreItems. It runs the command only if CanExecute allows it.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Cashier.UI.Controls;
using Microsoft.Xaml.Behaviors;

namespace Cashier.UIPro.Behavior;
#pragma warning disable CS8601 // 引用类型赋值可能为 null。
#pragma warning disable CS8602 // 解引用可能出现空引用。
#pragma warning disable CS8622 // 参数类型中引用类型的为Null性与目标委托不匹配(可能是由于为Null性特性)。
public class ScrollViewerLoadMoreBehavior : Behavior<PosScrollViewer>
{
    #region Name:ScrollViewerLoadMoreBehavior 构造函数 public ScrollViewerLoadMoreBehavior()
	public ScrollViewerLoadMoreBehavior( )
	{
	}
	#endregion
    /// <summary>
    /// This is a distance in device-independent pixels from the bottom. For example, with
    /// ScrollableHeight 1000 and the default 50, any offset of 950 or more counts as near the
    /// bottom.
    /// </summary>
    public static readonly DependencyProperty ThresholdProperty =
        DependencyProperty.Register("Threshold", typeof(double), typeof(ScrollViewerLoadMoreBehavior), new PropertyMetadata(50.0)); // 默认阈值设为距离底部50像素

    public bool HasMoreItems
    {
        get => (bool)GetValue(HasMoreItemsProperty);
        set => SetValue(HasMoreItemsProperty, value);
    }

    public double Threshold
    {
        get => (double)GetValue(ThresholdProperty);
        set => SetValue(ThresholdProperty, value);
    }

    public static readonly DependencyProperty LoadMoreCommandProperty =
        DependencyProperty.Register("LoadMoreCommand", typeof(ICommand), typeof(ScrollViewerLoadMoreBehavior));

    /// <summary>
    /// Defaults to true, so loading is allowed until the bound source reports that no items are
    /// left.
    /// </summary>
    public static readonly DependencyProperty HasMoreItemsProperty =
        DependencyProperty.Register("HasMoreItems", typeof(bool), typeof(ScrollViewerLoadMoreBehavior), new PropertyMetadata(true));


    private ScrollViewer _scrollViewer;
    /// <summary>
    /// Blocks re-entry only while Execute runs synchronously. The finally block clears it as soon
    /// as Execute returns.
    /// </summary>
    private bool _isLoading;
    private DispatcherTimer _throttleTimer;

    public ICommand LoadMoreCommand
    {
        get => (ICommand)GetValue(LoadMoreCommandProperty);
        set => SetValue(LoadMoreCommandProperty, value);
    }

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.Loaded += ItemsControlLoaded;
        AssociatedObject.Unloaded += ItemsControlUnloaded;
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();
        AssociatedObject.Loaded -= ItemsControlLoaded;
        DetachScrollViewer();
    }

    private void ItemsControlLoaded(object sender, RoutedEventArgs e)
    {
        AttachScrollViewer();
        // A new timer is built on every Loaded, so its interval and Tick handler are set fresh
        // each time the control enters the tree.
        InitializeThrottleTimer();
    }

    private void ItemsControlUnloaded(object sender, RoutedEventArgs e)
    {
        DetachScrollViewer();
    }

    private void AttachScrollViewer()
    {
        // The control itself is the scroll viewer, so no template search is needed. The field only
        // records what is hooked, so that DetachScrollViewer can undo it.
        _scrollViewer = AssociatedObject;
        if (_scrollViewer is not null)
        {
            _scrollViewer.ScrollChanged += ScrollViewer_ScrollChanged;
            Debug.WriteLine("Attached ScrollChanged event.");
        }
    }

    private void DetachScrollViewer()
    {
        if (_scrollViewer is not null)
        {
            _scrollViewer.ScrollChanged -= ScrollViewer_ScrollChanged;
            _scrollViewer = null;
            Debug.WriteLine("Detached ScrollChanged event.");
        }
    }

    private void InitializeThrottleTimer()
    {
        _throttleTimer = new DispatcherTimer
        {
            Interval = TimeSpan.FromMilliseconds(300) // 设置防抖间隔
        };
        _throttleTimer.Tick += (s, e) =>
        {
            // Stopping first lets the next scroll event start a new 300 ms window.
            _throttleTimer.Stop();
            CheckScrollPosition();
        };
    }

    private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        // 启动防抖计时器
        if (_throttleTimer is not null && !_throttleTimer.IsEnabled)
        {
            _throttleTimer.Start();
        }
    }

    private void CheckScrollPosition()
    {
        if (_isLoading || _scrollViewer is null || LoadMoreCommand is null)
            return;

        // 检查是否已经加载完所有项目
        if (!HasMoreItems)
            return;

        // The ScrollableHeight > 0 test skips content that already fits, where the offset would
        // always pass.
        if (_scrollViewer.VerticalOffset >= _scrollViewer.ScrollableHeight - Threshold &&
        _scrollViewer.ScrollableHeight > 0.0)
        {
            Debug.WriteLine($"Scroll Position Checked: VerticalOffset={_scrollViewer.VerticalOffset}, ScrollableHeight={_scrollViewer.ScrollableHeight}");
            _isLoading = true;
            try
            {
                if (LoadMoreCommand.CanExecute(null))
                {
                    LoadMoreCommand.Execute(null);
                    Debug.WriteLine("LoadMoreCommand executed.");
                }
            }
            finally
            {
                _isLoading = false;
            }
        }
    }
}
#pragma warning restore CS8601
#pragma warning restore CS8602
#pragma warning restore CS8622
