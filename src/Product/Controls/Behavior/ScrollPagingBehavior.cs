/*
 * An attached behavior that lets an ItemsControl page its inner ScrollViewer sideways through two
 * routed commands, and that publishes read-only flags for whether content overflows and whether
 * each direction is open. Turning EnablePaging on adds command bindings and Loaded/Unloaded
 * handlers. Each load creates a PagingState that holds the handlers it subscribed, and a deferred
 * dispatcher call finds the ScrollViewer once the template exists. Size, scroll and collection
 * changes all lead to UpdateState, which recomputes the flags from the ScrollViewer's extent,
 * viewport and offset. Unhooking detaches what that same state recorded, so hook and unhook pair
 * through one state object.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Product.Controls.Behavior
{
    public static class ScrollPagingBehavior
    {
        /// <summary>
        /// The change callback acts only on ItemsControl targets; on other objects the value is
        /// stored but nothing is hooked.
        /// </summary>
        public static readonly DependencyProperty EnablePagingProperty =
            DependencyProperty.RegisterAttached("EnablePaging", typeof(bool), typeof(ScrollPagingBehavior), new PropertyMetadata(false, OnEnablePagingChanged));

        /// <summary>
        /// Read-only keys keep the flags settable only inside this class, while the public
        /// DependencyProperty fields still allow XAML to bind to them.
        /// </summary>
        private static readonly DependencyPropertyKey CanPageLeftPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly("CanPageLeft", typeof(bool), typeof(ScrollPagingBehavior), new PropertyMetadata(false));

        public static readonly DependencyProperty CanPageLeftProperty = CanPageLeftPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey CanPageRightPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly("CanPageRight", typeof(bool), typeof(ScrollPagingBehavior), new PropertyMetadata(false));

        public static readonly DependencyProperty CanPageRightProperty = CanPageRightPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey HasPagesPropertyKey =
            DependencyProperty.RegisterAttachedReadOnly("HasPages", typeof(bool), typeof(ScrollPagingBehavior), new PropertyMetadata(false));

        public static readonly DependencyProperty HasPagesProperty = HasPagesPropertyKey.DependencyProperty;

        /// <summary>
        /// Handled by the CommandBindings that EnsureCommandBindings adds to each enabled control.
        /// </summary>
        public static readonly RoutedCommand PageLeftCommand = new RoutedCommand("PageLeft", typeof(ScrollPagingBehavior));
        public static readonly RoutedCommand PageRightCommand = new RoutedCommand("PageRight", typeof(ScrollPagingBehavior));

        /// <summary>
        /// Private slot for the per-control PagingState; a null value means the control is not
        /// currently hooked.
        /// </summary>
        private static readonly DependencyProperty StateProperty =
            DependencyProperty.RegisterAttached("State", typeof(PagingState), typeof(ScrollPagingBehavior));

        public static bool GetEnablePaging(DependencyObject obj) => (bool)obj.GetValue(EnablePagingProperty);
        public static void SetEnablePaging(DependencyObject obj, bool value) => obj.SetValue(EnablePagingProperty, value);

        public static bool GetCanPageLeft(DependencyObject obj) => (bool)obj.GetValue(CanPageLeftProperty);
        private static void SetCanPageLeft(DependencyObject obj, bool value) => obj.SetValue(CanPageLeftPropertyKey, value);

        public static bool GetCanPageRight(DependencyObject obj) => (bool)obj.GetValue(CanPageRightProperty);
        private static void SetCanPageRight(DependencyObject obj, bool value) => obj.SetValue(CanPageRightPropertyKey, value);

        public static bool GetHasPages(DependencyObject obj) => (bool)obj.GetValue(HasPagesProperty);
        private static void SetHasPages(DependencyObject obj, bool value) => obj.SetValue(HasPagesPropertyKey, value);

        private static void OnEnablePagingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not ItemsControl target)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                EnsureCommandBindings(target);
                // Loaded can fire again after Unloaded, so hooking is redone on every load.
                target.Loaded += OnTargetLoaded;
                target.Unloaded += OnTargetUnloaded;
                // A control that is already loaded will not raise Loaded for this attach, so it is
                // hooked at once.
                if (target.IsLoaded)
                {
                    HookTarget(target);
                }
            }
            else
            {
                target.Loaded -= OnTargetLoaded;
                target.Unloaded -= OnTargetUnloaded;
                UnhookTarget(target);
                RemoveCommandBindings(target);
            }
        }

        private static void EnsureCommandBindings(ItemsControl target)
        {
            // Removing first means this class leaves one binding per command on the control,
            // however often this runs.
            RemoveCommandBindings(target);
            target.CommandBindings.Add(new CommandBinding(PageLeftCommand, OnPageExecuted, OnPageCanExecute));
            target.CommandBindings.Add(new CommandBinding(PageRightCommand, OnPageExecuted, OnPageCanExecute));
        }

        private static void RemoveCommandBindings(ItemsControl target)
        {
            // Walks backwards so RemoveAt does not shift entries still to be visited.
            for (int i = target.CommandBindings.Count - 1; i >= 0; i--)
            {
                ICommand command = target.CommandBindings[i].Command;
                if (command == PageLeftCommand || command == PageRightCommand)
                {
                    target.CommandBindings.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Answers from the live ScrollViewer, searched for on every query, rather than from the
        /// cached flags. The half-pixel margin absorbs rounding: with ScrollableWidth 300 and
        /// offset 299.7, PageRight is disabled because 299.7 is not below 299.5.
        /// </summary>
        private static void OnPageCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            ScrollViewer? scroll = (sender as ItemsControl) is null ? null : FindScrollViewer((ItemsControl)sender);
            if (scroll is null)
            {
                e.CanExecute = false;
                e.Handled = true;
                return;
            }
            if (e.Command == PageLeftCommand)
            {
                e.CanExecute = scroll.HorizontalOffset > 0.5;
            }
            else if (e.Command == PageRightCommand)
            {
                e.CanExecute = scroll.HorizontalOffset < scroll.ScrollableWidth - 0.5;
            }
            else
            {
                e.CanExecute = false;
            }
            e.Handled = true;
        }

        /// <summary>
        /// ScrollViewer.PageLeft and PageRight move the content by one page in that direction.
        /// </summary>
        private static void OnPageExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ScrollViewer? scroll = (sender as ItemsControl) is null ? null : FindScrollViewer((ItemsControl)sender);
            if (scroll is null)
            {
                return;
            }
            if (e.Command == PageLeftCommand)
            {
                scroll.PageLeft();
            }
            else if (e.Command == PageRightCommand)
            {
                scroll.PageRight();
            }
            e.Handled = true;
        }

        private static PagingState? GetState(ItemsControl target) =>
            (PagingState?)target.GetValue(StateProperty);

        private static void OnTargetLoaded(object sender, RoutedEventArgs e) =>
            HookTarget((ItemsControl)sender);

        private static void OnTargetUnloaded(object sender, RoutedEventArgs e) =>
            UnhookTarget((ItemsControl)sender);

        private static void HookTarget(ItemsControl target)
        {
            // Unhooking first stops a repeated Loaded from stacking a second set of handlers.
            UnhookTarget(target);
            PagingState state = new PagingState();
            target.SetValue(StateProperty, state);

            // The lambdas are kept in the state so UnhookTarget can remove exactly these
            // delegates.
            state.SizeHandler = (sender, args) => UpdateState(target);
            target.SizeChanged += state.SizeHandler;

            if (target.Items is INotifyCollectionChanged collection)
            {
                // The update is deferred because the extent has not been re-measured when the
                // collection event fires.
                state.CollectionHandler = (sender, args) => DelayUpdate(target);
                collection.CollectionChanged += state.CollectionHandler;
            }

            // The ScrollViewer comes from the control template and may not be in the visual tree
            // yet, so the search is queued at Loaded priority, behind pending layout work.
            target.Dispatcher.BeginInvoke(() =>
            {
                PagingState? current = GetState(target);
                // The state may have been cleared by an unhook before this callback runs; then
                // nothing is attached.
                if (current is null)
                {
                    return;
                }
                ScrollViewer? scroll = FindScrollViewer(target);
                if (scroll is not null)
                {
                    current.ScrollViewer = scroll;
                    current.ScrollHandler = (sender, args) => UpdateState(target);
                    scroll.ScrollChanged += current.ScrollHandler;
                }
                UpdateState(target);
            }, System.Windows.Threading.DispatcherPriority.Loaded);

            // No ScrollViewer is stored yet at this point, so this call clears all three flags
            // until the deferred call fills them in.
            UpdateState(target);
        }

        private static void UnhookTarget(ItemsControl target)
        {
            PagingState? state = GetState(target);
            if (state is null)
            {
                return;
            }
            // Clearing the slot first makes any still-queued callback find no state and stop.
            target.SetValue(StateProperty, null);
            if (state.SizeHandler is not null)
            {
                target.SizeChanged -= state.SizeHandler;
            }
            // The collection handler is removed from whatever target.Items returns at unhook time.
            if (target.Items is INotifyCollectionChanged collection && state.CollectionHandler is not null)
            {
                collection.CollectionChanged -= state.CollectionHandler;
            }
            if (state.ScrollViewer is not null && state.ScrollHandler is not null)
            {
                state.ScrollViewer.ScrollChanged -= state.ScrollHandler;
            }
        }

        private static void DelayUpdate(ItemsControl target)
        {
            // Loaded priority lets layout settle so that ExtentWidth already reflects the added or
            // removed items.
            target.Dispatcher.BeginInvoke(() => UpdateState(target), System.Windows.Threading.DispatcherPriority.Loaded);
        }

        /// <summary>
        /// Example: extent 1200 and viewport 400 give hasPages; with ScrollableWidth 800, offset 0
        /// yields canLeft false and canRight true, and offset 800 yields the reverse.
        /// </summary>
        private static void UpdateState(ItemsControl target)
        {
            ScrollViewer? scroll = GetState(target)?.ScrollViewer;
            if (scroll is null)
            {
                SetHasPages(target, false);
                SetCanPageLeft(target, false);
                SetCanPageRight(target, false);
                return;
            }

            double extentWidth = scroll.ExtentWidth;
            double viewportWidth = scroll.ViewportWidth;
            bool hasPages = extentWidth - viewportWidth > 0.5;
            bool canLeft = hasPages && scroll.HorizontalOffset > 0.5;
            bool canRight = hasPages && scroll.HorizontalOffset < scroll.ScrollableWidth - 0.5;

            SetHasPages(target, hasPages);
            // The old values are read before being overwritten so that a command requery is
            // requested only when a direction flag actually flips. InvalidateRequerySuggested
            // makes the CommandManager ask again for CanExecute on commands across the
            // application.
            bool changed = GetCanPageLeft(target) != canLeft || GetCanPageRight(target) != canRight;
            SetCanPageLeft(target, canLeft);
            SetCanPageRight(target, canRight);
            if (changed)
            {
                CommandManager.InvalidateRequerySuggested();
            }
        }

        /// <summary>
        /// Depth-first search that returns the first ScrollViewer in child order; the root itself
        /// is never tested.
        /// </summary>
        private static ScrollViewer? FindScrollViewer(DependencyObject? root)
        {
            if (root is null)
            {
                return null;
            }
            int count = VisualTreeHelper.GetChildrenCount(root);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(root, i);
                ScrollViewer? result = child as ScrollViewer ?? FindScrollViewer(child);
                if (result is not null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// One instance per hooked control, holding the ScrollViewer and every handler subscribed
        /// for it.
        /// </summary>
        private sealed class PagingState
        {
            public ScrollViewer? ScrollViewer;
            public ScrollChangedEventHandler? ScrollHandler;
            public SizeChangedEventHandler? SizeHandler;
            public NotifyCollectionChangedEventHandler? CollectionHandler;
        }
    }
}
