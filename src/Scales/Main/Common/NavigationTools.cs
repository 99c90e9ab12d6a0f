/*
 * Hides and restores Prism region views by name. ClosePage finds the matching active view, calls
 * its view model's OnNavigatedFrom, deactivates it and parks it in a static dictionary keyed by
 * view name. InspectDeactivateViews later takes a parked view back, adds it to the region if it is
 * no longer there, activates it and drops it from the dictionary. RemoveView also notifies the
 * view model, but then disposes it and removes the view without parking it.
 */
using System.Collections.Concurrent; 
using Prism.Events;
using Prism.Regions;
using System.Windows.Controls;
using System.Windows;

namespace Scales.Main.Common
{
    public class NavigationTools
    {
        /// <summary>
        /// This dictionary is shared by every caller and holds at most one parked view per name.
        /// </summary>
        private static ConcurrentDictionary<string, FrameworkElement> DeactivateViews = new ConcurrentDictionary<string, FrameworkElement>();


        public static void InspectDeactivateViews(string RegionName, string ViewName,IRegionManager _regionManager)
        {
            if (DeactivateViews.TryGetValue(ViewName, out var View))
            {
                var region = _regionManager.Regions[RegionName];
                if (!region.Views.Contains(View))
                {
                    region.Add(View);
                }
                region.Activate(View);
                // The entry is removed only after activation, so the name is parked again only by
                // a later ClosePage.
                DeactivateViews.TryRemove(ViewName, out _);
            }
        }

        public static void ClosePage(string RegionName, string ViewName, IRegionManager _regionManager, IEventAggregator _eventAggregator)
        {
            // A view matches when SubstringFromLast, given the name's length, yields exactly
            // ViewName. Only the first matching active view is used.
            var currectView = _regionManager.Regions[RegionName].ActiveViews.FirstOrDefault(t => t.ToString().SubstringFromLast(ViewName.Length) == ViewName);
            if (currectView is UserControl View)
            {
                var secondRegion = _regionManager.Regions["MainSecondRegion"];
                var vm = View.DataContext as INavigationAware;
                // The context is always built on MainSecondRegion's navigation service with no
                // URI, whatever RegionName is passed.
                var NavigationContex = new NavigationContext(secondRegion.NavigationService, null);
                vm?.OnNavigatedFrom(NavigationContex);
                _regionManager.Regions[RegionName].Deactivate(View);
                // TryAdd keeps a view already parked under the same name; in that case the newer
                // view is deactivated but not stored.
                DeactivateViews.TryAdd(ViewName, View);
            }
        }

        public static void RemoveView(string RegionName, string ViewName, IRegionManager _regionManager)
        {
            var currectView = _regionManager.Regions[RegionName].ActiveViews.FirstOrDefault(t => t.ToString().SubstringFromLast(ViewName.Length) == ViewName);
            if (currectView is UserControl View)
            {
                var secondRegion = _regionManager.Regions["MainSecondRegion"];
                var vm = View.DataContext as INavigationAware;
                var NavigationContex = new NavigationContext(secondRegion.NavigationService, null);
                vm?.OnNavigatedFrom(NavigationContex);
                (View.DataContext as IDisposable)?.Dispose();
                _regionManager.Regions[RegionName].Remove(View);
            }
        }
    }
}
