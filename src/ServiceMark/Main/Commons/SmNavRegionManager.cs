/*
 * Wraps the Prism region manager to show a view in a named region, passing a Title through
 * navigation parameters and optionally navigating a second content region. CloseNavRegion tells
 * the view's view model it was navigated from. It then either removes the view or deactivates it
 * and stores it in DeactivateViews under its view name. The next NavProductRegion for that name
 * reactivates the stored view and forgets it. The navigation journal of the last successful region
 * navigation is kept in Journal.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prism.Common;
using Prism.Events;
using Prism.Regions;
using ServiceMark.Share.Interfaces;
using Shared.Language.Strings;

namespace ServiceMark.Main.Commons
{
    /// <summary>
    /// 商品壳界面
    /// </summary>
    public class SmNavRegionManager : ISmNavRegionManager
    {
        #region Properties

        /// <summary>
        /// Keyed by the ViewName passed to CloseNavRegion; TryAdd keeps the first view stored under
        /// a name, and InspectDeactivateViews removes the entry.
        /// </summary>
        private ConcurrentDictionary<string, FrameworkElement> DeactivateViews = new ConcurrentDictionary<string, FrameworkElement>();
        IRegionManager _regionManager;
        IEventAggregator _eventAggregator;

        /// <summary>
        /// Set only from a navigation callback whose Result is true.
        /// </summary>
        public IRegionNavigationJournal Journal { get; set; }

        #endregion

        #region Cons

        public SmNavRegionManager(IRegionManager regionManager, IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
        }

        #endregion

        public void NavProductRegion(string RegionName, string Title, string ViewName, string ContentRegionName, string ContentViewName, NavigationParameters Params = null)
        {
            // 判断ViewName是否在deactivateViews中，如果这样，则活动
            // 如果不是 在加载完新phv后停用它，其orgTitle参数将丢失
            InspectDeactivateViews(RegionName, ViewName);

            if (!_regionManager.Regions.ContainsRegionWithName(RegionName))
                return;

            // The caller's parameters gain a Title entry; without them a new set is built from the
            // query text "Title=" plus Title.
            if (Params != null) Params.Add("Title", Title);

            // Finds an active view whose ToString text contains ViewName and makes it visible
            // before navigating.
            UserControl orgUc = _regionManager.Regions[RegionName].ActiveViews.FirstOrDefault(t => t.ToString().Contains(ViewName)) as UserControl;
            if (orgUc != null)
            {
                orgUc.Visibility = Visibility.Visible;
            }

            //服务商 首页
            _regionManager.Regions[RegionName].RequestNavigate(ViewName, (navigationCallback) =>
                {

                    if (navigationCallback != null)
                    {
                        if ((navigationCallback.Context != null) && (navigationCallback.Context.NavigationService != null))
                        {
                            try
                            {
                                // Result is a nullable bool; any exception while reading it or the
                                // journal is swallowed, leaving Journal unchanged.
                                if (navigationCallback.Result.Value)
                                {
                                    Journal = navigationCallback.Context.NavigationService.Journal;
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }

                    
                }
                , Params ?? (new NavigationParameters("Title=" + Title)));


            // The content region is requested after the outer one, reusing the same parameters, so
            // it also receives Title.
            if (!string.IsNullOrEmpty(ContentRegionName))
            {
                if (Params != null)
                {
                    _regionManager.Regions[ContentRegionName].RequestNavigate(ContentViewName,Params);
                }
                else
                {
                    _regionManager.Regions[ContentRegionName].RequestNavigate(ContentViewName);
                }
            }

        }

        public void CloseNavRegion(string RegionName, string ViewName, bool Clear = false)
        {
            // Matching here compares ViewName with SubstringFromLast of the view's ToString text,
            // unlike the Contains test used during navigation.
            UserControl uc = _regionManager.Regions[RegionName].ActiveViews.FirstOrDefault(t => t.ToString().SubstringFromLast(ViewName.Length) == ViewName) as UserControl;

            if (uc != null)
            {
                IRegion region = _regionManager.Regions[RegionName];
                // The view model is notified through a NavigationContext with no Uri, so it can
                // run its leaving logic even though no navigation happens.
                INavigationAware navigAware = uc.DataContext as INavigationAware;
                NavigationContext navContext = new NavigationContext(region.NavigationService, null);
                if (null != navigAware)
                    navigAware.OnNavigatedFrom(navContext);

                // Clear removes the view from the region; otherwise it is deactivated and kept so
                // a later NavProductRegion can reactivate it.
                if (Clear)
                {
                    _regionManager.Regions[RegionName].Remove(uc);
                    return;
                }

                _regionManager.Regions[RegionName].Deactivate(uc);
                DeactivateViews.TryAdd(ViewName, uc);
            }


        }

        private void InspectDeactivateViews(string RegionName, string ViewName)
        {
            // The stored view is reactivated only if an active view matching the name exists; the
            // entry is dropped in both cases.
            if (DeactivateViews.ContainsKey(ViewName))
            {
                var tmpUc = _regionManager.Regions[RegionName].ActiveViews.FirstOrDefault(t => t.ToString().Contains(ViewName)) as UserControl;
                if (tmpUc != null)
                {
                    _regionManager.Regions[RegionName].Activate(DeactivateViews[ViewName]);
                }

                DeactivateViews.TryRemove(ViewName, out var _);
            }
        }


        //订阅商品
        public void NavToServiceMarkMemberBuyView()
        {
            NavigationParameters param = new NavigationParameters();
            param.Add("Title", Strings.SM_ServiceMark);
            param.Add("productSpuCode", "MKT007");

            // Opens the buy view in the MaskHost region with a title and the product code MKT007.
            _regionManager.RequestNavigate("MaskHost", "BuyServiceView", param);
        }
    }
}
