/*
 * Every navigation first checks DeactivateViews for the view name. NavProductRegion then makes any
 * matching active view visible, navigates the target region, keeps the journal on success, and can
 * also navigate a second content region with the same parameters. CloseNavMaskHostRegion either
 * notifies the view model and removes the view, or caches and deactivates it, and then publishes
 * MainGetFocusEvent. Views are matched by their ToString text, not by any registration key.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cashier.Common.Event;
using Prism.Events;
using Prism.Regions;
using Product.Core.Interfaces;

namespace Product.Main.CommonHelper;

/// <summary>
/// Opens, hides, reopens and closes views in Prism regions. Views hidden by CloseNavMaskHostRegion
/// are kept in DeactivateViews by view name so they can be reused. The member pages' navigator
/// (Member.Share.Servers.INavRegionManager) names the same members.
/// </summary>
public class NavRegionManager : INavRegionManager, Member.Share.Servers.INavRegionManager
{
    private IRegionManager _regionManager;
    private readonly IEventAggregator _eventAggregator;
    /// <summary>
    /// Replaced after each successful NavProductRegion navigation in any region, and null until the
    /// first one.
    /// </summary>
    public IRegionNavigationJournal Journal { get; set; }
    /// <summary>
    /// TryAdd keeps the first view stored under a name, so a later close with the same name does
    /// not replace it until InspectDeactivateViews drops the entry.
    /// </summary>
    private ConcurrentDictionary<string, FrameworkElement> DeactivateViews = new();


    public NavRegionManager(IRegionManager regionManager, IEventAggregator eventAggregator)
    {
        _regionManager = regionManager;
        _eventAggregator = eventAggregator;
    }


    public void NavProductRegion(string RegionName, string Title, string ViewName, string ContentRegionName,
        string ContentViewName, NavigationParameters Params = null)
    {
        // 檢查是否有一樣的在DeactivateViews裡，有就取出來
        InspectDeactivateViews(RegionName, ViewName);

        // An unknown region name ends the call here, before Title is added to Params.
        if (!_regionManager.Regions.ContainsRegionWithName(RegionName)) return;
        
        // Title is written into the caller's own parameter object; when Params is null, a fresh
        // set holding only Title is built at the request below.
        Params?.Add("Title", Title);
        // 先拿到View,避免ReLoad再透過NavigationJournal回上一筆
        var activeView = _regionManager.Regions[RegionName].ActiveViews.FirstOrDefault(t => t.ToString().Contains(ViewName)) as UserControl;
        if (activeView != null)
        {
            activeView.Visibility = Visibility.Visible; // 重要
        }

        _regionManager.Regions[RegionName].RequestNavigate(ViewName, navigationCallback =>
        {
            if (navigationCallback != null && 
                navigationCallback.Context != null && 
                navigationCallback.Context.NavigationService != null)
            {
                try
                {
                    // Journal keeps its previous value unless navigation reports success, and any
                    // exception raised here is swallowed.
                    if (navigationCallback.Result.Value)
                    {
                        Journal = navigationCallback.Context.NavigationService.Journal;
                    }
                }
                catch (Exception ex)
                {

                }
            }
        }, Params ?? new NavigationParameters($"Title={Title}"));
        
        // The content region is navigated straight after the main request, without waiting for its
        // callback, and receives the same Params that now include Title.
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

    public FrameworkElement GetContentByName(string regionName)
    {
        if(!_regionManager.Regions.ContainsRegionWithName(regionName))  return null;
        // Returns null when the region is unknown, has no active view, or its first active view is
        // not a FrameworkElement.
        return _regionManager.Regions[regionName].ActiveViews.FirstOrDefault() as FrameworkElement;        
    }

    public void CloseNavMaskHostRegion(string RegionName, string ViewName, bool Clear = false)
    {
        // This match compares ViewName with SubstringFromLast of the view's ToString text, unlike
        // the Contains test used when opening a view.
        var item = _regionManager.Regions[RegionName].ActiveViews
            .FirstOrDefault(t => t.ToString().SubstringFromLast(ViewName.Length) == ViewName) as UserControl;
        if (item != null)
        {
            if (Clear)
            {
                var targetRegion = _regionManager.Regions[RegionName];
                var navigationAware = item.DataContext as INavigationAware;
                // The context has a null URI and exists only to give the view model its
                // OnNavigatedFrom call before the view is removed.
                var targetRegionNavigationContext = new NavigationContext(targetRegion.NavigationService, null);
                navigationAware?.OnNavigatedFrom(targetRegionNavigationContext);
                _regionManager.Regions[RegionName].Remove(item);
            }
            else
            {
                // The view is cached and its view model told through Deactivated before the region
                // deactivates it, so a later NavProductRegion call can find it.
                DeactivateViews.TryAdd(ViewName, item);

                if (item.DataContext != null)
                {
                    if (item.DataContext is IDeactivatedView d)
                    {
                        d.Deactivated();
                    }
                }

                _regionManager.Regions[RegionName].Deactivate(item);
            }
        }

        // Published even when no matching view was found.
        _eventAggregator.GetEvent<MainGetFocusEvent>().Publish();
    }

    private void InspectDeactivateViews(string RegionName, string ViewName)
    {
        if (DeactivateViews.ContainsKey(ViewName))
        {
            // The cached view is activated only when the region's ActiveViews already holds a view
            // whose ToString contains ViewName.
            if (_regionManager.Regions[RegionName].ActiveViews.FirstOrDefault(t => t.ToString().Contains(ViewName)) is
                UserControl)
            {
                _regionManager.Regions[RegionName].Activate(DeactivateViews[ViewName]);
            }

            // The entry is dropped in both cases, so each cached view is consulted at most once.
            DeactivateViews.TryRemove(ViewName, out _);
        }
    }
}
