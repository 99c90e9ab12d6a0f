/*
 * Drives the dialog that rejects an after-sale refund. Navigation supplies the order number and
 * resets a single-choice list of reasons along with an empty memo. Confirming joins the chosen
 * reason text with the memo and sends it through RejectAfterSale. On success it closes the dialog
 * and publishes RefreshAfterOrderEvent so listening views reload.
 */
using Cashier.Common.Toast;
using Infrastructure.Interfaces;
using Mapster;
using Order.Core.Event;
using Order.Core.Interfaces;
using Order.Core.Models.TakeOrder.Response;
using Order.Main.Models.TakeOrder;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Product.Core.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Order.Main.ViewModels.TakeOrder
{
    public class AfterSaleOrderRejectRefundViewModel : OrderBindableBase, INavigationAware
    {
        private AfterSaleOrderViewModel _vm;
        private ObservableCollection<TagLabel> _refundReasons;
        public ObservableCollection<TagLabel> RefundReasons
        {
            get => _refundReasons;
            set
            {
                if (object.Equals(_refundReasons, value))
                {
                    return;
                }

                _refundReasons = value;
                this.OnPropertyChanged("RefundReasons");
            }
        }

        /// <summary>
        /// Order number read from the "orderno" navigation parameter and passed unchanged to
        /// RejectAfterSale.
        /// </summary>
        public string OrderNo;
        private string _memo;
        public string Memo
        {
            get => _memo;
            set
            {
                if (_memo != value)
                {
                    _memo = value;
                    OnPropertyChanged(nameof(Memo));
                }
            }
        }
        IEventAggregator _ea;
        private IRegionManager _regionManager;
        private ITakeOrderService _takeOrderService;
        ILsLogger _logger;
        private readonly INavRegionManager _navRegionManager;
        public ICommand MouseDownCommand { get; }

        public ICommand CancelCommand { get; }
        public ICommand ConfirmRefundCommand { get; }
        public AfterSaleOrderRejectRefundViewModel(IEventAggregator ea, IRegionManager regionManager, ITakeOrderService takeOrderService, ILsLogger lsLogger, INavRegionManager navRegionManager)
        {
            _ea = ea;
            _regionManager = regionManager;
            _takeOrderService = takeOrderService;
            _logger = lsLogger;
            _navRegionManager = navRegionManager;

            this.CancelCommand = new DelegateCommand<object>(CancelMethod);
            this.ConfirmRefundCommand = new DelegateCommand<object>(ConfirmRefund);

            MouseDownCommand = new DelegateCommand<object>(MouseDownMethod);
        }
        /// <summary>
        /// Keeps at most one reason selected. Picking an unselected tag first clears every tag,
        /// while clicking the selected tag turns it off and leaves none selected.
        /// </summary>
        private void MouseDownMethod(object par)
        {
            if (par is TagLabel model)
            {
                if (!model.IsSelected)
                {
                    foreach (var item in RefundReasons)
                    {
                        item.IsSelected = false;
                    }
                }
                model.IsSelected = !model.IsSelected;

            }
        }
        private void CancelMethod(object obj)
        {
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "AfterSaleOrderRejectRefundView");
        }
        /// <summary>
        /// This is an async void command handler, so exceptions are caught here and shown as a
        /// toast. The loading window is closed on each path and again in finally.
        /// </summary>
        private async void ConfirmRefund(object obj)
        {
            try
            {
                LoadingWindowHelper.ShowLoading("数据加载中...");
                // Reasons are sent as their display text, not their Id. With 其他 selected and the
                // memo "late", the result is "其他。备注late". With nothing selected, only the memo
                // part remains.
                string rejectReason = string.Join(",", RefundReasons?.Where(x => x.IsSelected).Select(y => y.Txt));
                if (!string.IsNullOrEmpty(Memo))
                {
                    rejectReason = $"{rejectReason}。备注{Memo}";
                }
                // RejectAfterSale returns a plain success flag, so a failure shows a generic toast
                // and the dialog stays open for another try.
                var result = await _takeOrderService.RejectAfterSale(OrderNo, rejectReason);
                LoadingWindowHelper.CloseLoading();
                if (!result)
                {
                    Toast.Show("拒绝失败", System.Windows.MessageBoxImage.None);
                    return;
                }
                Toast.Show("操作成功", System.Windows.MessageBoxImage.None);
                CancelMethod(null);
                _ea.GetEvent<RefreshAfterOrderEvent>().Publish();
            }
            catch (Exception ex)
            {
                LoadingWindowHelper.CloseLoading();
                _logger.Error(ex, this.GetType().Name);
                Toast.Show(ex.Message ?? "", System.Windows.MessageBoxImage.None);
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// Resets on each navigation because the instance is reused. The first reason (Id "1")
        /// starts selected and the memo is cleared.
        /// </summary>
        public void InitData()
        {
            try
            {
                RefundReasons = new ObservableCollection<TagLabel>()
                {
                    new(){ Id="1", Txt="已和顾客电话沟通", IsVis=true, IsSelected=true },
                    new(){Id="2", Txt="商品正在配送中", IsVis=true},
                    new(){Id="3", Txt="其他", IsVis=true}
                };
                Memo = string.Empty;
            }
            catch (Exception e)
            {
                Toast.Show(e.Message, System.Windows.MessageBoxImage.None);
            }
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            OrderNo = navigationContext.Parameters.GetValue<string>("orderno");
            InitData();
        }

        /// <summary>
        /// Returning true makes Prism reuse this instance, so OnNavigatedTo must reset the reasons
        /// and memo each time.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
    }
}
