/*
 * Shows one page at a time from a bound collection, with clickable dots below, optional timed
 * auto-advance, fade transitions and horizontal swiping by mouse or touch. Rebuild is the central
 * step. It filters the source down to visible items, groups them into pages by PageCapacity,
 * clamps PageIndex and recreates the dots. It then shows the current page and starts or stops the
 * timer. Collection-change notifications, a watched item's IsVisible change and a PageCapacity
 * change all run Rebuild again, while a PageIndex change only swaps the shown page and restyles
 * the dots. Rendered pages are cached by their entry until the cache fills or is cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace Cashier.UIPro.Controls.Carousel
{
    /// <summary>
    /// Lays out the current page in a star-sized row and the dot strip in an auto-sized row beneath
    /// it; both children are built in the constructor rather than taken from a template.
    /// </summary>
    public class PageCarousel : Grid
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(
                nameof(ItemsSource), typeof(IEnumerable), typeof(PageCarousel),
                new PropertyMetadata(null, (d, e) =>
                {
                    var pc = (PageCarousel)d;
                    // Detaches from the old collection and from every watched item before
                    // attaching to the new collection, so items from a replaced source stop
                    // triggering rebuilds.
                    if (e.OldValue is INotifyCollectionChanged ovc)
                        ovc.CollectionChanged -= pc.OnColChanged;
                    pc.UnwatchAll();
                    if (e.NewValue is INotifyCollectionChanged nvc)
                        nvc.CollectionChanged += pc.OnColChanged;
                    pc.Rebuild();
                }));

        /// <summary>
        /// Changing the template clears the page cache because cached pages were built with the old
        /// template; the current page is then recreated without a fade.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register(
                nameof(ItemTemplate), typeof(DataTemplate), typeof(PageCarousel),
                new PropertyMetadata(null, (d, _) => { var pc=(PageCarousel)d; pc._pages.Clear(); pc.ShowCurrent(false); }));

        /// <summary>
        /// The coerce callback clamps any value into 0 to pageCount-1, so with 3 pages 5 becomes 2
        /// and -1 becomes 0; with no pages the range collapses to 0. The changed callback fades to
        /// the new page and restyles the dots.
        /// </summary>
        public static readonly DependencyProperty PageIndexProperty =
            DependencyProperty.Register(
                nameof(PageIndex), typeof(int), typeof(PageCarousel),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => { var pc=(PageCarousel)d; pc.ShowCurrent(true); pc.RefreshDots(); },
                    (d, v) => { var pc = (PageCarousel)d; int max = Math.Max(0, pc._visible.Count - 1); return Math.Max(0, Math.Min((int)v, max)); }));

        public static readonly DependencyProperty AutoRunProperty =
            DependencyProperty.Register(
                nameof(AutoRun), typeof(bool), typeof(PageCarousel),
                new PropertyMetadata(false, (d, _) => ((PageCarousel)d).ApplyTimer()));

        /// <summary>
        /// Only updates a timer that already exists; ApplyTimer reads Interval again whenever it
        /// runs, so a value set before the timer is created is not lost.
        /// </summary>
        public static readonly DependencyProperty IntervalProperty =
            DependencyProperty.Register(
                nameof(Interval), typeof(double), typeof(PageCarousel),
                new PropertyMetadata(5000.0, (d, e) => { var pc=(PageCarousel)d; if(pc._timer!=null) pc._timer.Interval=TimeSpan.FromMilliseconds((double)e.NewValue); }));

        /// <summary>
        /// The duration is split evenly between fade-out and fade-in, so the default 200 ms gives
        /// 100 ms to each.
        /// </summary>
        public static readonly DependencyProperty FadeDurationProperty =
            DependencyProperty.Register(
                nameof(FadeDuration), typeof(Duration), typeof(PageCarousel),
                new PropertyMetadata(new Duration(TimeSpan.FromMilliseconds(200))));

        /// <summary>
        /// When the matching style is null, SetDot falls back to plain fills instead.
        /// </summary>
        public static readonly DependencyProperty DotActiveStyleProperty =
            DependencyProperty.Register(
                nameof(DotActiveStyle), typeof(Style), typeof(PageCarousel),
                new PropertyMetadata(null, (d, _) => ((PageCarousel)d).RefreshDots()));

        public static readonly DependencyProperty DotInactiveStyleProperty =
            DependencyProperty.Register(
                nameof(DotInactiveStyle), typeof(Style), typeof(PageCarousel),
                new PropertyMetadata(null, (d, _) => ((PageCarousel)d).RefreshDots()));

        /// <summary>
        /// When true, each Loaded event returns the carousel to the first page.
        /// </summary>
        public static readonly DependencyProperty ResetOnLoadProperty =
            DependencyProperty.Register(
                nameof(ResetOnLoad), typeof(bool), typeof(PageCarousel),
                new PropertyMetadata(true));

        /// <summary>
        /// Items shown on one page; the default 1 gives each item its own page.
        /// </summary>
        public static readonly DependencyProperty PageCapacityProperty =
            DependencyProperty.Register(
                nameof(PageCapacity), typeof(int), typeof(PageCarousel),
                new PropertyMetadata(1, (d, _) => ((PageCarousel)d).Rebuild()));

        /// <summary>
        /// Shown in place of a page while no item is visible.
        /// </summary>
        public static readonly DependencyProperty EmptyContentProperty =
            DependencyProperty.Register(
                nameof(EmptyContent), typeof(object), typeof(PageCarousel),
                new PropertyMetadata(null, (d, _) => ((PageCarousel)d).ShowCurrent(false)));

        public int PageCapacity
        {
            get => (int)GetValue(PageCapacityProperty);
            set => SetValue(PageCapacityProperty, value);
        }

        public object EmptyContent
        {
            get => GetValue(EmptyContentProperty);
            set => SetValue(EmptyContentProperty, value);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public int PageIndex
        {
            get => (int)GetValue(PageIndexProperty);
            set => SetValue(PageIndexProperty, value);
        }

        public bool AutoRun
        {
            get => (bool)GetValue(AutoRunProperty);
            set => SetValue(AutoRunProperty, value);
        }

        public double Interval
        {
            get => (double)GetValue(IntervalProperty);
            set => SetValue(IntervalProperty, value);
        }

        public Duration FadeDuration
        {
            get => (Duration)GetValue(FadeDurationProperty);
            set => SetValue(FadeDurationProperty, value);
        }

        public Style DotActiveStyle
        {
            get => (Style)GetValue(DotActiveStyleProperty);
            set => SetValue(DotActiveStyleProperty, value);
        }

        public Style DotInactiveStyle
        {
            get => (Style)GetValue(DotInactiveStyleProperty);
            set => SetValue(DotInactiveStyleProperty, value);
        }

        public bool ResetOnLoad
        {
            get => (bool)GetValue(ResetOnLoadProperty);
            set => SetValue(ResetOnLoadProperty, value);
        }

        /// <summary>
        /// _presenter shows the current page; _dots holds one clickable Border per page.
        /// </summary>
        private readonly ContentPresenter _presenter;
        private readonly StackPanel _dots;

        /// <summary>
        /// Once this many pages are cached, the whole cache is dropped before the next page is
        /// added, not just the oldest entry.
        /// </summary>
        private const int MaxCachedPages = 8;

        /// <summary>
        /// Holds one entry per page: the item itself or, with PageCapacity above 1, a list of
        /// items; its count is the page count that bounds PageIndex.
        /// </summary>
        private readonly List<object> _visible = new List<object>();
        /// <summary>
        /// Items whose PropertyChanged is subscribed, kept so that UnwatchAll and collection
        /// removals can unsubscribe them.
        /// </summary>
        private readonly List<IPageCarouselItem> _watched = new List<IPageCarouselItem>();
        /// <summary>
        /// Rendered pages keyed by visible entry, so returning to a page reuses its element;
        /// entries that compare equal share one page.
        /// </summary>
        private readonly Dictionary<object, ContentPresenter> _pages = new Dictionary<object, ContentPresenter>();
        private DispatcherTimer _timer;

        /// <summary>
        /// Drag state: where the press started, whether a press is being tracked, and whether this
        /// drag has already changed page.
        /// </summary>
        private Point _swipeOrigin;
        private bool _swiping;

        /// <summary>
        /// Minimum horizontal travel, in device-independent pixels, before a drag counts as a
        /// swipe.
        /// </summary>
        private const double Threshold = 50;
        private bool _swipedThisDrag;

        public PageCarousel()
        {
            // Keeps page content and fades from drawing outside the control's bounds.
            ClipToBounds = true;

            Loaded += OnLoaded;
            Unloaded += OnUnloaded;

            RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            _presenter = new ContentPresenter
            {
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch
            };
            Grid.SetRow(_presenter, 0);

            _dots = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Center,
                Margin = new Thickness(0, 8, 0, 12)
            };
            Grid.SetRow(_dots, 1);

            Children.Add(_presenter);
            Children.Add(_dots);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (ResetOnLoad)
            {
                PageIndex = 0;
            }

            // Setting PageIndex above may start a fade through its changed callback; this call
            // shows the page at once instead, and ApplyTimer restarts the timer that OnUnloaded
            // stopped.
            ShowCurrent(animate: false);
            RefreshDots();
            ApplyTimer();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Stops auto-advance while the control is out of the tree; OnLoaded restarts it
            // through ApplyTimer.
            _timer?.Stop();
        }

        /// <summary>
        /// Recomputes everything from ItemsSource, clearing both caches first since entries may
        /// have been added, removed or hidden. Items that do not implement IPageCarouselItem always
        /// count as visible. Items that do are watched even when hidden, so setting IsVisible back
        /// to true brings them back.
        /// </summary>
        private void Rebuild()
        {
            _pages.Clear();
            _visible.Clear();

            if (ItemsSource != null)
            {
                foreach (var it in ItemsSource)
                {
                    if (it is IPageCarouselItem w)
                    {
                        Watch(w);
                    }

                    if (it is not IPageCarouselItem p || p.IsVisible)
                    {
                        _visible.Add(it);
                    }
                }
            }

            // With a capacity above 1 the visible items are grouped into pages in order: 7 items at
            // capacity 5 give a page of 5 and a page of 2.
            if (PageCapacity > 1)
            {
                // Copies the flat list first because _visible is refilled with the groups in
                // place.
                var items = _visible.ToList();
                _visible.Clear();
                for (int i = 0; i < items.Count; i += PageCapacity)
                {
                    _visible.Add(items.Skip(i).Take(PageCapacity).ToList());
                }
            }

            // Clamps PageIndex to the new page count, for example from 4 to 1 when only 2 pages
            // remain; a changed value runs the PageIndex callback.
            CoerceValue(PageIndexProperty);

            _dots.Children.Clear();

            // Dots appear only when there are at least two pages; with one page or none the strip
            // stays empty.
            if (_visible.Count > 1)
            {
                for (int i = 0; i < _visible.Count; i++)
                {
                    // Copies the loop variable so each click handler keeps its own page number
                    // instead of the final value of i.
                    int idx = i;

                    var dot = new Ellipse { Width = 8, Height = 8 };
                    SetDot(dot, i == PageIndex);

                    // The transparent 20x20 border gives each 8x8 dot a larger area that receives
                    // clicks.
                    var wrap = new Border
                    {
                        Width = 20,
                        Height = 20,
                        Margin = new Thickness(3, 0, 3, 0),
                        Background = Brushes.Transparent,
                        Cursor = Cursors.Hand,
                        Child = dot,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        VerticalAlignment = VerticalAlignment.Center
                    };

                    wrap.MouseLeftButtonUp += (_, __) => PageIndex = idx;

                    _dots.Children.Add(wrap);
                }
            }

            // Shows the page at once without a fade, then starts or stops the timer for the new
            // page count.
            ShowCurrent(animate: false);
            ApplyTimer();
        }

        /// <summary>
        /// Picks the entry at PageIndex, or EmptyContent when there is none. It either swaps the
        /// page in directly or fades the old content out, switches, and fades back in. A fade runs
        /// only when requested and when the presenter already shows something different.
        /// </summary>
        private void ShowCurrent(bool animate)
        {
            object item = PageIndex >= 0 && PageIndex < _visible.Count ? _visible[PageIndex] : null;
            object page = (object)GetOrCreatePage(item) ?? EmptyContent;

            // Pages arrive as ready-built elements, so the outer presenter needs no template of
            // its own.
            _presenter.ContentTemplate = null;

            if (animate && _presenter.Content != null && _presenter.Content != page)
            {
                var fadeOut = new DoubleAnimation(1, 0, new Duration(TimeSpan.FromMilliseconds(FadeDuration.TimeSpan.TotalMilliseconds / 2)));

                // Content switches only after the fade-out completes, so the old page stays
                // visible while it fades.
                fadeOut.Completed += (_, __) =>
                {
                    _presenter.Content = page;
                    var appear = new DoubleAnimation(0, 1, new Duration(TimeSpan.FromMilliseconds(FadeDuration.TimeSpan.TotalMilliseconds / 2)));
                    _presenter.BeginAnimation(OpacityProperty, appear);
                };

                _presenter.BeginAnimation(OpacityProperty, fadeOut);
            }
            else
            {
                // Any running opacity animation is removed first, because an active animation
                // would override the local Opacity value set next.
                _presenter.BeginAnimation(OpacityProperty, null);
                _presenter.Opacity = 1;
                _presenter.Content = page;
            }
        }

        /// <summary>
        /// Returns null when there is no entry so that ShowCurrent can fall back to EmptyContent.
        /// </summary>
        private FrameworkElement GetOrCreatePage(object item)
        {
            if (item == null)
            {
                return null;
            }

            if (_pages.TryGetValue(item, out var existing))
            {
                return existing;
            }

            if (_pages.Count >= MaxCachedPages)
            {
                _pages.Clear();
            }

            // A page of several items lists them with ItemTemplate.
            bool grouped = PageCapacity > 1 && item is IEnumerable;
            var page = new ContentPresenter
            {
                ContentTemplate = grouped ? null : ItemTemplate,
                Content = grouped ? new ItemsControl { ItemsSource = (IEnumerable)item, ItemTemplate = ItemTemplate } : item,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch
            };

            _pages[item] = page;

            return page;
        }

        /// <summary>
        /// Restyles the existing dots by position: the child at index i is active when i equals
        /// PageIndex. Nothing happens while the strip is empty.
        /// </summary>
        private void RefreshDots()
        {
            int i = 0;

            foreach (UIElement child in _dots.Children)
            {
                if (child is Border b && b.Child is Ellipse ell)
                {
                    SetDot(ell, i == PageIndex);
                }

                i++;
            }
        }

        /// <summary>
        /// A style takes priority. Only when the matching style is null is the style cleared and a
        /// fill set directly. The active fill uses the AppPrimaryBrush resource when it resolves to
        /// a Brush, and a fixed color otherwise.
        /// </summary>
        private void SetDot(Ellipse dot, bool active)
        {
            if (active && DotActiveStyle != null)
            {
                dot.Style = DotActiveStyle;
                return;
            }

            if (!active && DotInactiveStyle != null)
            {
                dot.Style = DotInactiveStyle;
                return;
            }

            dot.Style = null;

            dot.Fill = active
                ? (TryFindResource("AppPrimaryBrush") as Brush ?? new SolidColorBrush(Color.FromRgb(0x27, 0x7A, 0xFF)))
                : new SolidColorBrush(Color.FromRgb(0xD0, 0xD9, 0xE8));
        }

        /// <summary>
        /// Wraps from the last page to the first; with 3 pages, index 2 goes to 0.
        /// </summary>
        public void GoNext() => PageIndex = PageIndex < _visible.Count - 1 ? PageIndex + 1 : 0;

        /// <summary>
        /// Wraps from the first page to the last; with no pages the result -1 is coerced back to 0.
        /// </summary>
        public void GoPrev() => PageIndex = PageIndex > 0 ? PageIndex - 1 : _visible.Count - 1;

        /// <summary>
        /// Creates the timer on first use and reapplies Interval on every call. The timer runs only
        /// when AutoRun is set and there are at least two pages, so a single page never ticks.
        /// </summary>
        private void ApplyTimer()
        {
            if (_timer == null)
            {
                _timer = new DispatcherTimer();
                _timer.Tick += (_, __) => GoNext();
            }

            _timer.Interval = TimeSpan.FromMilliseconds(Interval);

            if (AutoRun && _visible.Count > 1)
            {
                _timer.Start();
            }
            else
            {
                _timer.Stop();
            }
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            // Presses on the dots are left alone, so a dot click changes page without also
            // starting a swipe.
            if (HitDots(e.OriginalSource))
            {
                return;
            }

            _swipeOrigin = e.GetPosition(this);
            _swiping = true;
            _swipedThisDrag = false;
            // Auto-advance pauses for the length of the drag.
            _timer?.Stop();
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);

            if (!_swiping || _swipedThisDrag)
            {
                return;
            }

            // A move with the button already released means the release happened where this
            // control did not see it, so the drag ends here and the timer resumes.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                _swiping = false;

                if (AutoRun)
                {
                    _timer?.Start();
                }

                return;
            }

            // With dx = -60 the drag passes the 50 threshold leftward and goes to the next page,
            // while +60 goes back a page; after that, further moves in the same drag are ignored.
            double dx = e.GetPosition(this).X - _swipeOrigin.X;

            if (Math.Abs(dx) >= Threshold)
            {
                _swipedThisDrag = true;

                if (dx < 0)
                {
                    GoNext();
                }
                else
                {
                    GoPrev();
                }
            }
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            _swiping = false;

            // Resumes auto-advance after any press, whether or not it turned into a swipe.
            if (AutoRun)
            {
                _timer?.Start();
            }
        }

        /// <summary>
        /// Touch follows the same steps as the mouse handlers, using the touch point's position
        /// relative to this control.
        /// </summary>
        protected override void OnPreviewTouchDown(TouchEventArgs e)
        {
            base.OnPreviewTouchDown(e);

            if (HitDots(e.OriginalSource))
            {
                return;
            }

            _swipeOrigin = e.GetTouchPoint(this).Position;
            _swiping = true;
            _swipedThisDrag = false;
            _timer?.Stop();
        }

        protected override void OnPreviewTouchMove(TouchEventArgs e)
        {
            base.OnPreviewTouchMove(e);

            if (!_swiping || _swipedThisDrag)
            {
                return;
            }

            double dx = e.GetTouchPoint(this).Position.X - _swipeOrigin.X;

            if (Math.Abs(dx) >= Threshold)
            {
                _swipedThisDrag = true;

                if (dx < 0)
                {
                    GoNext();
                }
                else
                {
                    GoPrev();
                }
            }
        }

        protected override void OnPreviewTouchUp(TouchEventArgs e)
        {
            base.OnPreviewTouchUp(e);
            _swiping = false;

            if (AutoRun)
            {
                _timer?.Start();
            }
        }

        /// <summary>
        /// Walks up from the event source to check whether it lies inside the dot strip. Visual and
        /// Visual3D nodes follow the visual tree, and other elements such as text content follow
        /// the logical tree.
        /// </summary>
        private bool HitDots(object src)
        {
            for (DependencyObject d = src as DependencyObject; d != null; d = d is Visual || d is System.Windows.Media.Media3D.Visual3D ? System.Windows.Media.VisualTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d))
            {
                if (d == _dots)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Ignores duplicates, so Rebuild can call this for every item on each run without
        /// subscribing twice.
        /// </summary>
        private void Watch(IPageCarouselItem item)
        {
            if (item == null || _watched.Contains(item))
            {
                return;
            }

            item.PropertyChanged += OnPropChanged;
            _watched.Add(item);
        }

        private void UnwatchAll()
        {
            foreach (var w in _watched)
            {
                w.PropertyChanged -= OnPropChanged;
            }

            _watched.Clear();
        }

        /// <summary>
        /// Only IsVisible changes matter, and each one rebuilds all pages, clearing the cache and
        /// clamping PageIndex.
        /// </summary>
        private void OnPropChanged(object s, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IPageCarouselItem.IsVisible))
            {
                Rebuild();
            }
        }

        /// <summary>
        /// Removed items are unsubscribed here because Rebuild only ever adds watches. Added items
        /// are watched before the rebuild, and Watch skips them when Rebuild reaches them again.
        /// </summary>
        private void OnColChanged(object s, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (var w in e.OldItems.OfType<IPageCarouselItem>())
                {
                    w.PropertyChanged -= OnPropChanged;
                    _watched.Remove(w);
                }
            }

            if (e.NewItems != null)
            {
                foreach (var w in e.NewItems.OfType<IPageCarouselItem>())
                {
                    Watch(w);
                }
            }

            Rebuild();
        }
    }
}
