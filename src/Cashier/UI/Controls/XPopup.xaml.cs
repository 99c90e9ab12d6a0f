/*
 * A Popup that hosts elements on ContentCanvas and can optionally be dragged or closed by any key
 * or left click. When it opens, it remembers the focused element and, if AnyKeyClose is set, moves
 * focus to a hidden text box so key presses reach the popup. When it closes, it puts focus back
 * and invokes ClosedAction. Every close path ends in CloseInternal, including the bubbling
 * ClosePopupEvent that content can raise. With AllowMove, a zero-size Thumb receives forwarded
 * mouse presses and moves the popup by changing its offsets.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// XPopup.xaml 的交互逻辑
    /// </summary>
    public partial class XPopup : Popup
    {
        /// <summary>
        /// A callback run after every close, once focus has been restored.
        /// </summary>
        public System.Action ClosedAction;

        /// <summary>
        /// Bubble routing lets an element inside the popup content raise this event and reach the
        /// handler attached in the constructor.
        /// </summary>
        public static readonly RoutedEvent ClosePopupEvent = EventManager.RegisterRoutedEvent
            ("ClosePopupEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(XPopup));
        private Thumb _thumb;

        /// <summary>
        /// The element that had keyboard focus when the popup opened; focus returns to it on close.
        /// </summary>
        private IInputElement _lastFocusedElement;

        public XPopup()
        {
            InitializeComponent();

            this.Loaded += XPopup_Loaded;
            this.Opened += XPopup_Opened;
            this.Closed += XPopup_Closed;

            this.PreviewKeyDown += XPopup_PreviewKeyDown;
            // The hidden text box holds focus while AnyKeyClose is set, so its key presses arrive
            // here and close the popup.
            HiddenTextBox.PreviewKeyDown += HiddenTextBox_PreviewKeyDown;

            this.MouseLeftButtonDown += XPopup_MouseLeftButtonDown;
            this.ClosePopup += XPopup_ClosePopup;
        }

        private void XPopup_ClosePopup(object sender, RoutedEventArgs e)
        {
            this.CloseInternal();
        }

        public event RoutedEventHandler ClosePopup
        {
            add => AddHandler(ClosePopupEvent, value);
            remove => RemoveHandler(ClosePopupEvent, value);
        }

        public void Close()
        {
            this.CloseInternal();
        }

        public void AppendElement(FrameworkElement element)
        {
            this.ContentCanvas.Children.Add(element);
        }

        /// <summary>
        /// With AnyKeyClose, a left click on the popup also closes it, not only a key press.
        /// </summary>
        private void XPopup_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (AnyKeyClose)
            {
                CloseInternal();
            }
        }

        private void HiddenTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (AnyKeyClose)
            {
                CloseInternal();
            }
        }
        private void CloseInternal()
        {
            this.IsOpen = false;
        }

        /// <summary>
        /// Any key that reaches the popup closes it when AnyKeyClose is set.
        /// </summary>
        private void XPopup_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (AnyKeyClose)
            {
                CloseInternal();
            }

        }

        private void XPopup_Closed(object sender, EventArgs e)
        {
            // If nothing was focused at open, nothing is restored; focus comes back before
            // ClosedAction runs, so the callback already sees the earlier focus.
            this._lastFocusedElement?.Focus();

            this.ClosedAction?.Invoke();
        }

        private void XPopup_Opened(object sender, EventArgs e)
        {
            // Focus has to be recorded before moving it to the hidden text box; otherwise the text
            // box itself would be the element restored on close.
            _lastFocusedElement = Keyboard.FocusedElement;
            if (AnyKeyClose)
            {
                this.HiddenTextBox.Focus();
            }
        }

        private void XPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // AllowMove is read only when the popup loads, so changing it afterwards does not add
            // or remove dragging.
            if (this.AllowMove)
            {
                this.SetMovable();
            }
        }

        /// <summary>
        /// The CLR name differs from the registered name "CanMove"; both accessors go through
        /// CanMoveProperty.
        /// </summary>
        public bool AllowMove
        {
            get { return (bool)GetValue(CanMoveProperty); }
            set { SetValue(CanMoveProperty, value); }
        }

        public static readonly DependencyProperty CanMoveProperty =
            DependencyProperty.Register("CanMove", typeof(bool), typeof(XPopup), new PropertyMetadata(false));

        /// <summary>
        /// A plain property, checked on open and again on each key press or click.
        /// </summary>
        public bool AnyKeyClose { get; set; }

        private void SetMovable()
        {
            // The thumb has zero size, so it is invisible; it exists only to turn forwarded mouse
            // presses into drag deltas.
            this._thumb = new Thumb { Width = 0, Height = 0 };
            this.ContentCanvas.Children.Add(this._thumb);
            // Raising the mouse-down arguments on the thumb starts its drag, so a press anywhere
            // on the popup begins a move.
            this.MouseDown += (sender, e) => { this._thumb.RaiseEvent(e); };
            this._thumb.DragDelta += (sender, e) =>
            {
                // Each DragDelta adds its change to the offsets, moving the popup relative to its
                // placement position.
                this.HorizontalOffset += e.HorizontalChange;
                this.VerticalOffset += e.VerticalChange;
            };
        }

    }
}
