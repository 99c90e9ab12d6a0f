/*
 * Hosts the order module's main page. On each arrival it reads the order number, order source and
 * an offline-order string from the navigation parameters. It then corrects the source to one the
 * current user has menu permission for, and navigates the inner OrderMainRegion to the store,
 * takeout or after-sale view for that source. Setting OrderSource itself triggers that region
 * navigation, so the values it forwards must already be stored when it is set. Each arrival also
 * starts a background refresh of pending-payment orders, guarded by a static flag so only one runs
 * at a time across all instances. Leaving the page publishes a message on the shared event
 * aggregator.
 */
using Cashier.Common.Enums.Permissions;
using Infrastructure.Interfaces;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Prism.Ioc;
using System.Threading;
using Page = System.Windows.Controls.Page;

namespace Order.Main.ViewModels
{
    using Cashier.Common;
    using Cashier.Common.Event;
    using Cashier.Common.Model;
    using Cashier.Common.Enums;
    using Shared.Language.Helper;
    using System.Threading.Tasks;
    using Prism.Common;

    public class OrderMainViewModel : OrderViewModelBase, INavigationAware
    {
        #region Ctor

        private readonly IRegionManager _regionManager;
        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILsLogger _lsLogger;
        public OrderMainViewModel(IRegionManager regionManager,
            IEventAggregator eventAggregator,
            IContainerProvider containerProvider,
            ILsLogger lsLogger)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _containerProvider = containerProvider;
            _lsLogger = lsLogger;
        }

        #endregion

        #region IsMessage 是否有离开确认的消息

        private bool _isMessage;
        /// <summary>
        /// 是否有离开确认的消息
        /// </summary>
        public bool IsMessage
        {
            get { return _isMessage; }
            set
            {
                if (_isMessage == value)
                {
                    return;
                }
                _isMessage = value;
                OnPropertyChanged(nameof(IsMessage));
            }
        }

        #endregion

        #region OrderSource 订单来源

        private int _orderSource;
        /// <summary>
        /// 订单来源(0:门店订单;1:外卖订单;2:售后订单)
        /// </summary>
        public int OrderSource
        {
            get { return _orderSource; }
            set
            {
                if (_orderSource == value)
                {
                    return;
                }
                _orderSource = value;
                OnPropertyChanged(nameof(OrderSource));
                OrderSourceChanged();
            }
        }

        #endregion

        #region OrderNo 订单编号

        private string _orderNo;
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNo
        {
            get { return _orderNo; }
            set
            {
                if (_orderNo == value)
                {
                    return;
                }
                _orderNo = value;
                OnPropertyChanged(nameof(OrderNo));
            }
        }

        #endregion

        #region IsNavigationTarget 是否可以复用已有实例

        /// <summary>
        /// 复用已有实例
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance for every navigation to the view, so
            // OnNavigatedTo runs again on the same object and properties such as OrderSource keep
            // their previous values until reassigned.
            return true;
        }

        #endregion

        #region OnNavigatedFrom 导航分离时

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Publishes OrderPendingIsActive on MainMessageEvent each time the region navigates
            // away from this page.
            _eventAggregator.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.OrderPendingIsActive));
        }

        #endregion

        #region OnNavigatedTo 导航分配时

        /// <summary>
        /// 订单来源与菜单权限的对应关系
        /// </summary>
        private readonly Dictionary<int, MenuAuthKey> menuDic = new Dictionary<int, MenuAuthKey>()
        {
            { 0, MenuAuthKey.order_inStore },
            { 1, MenuAuthKey.order_takeWay },
            { 2, MenuAuthKey.order_afterSale }
        };

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // IsMessage ends up true only when LocalizationHelper.ReturnFormat() returns something
            // other than "zh-CN"; for "zh-CN" it is set true and then false, raising two change
            // notifications if it was false before.
            IsMessage = true;
            if (LocalizationHelper.ReturnFormat() == "zh-CN")
            {
                IsMessage = false;
            }

            var orderNo = navigationContext.Parameters.GetValue<string>("OrderNo");
            var orderSource = navigationContext.Parameters.GetValue<int>("OrderSource");
            // toOfflineOrderStr is stored before OrderSource is assigned because the OrderSource
            // setter can call OrderSourceChanged at once, and the store-order branch forwards this
            // field.
            toOfflineOrderStr = navigationContext.Parameters.GetValue<string>("toOfflineOrderStr");

            // OrderNo is assigned before OrderSource for the same reason: the store-order
            // navigation triggered by the OrderSource setter forwards OrderNo.
            OrderNo = orderNo;
            OrderSource = orderSource;

            // 根据订单菜单权限控制菜单显示
            if (!PermissionsManager.Instance.IsCurrentUserHasMenu(menuDic[this.OrderSource], false))
            {
                foreach (var menu in menuDic)
                {
                    if (PermissionsManager.Instance.IsCurrentUserHasMenu(menu.Value, false))
                    {
                        this.OrderSource = menu.Key;
                        break;
                    }
                }
            }
            // Called explicitly because the setter skips OrderSourceChanged when the value is
            // unchanged, as when the reused instance is revisited with the same source; when the
            // value did change, navigation to the same target is requested a second time.
            OrderSourceChanged();
            // 在进入外卖/订单/订单页面后，异步刷新缓存的待处理订单状态（不影响页面显示）
            AutoRefreshPendingOrder();
        }

        #endregion

        #region OrderSourceChanged 订单来源切换

        private string toOfflineOrderStr;

        /// <summary>
        /// 订单来源切换
        /// </summary>
        private void OrderSourceChanged()
        {
            // Each case checks the permission again, here with true as the second argument, and
            // returns without navigating when it fails; a source outside 0 to 2 matches no case
            // and leaves the region as it is.
            switch (OrderSource)
            {
                case 0:
                    if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.order_inStore, true))
                    {
                        return;
                    }
                    // 订单
                    var parameter = new NavigationParameters();
                    parameter.Add("toOfflineOrderStr", toOfflineOrderStr);
                    parameter.Add("OrderNo", OrderNo);
                    _regionManager.RequestNavigate("OrderMainRegion", "StoreOrderView", parameter);
                    break;

                case 1:
                    if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.order_takeWay, true))
                    {
                        return;
                    }
                    // 外卖
                    _regionManager.RequestNavigate("OrderMainRegion", "TakeoutOrderView");
                    break;

                case 2:
                    if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.order_afterSale, true))
                    {
                        return;
                    }
                    // 售后
                    _regionManager.RequestNavigate("OrderMainRegion", "AfterSaleOrderView");
                    break;

            }
        }

        #endregion

        #region 后台自动刷新缓存的待处理订单

        /// <summary>
        /// 通过原子操作保证同一时刻只有一个 AutoRefreshOrderPayStatus 在执行，
        /// 避免重复补单导致账目被多次累加。
        /// </summary>
        private static int _autoRefreshPendingRunning;

        /// <summary>
        /// Returns right after scheduling the work, so OnNavigatedTo and the page display never
        /// wait on the refresh.
        /// </summary>
        private void AutoRefreshPendingOrder()
        {
            // CompareExchange sets the flag from 0 to 1 atomically and returns the old value. A
            // nonzero result means a refresh is still running, and because the field is static it
            // may belong to any instance, so this call returns.
            if (Interlocked.CompareExchange(ref _autoRefreshPendingRunning, 1, 0) != 0)
            {
                return;
            }

            try
            {
                // Resolve runs on the calling thread inside the try, so a failure here or in
                // Task.Run reaches the outer catch, which releases the flag.
                var pendingVm = _containerProvider.Resolve<PendingPayOrderViewModel>();
                if (pendingVm == null)
                {
                    // Every exit after the flag is taken must reset it to 0; otherwise no later
                    // navigation could start a refresh again.
                    Interlocked.Exchange(ref _autoRefreshPendingRunning, 0);
                    return;
                }

                // From here the flag belongs to the background task, and its finally block
                // releases it whether the refresh completes or throws.
                _ = Task.Run(async () =>
                {
                    try
                    {
                        // 纯后台异步刷新，不影响当前页面 UI
                        await pendingVm.AutoRefreshOrderPayStatus().ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        // 后台补偿失败也不影响门店订单模块主流程
                        _lsLogger.Error($"PendingPayOrderViewModel.AutoRefreshOrderPayStatus 异常：{ex}");
                    }
                    finally
                    {
                        Interlocked.Exchange(ref _autoRefreshPendingRunning, 0);
                    }
                });
            }
            catch (Exception)
            {
                // 解析/后台调度异常也释放标志，避免影响门店订单模块主流程
                Interlocked.Exchange(ref _autoRefreshPendingRunning, 0);
            }
        }

        #endregion
    }
}
