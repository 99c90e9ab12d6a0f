/*
 * Adds incremental loading to an ItemsControl. On Loaded it finds the first ScrollViewer in the
 * control's visual tree and listens to its scroll changes. Each change restarts a 300 ms one-shot
 * timer, so the position is checked only once scrolling pauses. When the vertical offset is within
 * Threshold of the bottom and HasMoreItems is true, LoadMoreCommand runs once per visit to that
 * zone. _inTriggerZone blocks repeats until the user scrolls out of the zone or ItemsSource is
 * replaced, and a replacement also scrolls back to the top. Unloaded detaches only the
 * ScrollViewer; the timer stays until the behavior detaches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Xaml.Behaviors;

namespace Cashier.Common.Behaviors
{
    public partial class ScrollViewerLoadMoreBehavior : Behavior<ItemsControl>
    {
        /// <summary>
        /// Distance from the bottom, in device-independent pixels, that still counts as at the
        /// bottom. It defaults to 50.
        /// </summary>
        public static readonly DependencyProperty ThresholdProperty =
            DependencyProperty.Register(nameof(Threshold), typeof(double), typeof(ScrollViewerLoadMoreBehavior),
                new PropertyMetadata(50.0));

        public static readonly DependencyProperty LoadMoreCommandProperty =
            DependencyProperty.Register(nameof(LoadMoreCommand), typeof(ICommand), typeof(ScrollViewerLoadMoreBehavior));

        /// <summary>
        /// Defaults to true. While it is false the scroll checks return before touching the trigger
        /// zone.
        /// </summary>
        public static readonly DependencyProperty HasMoreItemsProperty =
            DependencyProperty.Register(nameof(HasMoreItems), typeof(bool), typeof(ScrollViewerLoadMoreBehavior),
                new PropertyMetadata(true));

        /// <summary>
        /// Set by the behavior itself to the ScrollViewer it found, and cleared to null when it
        /// detaches.
        /// </summary>
        public static readonly DependencyProperty ScrollViewerOwnProperty =
            DependencyProperty.Register(nameof(ScrollViewerOwn), typeof(ScrollViewer), typeof(ScrollViewerLoadMoreBehavior),
                new PropertyMetadata());

        /// <summary>
        /// True only for the duration of the synchronous CanExecute/Execute call, so a check
        /// reentered during that call returns early.
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// True after a load has fired for the current stay in the bottom zone.
        /// </summary>
        private bool _inTriggerZone;
        private DispatcherTimer _throttleTimer;
        private DependencyPropertyDescriptor _itemsSourceDescriptor;

        public double Threshold
        {
            get => (double)GetValue(ThresholdProperty);
            set => SetValue(ThresholdProperty, value);
        }

        public ICommand LoadMoreCommand
        {
            get => (ICommand)GetValue(LoadMoreCommandProperty);
            set => SetValue(LoadMoreCommandProperty, value);
        }

        public bool HasMoreItems
        {
            get => (bool)GetValue(HasMoreItemsProperty);
            set => SetValue(HasMoreItemsProperty, value);
        }

        public ScrollViewer ScrollViewerOwn
        {
            get => (ScrollViewer)GetValue(ScrollViewerOwnProperty);
            set => SetValue(ScrollViewerOwnProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += ItemsControlLoaded;
            AssociatedObject.Unloaded += ItemsControlUnloaded;

            // ItemsControl raises no event when ItemsSource changes, so a property descriptor is
            // used. It reports replacement of the collection, not changes inside it.
            _itemsSourceDescriptor = DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(ItemsControl));
            _itemsSourceDescriptor?.AddValueChanged(AssociatedObject, OnItemsSourceReplaced);
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= ItemsControlLoaded;
            AssociatedObject.Unloaded -= ItemsControlUnloaded;
            _itemsSourceDescriptor?.RemoveValueChanged(AssociatedObject, OnItemsSourceReplaced);
            _itemsSourceDescriptor = null;
            DetachScrollViewer();
            DetachThrottleTimer();
            base.OnDetaching();
        }

        private void ItemsControlLoaded(object sender, RoutedEventArgs e)
        {
            AttachScrollViewer();
            // Returns early if a timer already exists, so a repeated Loaded reuses the same timer.
            InitializeThrottleTimer();
        }

        private void ItemsControlUnloaded(object sender, RoutedEventArgs e)
        {
            DetachScrollViewer();
        }

        private void AttachScrollViewer()
        {
            // The search runs again on every Loaded, because the template's ScrollViewer may be a
            // new instance after reloading.
            ScrollViewerOwn = FindScrollViewer(AssociatedObject);
            if (ScrollViewerOwn != null)
            {
                ScrollViewerOwn.ScrollChanged += ScrollViewer_ScrollChanged;
            }
        }

        private void DetachScrollViewer()
        {
            if (ScrollViewerOwn != null)
            {
                ScrollViewerOwn.ScrollChanged -= ScrollViewer_ScrollChanged;
                ScrollViewerOwn = null;
            }
        }

        /// <summary>
        /// A breadth-first search returns the ScrollViewer closest to the root, or the root itself.
        /// If none is found the result is null, no scroll events are received, and nothing ever
        /// loads.
        /// </summary>
        private ScrollViewer FindScrollViewer(DependencyObject root)
        {
            var queue = new Queue<DependencyObject>();
            queue.Enqueue(root);

            while (queue.Count > 0)
            {
                var current = queue.Dequeue();

                if (current is ScrollViewer sv)
                    return sv;

                int count = VisualTreeHelper.GetChildrenCount(current);
                for (int i = 0; i < count; i++)
                    queue.Enqueue(VisualTreeHelper.GetChild(current, i));
            }

            return null;
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Each scroll change restarts the one-shot timer, so the position is checked once
            // scrolling has paused for its interval.
            _throttleTimer?.Stop();
            _throttleTimer?.Start();
        }

        private void InitializeThrottleTimer()
        {
            if (_throttleTimer != null)
                return;

            _throttleTimer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(300)
            };
            // Stops itself on each tick, so the timer acts as a one-shot that only ScrollChanged
            // restarts.
            _throttleTimer.Tick += (s, e) =>
            {
                _throttleTimer.Stop();
                CheckScrollPosition();
            };
        }

        private void DetachThrottleTimer()
        {
            if (_throttleTimer != null)
            {
                _throttleTimer.Stop();
                _throttleTimer = null;
            }
        }

        private void CheckScrollPosition()
        {
            if (_isLoading || ScrollViewerOwn == null || LoadMoreCommand == null)
                return;

            if (!HasMoreItems)
                return;

            // For example, with ScrollableHeight 1000 and Threshold 50, an offset of 950 or more
            // counts as the bottom. When the content fits without scrolling (ScrollableHeight 0),
            // the check never triggers.
            bool atBottom = ScrollViewerOwn.ScrollableHeight > 0 &&
                            ScrollViewerOwn.VerticalOffset >= (ScrollViewerOwn.ScrollableHeight - Threshold);

            if (!atBottom)
            {
                // 使用者已離開觸發區，重設以便日後重新進入時可再次觸發
                _inTriggerZone = false;
                return;
            }

            // For example, stopping at offset 960 fires a load, and then stopping at 990 does not.
            // Stopping at 500 resets the flag, so a later stop at 960 fires again.
            if (_inTriggerZone)
                return;
            _inTriggerZone = true;
            _isLoading = true;

            try
            {
                // Both CanExecute and Execute receive a null parameter.
                if (LoadMoreCommand.CanExecute(null))
                {
                    LoadMoreCommand.Execute(null);
                }
            }
            finally
            {
                _isLoading = false;
            }
        }

        private void OnItemsSourceReplaced(object sender, System.EventArgs e)
        {
            // The work is queued so it runs after the ItemsSource update completes. Scrolling to
            // the top and clearing the zone flag let the new list load more once its end is
            // reached again.
            AssociatedObject?.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                ScrollViewerOwn?.ScrollToTop();
                _inTriggerZone = false;
            }));
        }
    }
}
