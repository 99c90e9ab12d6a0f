/*
 * Backs a payment-result message shown in the "MessageRegion" mask. Navigation parameters fill in
 * the order number, paid amount, item count and product list, and a five-second countdown then
 * closes the mask by itself. OnNavigatedTo fills the properties and starts the countdown.
 * OnCountdownElapsed runs on a timer thread and posts each step to the context captured at start,
 * while Close and OnNavigatedFrom stop the timer. ViewOrder closes the mask and switches the left
 * menu to the order list, filtered to today's POS orders for this order number.
 */
using Cashier.Common.Enums;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Core;
using Cashier.Core.ViewModel;
using Cashier.Main.Business.Menu;
using Cashier.Main.Mask;
using Order.Core.Event;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using System;
using System.Threading;
using System.Timers;
using System.Windows;

namespace Cashier.Main.ViewModels.Pay
{
    public class PaymentQRMessageViewModel : BindableBase, INavigationAware
    {
        private readonly IContainerProvider _containerProvider;

        private readonly IRegionManager _regionManager;

        private readonly IEventAggregator _eventAggregator;

        private NavManager _navManager;


        private System.Timers.Timer? _countdownTimer; // 倒计时定时器

        private SynchronizationContext? _syncContext; // 用于线程安全的上下文

        /// <summary>
        /// Seconds left before the mask closes; StopAndResetCountdown sets it back to 5.
        /// </summary>
        private int _second;

        public int Second
        {
            get => _second;
            set
            {
                if (_second == value) return;
                _second = value;
                RaisePropertyChanged(nameof(Second));
                // The command getters build a new DelegateCommand on every read, so these
                // notifications make bound controls fetch fresh instances.
                RaisePropertyChanged(nameof(CloseCommand));
                RaisePropertyChanged(nameof(ViewOrderCmd));
            }
        }

        private string _orderNo;

        public string OrderNo
        {
            get => _orderNo;
            set
            {
                if (string.Equals(_orderNo, value, StringComparison.Ordinal)) return;
                _orderNo = value;
                RaisePropertyChanged(nameof(OrderNo));
                // ViewOrderCmd is re-raised here too, so bindings pick up a new command object
                // once the order number changes.
                RaisePropertyChanged(nameof(ViewOrderCmd));
            }
        }
        private string _proPaidAmount;

        public string ProPaidAmount
        {
            get => _proPaidAmount;
            set
            {
                if (string.Equals(_proPaidAmount, value, StringComparison.Ordinal)) return;
                _proPaidAmount = value;
                RaisePropertyChanged(nameof(ProPaidAmount));
            }
        }
        private string _productTotalQuantity;

        public string ProductTotalQuantity
        {
            get => _productTotalQuantity;
            set
            {
                if (string.Equals(_productTotalQuantity, value, StringComparison.Ordinal)) return;
                _productTotalQuantity = value;
                RaisePropertyChanged(nameof(ProductTotalQuantity));
            }
        }
        private string _productList;

        public string ProductList
        {
            get => _productList;
            set
            {
                if (string.Equals(_productList, value, StringComparison.Ordinal)) return;
                _productList = value;
                RaisePropertyChanged(nameof(ProductList));
            }
        }

        private bool _isShowSecodVis;

        public bool IsShowSecodVis
        {
            get { return _isShowSecodVis; }
            set
            {
                if (_isShowSecodVis == value)
                {
                    return;
                }

                _isShowSecodVis = value;
                RaisePropertyChanged(nameof(IsShowSecodVis));
            }
        }

        private bool _isShowProduct;

        public bool IsShowProduct
        {
            get { return _isShowProduct; }
            set
            {
                if (_isShowProduct == value)
                {
                    return;
                }

                _isShowProduct = value;
                RaisePropertyChanged(nameof(IsShowProduct));
            }
        }

        public DelegateCommand CloseCommand => new(Close);
        public DelegateCommand ViewOrderCmd => new(ViewOrder);


        public PaymentQRMessageViewModel(IContainerProvider containerProvider,
          IRegionManager regionManager, NavManager navManager, IEventAggregator eventAggregator)
        {
            this._containerProvider = containerProvider;
            this._regionManager = regionManager;
            this._eventAggregator = eventAggregator; _navManager = navManager;

        }
        /// <summary>
        /// Stopping and detaching the timer first keeps it from ticking on after the mask is
        /// closed; as a side effect, Second is reset to 5.
        /// </summary>
        private void Close()
        {
            StopAndResetCountdown();
            _navManager.CloseMask("MessageRegion");
        }

        private void ViewOrder()
        {
            Close();
            // The filter covers the whole current day: for any date D, Start is D 00:00:00 and End
            // is D plus one day minus one second, which is D 23:59:59.
            var toOffLineOrderListModel = new ToOffLineOrderListModel
            {
                StartDateTime = DateTime.Now.Date.ToString("yyyy-MM-dd HH:mm:ss"),
                EndDateTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss"),
                PayStatusEnum = "ALL", // 支付状态
                PaySource = PaySource.POS,
                OrderNo = OrderNo, // 订单号
            };
            // The left navigation is resolved from the container and switched to the order menu
            // before the filter is published as JSON in SwitchOrderEvent, with 0 and null as the
            // other tuple items.
            var left = _containerProvider.Resolve<LeftNavigation>();
            left.NavatagionTo(MenuType.Order);
            //传值
            _eventAggregator.GetEvent<SwitchOrderEvent>().Publish((0,
                       toOffLineOrderListModel.ToJson(), null
                     ));

        }

        private void StopAndResetCountdown()
        {
            // Null means no countdown is running; the handler is detached before Dispose and the
            // field is cleared, so StartCountdown always creates a fresh timer.
            if (this._countdownTimer != null)
            {
                this._countdownTimer.Stop();
                this._countdownTimer.Elapsed -= OnCountdownElapsed;
                this._countdownTimer.Dispose();
                this._countdownTimer = null;
            }

            this.Second = 5;
        }

        private void StartCountdown()
        {
            // 停止并重置计时器
            this.StopAndResetCountdown();
            this.Second = 5;
            // 保存当前的上下文（UI线程上下文）
            this._syncContext = SynchronizationContext.Current;
            // Ticks every 1000 ms and repeats until stopped.
            this._countdownTimer = new System.Timers.Timer(1000);
            this._countdownTimer.Elapsed += OnCountdownElapsed;
            this._countdownTimer.AutoReset = true;
            this._countdownTimer.Start();
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the count and the close go through the captured
        /// context. Tracing from 5, ticks one to five bring Second to 0 and the sixth hides the
        /// seconds and calls Close, so the mask closes about six seconds after StartCountdown.
        /// </summary>
        private void OnCountdownElapsed(object sender, ElapsedEventArgs e)
        {
            this.IsShowSecodVis = true;
            // If StartCountdown ran on a thread with no synchronization context, the context is
            // null, every post is skipped, and the countdown neither advances nor closes the mask.
            this._syncContext?.Post(_ =>
            {
                if (this.Second > 0)
                {
                    this.Second--;
                }
                else
                {
                    this.IsShowSecodVis = false;
                    this.Close();
                }
            }, null);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Leaving the region stops the timer so it cannot keep ticking for a view that is no
            // longer shown.
            this.StopAndResetCountdown();
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The product list stays hidden unless a productList parameter arrives; each parameter
            // is optional, and a missing key leaves its property unchanged.
            IsShowProduct = false;
            if (navigationContext.Parameters.ContainsKey("orderNo"))
            {
                OrderNo = navigationContext.Parameters.GetValue<string>("orderNo");
            }
            if (navigationContext.Parameters.ContainsKey("proPaidAmount"))
            {
                var proPaidAmount = navigationContext.Parameters.GetValue<decimal>("proPaidAmount");
                // The amount is prefixed with the local currency symbol and trimmed to at most two
                // decimals: 12.50 gives 12.5, 12.00 gives 12, and 3.456 gives 3.46.
                ProPaidAmount = $"{Shared.Language.Strings.Strings.LocalCurrencySymbol}{proPaidAmount:0.##}";
            }
            if (navigationContext.Parameters.ContainsKey("productTotalQuantity"))
            {
                var productTotalQuantity = navigationContext.Parameters.GetValue<decimal>("productTotalQuantity");
                ProductTotalQuantity = $"{productTotalQuantity:0.##}";
            }
            if (navigationContext.Parameters.ContainsKey("productList"))
            {
                ProductList = navigationContext.Parameters.GetValue<string>("productList");
                IsShowProduct = true;
            }

            // Started last, after every property is set, so each navigation restarts the countdown
            // from 5.
            this.StartCountdown();
        }
    }
}
