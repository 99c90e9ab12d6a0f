/*
 * Drives the dialog that approves an after-sale refund for a take-out order. Navigation supplies
 * the refund order number, the source order number, the refund status and the amount, and it also
 * resets the print options the user can pick. Confirming sends the approval to the take-order
 * service. Without awaiting, it then refreshes both orders in local storage, may update the source
 * order's row in ls_order_take_view, and prints the chosen slips. The dialog closes itself and
 * publishes RefreshAfterOrderEvent so other views reload. The confirm path later reads the print
 * options, order numbers and RefundStatus that navigation sets.
 */
using Cashier.Common.Extens;
using Cashier.Common.Http;
using Cashier.Common.Toast;
using Infrastructure.Interfaces;
using Mapster;
using Newtonsoft.Json;
using Order.Core.Event;
using Order.Core.Interfaces;
using Order.Core.Models.TakeOrder.Request;
using Order.Core.Models.TakeOrder.Response;
using DBHelper = Order.Data.Helper.DBHelper;
using Order.Main.Models.Http.Response;
using Order.Main.Models.TakeOrder;
using Order.Main.Service;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Product.Core.Interfaces;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace Order.Main.ViewModels.TakeOrder
{
    /// <summary>
    /// Implements INavigationAware so Prism hands it the navigation parameters each time the dialog
    /// is shown.
    /// </summary>
    public class AfterSaleOrderApproveRefundViewModel : OrderBindableBase, INavigationAware
    {
        private AfterSaleOrderViewModel _vm;
        private ObservableCollection<TagLabel> _refundPrintTypes;
        /// <summary>
        /// Print options shown as toggle tags. Their Id, not their text, decides what
        /// UpdateOrderStatusAndPrint prints: "4" prints the refund order and "2" prints the source
        /// order.
        /// </summary>
        public ObservableCollection<TagLabel> RefundPrintTypes
        {
            get => _refundPrintTypes;
            set
            {
                if (object.Equals(_refundPrintTypes, value))
                {
                    return;
                }

                _refundPrintTypes = value;
                this.OnPropertyChanged("RefundPrintTypes");
            }
        }

        private string _amt;
        public string Amt
        {
            get => _amt;
            set
            {
                if (_amt != value)
                {
                    _amt = value;
                    OnPropertyChanged(nameof(Amt));
                }
            }
        }
        /// <summary>
        /// OrderNo is the order passed to AgreeAfterSale. ScrOrderNo is the source order whose
        /// local status is refreshed and which option "2" prints. RefundStatus is only compared
        /// against 2.
        /// </summary>
        public string OrderNo;
        public string ScrOrderNo;
        public int RefundStatus;

        private IRegionManager _regionManager;
        private ITakeOrderService _takeOrderService;
        ILsLogger _logger;
        private readonly INavRegionManager _navRegionManager;
        IEventAggregator _ea;
        private readonly TakeOrderPrintService _takeOrderPrintService;
        private readonly TakeOrderIotService _takeOrderIotService;
        private readonly DBHelper _dBHelper;

        public ICommand MouseDownCommand { get; }
        public ICommand CancelCommand { get; }
        public ICommand ConfirmRefundCommand { get; }
        public AfterSaleOrderApproveRefundViewModel(IRegionManager regionManager, ITakeOrderService takeOrderService, ILsLogger lsLogger, INavRegionManager navRegionManager, IEventAggregator ea,
            TakeOrderPrintService takeOrderPrintService, DBHelper dBHelper
            , TakeOrderIotService takeOrderIotService)
        {
            _regionManager = regionManager;
            _takeOrderService = takeOrderService;
            _logger = lsLogger;
            _navRegionManager = navRegionManager;
            _ea = ea;
            _takeOrderPrintService = takeOrderPrintService;
            _dBHelper = dBHelper;

            this.CancelCommand = new DelegateCommand<object>(CancelMethod);
            this.ConfirmRefundCommand = new DelegateCommand<object>(ConfirmRefund);

            MouseDownCommand = new DelegateCommand<object>(MouseDownMethod);
            _takeOrderIotService = takeOrderIotService;
        }
        /// <summary>
        /// Toggles one print option without touching the others, so any combination, including
        /// none, can be chosen.
        /// </summary>
        private void MouseDownMethod(object par)
        {
            if (par is TagLabel model)
            {
                model.IsSelected = !model.IsSelected;

            }
        }
        private void CancelMethod(object obj)
        {
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "AfterSaleOrderApproveRefundView");
        }
        /// <summary>
        /// This is an async void command handler, so no caller can observe its exceptions and they
        /// are caught here. The loading window is closed on each path and again in finally.
        /// </summary>
        private async void ConfirmRefund(object obj)
        {
            try
            {
                LoadingWindowHelper.ShowLoading("数据加载中...");
                
                var selectedPrintTypes = string.Join(",", RefundPrintTypes.Where(x => x.IsSelected));
                // The response carries the refund order's number in ActualData.order.orderNo, and
                // that number drives the local update and printing.
                AgreeAfterResp result = await _takeOrderService.AgreeAfterSale(OrderNo, selectedPrintTypes);
                if (!result.Success)
                {
                    LoadingWindowHelper.CloseLoading();
                    Toast.Show("操作失败", System.Windows.MessageBoxImage.None);
                    return;
                }
                LoadingWindowHelper.CloseLoading();
                Toast.Show("操作成功", System.Windows.MessageBoxImage.None);
                // Not awaited, so the dialog closes and the refresh event fires while local saving
                // and printing are still running. A null or empty order number in the response
                // skips that work entirely.
                UpdateOrderStatusAndPrint(result.ActualData?.order?.orderNo);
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
        /// Steps run in sequence: both local saves are awaited before the optional table update and
        /// the prints. Any exception stops the remaining steps and is logged with its message only.
        /// </summary>
        private async void UpdateOrderStatusAndPrint(string refundorderno)
        {
            if (!string.IsNullOrEmpty(refundorderno))
            {
                try
                {
                    await _takeOrderIotService.SaveLocalOrder(ScrOrderNo, false);//更新原订单状态
                    await _takeOrderIotService.SaveLocalOrder(refundorderno, false);//退款单更新订单状态
                    if (RefundStatus == 2)
                    {
                        // The update is built as SQL text, with single quotes in ScrOrderNo
                        // doubled so they stay inside the literal and the time formatted as
                        // yyyy-MM-dd HH:mm:ss. Zero affected rows, for example when the order has
                        // no row in the table, is only logged and printing still goes ahead.
                        if (_dBHelper.ExecuteNonQuery($" update ls_order_take_view set orderStatus=5, updateTime='{DateTime.Now.DateToString("yyyy-MM-dd HH:mm:ss")}' where orderNo='{ScrOrderNo?.Replace("'", "''")}';") == 0)
                        {
                            _logger.Info("同意售后更新接单表状态失败");
                        }
                    }
                    // Option "4" prints the refund order returned by the service and option "2"
                    // prints the source order. When both are selected, the refund order prints
                    // first.
                    if (RefundPrintTypes.Any(x => x.Id == "4" && x.IsSelected))
                    {
                        _logger.Info("打印退款单:" + refundorderno);
                        _takeOrderPrintService.PrinteTakeOutOrderByOrderNo(refundorderno);
                    }
                    if (RefundPrintTypes.Where(x => x.Id == "2" && x.IsSelected).Any())
                    {
                        _logger.Info("打印退款单:" + ScrOrderNo);
                        _takeOrderPrintService.PrinteTakeOutOrderByOrderNo(ScrOrderNo);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error($"Print:{ex.Message}");
                }
            }
        }

        /// <summary>
        /// Maps a cashier order-detail response into a TakeOrderDetailModel and returns null when
        /// the response or its ActualData is absent. Each detail list starts empty and stays empty
        /// when the matching source list is null.
        /// </summary>
        private TakeOrderDetailModel BuildPrintData(OrderCashierDetailResp result)
        {
            if (result is null || result.ActualData is null)
            {
                return null;
            }
            var tempdetail = new TakeOrderDetailModel();
            tempdetail.ProdDetailList = new List<ProdDetail>();
            tempdetail.RefundProdDetailList = new List<ProdDetail>();
            tempdetail.RefundPayFlowList = new List<RefundPayDetail>();
            tempdetail.OrderType = (int)Enums.OrderType.Sale;
            tempdetail.OrderNo = result.ActualData.orderNo;
            tempdetail.RefundStatus = result.ActualData.refundStatus;
            tempdetail.OrderStatus = result.ActualData.orderStatus;
            tempdetail.RecipientName = result.ActualData.recipientName;
            tempdetail.RecipientPhone = result.ActualData.recipientPhone;
            tempdetail.RecipientAddress = result.ActualData.recipientAddress;
            tempdetail.ReservationType = result.ActualData.reservationType;
            tempdetail.EstimateArrivalTime = result.ActualData.estimateArrivalTime;
            tempdetail.FoodType = result.ActualData.foodType;
            tempdetail.OrderTime = result.ActualData.orderTime;
            tempdetail.CompletedTime = result.ActualData.completedTime;
            tempdetail.PayTime = result.ActualData.payTime;
            // For the 立即送达 type, CalcOrderTime holds the whole minutes elapsed since orderTime,
            // truncated (37.8 minutes gives "37"). For 預定单 it is the raw orderTime, and any other
            // type leaves it unset. DateTime.Parse throws if orderTime cannot be parsed.
            if (tempdetail.ReservationType == (int)global::Order.Core.Enums.ReservationType.立即送达)
            {
                var span = (DateTime.Now - DateTime.Parse(result.ActualData.orderTime));
                tempdetail.CalcOrderTime = ((int)span.TotalMinutes).ToString();
            }
            else if (tempdetail.ReservationType == (int)global::Order.Core.Enums.ReservationType.预定单)
            {
                tempdetail.CalcOrderTime = result.ActualData.orderTime;
            }
            tempdetail.ProdNum = result.ActualData.prodNum;
            tempdetail.Memo = result.ActualData.memo;
            tempdetail.Amt = result.ActualData.receiveAmt;
            tempdetail.DiscAmt = result.ActualData.discAmt;
            tempdetail.DeliveryPaidAmt = result.ActualData.deliveryPaidAmt;
            tempdetail.PaidAmt = result.ActualData.paidAmt;
            tempdetail.CashierName = result.ActualData.cashierName;
            tempdetail.OutTradeNo = result.ActualData.outTradeNo;
            tempdetail.OrderChannel = result.ActualData.orderChannel;
            tempdetail.RecipientName = result.ActualData.recipientName;
            tempdetail.RecipientAddress = result.ActualData.recipientAddress;
            tempdetail.RecipientPhone = result.ActualData.recipientPhone;
            tempdetail.RecipientPhoneDesensitization = result.ActualData.recipientPhoneDesensitization;
            result.ActualData?.orderDetailCashiers?.ForEach(x =>
            {
                ProdDetail prodDetail = new ProdDetail();
                prodDetail.ProductName = x.productName;
                prodDetail.SaleQuantity = x.quantity;
                prodDetail.ProdPrice = x.prodPrice;
                prodDetail.WeightWay = 2;
                // Both the unit and paid amounts take the line's original subtotal, so no discount
                // is split across lines here.
                prodDetail.ProdUnitAmt = x.originalSubtotalAmt;
                prodDetail.ProdPaidAmt = x.originalSubtotalAmt;
                prodDetail.ProductSaleNo = x.productSaleNo;
                prodDetail.ProductId = x.productId.ToString();
                prodDetail.OrderProductNo = x.orderProductNo;
                prodDetail.SpecId = x.specId.ToString();
                tempdetail.ProdDetailList.Add(prodDetail);
            });
            // Refund lines mirror sale lines but carry no ProdPrice, and productId is assigned
            // directly instead of through ToString.
            result.ActualData?.refundDetailCashiers?.ForEach(x =>
            {
                ProdDetail refundProdDetail = new ProdDetail();
                refundProdDetail.ProductName = x.productName;
                refundProdDetail.SaleQuantity = x.quantity;
                refundProdDetail.WeightWay = 2;
                refundProdDetail.ProdUnitAmt = x.originalSubtotalAmt;
                refundProdDetail.ProdPaidAmt = x.originalSubtotalAmt;
                refundProdDetail.ProductSaleNo = x.productSaleNo;
                refundProdDetail.ProductId = x.productId;
                refundProdDetail.OrderProductNo = x.orderProductNo;
                refundProdDetail.SpecId = x.specId.ToString();
                tempdetail.RefundProdDetailList.Add(refundProdDetail);
            });
            result.ActualData?.refundPayDetails?.ForEach(x =>
            {
                RefundPayDetail refundPay = new RefundPayDetail();
                refundPay.payFlowNo = x.payFlowNo;
                refundPay.payTime = x.payTime;
                refundPay.refundedAmt = x.refundedAmt;
                refundPay.afterSalesStatus = x.afterSalesStatus;
                refundPay.storeProcessingUserName = x.storeProcessingUserName;
                refundPay.userApplyDescription = x.userApplyDescription;
                tempdetail.RefundPayFlowList.Add(refundPay);
            });

            tempdetail.RefundReason = result.ActualData.refundReason;
            return tempdetail;

        }

        /// <summary>
        /// Builds fresh tags on every navigation so choices from an earlier refund never carry
        /// over. The refund-order option (Id "4") starts selected and the source-order option does
        /// not.
        /// </summary>
        public void InitData()
        {
            RefundPrintTypes = new ObservableCollection<TagLabel>()
            {
                new(){ Id="4", Txt="退款单", IsVis=true, IsSelected=true },
                new(){Id="2", Txt="外卖单", IsVis=true}
            };
        }


        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Keys must match those the opening view passes. Amt is not read by the confirm path,
            // while the other three feed ConfirmRefund and UpdateOrderStatusAndPrint.
            OrderNo = navigationContext.Parameters.GetValue<string>("orderno");
            ScrOrderNo = navigationContext.Parameters.GetValue<string>("scrorderno");
            RefundStatus = navigationContext.Parameters.GetValue<int>("refundstatus");
            Amt = navigationContext.Parameters.GetValue<string>("amt");
            InitData();
        }

        /// <summary>
        /// Returning true makes Prism reuse this instance for every navigation to the view, which
        /// is why OnNavigatedTo resets the state each time.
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
