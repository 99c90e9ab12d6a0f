/*
 * Backs a view of orders still awaiting payment for the current store. LoadData fetches every
 * pending order the service returns once, on a background thread, into a cached collection, and a
 * static flag stops overlapping loads. The today, yesterday and all views each filter that cache
 * into the bound list and recompute the count and total shown. A refresh queries each payment flow
 * of an order in turn; on the first confirmed success it writes the status to the database and
 * drops the order from both cache and list. AutoRefreshOrderPayStatus runs the same check silently
 * over a fresh query, and navigating away clears the cache and list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Toast;
using Cashier.Dtos.Pay;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Helper;
using HandyControl.Controls;
using Infrastructure.Interfaces;
using Order.Core.Models.OrderEntitys;
using Order.Main.Models;
using Order.Main.Models.Http.Request;
using Order.Main.Service;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Shared.Language.Strings;
using Shared.Services;


namespace Order.Main.ViewModels
{
    public class PendingPayOrderViewModel : BindableBase, INavigationAware
    {
        readonly IEventAggregator _eventAggregator;
        #region #常量
        private const string RefreshString = "正在刷新订单";
        private const string RefreshSuccess = "订单刷新成功";
        #endregion

        private IRegionManager? _regionManager;
        private readonly ILsLogger _lsLogger;
        private readonly OrderPendingService _orderPending;
        private readonly PayService _payService;
        /// <summary>
        /// Cache that every filter reads; it is null before the first load and after
        /// OnNavigatedFrom. The filters treat null differently: today substitutes an empty list,
        /// yesterday returns early, and the all view assigns it as is.
        /// </summary>
        private ObservableCollection<PendingOrderInfo> _allSevenDayOrders;
        /// <summary>
        /// Static, so the flag is shared by every instance: it holds 1 while a load runs and 0
        /// otherwise, and is only touched through Interlocked.
        /// </summary>
        private static int _isLoadingPendingOrders;

        #region #属性
        private DelegateCommand? _closeCmd;

        public DelegateCommand? CloseCmd
        {
            get => _closeCmd;
            set
            {
                if (object.Equals(_closeCmd, value)) return;
                SetProperty(ref _closeCmd, value);
            }
        }

        private DelegateCommand? _loadDataCommand;

        public DelegateCommand? LoadDataCommand
        {
            get => _loadDataCommand;
            set
            {
                if (object.Equals(_loadDataCommand, value)) return;
                SetProperty(ref _loadDataCommand, value);
            }
        }

        private DelegateCommand? _toDayCmd;

        public DelegateCommand? ToDayCmd
        {
            get => _toDayCmd;
            set
            {
                if (object.Equals(_toDayCmd, value)) return;
                SetProperty(ref _toDayCmd, value);
            }
        }
        private DelegateCommand? _yesterDayCmd;

        public DelegateCommand? YesterDayCmd
        {
            get => _yesterDayCmd;
            set
            {
                if (object.Equals(_yesterDayCmd, value)) return;
                SetProperty(ref _yesterDayCmd, value);
            }
        }
        private DelegateCommand? _lastSevenDayCmd;

        public DelegateCommand? LastSevenDayCmd
        {
            get => _lastSevenDayCmd;
            set
            {
                if (object.Equals(_lastSevenDayCmd, value)) return;
                SetProperty(ref _lastSevenDayCmd, value);
            }
        }
        private DelegateCommand<PendingOrderInfo> _refreshCmd;

        public DelegateCommand<PendingOrderInfo> RefreshCmd
        {
            get => _refreshCmd;
            set
            {
                if (_refreshCmd == value) return;
                SetProperty(ref _refreshCmd, value);
            }
        }
        private ObservableCollection<PendingOrderInfo>? _pendingOrderInfoList;

        public ObservableCollection<PendingOrderInfo>? PendingOrderInfoList
        {
            get => _pendingOrderInfoList;
            set
            {
                if (object.Equals(_pendingOrderInfoList, value)) return;
                SetProperty(ref _pendingOrderInfoList, value);
            }
        }

        private int _toDayCount;

        public int ToDayCount
        {
            get => _toDayCount;
            set
            {
                if (_toDayCount == value) return;
                SetProperty(ref _toDayCount, value);
            }
        }
        private int _yesterDayCount;

        public int YesterDayCount
        {
            get => _yesterDayCount;
            set
            {
                if (_yesterDayCount == value) return;
                SetProperty(ref _yesterDayCount, value);
            }
        }

        private int _lastSevenDayCount;

        public int LastSevenDayCount
        {
            get => _lastSevenDayCount;
            set
            {
                if (_lastSevenDayCount == value) return;
                SetProperty(ref _lastSevenDayCount, value);
            }
        }

        /// <summary>
        /// Starts true because a completed load always ends by showing today's orders.
        /// </summary>
        private bool _toDayIsCheck = true;
        public bool ToDayIsCheck
        {
            get => _toDayIsCheck;
            set
            {
                if (_toDayIsCheck == value) return;
                SetProperty(ref _toDayIsCheck, value);
            }
        }

        private bool _yesterDayIsCheck;

        public bool YesterDayIsCheck
        {
            get => _yesterDayIsCheck;
            set
            {
                if (_yesterDayIsCheck == value) return;
                SetProperty(ref _yesterDayIsCheck, value);
            }
        }

        private bool _lastSevenDayIsCheck;

        public bool LastSevenDayIsCheck
        {
            get => _lastSevenDayIsCheck;
            set
            {
                if (_lastSevenDayIsCheck == value) return;
                SetProperty(ref _lastSevenDayIsCheck, value);
            }
        }

        private int _pendingOrderCount;

        public int PendingOrderCount
        {
            get => _pendingOrderCount;
            set
            {
                if (_pendingOrderCount == value) return;
                SetProperty(ref _pendingOrderCount, value);
            }
        }

        private decimal _totalPendingAmount;
        public decimal TotalPendingAmount
        {
            get => _totalPendingAmount;
            set
            {
                if (_totalPendingAmount == value) return;
                SetProperty(ref _totalPendingAmount, value);
            }
        }

        private bool _showAllDefaultImage;

        public bool ShowAllDefaultImage
        {
            get => _showAllDefaultImage;

            set
            {
                if (_showAllDefaultImage == value) return;
                SetProperty(ref _showAllDefaultImage, value);
            }
        }
        #endregion

        public PendingPayOrderViewModel(ILsLogger lsLogger,
         IRegionManager regionManager, OrderPendingService orderPending,
         IEventAggregator eventAggregator, PayService payService)
        {
            CloseCmd = new DelegateCommand(Close);
            LoadDataCommand = new DelegateCommand(LoadData);
            ToDayCmd = new DelegateCommand(LoadToDayOrders);
            YesterDayCmd = new DelegateCommand(LoadYesterdayOrders);
            LastSevenDayCmd = new DelegateCommand(LoadLastSevenDayOrders);
            RefreshCmd = new DelegateCommand<PendingOrderInfo>(RefreshOrder);
            _lsLogger = lsLogger;
            _orderPending = orderPending;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _payService = payService;
        }

        /// <summary>
        /// CompareExchange sets the flag from 0 to 1 only when it was 0; any other value means a
        /// load is in progress, so this call is dropped rather than queued. The returned task is
        /// discarded, so the command returns at once.
        /// </summary>
        private void LoadData()
        {
            // ⚠️ 防止重复触发
            if (Interlocked.CompareExchange(ref _isLoadingPendingOrders, 1, 0) != 0)
                return;

            // 🟢 异步后台加载
            _ = LoadDataAsync();
        }

        /// <summary>
        /// Resetting the flag in finally means a failed load never blocks later ones.
        /// </summary>
        private async Task LoadDataAsync()
        {
            try
            {
                await LoadAllSevenDayOrdersAndCountsAsync();

                // 回到 UI 线程
                LoadToDayOrders();
            }
            finally
            {
                // ✅ 无论成功或失败，都释放锁
                Interlocked.Exchange(ref _isLoadingPendingOrders, 0);
            }
        }

        private void Close()
        {
            // Empties the whole "MaskHost" region, not only this view.
            this._regionManager.Regions["MaskHost"].RemoveAll();
        }

        /// <summary>
        /// The store id is read before Task.Run, so only the query itself leaves the calling
        /// thread. A null result becomes an empty cache. Any failure, including the store id
        /// conversion, resets the cache to empty, zeroes the three counts and shows the empty-state
        /// image.
        /// </summary>
        private async Task LoadAllSevenDayOrdersAndCountsAsync()
        {
            try
            {
                var storeId = Global.UserInfo.user_info.storeId.ToLong();

                // 在后台线程执行耗时查询
                var result = await Task.Run(() =>
                {
                    return _orderPending.GetAllPendingOrders(storeId);
                });

                _allSevenDayOrders = result ?? new ObservableCollection<PendingOrderInfo>();

                // 在 UI 线程更新统计（虽然 OrderCount 和 ShowAllDefaultImage 修改的是绑定属性，但保持逻辑简单）
                OrderCount();
                // The image shows exactly when the whole cache is empty, since LastSevenDayCount
                // is the cache size.
                ShowAllDefaultImage = LastSevenDayCount == 0;
            }
            catch (Exception)
            {
                _allSevenDayOrders = new ObservableCollection<PendingOrderInfo>();
                ToDayCount = 0;
                YesterDayCount = 0;
                LastSevenDayCount = 0;
                ShowAllDefaultImage = true;
            }
        }
        /// <summary>
        /// Blocking form of the same query, with no exception handling of its own; only
        /// AutoRefreshOrderPayStatus calls it, inside its own try.
        /// </summary>
        private void QueryOrderList()
        {
            _allSevenDayOrders = _orderPending.GetAllPendingOrders(Global.UserInfo.user_info.storeId.ToLong());

            if (_allSevenDayOrders == null)
            {
                _allSevenDayOrders = new ObservableCollection<PendingOrderInfo>();
            }
        }

        /// <summary>
        /// Buckets by calendar date, not elapsed hours: an order created at 23:50 the previous day
        /// counts as yesterday even ten minutes later. The cache must be non-null here.
        /// </summary>
        private void OrderCount()
        {
            DateTime today = DateTime.Now.Date;
            var yesterday = today.AddDays(-1);

            ToDayCount = _allSevenDayOrders.Count(o => o.OrderCreateTime.Date == today);
            YesterDayCount = _allSevenDayOrders.Count(o => o.OrderCreateTime.Date == yesterday);

            // Total of the whole cache with no date filter, so it includes today's and yesterday's
            // orders.
            LastSevenDayCount = _allSevenDayOrders.Count;
        }
        /// <summary>
        /// Sums only the list currently shown, so the total follows the active filter: two orders
        /// of 12.50 and 7.50 give a count of 2 and a total of 20.00.
        /// </summary>
        private void UpdateSummary()
        {
            if (PendingOrderInfoList == null || PendingOrderInfoList.Count == 0)
            {
                PendingOrderCount = 0;
                TotalPendingAmount = 0;
                return;
            }

            PendingOrderCount = PendingOrderInfoList.Count;

            TotalPendingAmount = PendingOrderInfoList.Sum(o => o.ReceivableAmount);
        }

        private void LoadToDayOrders()
        {
            ToDayIsCheck = true;
            YesterDayIsCheck = false;
            LastSevenDayIsCheck = false;
            // Copies the matching orders into a new collection, so the visible list and the cache
            // are separate instances; this is why a successful refresh removes the order from
            // both.
            PendingOrderInfoList = new ObservableCollection<PendingOrderInfo>(
                (_allSevenDayOrders ?? new ObservableCollection<PendingOrderInfo>())
                    .Where(o => o.OrderCreateTime.Date == DateTime.Now.Date));
            UpdateSummary();
        }

        private void LoadYesterdayOrders()
        {
            ToDayIsCheck = false;
            YesterDayIsCheck = true;
            LastSevenDayIsCheck = false;
            // With no cached orders the check flags still switch, but the previous list and
            // summary stay on screen.
            if (_allSevenDayOrders == null || !_allSevenDayOrders.Any())
                return;

            PendingOrderInfoList =
                new ObservableCollection<PendingOrderInfo>(
                    _allSevenDayOrders.Where(o =>
                        o.OrderCreateTime.Date == DateTime.Now.Date.AddDays(-1)));
            UpdateSummary();
        }

        private void LoadLastSevenDayOrders()
        {
            ToDayIsCheck = false;
            YesterDayIsCheck = false;
            LastSevenDayIsCheck = true;
            // The list is the cache instance itself here, so removing an order from one also
            // removes it from the other.
            PendingOrderInfoList = _allSevenDayOrders;
            UpdateSummary();
        }

        /// <summary>
        /// Command handler, so it is async void; every exception is caught and logged, and the
        /// loading window closes in finally whether the query succeeds, fails or returns early.
        /// </summary>
        private async void RefreshOrder(PendingOrderInfo orderToRefresh)
        {
            try
            {
                _lsLogger.Info($"手动刷新订单[{orderToRefresh.PosOrder.OrderNo}]支付状态");
                LoadingWindowHelper.ShowLoading(RefreshString);
                await VerifyOrderStatus(orderToRefresh);
            }
            catch (Exception ex)
            {
                _lsLogger.Info($"手动刷新订单支付状态失败: {ex.Message}");
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }
        /// <summary>
        /// Returns null when offline (toast only if showToast) or when the order is null; otherwise
        /// returns the response of the last flow queried. Flows are tried in order, and the loop
        /// stops at the first flow whose result and return codes are both success, so a later flow
        /// is never queried after an earlier one succeeds.
        /// </summary>
        private async Task<ResponsePayDto?> VerifyOrderStatus(PendingOrderInfo orderToRefresh, bool showToast = true)
        {
            if (!GlobalData.Instance.IsOnline)
            {
                if (showToast)
                {
                    Toast.Show(Strings.OfflineNoRefresh, MessageBoxImage.None);
                }
                return null;
            }

            if (orderToRefresh == null)
            {
                return null;
            }

            ResponsePayDto? res = null;

            foreach (var flow in orderToRefresh.PosOrderFlow)
            {
                var queryPayOrder = new RequestQueryPay
                {
                    out_trade_no = flow.OutTradeNo,
                    terminal_time = flow.TraceTime,
                    terminal_trace = flow.TraceNo
                };

                // For the HUIBAO payment sign under the ZIZHUSAOFU app channel, the query sends
                // the trace number as out_trade_no.
                if (flow.PmSign.PmsignToPaymentType() == PmSignType.HUIBAO &&
                    GlobalData.Instance.CurAppType == global::Infrastructure.Enums.AppChannelType.ZIZHUSAOFU)
                {
                    queryPayOrder.out_trade_no = queryPayOrder.terminal_trace;
                }

                // Picks the query route: school payment by the flow's sign first, then the N7
                // route by order number, else the general query.
                if (flow.PmSign.IsSchoolPayPmsign())
                {
                    res = await _payService.GetSchoolOrderAsync(queryPayOrder,
                        _payService.GetThridPayContent(orderToRefresh.PosOrder.OrderNo));
                }
                else if (_payService.IsN7Order(orderToRefresh.PosOrder.OrderNo))
                {
                    res = await _payService.QueryPrePay(queryPayOrder);
                }
                else
                {
                    res = await _payService.QueryAsync(queryPayOrder);
                }

                // Both codes must be success; a null response or any other code moves on to the
                // next flow.
                if (res != null && res.result_code == PayResultCode.SUCCESS.GetCode()
                    && res.return_code == PayResultCode.SUCCESS.GetCode())
                {
                    // Only reached on success, so the database write here always records
                    // OrderSuccess.
                    UpdateDbOrderStatus(res.result_code, flow, res);
                    PendingOrderInfoList?.Remove(orderToRefresh);
                    // Removal from the cache, then the recount and resummary, keep the tab counts
                    // and totals in step with the removal.
                    _allSevenDayOrders.Remove(orderToRefresh);
                    OrderCount();
                    UpdateSummary();
                    break;
                }
            }

            return res;
        }

        /// <summary>
        /// Maps a result code to a stored status: an empty code or SUBMIT writes nothing,
        /// UNSUCCESSTOPAY writes OrderPayFailed, SUCCESS writes OrderSuccess, and any other code
        /// writes status 0.
        /// </summary>
        private void UpdateDbOrderStatus(string result, SymeDorOrderFlow orderToRefresh, ResponsePayDto responsePay)
        {
            if (result == PayResultCode.SUBMIT.GetCode() || string.IsNullOrEmpty(result))
            {
                return;
            }

            var orderStatus = 0;
            if (result == PayResultCode.UNSUCCESSTOPAY.GetCode())
            {
                orderStatus = (int)OrderStatusEnum.OrderPayFailed;
            }

            if (result == PayResultCode.SUCCESS.GetCode())
            {
                orderStatus = (int)OrderStatusEnum.OrderSuccess;
            }

            _orderPending.UpdateOrderFlow(orderToRefresh.OrderNo,
                orderToRefresh.Id, orderToRefresh.PayFlowNo, orderStatus, responsePay);
        }

        /// <summary>
        /// 自动刷新订单
        /// </summary>
        /// <returns></returns>
        public async Task AutoRefreshOrderPayStatus()
        {
            try
            {
                // Re-queries the store before checking so orders added since the last load are
                // included.
                this.QueryOrderList();
                // Iterates a copy because VerifyOrderStatus removes confirmed orders from the
                // cache during the loop, which would otherwise change the collection being
                // enumerated.
                ObservableCollection<PendingOrderInfo> OrderList =
                    new ObservableCollection<PendingOrderInfo>(this._allSevenDayOrders);

                if (OrderList != null && OrderList.Any())
                {
                    _lsLogger.Info("订单纠正自动刷新状态");
                    foreach (var item in OrderList)
                    {
                        // Orders are checked one at a time, each awaited, with toasts suppressed.
                        await VerifyOrderStatus(item, false);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure leaves an empty cache, so the counts and lists then show no orders
                // until the next load.
                _allSevenDayOrders = new ObservableCollection<PendingOrderInfo>();
            }
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new view instead of reusing an existing one on
            // each navigation here.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Releases the cache and list; the flag stays as it is, so a load still running
            // finishes and resets it normally.
            _allSevenDayOrders = null;
            PendingOrderInfoList = null;
        }
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
        }
    }
}
