// Stand-in for Prism (Prism.Wpf): only the members this program calls.
using System.Collections.Specialized;

namespace Prism.Regions
{
    /// <summary>A named place in the UI that holds views, some of them active (shown).</summary>
    public interface IRegion
    {
        string Name { get; set; }

        IViewsCollection Views { get; }

        IViewsCollection ActiveViews { get; }

        IRegionManager RegionManager { get; set; }

        IRegionNavigationService NavigationService { get; set; }

        IRegionManager Add(object view);

        IRegionManager Add(object view, string viewName);

        void Remove(object view);

        void RemoveAll();

        void Activate(object view);

        void Deactivate(object view);

        object GetView(string viewName);

        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback);

        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);
    }

    /// <summary>A live, read-only list of a region's views.</summary>
    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
        bool Contains(object value);
    }

    /// <summary>The regions of a region manager, by name.</summary>
    public interface IRegionCollection : IEnumerable<IRegion>, INotifyCollectionChanged
    {
        /// <summary>Throws KeyNotFoundException when there is no region of that name.</summary>
        IRegion this[string regionName] { get; }

        void Add(IRegion region);

        bool Remove(string regionName);

        bool ContainsRegionWithName(string regionName);
    }

    /// <summary>Holds the regions and navigates them.</summary>
    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        void RequestNavigate(string regionName, string source);

        void RequestNavigate(string regionName, string target, NavigationParameters navigationParameters);

        /// <summary>Navigates the region to the view named by target; when there is no such region the callback gets a false result.</summary>
        void RequestNavigate(string regionName, string target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters);
    }

    /// <summary>Shorthands of IRegion.RequestNavigate with a view name, without callback or parameters.</summary>
    public static class RegionNavigationExtensions
    {
        public static void RequestNavigate(this IRegion region, string target) =>
            region.RequestNavigate(ToUri(target), _ => { });

        public static void RequestNavigate(this IRegion region, string target, Action<NavigationResult> navigationCallback, NavigationParameters navigationParameters) =>
            region.RequestNavigate(ToUri(target), navigationCallback, navigationParameters);

        public static void RequestNavigate(this IRegion region, string target, NavigationParameters navigationParameters) =>
            region.RequestNavigate(ToUri(target), _ => { }, navigationParameters);

        private static Uri ToUri(string target)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            return new Uri(target, UriKind.RelativeOrAbsolute);
        }
    }
}
