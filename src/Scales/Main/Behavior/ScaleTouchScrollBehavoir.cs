/*
 * Adds drag-to-scroll to a ScrollViewer. It can also close every ComboBox dropdown inside it
 * during a touch move. On a left press, the current offsets and pointer position are stored in a
 * static dictionary keyed by the sender. Dragging is armed unless the press lands on a ScrollBar.
 * Each mouse move then scrolls to the stored offset minus the pointer travel, and captures the
 * mouse once travel passes 5 pixels on either axis. Release clears the entry and the capture. Both
 * feature flags are read when attaching and again when detaching.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Scales.Main.Behavior;

public class ScaleTouchScrollBehavoir : Behavior<ScrollViewer>
{
    /// <summary>
    /// Off by default. When on, OnAttached hooks Loaded to collect the ComboBoxes and TouchMove to
    /// close them.
    /// </summary>
    public static readonly DependencyProperty IsEnableScrollCloseAllComboBoxProperty =
        DependencyProperty.Register("IsEnableScrollCloseAllComboBox", typeof(Boolean), typeof(ScaleTouchScrollBehavoir),
                                    new PropertyMetadata(false));

    /// <summary>
    /// On by default; turning it off before attaching leaves the three mouse handlers unhooked.
    /// </summary>
    public static readonly DependencyProperty IsEnableTouchScrollProperty =
        DependencyProperty.Register("IsEnableTouchScroll", typeof(Boolean), typeof(ScaleTouchScrollBehavoir),
                                    new PropertyMetadata(true));

    /// <summary>
    /// Static, so it is shared by every instance. Entries are keyed by the event sender, which is
    /// the associated ScrollViewer, and are removed on release, on a move without the button held,
    /// or on detach.
    /// </summary>
    private static Dictionary<object, MouseCapture> _captures = new Dictionary<object, MouseCapture>();

    /// <summary>
    /// Set on each press and cleared on release; mouse moves do nothing while it is false.
    /// </summary>
    private bool IsCanTouchEnable;

    public bool IsEnableTouchScroll
    {
        get => (bool)GetValue(IsEnableTouchScrollProperty);
        set => SetValue(IsEnableTouchScrollProperty, value);
    }

    public bool IsEnableScrollCloseAllComboBox
    {
        get => (bool)GetValue(IsEnableScrollCloseAllComboBoxProperty);
        set => SetValue(IsEnableScrollCloseAllComboBoxProperty, value);
    }

    protected override void OnAttached()
    {
        if (this.IsEnableTouchScroll) AssociatedObject.PreviewMouseLeftButtonDown += target_PreviewMouseLeftButtonDown;

        if (this.IsEnableTouchScroll) AssociatedObject.PreviewMouseMove += target_PreviewMouseMove;

        if (this.IsEnableTouchScroll) AssociatedObject.PreviewMouseLeftButtonUp += target_PreviewMouseLeftButtonUp;

        if (this.IsEnableScrollCloseAllComboBox)
        {
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            AssociatedObject.TouchMove += AssociatedObject_TouchMove;
        }
    }

    protected override void OnDetaching()
    {
        if (this.IsEnableTouchScroll) AssociatedObject.PreviewMouseLeftButtonDown -= target_PreviewMouseLeftButtonDown;

        if (this.IsEnableTouchScroll) AssociatedObject.PreviewMouseMove -= target_PreviewMouseMove;

        if (this.IsEnableTouchScroll) AssociatedObject.PreviewMouseLeftButtonUp -= target_PreviewMouseLeftButtonUp;

        _captures.Remove(AssociatedObject);

        if (this.IsEnableScrollCloseAllComboBox)
        {
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            AssociatedObject.TouchMove -= AssociatedObject_TouchMove;
        }
    }

    private List<ComboBox> comboxList = new List<ComboBox>();

    private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
    {
        // The list is a snapshot taken at Loaded, so ComboBoxes added to the tree later are not
        // closed.
        comboxList = ScaleUiComponentHelper.FindVisualChildren<ComboBox>(AssociatedObject).ToList();
    }

    private void AssociatedObject_TouchMove(object sender, TouchEventArgs e)
    {
        if (comboxList != null)
            foreach (var combox in comboxList)
            {
                combox.IsDropDownOpen = false;
            }
    }

    private void target_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        // Ends the drag, drops the press entry and releases capture.
        IsCanTouchEnable = false;
        _captures.Remove(sender);
        AssociatedObject.ReleaseMouseCapture();
    }

    private void target_PreviewMouseMove(object sender, MouseEventArgs e)
    {
        if (!IsCanTouchEnable)
        {
            return;
        }
        if (!_captures.ContainsKey(sender))
        {
            return;
        }
        // The button was released without an up event reaching this handler, for example after
        // capture was lost, so the stored press is dropped.
        if (e.LeftButton != MouseButtonState.Pressed)
        {
            _captures.Remove(sender);
            return;
        }
        var sv = AssociatedObject;
        if (sv == null)
        {
            return;
        }
        var current = _captures[sender];
        var position = e.GetPosition(sv);
        // Example: a press at Y 200 with VerticalOffset 100 followed by a move to Y 170 gives
        // mDeltaY -30. That passes the 5-pixel test and scrolls to 100 - (-30) = 130, so the
        // content follows the pointer.
        var mDeltaY = position.Y - current.Point.Y;
        var mDeltaX = position.X - current.Point.X;
        var vcCondition = Math.Abs(mDeltaY) > 5;
        // Capturing the mouse keeps later moves and the release on the ScrollViewer even if the
        // pointer leaves it.
        if (vcCondition)
        {
            AssociatedObject.CaptureMouse();

        }
        var htCondition = Math.Abs(mDeltaX) > 5;
        if (htCondition)
        {
            AssociatedObject.CaptureMouse();
        }
        // The scroll is applied on every move, including travel below the 5-pixel capture
        // threshold.
        sv.ScrollToVerticalOffset(current.VerticalOffset - mDeltaY);
        sv.ScrollToHorizontalOffset(current.HorticalOffset - mDeltaX);
    }

    private void target_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        var sv = AssociatedObject;
        if (sv == null)
        {
            return;
        }
        // IsHitScrollBar returns true when the press is not on a ScrollBar, so dragging is armed
        // everywhere except on the bars themselves.
        if (IsHitScrollBar(e))
        {
            IsCanTouchEnable = true;
        }
        else
        {
            IsCanTouchEnable = false;
        }
        // An entry is stored even when dragging is not armed, and it replaces any earlier entry
        // for the same sender.
        _captures[sender] = new MouseCapture
        {
            VerticalOffset = sv.VerticalOffset,
            HorticalOffset = sv.HorizontalOffset,
            Point = e.GetPosition(sv)
        };
    }

    public bool IsHitScrollBar(MouseButtonEventArgs e)
    {
        // Returns true when both scroll bars are disabled or hidden, whatever the pointer hits.
        if (AssociatedObject.HorizontalScrollBarVisibility == ScrollBarVisibility.Disabled ||
            AssociatedObject.HorizontalScrollBarVisibility == ScrollBarVisibility.Hidden)
        {
            if (AssociatedObject.VerticalScrollBarVisibility == ScrollBarVisibility.Disabled ||
                AssociatedObject.VerticalScrollBarVisibility == ScrollBarVisibility.Hidden)
                return true;
        }
        var result =
            VisualTreeHelper.HitTest(AssociatedObject, e.GetPosition(AssociatedObject));
        // A hit test that finds no visual is treated like a press off the scroll bars.
        if (result == null)
            return true;
        else
        {
            var reuslt = ScaleUiComponentHelper.FindAncestor<ScrollBar>(result.VisualHit);
            if (reuslt == null)
                return true;
            // False only when the hit visual has a ScrollBar among its ancestors or is itself a
            // ScrollBar.
            return false;
        }
    }
}

/// <summary>
/// Holds the scroll offsets and the pointer position taken at the press, which every following move
/// is measured against.
/// </summary>
internal class MouseCapture
{
    public double VerticalOffset { get; set; }
    public double HorticalOffset { get; set; }

    public Point Point { get; set; }
}
