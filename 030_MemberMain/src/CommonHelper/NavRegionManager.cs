using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cashier.Common.Event;
using Member.Share.Servers;
using Prism.Events;
using Prism.Regions;

namespace Member.Main.CommonHelper
{
    /// <summary>
    /// Opens the member pages in Prism regions and closes them again. Views hidden by
    /// CloseNavMaskHostRegion are kept in DeactivateViews by view name so they can be reused.
    /// </summary>
    public class NavRegionManager : INavRegionManager
    {
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly ConcurrentDictionary<string, FrameworkElement> DeactivateViews = new ConcurrentDictionary<string, FrameworkElement>();

        public IRegionNavigationJournal Journal { get; set; }

        public NavRegionManager(IRegionManager regionManager, IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
        }

        public void NavProductRegion(string RegionName, string Title, string ViewName, string ContentRegionName = null, string ContentViewName = null, NavigationParameters Params = null)
        {
            InspectDeactivateViews(RegionName, ViewName);

            if (!_regionManager.Regions.ContainsRegionWithName(RegionName)) return;

            // Title is added to the caller's own parameters, which also go to the content region.
            Params?.Add("Title", Title);
            var activeView = _regionManager.Regions[RegionName].ActiveViews.FirstOrDefault(t => t.ToString().Contains(ViewName)) as UserControl;
            if (activeView != null)
            {
                activeView.Visibility = Visibility.Visible;
            }

            _regionManager.Regions[RegionName].RequestNavigate(ViewName, navigationCallback =>
            {
                if (navigationCallback?.Context?.NavigationService == null) return;
                try
                {
                    // Journal is taken only from a successful navigation.
                    if (navigationCallback.Result.Value)
                    {
                        Journal = navigationCallback.Context.NavigationService.Journal;
                    }
                }
                catch (Exception)
                {
                }
            }, Params ?? new NavigationParameters($"Title={Title}"));

            if (!string.IsNullOrEmpty(ContentRegionName))
            {
                if (Params != null)
                {
                    _regionManager.Regions[ContentRegionName].RequestNavigate(ContentViewName, Params);
                }
                else
                {
                    _regionManager.Regions[ContentRegionName].RequestNavigate(ContentViewName);
                }
            }
        }

        public void CloseNavMaskHostRegion(string RegionName, string ViewName, bool Clear = false)
        {
            var item = _regionManager.Regions[RegionName].ActiveViews
                .FirstOrDefault(t => t.ToString().SubstringFromLast(ViewName.Length) == ViewName) as UserControl;
            if (item != null)
            {
                // With Clear the view model gets OnNavigatedFrom and the view is removed; otherwise
                // the view is only deactivated and kept for reuse.
                if (Clear)
                {
                    var targetRegion = _regionManager.Regions[RegionName];
                    var navigationAware = item.DataContext as INavigationAware;
                    navigationAware?.OnNavigatedFrom(new NavigationContext(targetRegion.NavigationService, null));
                    targetRegion.Remove(item);
                }
                else
                {
                    DeactivateViews.TryAdd(ViewName, item);
                    _regionManager.Regions[RegionName].Deactivate(item);
                }
            }

            _eventAggregator.GetEvent<MainGetFocusEvent>().Publish();
        }

        private void InspectDeactivateViews(string RegionName, string ViewName)
        {
            // A stored view is reactivated only while a matching view is active, and is reused at
            // most once.
            if (DeactivateViews.ContainsKey(ViewName))
            {
                if (_regionManager.Regions[RegionName].ActiveViews.FirstOrDefault(t => t.ToString().Contains(ViewName)) is UserControl)
                {
                    _regionManager.Regions[RegionName].Activate(DeactivateViews[ViewName]);
                }

                DeactivateViews.TryRemove(ViewName, out _);
            }
        }
    }
}
