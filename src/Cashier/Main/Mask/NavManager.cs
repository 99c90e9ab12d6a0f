/*
 * Wraps Prism's region manager to drive page navigation in the cashier shell, treating a region's
 * first active view as its current page. RequestNavigate does not re-navigate when the region
 * already shows the requested view type. Instead it replays OnNavigatedTo on that view's view
 * model, so the page keeps its state. Mask regions are hidden by collapsing their current view
 * rather than removing it, and CloseMask then re-enables the cart input and pay panel in the
 * SuperMarket business version. Top-level views closed without clearing are deactivated and
 * remembered by name in DeactivateViews, and the next NavProductRegion call for that name can
 * reactivate them.
 */
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Model;
using Cashier.Main.Views.Goods;
using Cashier.Main.Views.Pay.Home;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cashier.Main.ViewModels.NavigationBar;
using Prism.Common;
using Product.Core.Interfaces;
using System.Collections.Concurrent;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;

namespace Cashier.Main.Mask
{
    // 用于Frame导航
    public class NavManager
    {
        /// <summary>
        /// Prism services supplied through the constructor: the region manager is the source of
        /// every region, view and journal used here, and the event aggregator carries the
        /// close-mask and focus messages.
        /// </summary>
        private readonly IRegionManager _regionManager;
        private readonly IContainerExtension _containerExtension;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Shared by all instances; navigation failures are logged here and never thrown back to
        /// callers.
        /// </summary>
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 判断返回是否符合需求的日志记录
        /// </summary>
        public IRegionNavigationJournal Journal { get; set; }

        public IRegionManager IRegionManager => _regionManager;

        /// <summary>
        /// 隐藏之前的页面
        /// </summary>
        private ConcurrentDictionary<string, FrameworkElement> DeactivateViews = new ConcurrentDictionary<string, FrameworkElement>();

        public NavManager(IRegionManager regionManager, IContainerExtension containerExtension, IEventAggregator eventAggregator)
        {
            this._regionManager = regionManager;
            this._containerExtension = containerExtension;
            this._eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Navigates a region to view type T, registering T for navigation under its short type
        /// name on first use. An unknown region is ignored without logging. Any exception in the
        /// body is logged and swallowed, so callers get no failure signal. clearHistory empties the
        /// region's journal only after Prism reports success.
        /// </summary>
        public void RequestNavigate<T>(string regionName, NavigationParameters parameters = null, bool clearHistory = false) where T : class
        {
            if (!_regionManager.Regions.ContainsRegionWithName(regionName))
            {
                return;
            }

            try
            {
                Type type = typeof(T);
                // The short name, e.g. CartPage for a type A.B.CartPage, is both the registration
                // key and the navigation target, so the two always agree.
                string typeName = type.Name;
                if (!_containerExtension.IsRegistered<T>())
                {
                    //IRegionManager当中没有已注册的页面
                    _containerExtension.RegisterForNavigation<T>(typeName);
                }

                // A mask region may still hold a view collapsed by CloseMask; making the current
                // view visible again is what reopens it, whether or not a navigation follows.
                var content = GetContentByName(regionName);
                if (content != null)
                {
                    content.Visibility = Visibility.Visible;
                }

                //如果导航切换的视图类型一样，不重新Navgate，重新Navigate会实例化一次，导致页面数据刷新
                var activeView = _regionManager.Regions[regionName].ActiveViews?.FirstOrDefault();
                // With no active view, activeView?.GetType() is null, which differs from type, so
                // a region's first request always navigates. Only an exact type match takes the
                // else branch; a subclass of T counts as different and is navigated to.
                if (activeView?.GetType() != type)
                {
                    _regionManager.Regions[regionName].RequestNavigate(typeName, callback =>
                    {
                        // Result is a nullable bool, so only an explicit success clears history; a
                        // failed or cancelled navigation leaves the journal intact.
                        if (callback.Result == true && clearHistory)
                        {
                            try
                            {
                                // The clear is null-safe, and a failure here is only logged, so
                                // the completed navigation still stands.
                                _regionManager.Regions[regionName].NavigationService?.Journal?.Clear();
                            }
                            catch (Exception ex)
                            {
                                _logger.Error(ex, $"清空导航历史失败: {ex.Message}");
                            }
                        }
                    }, parameters);
                }
                else
                {
                    //相同导航界面 OnNavigatedTo 只触发一次，导航界面关闭时立即触发(下面这个方法替代原有方法)
                    //相同形象展示界面 navigationCallback 每次跳转均触发
                    OnNavigatedTo(regionName, new Uri(typeName, UriKind.RelativeOrAbsolute), parameters);
                }


            }
            catch (Exception e)
            {
                _logger.Error(e, "导航跳转异常");
            }
        }

        /// <summary>
        /// 导航另一个页面Content
        /// </summary>
        public void RequestNavigate(string regionName, string viewName, NavigationParameters parameters = null, bool clearHistory = false)
        {
            // Same flow as the generic overload but with no registration step, so viewName must
            // already be registered for navigation. The active view is matched by its short class
            // name instead of by its Type.
            if (!_regionManager.Regions.ContainsRegionWithName(regionName))
            {
                return;
            }

            try
            {
                var content = GetContentByName(regionName);
                if (content != null)
                {
                    content.Visibility = Visibility.Visible;
                }

                //如果导航切换的视图类型一样，不重新Navgate，重新Navigate会实例化一次，导致页面数据刷新
                var activeView = _regionManager.Regions[regionName].ActiveViews?.FirstOrDefault();
                // Only the class name is compared, so two views with the same name in different
                // namespaces count as the same page: the existing one is refreshed through
                // OnNavigatedTo instead of replaced.
                if (activeView?.GetType()?.Name != viewName)
                {
                    _regionManager.Regions[regionName].RequestNavigate(viewName, callback =>
                    {
                        if (callback.Result == true && clearHistory)
                        {
                            try
                            {
                                _regionManager.Regions[regionName].NavigationService?.Journal?.Clear();
                            }
                            catch (Exception ex)
                            {
                                _logger.Error(ex, $"清空导航历史失败: {ex.Message}");
                            }
                        }
                    }, parameters);
                }
                else
                {
                    //相同导航界面 OnNavigatedTo 只触发一次，导航界面关闭时立即触发(下面这个方法替代原有方法)
                    //相同形象展示界面 navigationCallback 每次跳转均触发
                    OnNavigatedTo(regionName, new Uri(viewName, UriKind.RelativeOrAbsolute), parameters);
                }

            }
            catch (Exception e)
            {
                _logger.Error(e, "导航跳转异常");
            }
        }
        /// <summary>
        /// 获取收银区ShoppingCartView
        /// </summary>
        private ShoppingCartView GetActivePayMentView()
        {
            // The name is checked first so the region indexer is used only on an existing region;
            // a missing region, or one showing no ShoppingCartView, gives null.
            if (_regionManager.Regions.ContainsRegionWithName("MianShoppingCartRegion"))
            {
                return _regionManager.Regions["MianShoppingCartRegion"]?.ActiveViews?.OfType<ShoppingCartView>()?.FirstOrDefault();
            }
            return null;
        }

        /// <summary>
        /// 当前Mask导航显示界面关闭
        /// </summary>
        public void CloseMask(string regionName = "MaskHost")
        {
            // The view is hidden rather than removed: it stays in the region collapsed, keeping
            // its state until a later RequestNavigate makes it visible again.
            try
            {
                var content = GetContentByName(regionName);
                if (content == null)
                {
                    // Returning here still runs the finally block, so the cart input and pay panel
                    // are restored even when the region is missing or empty.
                    return;
                }
                content.Visibility = Visibility.Collapsed;

                // Called after collapsing, so the view model learns it was left even though Prism
                // never navigated away from it.
                OnNavigatedFrom(regionName);

                // Closing the OfflineNotice region does not broadcast CloseMask to
                // MainMessageEvent subscribers.
                if (regionName != "OfflineNotice")
                {
                    _eventAggregator.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.CloseMask));
                }
            }
            finally
            {
                // Runs on every path, including after an exception from the steps above; that
                // exception still reaches the caller afterwards.
                ActivateHomePage();
            }
        }
        /// <summary>
        /// 根据paraName获取对应的内容
        /// </summary>
        /// <param name="regionName"></param>
        /// <returns></returns>
        public FrameworkElement GetContentByName(string regionName)
        {
            // Gives null for an unknown region, an empty region, or a first active view that is
            // not a FrameworkElement; callers read null as nothing to show or hide.
            if (!_regionManager.Regions.ContainsRegionWithName(regionName))
            {
                return null;
            }
            return _regionManager.Regions[regionName].ActiveViews.FirstOrDefault() as FrameworkElement;
        }
        /// <summary>
        /// 如果导航区域的ActiveView时购物车区域界面，<br />
        /// 设置其txt焦点
        /// </summary>
        private void ActivateHomePage()
        {
            // Cart input and the right-hand pay panel are re-enabled only in the SuperMarket business
            // version.
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.SuperMarket)
            {
                // The cart text box is enabled and focused before the right-hand PayHomeView is
                // enabled; both calls tolerate their view being absent.
                HandlePaymentView(true);
                HandlePayHomeView(true);
            }
        }
        private void HandlePaymentView(bool isEnabled)
        {
            var paymentView = GetActivePayMentView();
            if (paymentView == null) return;
            if (GlobalObject.SaleConfig.BusinessVersion == BusinessVersion.Fresh)
            {
                // In the Fresh business version, focus goes to the top bar's search box through
                // its view model from GlobalContainer, and the cart text box's enabled state is
                // left unchanged.
                GlobalContainer.Resolve<MainTopBarViewModel>().SetFreshSearchTextFocus();
                return;
            }
            // Passing false disables the cart's txt without moving focus; focus is taken only when
            // enabling.
            paymentView.txt.IsEnabled = isEnabled;
            if (isEnabled) paymentView.txt.Focus();
        }
        private void HandlePayHomeView(bool isEnabled)
        {
            // A missing SuperMarket_Right region or a missing PayHomeView leaves everything
            // unchanged.
            if (!_regionManager.Regions.ContainsRegionWithName("SuperMarket_Right")) return;
            var homeView = _regionManager.Regions["SuperMarket_Right"]?.ActiveViews?.OfType<PayHomeView>()?.FirstOrDefault();
            if (homeView != null) homeView.IsEnabled = isEnabled;
        }

        /// <summary>
        /// 关闭当前子Content
        /// </summary>
        public void CloseSubNavigate(string regionName)
        {
            if (_logger.IsTraceEnabled)
            {
                _logger.Trace("关闭SubContent");
            }
            // Unlike most methods here, the name is not checked first, so the region must exist.
            var subContentRegion = _regionManager.Regions[regionName];

            var activeView = subContentRegion.ActiveViews.FirstOrDefault();
            if (activeView != null)
            {
                // The context carries no URI, because a view that is only being closed has no
                // navigation target.
                var navigationContext = new NavigationContext(subContentRegion.NavigationService, null);
                if (activeView is FrameworkElement frameworkElement)
                {
                    (frameworkElement.DataContext as INavigationAware)?.OnNavigatedFrom(navigationContext);
                }
                else
                {
                    // A view that is not a FrameworkElement gets a warning and no OnNavigatedFrom
                    // call, but is still removed below.
                    _logger.Warn($"activeView类型错误：Type: {activeView.GetType().Name}");
                }

                // Remove drops the view from the region entirely, unlike the Deactivate used by
                // CloseNavMaskHostRegion, so the view is not kept for reuse.
                _regionManager.Regions[regionName].Remove(activeView);
            }

            // Focus is requested from MainGetFocusEvent subscribers even when the region had no
            // active view.
            _eventAggregator.GetEvent<MainGetFocusEvent>().Publish();
        }

        /// <summary>
        /// Replays OnNavigatedTo on the view model of the region's first active view. The context
        /// is built from the region's navigation service, the target URI and the new parameters, so
        /// a reused view receives them as if it had just been navigated to. A DataContext that is
        /// not INavigationAware is left alone.
        /// </summary>
        private void OnNavigatedTo(string regionName, Uri uri, NavigationParameters parameters = null)
        {
            var contentRegion = _regionManager.Regions[regionName];

            var activeView = contentRegion.ActiveViews.FirstOrDefault();
            if (activeView != null)
            {
                var navigationContext = new NavigationContext(contentRegion.NavigationService, uri, parameters);

                if (activeView is FrameworkElement frameworkElement)
                {
                    (frameworkElement.DataContext as INavigationAware)?.OnNavigatedTo(navigationContext);
                }
            }
        }

        /// <summary>
        /// Used by CloseMask: tells the first active view's view model it was left, with a context
        /// that has no URI, and leaves the view itself in place.
        /// </summary>
        private void OnNavigatedFrom(string regionName)
        {
            var contentRegion = _regionManager.Regions[regionName];
            var activeView = contentRegion.ActiveViews.FirstOrDefault();
            if (activeView != null)
            {
                var navigationContext = new NavigationContext(contentRegion.NavigationService, null);

                if (activeView is FrameworkElement frameworkElement)
                {
                    (frameworkElement.DataContext as INavigationAware)?.OnNavigatedFrom(navigationContext);
                }
            }
        }

        /// <summary>
        /// Mask导航Content回退
        /// </summary>
        [SuppressMessage("ReSharper", "CompareOfFloatsByEqualityOperator")]
        public void NavigateGoBack(string regionName)
        {
            // The region must exist; the journal is the one kept by that region's navigation
            // service.
            var journal = _regionManager.Regions[regionName].NavigationService.Journal;
            if (journal.CanGoBack) //是否可以返回上一页 
            {
                journal.GoBack(); //返回上一页 
            }
            else
            {
                // With no history, going back means closing: the active view is told it was left
                // and is removed from the region.
                CloseSubNavigate(regionName);
            }
        }

        public void RemoveRegion(string regionName)
        {
            // Removes the whole region from the region manager; later calls that check the name
            // then treat it as unknown.
            _regionManager.Regions.Remove(regionName);
        }

        /// <summary>
        /// Mask导航第二层级【顶层】 包含Content
        /// </summary>
        public void NavProductRegion(string RegionName, string Title, string ViewName, string ContentRegionName = null,
            string ContentViewName = null, NavigationParameters Params = null)
        {
            // A view hidden earlier by CloseNavMaskHostRegion is reactivated before the region
            // check and before the navigation request below.
            InspectDeactivateViews(RegionName, ViewName);

            if (!_regionManager.Regions.ContainsRegionWithName(RegionName))
            {
                return;
            }

            // Title is added to the caller's own Params object, which the third-level request
            // below also receives.
            if (Params is not null)
            {
                Params.Add("Title", Title);
            }
            // Matches an active view whose ToString() text contains ViewName anywhere, so a name
            // can also match a longer view name that includes it. Only a UserControl match is made
            // visible.
            var thisUriCustomer = _regionManager.Regions[RegionName].ActiveViews.FirstOrDefault(t => t.ToString().Contains(ViewName))
                as UserControl;

            if (thisUriCustomer != null)
            {
                thisUriCustomer.Visibility = Visibility.Visible;
            }

            // Navigation is requested even when a matching view is already shown. On success, the
            // callback stores the region's journal in Journal, and any exception while doing so is
            // ignored. When Params is null, a new parameter set built from the query text
            // Title=<Title> is passed, so Title still reaches the view.
            _regionManager.Regions[RegionName].RequestNavigate(ViewName, navigationCallback =>
            {
                if (navigationCallback is not null && navigationCallback.Context is not null && navigationCallback.Context.NavigationService is not null)
                {
                    try
                    {
                        if (navigationCallback.Result == true)
                        {
                            Journal = navigationCallback.Context.NavigationService.Journal;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }, Params ?? new NavigationParameters($"Title={Title}"));

            //请求第三级导航
            if (!string.IsNullOrEmpty(ContentRegionName))
            {
                // An empty ContentViewName defaults to the region name: with ContentRegionName
                // Detail and no ContentViewName, region Detail is navigated to a view named
                // Detail.
                var contentViewName = string.IsNullOrEmpty(ContentViewName) ? ContentRegionName : ContentViewName;
                if (Params is not null)
                {
                    // This request is issued right after the top-level one, and ContentRegionName
                    // must name an existing region. Without Params, the content view gets no
                    // parameters at all, not even Title.
                    _regionManager.Regions[ContentRegionName].RequestNavigate(contentViewName, Params);

                }
                else
                {
                    _regionManager.Regions[ContentRegionName].RequestNavigate(contentViewName);
                }
            }
        }

        /// <summary>
        /// Mask导航顶层界面关闭,关闭时和OnNavigatedFrom关联销毁界面(即Clear为True时)
        /// </summary>
        public void CloseNavMaskHostRegion(string RegionName, string ViewName, bool Clear = false)
        {
            // An unknown region returns before the focus event is published.
            if (!_regionManager.Regions.ContainsRegionWithName(RegionName))
            {
                return;
            }

            // Matches by running SubstringFromLast with ViewName's length over the view's
            // ToString() text and comparing the result to ViewName, unlike the contains test in
            // NavProductRegion.
            var thisUriCustomer = _regionManager.Regions[RegionName].ActiveViews.FirstOrDefault(t => t.ToString().SubstringFromLast(ViewName.Length) == ViewName)
                as UserControl;

            if (thisUriCustomer != null)
            {
                // With Clear true the view is ended: its view model gets OnNavigatedFrom and the
                // view is removed from the region. With Clear false it is kept for reuse.
                if (Clear)
                {
                    var navigationContext = new NavigationContext(_regionManager.Regions[RegionName].NavigationService, null);

                    if (thisUriCustomer is FrameworkElement frameworkElement)
                    {
                        (frameworkElement.DataContext as INavigationAware)?.OnNavigatedFrom(navigationContext);
                    }

                    _regionManager.Regions[RegionName].Remove(thisUriCustomer);
                }
                else
                {
                    // TryAdd leaves an existing entry for ViewName in place, so when the name is
                    // already stored the older view stays remembered.
                    DeactivateViews.TryAdd(ViewName, thisUriCustomer);
                    // The view model is told it was deactivated through IDeactivatedView rather
                    // than INavigationAware.
                    if (thisUriCustomer.DataContext is not null)
                    {
                        (thisUriCustomer.DataContext as IDeactivatedView)?.Deactivated();
                    }
                    // Deactivate keeps the view in the region's Views but takes it out of
                    // ActiveViews, so it no longer counts as the current page.
                    _regionManager.Regions[RegionName].Deactivate(thisUriCustomer);
                }
            }

            // Published whether or not a matching view was found.
            _eventAggregator.GetEvent<MainGetFocusEvent>().Publish();
        }

#pragma warning disable CA2254
        /// <summary>
        /// 检查当前隐藏页面队列，切换到当前队列中的页面，采用后来居上方式
        /// </summary>
        /// <param name="RegionName"></param>
        /// <param name="ViewName"></param>
        private void InspectDeactivateViews(string RegionName, string ViewName)
        {
            // Entries are keyed by view name, so at most one hidden view per name is remembered.
            if (DeactivateViews.ContainsKey(ViewName))
            {
                // The stored view is reactivated only when the region currently has an active view
                // whose ToString() contains ViewName; otherwise nothing is activated.
                if (_regionManager.Regions[RegionName].ActiveViews.FirstOrDefault(t => t.ToString().Contains(ViewName)) is UserControl thisUriCustomer)
                {
                    _regionManager.Regions[RegionName].Activate(DeactivateViews[ViewName]);
                }
                // The entry is dropped in both cases, so a stored view gets at most one chance at
                // reactivation.
                DeactivateViews.TryRemove(ViewName, out FrameworkElement view);
            }
        }
    }
}
