// Stand-in for Prism (Prism.Wpf): only the members this program calls.
using System.Windows;

namespace Prism.Regions
{
    /// <summary>
    /// Holds the regions and navigates them. The RegionName attached property makes a
    /// ContentControl or ItemsControl a region host: the region is created when the host loads or
    /// when the regions are next looked up, and registered with the region manager found on the
    /// host or its nearest ancestor (RegionManager attached property; the shell gets the
    /// application's one).
    /// </summary>
    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(OnSetRegionName));

        public static readonly DependencyProperty RegionManagerProperty = DependencyProperty.RegisterAttached(
            "RegionManager", typeof(IRegionManager), typeof(RegionManager), null);

        public RegionManager()
        {
            Regions = new RegionCollection(this);
        }

        public IRegionCollection Regions { get; }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            if (regionTarget == null) throw new ArgumentNullException(nameof(regionTarget));
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        public static string GetRegionName(DependencyObject regionTarget)
        {
            if (regionTarget == null) throw new ArgumentNullException(nameof(regionTarget));
            return regionTarget.GetValue(RegionNameProperty) as string;
        }

        public static IRegionManager GetRegionManager(DependencyObject target)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            return (IRegionManager)target.GetValue(RegionManagerProperty);
        }

        public static void SetRegionManager(DependencyObject target, IRegionManager value)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            target.SetValue(RegionManagerProperty, value);
        }

        /// <summary>Creates the regions of hosts that have none and moves each region to the manager found above its host.</summary>
        public static void UpdateRegions() => RegionHost.UpdateAll();

        private static void OnSetRegionName(DependencyObject element, DependencyPropertyChangedEventArgs args)
        {
            if (args.NewValue is string name && !string.IsNullOrEmpty(name)) RegionHost.Attach(element);
        }

        public void RequestNavigate(string regionName, string source) =>
            RequestNavigate(regionName, source, _ => { }, null);

        public void RequestNavigate(string regionName, string target, NavigationParameters navigationParameters) =>
            RequestNavigate(regionName, target, _ => { }, navigationParameters);

        public void RequestNavigate(string regionName, string target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters)
        {
            if (navigationCallback == null) throw new ArgumentNullException(nameof(navigationCallback));
            if (target == null) throw new ArgumentNullException(nameof(target));
            var uri = new Uri(target, UriKind.RelativeOrAbsolute);
            if (Regions.ContainsRegionWithName(regionName))
                Regions[regionName].RequestNavigate(uri, navigationCallback, navigationParameters);
            else
                navigationCallback(new NavigationResult(new NavigationContext(null, uri, navigationParameters), false));
        }
    }
}
