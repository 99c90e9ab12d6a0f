/*
 * Displays a finished payment. On navigation it reads the PayResultObj parameter, shows its
 * payment lines, nets tendered amounts against change into ActualAmount, picks a title and starts
 * a countdown. The page closes through Stop, which is reached three ways: the countdown running
 * out after GlobalObject.SaleConfig.PaySuccessSecond seconds, CloseCommand, or a
 * ClosePayResultEvent published elsewhere. Stop and OnNavigatedFrom share the _cts token source
 * and the event subscription. Both cancel and drop the token and remove the handler, so a later
 * timeout or event no longer reaches a page that has gone.
 */
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Model;
using Cashier.Core.Event;
using Cashier.Device.CustomerShow;
using Cashier.Infrastructure.Global;
using Cashier.Main.Mask;
using Cashier.Model.Order;
using Cashier.Model.Pay;
using Cashier.Model.Pay.Item;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Cashier.Main.ViewModels.Pay.PayResult
{
    /// <summary>
    /// 收款结果视图
    /// </summary>
    public class PayResultViewModel : MiveDorViewModelBase, INavigationAware
    {
        #region 字段
        private readonly IEventAggregator _eventAggregator;

        private readonly IContainerProvider _containerProvider;
        
        /// <summary>
        /// Token source for the running countdown. It is null before the first visit and after Stop
        /// or OnNavigatedFrom, and LoadData replaces it.
        /// </summary>
        private CancellationTokenSource _cts;
        private readonly IRegionManager _regionManager;


        #region ActualAmount

        private decimal _actualAmount;

        public decimal ActualAmount
        {
            get { return _actualAmount; }
            set
            {
                if (decimal.Equals(_actualAmount, value))
                {
                    // Early out: nothing to change.
                    return;
                }

                this.SetProperty(ref _actualAmount, value);
            }
        }

        #endregion

        #region IsPrimary

        private bool _isPrimary;

        public bool IsPrimary
        {
            get { return _isPrimary; }
            set
            {
                if (_isPrimary == value)
                {
                    // Early out: nothing to change.
                    return;
                }

                this.SetProperty(ref _isPrimary, value);
            }
        }

        #endregion

        #region MainTitle

        private string _mainTitle;

        public string MainTitle
        {
            get { return _mainTitle; }
            set
            {
                if (string.Equals(_mainTitle, value, StringComparison.Ordinal))
                {
                    // Early out: nothing to change.
                    return;
                }

                this.SetProperty(ref _mainTitle, value);
                // CloseCommand builds a new DelegateCommand on every read, so raising its change
                // here makes bindings fetch a fresh command whenever the title changes.
                OnPropertyChanged(nameof(CloseCommand));
            }
        }

        #endregion

        #region PayTypeItem

        private ObservableCollection<PayResultItem> _paytypeItem;

        public ObservableCollection<PayResultItem> PayTypeItem
        {
            get { return _paytypeItem; }
            set
            {
                if (Equals(_paytypeItem, value))
                {
                    // Early out: nothing to change.
                    return;
                }

                this.SetProperty(ref _paytypeItem, value);
            }
        }

        #endregion

        #region isOffLineOrder

        private bool isOffLineOrder;

        public bool IsOffLineOrder
        {
            get { return isOffLineOrder; }
            set
            {
                if (isOffLineOrder == value)
                {
                    // Early out: nothing to change.
                    return;
                }

                this.SetProperty(ref isOffLineOrder, value);
            }
        }

        #endregion
        #endregion
        #region 属性

        public DelegateCommand CloseCommand => new DelegateCommand(Close);
        #endregion
        #region 构造
        /// <summary>
        /// 收款结果视图构造
        /// </summary>
        /// <param name="containerProvider">容器提供器</param>
        /// <param name="regionManager">区域管理</param>
        /// <param name="eventAggregator">事件聚合</param>
        public PayResultViewModel(IContainerProvider containerProvider, IRegionManager regionManager, IEventAggregator eventAggregator):base(regionManager)
        {
            _regionManager = regionManager;
            _containerProvider = containerProvider;
            _eventAggregator = eventAggregator;
        }
        #endregion
        #region 开启关闭计时
        //开启计时
        private async void LoadData()
        {
            _cts = new CancellationTokenSource();
            try
            {
                // With PaySuccessSecond at 5, the page closes about five seconds after it appears
                // unless the token is cancelled first. Cancelling throws TaskCanceledException,
                // which the empty catch below swallows, so a manual close ends the countdown
                // quietly.
                await Task.Delay(TimeSpan.FromSeconds(GlobalObject.SaleConfig.PaySuccessSecond), _cts.Token);
                // Stop touches UI objects, so it runs through the application dispatcher on the UI
                // thread.
                await Application.Current.Dispatcher.InvokeAsync(Stop);
            }
            catch (TaskCanceledException)
            {
                
            }
        }
        private void Close()
        {
            Stop();
        }
        //关闭计时
        public void Stop()
        {
            // Cancel comes before Dispose so the pending delay in LoadData ends by exception
            // rather than calling Stop later. The null-conditional calls let Stop run when no
            // countdown exists.
            _cts?.Cancel();
            _cts?.Dispose();
            _cts = null;
            // Removes the handler added in OnNavigatedTo, so further ClosePayResultEvent
            // publications no longer call Close on this instance.
            _eventAggregator.GetEvent<ClosePayResultEvent>().Unsubscribe(Close);

            Application.Current.Dispatcher.Invoke(() =>
            {

                // Clears the customer-facing display to 0.00, then asks NavManager to close
                // PayResultView inside PayResultRegion.
                CustomerShowUtils.Instance.DisplayDataAsync(CustomerDisplayType.Clear, "0.00");
                _containerProvider.Resolve<NavManager>().CloseNavMaskHostRegion("PayResultRegion", "PayResultView", false);
            });
            
            // Offline orders always get a fixed title, so the main screen is told to clear only
            // when no title was set, for example an online result whose own MainTitle was empty.
            if (string.IsNullOrEmpty(MainTitle))
            {
                _eventAggregator.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.ClearMain));
            }
        }
        #endregion
        #region 导航时实现方法
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Each showing of the page listens for the close event until Stop or OnNavigatedFrom removes the handler.
            _eventAggregator.GetEvent<ClosePayResultEvent>().Subscribe(Close);
            var paresult = navigationContext.Parameters["PayResultObj"] as PayResultObject;

            // Without a result object, the subscription above stays and no countdown starts, so
            // the page closes through CloseCommand or the event, not by timeout.
            if (paresult == null)
            {
                return;
            }

            PayTypeItem = paresult.PayResultItems;

            // Lines flagged IsChangeAmount are change handed back; the rest were tendered. For
            // example, cash 100 plus a change line of 20 gives ActualAmount 80, and an empty
            // collection gives 0.
            var tenderedAmount = (from o in PayTypeItem where o.IsChangeAmount == false select o.Amount).Sum();

            var changeAmount = (from o in PayTypeItem where o.IsChangeAmount == true select o.Amount).Sum();

            ActualAmount = tenderedAmount - changeAmount;
            IsPrimary = paresult.IsPrimary;
            IsOffLineOrder = paresult.IsOfflineOrder;
            
            // Offline orders ignore the supplied MainTitle and use a fixed title, which also stops
            // Stop from publishing ClearMain.
            if (paresult.IsOfflineOrder)
            {
                MainTitle = "已收为离线订单";
            }
            else
            {
                MainTitle = paresult.MainTitle;
            }
            // The countdown starts only after every bound value is set. LoadData is not awaited,
            // so OnNavigatedTo returns at once.
            LoadData();
        }

        /// <summary>
        /// Returning true makes Prism reuse this instance for later navigations, so each visit
        /// overwrites the previous values.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Leaving by navigation cleans up the event handler and countdown as Stop does, but
            // does not close the region, clear the customer display or publish ClearMain.
            _eventAggregator.GetEvent<ClosePayResultEvent>().Unsubscribe(Close);
            _cts?.Cancel();
            _cts?.Dispose();
            _cts = null;
        }
        #endregion
    }
}
