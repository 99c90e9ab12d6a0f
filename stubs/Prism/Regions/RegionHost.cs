// Stand-in for Prism (Prism.Wpf): only the members this program calls.
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Prism.Constants;

namespace Prism.Regions
{
    /// <summary>
    /// The link between an element with RegionManager.RegionName and its region. The region is
    /// created (ContentControl: one active view shown as Content; ItemsControl: every view an item)
    /// when the element loads or the regions are updated; after that each update registers it with
    /// the region manager found on the element or its nearest ancestor, moving or unregistering it
    /// when that changes.
    /// </summary>
    internal sealed class RegionHost
    {
        private static readonly DependencyProperty HostProperty = DependencyProperty.RegisterAttached(
            "RegionHost", typeof(RegionHost), typeof(RegionHost), null);

        private static readonly List<WeakReference<RegionHost>> Hosts = new List<WeakReference<RegionHost>>();
        [ThreadStatic]
        private static bool _updating;

        private readonly DependencyObject _element;
        private IRegion _region;
        private WeakReference<IRegionManager> _registeredWith;

        private RegionHost(DependencyObject element)
        {
            _element = element;
        }

        internal static void Attach(DependencyObject element)
        {
            if (DesignerProperties.GetIsInDesignMode(element) || element.GetValue(HostProperty) != null) return;
            var host = new RegionHost(element);
            element.SetValue(HostProperty, host);
            lock (Hosts) Hosts.Add(new WeakReference<RegionHost>(host));
            if (element is FrameworkElement frameworkElement) frameworkElement.Loaded += host.OnLoaded;
            else if (element is FrameworkContentElement contentElement) contentElement.Loaded += host.OnLoaded;
        }

        /// <summary>
        /// An exception from a host, such as a ContentControl that already has content, reaches the
        /// caller as it is. Prism's RegionManager.UpdateRegions wraps it in UpdateRegionsException.
        /// </summary>
        internal static void UpdateAll()
        {
            if (_updating) return;
            _updating = true;
            try
            {
                List<RegionHost> live = new List<RegionHost>();
                lock (Hosts)
                {
                    for (int i = Hosts.Count - 1; i >= 0; i--)
                    {
                        if (Hosts[i].TryGetTarget(out RegionHost host)) live.Add(host);
                        else Hosts.RemoveAt(i);
                    }
                }
                live.Reverse();
                foreach (RegionHost host in live) host.Update();
            }
            finally
            {
                _updating = false;
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (_element is FrameworkElement frameworkElement) frameworkElement.Loaded -= OnLoaded;
            else if (_element is FrameworkContentElement contentElement) contentElement.Loaded -= OnLoaded;
            Update();
        }

        private void Update()
        {
            if (!_element.CheckAccess()) return;
            if (_region == null)
            {
                string name = RegionManager.GetRegionName(_element);
                if (string.IsNullOrEmpty(name)) return;
                _region = CreateRegion(_element, name);
            }
            Register();
        }

        private void Register()
        {
            IRegionManager found = FindRegionManager(_element);
            IRegionManager registered = null;
            _registeredWith?.TryGetTarget(out registered);
            if (ReferenceEquals(found, registered)) return;
            if (registered != null)
            {
                _registeredWith = null;
                registered.Regions.Remove(_region.Name);
            }
            if (found != null)
            {
                _registeredWith = new WeakReference<IRegionManager>(found);
                found.Regions.Add(_region);
            }
        }

        private static IRegionManager FindRegionManager(DependencyObject element)
        {
            while (element != null)
            {
                IRegionManager manager = RegionManager.GetRegionManager(element);
                if (manager != null) return manager;
                DependencyObject parent = LogicalTreeHelper.GetParent(element);
                if (parent == null && (element is Visual || element is Visual3D)) parent = VisualTreeHelper.GetParent(element);
                element = parent;
            }
            return null;
        }

        private static IRegion CreateRegion(DependencyObject element, string name)
        {
            switch (element)
            {
                case ContentControl contentControl:
                    {
                        if (contentControl.Content != null || BindingOperations.GetBinding(contentControl, ContentControl.ContentProperty) != null)
                            throw new InvalidOperationException(ErrorMessages.ContentControlHasContent);
                        var region = new SingleActiveRegion { Name = name };
                        region.ActiveViews.CollectionChanged += (s, e) => contentControl.Content = region.ActiveViews.FirstOrDefault();
                        region.Views.CollectionChanged += (s, e) =>
                        {
                            if (e.Action == NotifyCollectionChangedAction.Add && !region.ActiveViews.Any()) region.Activate(e.NewItems[0]);
                        };
                        return region;
                    }
                // Selector controls such as TabControl and ListBox also land here and get an
                // all-active region. Prism gives them its Selector adapter, which ties the
                // selected item to the active view.
                case ItemsControl itemsControl:
                    {
                        // Prism's ItemsControl adapter moves items already in the control into the
                        // region and clears them, and throws only when ItemsSource is set. Here
                        // any existing item throws.
                        if (itemsControl.Items.Count > 0 || itemsControl.ItemsSource != null)
                            throw new InvalidOperationException(ErrorMessages.ItemsControlHasItems);
                        var region = new AllActiveRegion { Name = name };
                        itemsControl.ItemsSource = region.Views;
                        return region;
                    }
                default:
                    throw new KeyNotFoundException(string.Format(CultureInfo.CurrentCulture, ErrorMessages.NoRegionAdapter, element.GetType()));
            }
        }
    }
}
