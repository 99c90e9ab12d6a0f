/*
 * Adds drag-to-scroll to a ScrollViewer for left-button mouse or touch-promoted input. On button
 * down, it saves the current offsets and pointer position. On each move, it scrolls by how far the
 * pointer has travelled since then. On button up, it clears that state. Presses that land on a
 * visible scroll bar do not turn on dragging, so the bar keeps its normal behavior. The saved
 * state lives in a static dictionary keyed by the sender, so all instances share it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Cashier.Common.Util;
using Microsoft.Xaml.Behaviors;

namespace Cashier.UIPro.Behavior;
#pragma warning disable CS8622 // 参数类型中引用类型的为Null性与目标委托不匹配(可能是由于为Null性特性)。
public class TouchScrollBehavoir  : Microsoft.Xaml.Behaviors.Behavior<ScrollViewer>
{
    /// <summary>
    /// The key is the event sender, and every handler is on AssociatedObject. Each attached
    /// ScrollViewer therefore has at most one entry.
    /// </summary>
    private static Dictionary<object, MouseCapture> _captures = new Dictionary<object, MouseCapture>();
    /// <summary>
    /// Per instance. Set on each button down from IsHitScrollBar, and cleared on button up.
    /// </summary>
    private bool IsCanTouchEnable;
    protected override void OnAttached()
    {

        base.AssociatedObject.ManipulationBoundaryFeedback += target_ManipulationBoundaryFeedback;
        base.AssociatedObject.PreviewMouseLeftButtonDown += target_PreviewMouseLeftButtonDown;
        base.AssociatedObject.PreviewMouseMove += target_PreviewMouseMove;
        base.AssociatedObject.PreviewMouseLeftButtonUp += target_PreviewMouseLeftButtonUp;
    }

    protected override void OnDetaching()
    {
        _captures.Remove(AssociatedObject);
        base.AssociatedObject.ManipulationBoundaryFeedback -= target_ManipulationBoundaryFeedback;
        base.AssociatedObject.PreviewMouseLeftButtonDown -= target_PreviewMouseLeftButtonDown;
        base.AssociatedObject.PreviewMouseMove -= target_PreviewMouseMove;
        base.AssociatedObject.PreviewMouseLeftButtonUp -= target_PreviewMouseLeftButtonUp;
    }

    private void target_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
    {
        // Marking the event handled stops the window from doing its bounce feedback when a touch
        // manipulation hits the end of the scroll range.
        e.Handled = true;
    }

    private void target_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        IsCanTouchEnable = false;
        _captures.Remove(sender);
        base.AssociatedObject.ReleaseMouseCapture();
    }

    private void target_PreviewMouseMove(object sender, MouseEventArgs e)
    {
        // Moves are ignored unless a button down has turned on dragging and recorded a capture
        // entry.
        if (!IsCanTouchEnable)
            return;
        if (!_captures.ContainsKey(sender))
        {
            return;
        }
        // The button may be released outside the control, where the up event is missed. The entry
        // is then dropped, so later moves do nothing.
        if (e.LeftButton != MouseButtonState.Pressed)
        {
            _captures.Remove(sender);
            return;
        }
        var scrollViewer = AssociatedObject;
        if (scrollViewer == null)
        {
            return;
        }
        var capture = _captures[sender];
        var position = e.GetPosition(scrollViewer);
        // The deltas are relative to the press point. For example, pressed at Y=200 with offset
        // 100 and moved to Y=150 gives deltaY -50, so the new offset is 150. The content follows
        // the pointer.
        var deltaY = position.Y - capture.Point.Y;
        var deltaX = position.X - capture.Point.X;
        // Capturing once movement passes 5 pixels keeps moves coming to the viewer even when the
        // pointer leaves its bounds. Smaller jitter leaves clicks on child controls alone.
        if (Math.Abs(deltaY) > 5)
        {
            scrollViewer.CaptureMouse();
        }
        if (Math.Abs(deltaX) > 5)
        {
            scrollViewer.CaptureMouse();
        }
        scrollViewer.ScrollToVerticalOffset(capture.VerticalOffset - deltaY);
        scrollViewer.ScrollToHorizontalOffset(capture.HorticalOffset - deltaX);
    }

    private void target_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        var scrollViewer = AssociatedObject;
        if (scrollViewer == null)
        {
            return;
        }
        IsCanTouchEnable = IsHitScrollBar(e);
        // The entry is written even when dragging is off. The move handler also checks
        // IsCanTouchEnable before using it.
        _captures[sender] = new MouseCapture
        {
            VerticalOffset = scrollViewer.VerticalOffset,
            HorticalOffset = scrollViewer.HorizontalOffset,
            Point = e.GetPosition(scrollViewer)
        };
    }
    /// <summary>
    /// 窗口中滚动条是否可见，不存在时直接返回True.
    /// <para> 这种情况下拖动时，子控件不分发事件，ScrollViewer的PreviewMouseMove也不会接收到
    /// 事件，这样就会导致ScrollViewer无法跟随鼠标移动，ScrollViewer的滚动条就不会移动了。</para>
    /// <para>
    /// 解决方案：
    /// ①m_ListDataGrid在滚动区域内拖动时，强制滚动条任然是可见的并且活动的
    /// ②或者当前的判断方案
    /// </para>
    /// </summary>
    /// <param name="e"></param>
    /// <returns></returns>
    public bool IsHitScrollBar(MouseButtonEventArgs e)
    {
        // If both scroll bars are hidden or disabled, none can be hit, so the result is true
        // without a hit test.
        if (base.AssociatedObject.HorizontalScrollBarVisibility == ScrollBarVisibility.Hidden || base.AssociatedObject.HorizontalScrollBarVisibility == ScrollBarVisibility.Disabled)
        {
            if (base.AssociatedObject.VerticalScrollBarVisibility == ScrollBarVisibility.Hidden || base.AssociatedObject.VerticalScrollBarVisibility == ScrollBarVisibility.Disabled)
                return true;
        }
        var hitResult = VisualTreeHelper.HitTest(base.AssociatedObject, e.GetPosition(base.AssociatedObject));
        if (hitResult == null)
		{
			return true;
		}
		
        // Returns false only when the hit element is inside a ScrollBar. A press anywhere else, or
        // one that hits nothing, returns true and turns on dragging.
        var scrollBar = UiTreeUtil.FindAncestor<ScrollBar>(hitResult.VisualHit);
        if (scrollBar == null)
        {
            return true;
        }
        return false;
    }
}

/// <summary>
/// Holds the scroll offsets and pointer position saved at button down. The move handler measures
/// from these, not from the previous move.
/// </summary>
internal class MouseCapture
{
    /// <summary>
    /// 拖动距离
    /// <para>使配置页面第一次顶部遮挡bug</para>
    /// </summary>
#pragma warning disable CS8618 // 在退出构造函数时，不可为 null 的字段必须包含非 null 值。请考虑声明为可以为 null。
    public double VerticalOffset { get; set; }
#pragma warning restore CS8618 // 在退出构造函数时，不可为 null 的字段必须包含非 null 值。请考虑声明为可以为 null。
    public double HorticalOffset { get; set; }
    public Point Point { get; set; }
}
#pragma warning restore CS8622
