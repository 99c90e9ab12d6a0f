/*
 * Runs the take-out order refund screen. On navigation it loads the order's refundable products,
 * delivery fee and payment flows, then lets the operator choose products, reorder payment methods
 * and pick a reason. ValueChangedMethod does every recalculation: it totals the checked rows, adds
 * the delivery fee only when the whole refundable amount is chosen, and splits the total across
 * payment rows in list order. Confirm checks the input and builds one request. That request goes
 * through a password dialog or through the refund API with polling. FinalOperation then updates
 * status, points and printing, closes the region and disposes.
 */
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Util;
using Cashier.Common.Toast;
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Windows;
using Infrastructure.Interfaces;
using Member.Share.Event;
using Newtonsoft.Json;
using Order.Core.Models;
using Order.Core.Models.Response;
using Order.Core.Models.TakeOrder.Response;
using Order.Main.Models.Entities;
using Order.Main.Models.Http.Request;
using Order.Main.Models.Http.Response;
using Order.Main.Models.TakeOrder;
using Order.Main.RegionManager;
using Order.Main.Service;
using Order.Service;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Product.Core.Interfaces;
using Prism.Mvvm;
using Shared.Language.Helper;
using System.Globalization;
using RefundPayDetail = Order.Main.Models.Http.Request.RefundPayDetail;
using TakeRefundPayDetail = Order.Core.Models.TakeOrder.Response.RefundPayDetail;

namespace Order.Main.ViewModels.TakeOrder
{
    /// <summary>
    /// Prism passes the order number in OnNavigatedTo and calls OnNavigatedFrom on leaving. Dispose
    /// is also called directly by the cancel path and the successful-refund path.
    /// </summary>
    public class TakeOrderRefundViewModel : OrderViewModelBase, INavigationAware, IDisposable
    {
        private readonly OrderDetailsService _orderDetailsService;
        private readonly OrderService _orderService;

        private readonly IRegionManager _regionManager;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Taken from the "OrderNo" navigation parameter. FinalOperation writes it back into the
        /// request, and PrintTakeoutOrder prints by it.
        /// </summary>
        private string _orderNo;
        private readonly ILsLogger _logger;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Set by GetRefundOrderInfo and set to null by Dispose. ValueChangedMethod and
        /// BuildRequeset dereference it, so they must only run after a successful load.
        /// </summary>
        private RefundInfoResp _refundInfoResp;
        private readonly IProductStockService _productStockService;
        private readonly TakeOrderService _takeOrderService;
        private readonly AppOrderService _appOrderService;
        private readonly IContainerProvider _containerProvider;
        private readonly TakeOrderPrintService _takeOrderPrintService;
        private TakeOrderDetailModel _orderDetail;

        /// <summary>
        /// Only SearchOrderDetail assigns this. It is null while that query runs, and it stays null
        /// when the query does not succeed.
        /// </summary>
        public TakeOrderDetailModel OrderDetail
        {
            get => _orderDetail;
            set
            {
                if (Equals(_orderDetail, value))
                    return;
                _orderDetail = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gives read-only access to the injected region manager.
        /// </summary>
        public IRegionManager TRegionManager => _regionManager;

        public TakeOrderRefundViewModel(
            IRegionManager regionManager, IDialogService dialogService,
            OrderDetailsService orderDetailsService, ILsLogger logger, OrderService orderService,
            IEventAggregator eventAggregator, IProductStockService productStockService,
            TakeOrderService takeOrderService, AppOrderService appOrderService,
            IContainerProvider containerProvider, TakeOrderPrintService takeOrderPrintService)
        {
            _regionManager = regionManager;
            _dialogService = dialogService;
            _orderDetailsService = orderDetailsService;
            _orderService = orderService;
            _logger = logger;
            _eventAggregator = eventAggregator;
            _productStockService = productStockService;
            _takeOrderService = takeOrderService;
            _appOrderService = appOrderService;
            _containerProvider = containerProvider;
            _takeOrderPrintService = takeOrderPrintService;
            // Commands are built once here. ShowTipCommand and RefundDescCommand are the
            // exceptions: their getters create their own.
            InitCommand();
        }

        private DelegateCommand _cancelCommand;

        public DelegateCommand CancelCommand
        {
            get => _cancelCommand;
            set
            {
                if (Equals(_cancelCommand, value))
                    return;
                _cancelCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A new command object is built on every read of this property. The tip describes the
        /// split that ValueChangedMethod performs: the first payment row covers as much as it can,
        /// and later rows make up the rest.
        /// </summary>
        public ICommand ShowTipCommand => new DelegateCommand(() =>
        {
            CyMessageBox.Show("退款信息", CyMessageBoxButton.OKCancel, "确认", new CyMessagePart
            {
                Text = "若首个退款方式的付款金额足以覆盖全部退款金额，则直接进行退还，若不足，则依次从其他支付方式中补足退款金额。",
                Color = CustomBrushes.Color333
            });
        });

        /// <summary>
        /// Closes TakeOrderRefundView in MainSecondRegion, then disposes, which also publishes the
        /// CloseReasonMask message.
        /// </summary>
        private void CancelMethod()
        {
            RegionManagerHelper.CloseRegion(_regionManager, "MainSecondRegion", "TakeOrderRefundView");
            Dispose();
        }

        private DelegateCommand<RefundTakeProductDetailModel> _checkedCommand;

        public DelegateCommand<RefundTakeProductDetailModel> CheckedCommand
        {
            get => _checkedCommand;
            set
            {
                if (Equals(_checkedCommand, value))
                    return;
                _checkedCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Toggles the row, then recomputes IsAllChecked over every row, disabled ones included.
        /// The delivery-fee row starts unchecked and AllCheckedMethod skips it, so while that row
        /// exists IsAllChecked ends false after any toggle. Totals are recalculated at the end.
        /// </summary>
        private void CheckedMethod(RefundTakeProductDetailModel model)
        {
            model.IsChecked = !model.IsChecked;

            if (DetailModels.All(t => t.IsChecked))
            {
                IsAllChecked = true;
            }
            else
            {
                IsAllChecked = false;
            }
            ValueChangedMethod();
        }

        private DelegateCommand _allCheckedCommand;

        public DelegateCommand AllCheckedCommand
        {
            get => _allCheckedCommand;
            set
            {
                if (Equals(_allCheckedCommand, value))
                    return;
                _allCheckedCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Copies the current IsAllChecked value onto enabled rows only, so the disabled
        /// delivery-fee row keeps its unchecked state. Totals are then recalculated.
        /// </summary>
        private void AllCheckedMethod()
        {
            foreach (var item in DetailModels)
            {
                if (!item.IsEnabled) continue;
                item.IsChecked = IsAllChecked;
            }
            ValueChangedMethod();
        }

        private DelegateCommand<MoneyDragModel> _moveDown;

        public DelegateCommand<MoneyDragModel> MoveDown
        {
            get => _moveDown;
            set
            {
                if (Equals(_moveDown, value))
                    return;
                _moveDown = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Swaps a payment row with the one below it. Example: [A(1), B(2), C(3)] moving A gives
        /// B.No=1, removes A, sets A.No=2 and inserts it at index 1, giving [B, A, C]. The last row
        /// is ignored through its IsEnableDown flag.
        /// </summary>
        private void MoveDownMethod(MoneyDragModel model)
        {
            if (!model.IsEnableDown)
                return;
            var belowModel = MoneyDrags.FirstOrDefault(t => t.No == model.No + 1);
            if (belowModel == null)
                return;
            // Both rows may have sat at an edge before the swap, so their inner-side flags are
            // opened here. ChangedMoneyMove then closes the flags of whichever rows now sit first
            // and last.
            belowModel.IsEnableDown = true;
            model.IsEnableUp = true;

            // No is 1-based and mirrors the list position, so the row numbered No sits at index
            // No-1. Renumbering before the reinsert keeps the numbers and the positions in step.
            belowModel.No--;
            MoneyDrags.Remove(model);
            model.No++;
            MoneyDrags.Insert(model.No - 1, model);
            ChangedMoneyMove();

            // A new list reference makes the setter's Equals check fail, so it raises
            // PropertyChanged for MoneyDrags and ShowMoneyList. The in-place Remove and Insert on
            // a List raise nothing.
            MoneyDrags = new List<MoneyDragModel>(MoneyDrags);

            // The order decides which payment row is filled first, so amounts are redistributed
            // after every move.
            ValueChangedMethod();
        }

        private DelegateCommand<MoneyDragModel> _moveUp;

        public DelegateCommand<MoneyDragModel> MoveUp
        {
            get => _moveUp;
            set
            {
                if (Equals(_moveUp, value))
                    return;
                _moveUp = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Mirror of MoveDownMethod. Example: [A(1), B(2), C(3)] moving C gives B.No=3, removes C,
        /// sets C.No=2 and inserts it at index 1, giving [A, C, B]. The first row is blocked by its
        /// IsEnableUp flag.
        /// </summary>
        private void MoveUpMethod(MoneyDragModel model)
        {
            if (!model.IsEnableUp)
                return;
            var aboveModel = MoneyDrags.FirstOrDefault(t => t.No == model.No - 1);
            if (aboveModel == null)
                return;
            aboveModel.IsEnableUp = true;
            model.IsEnableDown = true;

            aboveModel.No++;
            MoneyDrags.Remove(model);
            model.No--;
            MoneyDrags.Insert(model.No - 1, model);
            ChangedMoneyMove();

            MoneyDrags = new List<MoneyDragModel>(MoneyDrags);

            ValueChangedMethod();
        }

        private DelegateCommand _valueChangedCommand;

        public DelegateCommand ValueChangedCommand
        {
            get => _valueChangedCommand;
            set
            {
                if (Equals(_valueChangedCommand, value))
                    return;
                _valueChangedCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Sums ReturnAmount and quantity over checked rows. A weighed row (WeightWay 1) counts as
        /// one item whatever its ReturnNum. Reads _refundInfoResp, so it needs a loaded response.
        /// MoneyDrags may be null, and then no amounts are distributed.
        /// </summary>
        private void ValueChangedMethod()
        {
            decimal returnAmt = 0;
            decimal returnCount = 0;
            if (DetailModels != null)
            {
                foreach (var item in DetailModels)
                {
                    if (!item.IsChecked)
                        continue;
                    if (item.WeightWay == 1)
                        returnCount += 1;
                    else
                        returnCount += item.ReturnNum;
                    returnAmt += item.ReturnAmount;
                }
            }
            // 总退款金额需要把配送费给加上
            if (Amt == _refundInfoResp.CbDeliveryPaidAmt.ToDecimal() + returnAmt)
            {
                // The delivery fee is refunded only when the products chosen plus the fee equal
                // Amt. Example: Amt 100, fee 10 and chosen products 90 give a total of 100 and
                // DeliveryAmt 10. Chosen products of 60 give a total of 60 and DeliveryAmt 0.
                returnAmt = Amt;
                DeliveryAmt = _refundInfoResp.CbDeliveryPaidAmt.ToDecimal();
            }
            else
            {
                DeliveryAmt = 0;
            }
            // The total shown and sent includes the delivery fee when it was matched above.
            TotolAmount = returnAmt;
            TotalCount = returnCount;

            if (MoneyDrags != null)
            {
                // With several rows, each takes the smallest of its MaxAmount and what is left, in
                // list order. Example: rows capped at 60 and 50 with 100 to refund give 60, then
                // 40. With 60 to refund they give 60, then 0, because the comparison is strict.
                if (MoneyDrags.Count > 1)
                {
                    foreach (var item in MoneyDrags)
                    {
                        if (returnAmt > item.MaxAmount)
                        {
                            item.Amount = item.MaxAmount;
                            returnAmt -= item.MaxAmount;
                        }
                        else
                        {
                            item.Amount = returnAmt;
                            returnAmt = 0;
                        }
                    }
                }
                else
                {
                    // A single payment row receives the full total without being checked against
                    // its MaxAmount.
                    MoneyDrags[0].Amount = returnAmt;
                }
            }
        }

        private DelegateCommand<string> _reasonCommand;

        public DelegateCommand<string> ReasonCommand
        {
            get => _reasonCommand;
            set
            {
                if (Equals(_reasonCommand, value))
                    return;
                _reasonCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// When the "other" entry is chosen, Reason takes the text already typed, which may be
        /// empty. Any other choice clears OtherReason so that stale text cannot be sent.
        /// </summary>
        private void ReasonMethod(string reason)
        {
            if (reason == OtherReasonMsg)
            {
                IsOtherReason = true;
                Reason = otherReason; // 其他理由时:去掉内容（双向绑定textbox显示的内容为otherReason）
            }
            else
            {
                IsOtherReason = false;
                OtherReason = ""; // 非其他理由时：OtherReason为空
                Reason = reason; // 记录选择的退款理由
            }
        }

        private DelegateCommandAsync _confirmCommand;

        /// <summary>
        /// 确认
        /// </summary>
        public DelegateCommandAsync ConfirmCommand
        {
            get => _confirmCommand;
            set
            {
                if (Equals(_confirmCommand, value))
                    return;
                _confirmCommand = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Validates the input, confirms, then routes the request. The member refresh events below
        /// run only when the try block finishes without an early return or an exception.
        /// </summary>
        private async Task ConfirmMethod()
        {
            // Blocks a second confirm while an awaited refund is still running.
            if (_isRefunding)
                return;
            _isRefunding = true;
            try
            {

                // 1. 商品校验
                if (DetailModels == null || !DetailModels.Any())
                {
                    Toast.ShowTwo("至少选择一个商品", MessageBoxImage.None);
                    return;
                }

                // 2. 检查是否有退款数量不为0的商品（预校验）
                var hasValidReturnProduct = DetailModels.Where(t => t.IsChecked).Sum(t => t.ReturnNum) != 0;
                // The first check only needs the list to be non-empty. This one needs the
                // ReturnNum values of the checked rows to sum to something other than zero.
                if (!hasValidReturnProduct)
                {
                    Toast.Show("至少选择一个商品", MessageBoxImage.None);
                    return;
                }

                // 3. 退货拒绝理由校验
                if (IsOtherReason && string.IsNullOrEmpty(OtherReason))
                {
                    Toast.Show("请补充详细拒绝理由", MessageBoxImage.None);
                    return;
                }

                // Typed text wins when the "other" reason is active. BuildRequeset repeats this
                // choice for RefundReason.
                var reasonText = IsOtherReason && !string.IsNullOrEmpty(OtherReason) ? OtherReason : Reason;
                if (string.IsNullOrEmpty(reasonText))
                {
                    Toast.Show("请选择退款原因", MessageBoxImage.None);
                    return;
                }


                // Shows TotolAmount to two decimals. Cancelling leaves before any request is
                // built.
                if (CyMessageBox.Show("确认退款吗?", CyMessageBoxButton.OKCancel, "确认", new CyMessagePart
                {
                    Text = $"退款金额：¥{TotolAmount:0.00}{"\r\n退款金额将退回至原支付账户"}",
                    Color = CustomBrushes.Color666
                }) == false)
                {
                    return;
                }

                // Builds the request once, including a new refund order number. The same object is
                // passed through the password dialog, the refund call, polling and FinalOperation.
                var request = BuildRequeset();

                // 校验退款流水是否包含网络收款方式
                bool isNetworkPay = false;
                if (this.MoneyDrags != null)
                {
                    // Checks every payment row, including rows whose split amount is zero.
                    isNetworkPay = MoneyDrags.Any(pay => pay.PmSign.PmsignToPaymentType().IsNetWorkPay());
                }

                // A password check is needed when either the business permission or the server
                // setting turns refund verification on, and a network payment is present.
                if ((Global.CurBusinessPermission.RefundVerification == "1" || GlobalData.Instance.serverSetting?.refundVerifyStatus == 1) && isNetworkPay)
                {
                    var drResult = ButtonResult.None;
                    var jsonData = JsonConvert.SerializeObject(request);
                    var parameters = new DialogParameters();
                    parameters.Add("jsondata", jsonData);//订单退款方式退款--传退款详情

                    // Prism's ShowDialog is modal, so the callback has set drResult by the time
                    // the next line runs.
                    _dialogService.ShowDialog("OrderRefundPwdCheckView", parameters, dr => drResult = dr.Result);
                    // Only OK goes on. This branch calls FinalOperation without calling
                    // OrderRefund itself; the dialog receives the whole request as JSON under
                    // "jsondata".
                    if (drResult != ButtonResult.OK)
                    {
                        return;
                    }
                    //退款操作
                    await FinalOperation(request);

                }
                else
                {
                    // Refund catches its own exceptions, so the member refresh events are still
                    // published after a failed refund on this path.
                    await Refund(request);
                }
            }
            finally
            {
                // Runs on every exit, including the validation returns and exceptions from
                // FinalOperation on the verification path.
                _isRefunding = false;
            }

            _eventAggregator.GetEvent<OnRefresMemberEvent>().Publish();
            _eventAggregator.GetEvent<OnRefreshMemberInfoEvent>().Publish();
        }

        /// <summary>
        /// Maps the current screen state to a RefundRequest. Amounts are sent as strings from
        /// decimal.ToString. MemberPhone is not set here.
        /// </summary>
        private RefundRequest BuildRequeset()
        {
            // Each call generates a new refund order number, so a repeat confirm never reuses one.
            var refundOrderNo = OrderNoHelper.BuildOrderNo(MiveDorSaleOrderType.OrHM);

            RefundRequest request = new RefundRequest()
            {
                OrderNo = _orderNo,
                UserId = Global.UserInfo.userId,
                RefundOrderNo = refundOrderNo,
                RefundPaidAmt = TotolAmount.ToString(),
                OrderPaidAmt = _refundInfoResp.PaidAmt.ToDecimal().ToString(),
                RefundReason = IsOtherReason && !string.IsNullOrEmpty(OtherReason) ? OtherReason : Reason,
                RefundType = IsReturn ? "0" : "1",
                PhoneId = "",
                AuthCode = "",
                RefundPayDetail = new List<RefundPayDetail>(),
                RefundProdList = new List<RefundProduct>()
            };

            // 加载退款商品
            foreach (var item in DetailModels)
            {
                // 如果商品未选中或者商品退款数量为0，则禁止选择退款
                if (item.IsChecked && item.ReturnNum != 0)
                {
                    // Only checked rows with a non-zero quantity are sent. The unchecked
                    // delivery-fee row never appears here; its amount goes through
                    // DeliveryPaidAmt.
                    request.RefundProdList.Add(new RefundProduct()
                    {
                        RefundPaidAmount = item.ReturnAmount.ToString(),
                        RefundQuantity = item.ReturnNum.ToString(),
                        ProductId = item.ProductId,
                        ProductSaleNo = item.ProductSaleNo,
                        WeightWay = item.WeightWay
                    });
                }
            }
            // Non-zero only when ValueChangedMethod matched a full refund.
            request.DeliveryPaidAmt = DeliveryAmt.ToString();

            //退款支付方式
            foreach (var item in MoneyDrags)
            {
                // Rows that the split left at zero are dropped. Example: rows capped at 60 and 50
                // with a 50 refund send only the first row.
                if (item.Amount == 0)
                    continue;
                // Each payment row gets its own new terminal trace number as PayFlowNo.
                request.RefundPayDetail.Add(new RefundPayDetail
                {
                    PayType = item.PayType,
                    RefundAmt = item.Amount.ToString(),
                    PmSign = item.PmSign,
                    PayFlowNo = OrderNoHelper.BuildTerminalTrace(MiveDorSaleOrderType.OrHM)
                });
            }

            return request;
        }

        /// <summary>
        /// 退款
        /// </summary>
        private async Task Refund(RefundRequest request)
        {
            // The loading window wraps the API call. FinalOperation runs inside this try, so
            // anything it throws after a successful refund also ends in the request-exception
            // toast below.
            try
            {
                LoadingWindowHelper.ShowLoading("");
                var result = await _orderDetailsService.OrderRefund(request);
                LoadingWindowHelper.CloseLoading();
                if (result != null && result.Success)
                {
                    await FinalOperation(request);

                }
                else
                {
                    // A missing result, an empty message or "系统异常" is treated as an unknown outcome. In that case
                    // the refund number is looked up before failure is reported. Any other message
                    // is shown as it is.
                    if (result == null || string.IsNullOrEmpty(result.Message) || result.Message == "系统异常")
                    {
                        // 接口超时或系统异常，查询订单进行验证
                        LoadingWindowHelper.ShowLoading("");
                        // Polls for the refund order number that was just sent. A true result
                        // counts the refund as done.
                        var retryResult = await RetryQueryOrderAsync(request);
                        LoadingWindowHelper.CloseLoading();
                        if (retryResult)
                        {
                            await FinalOperation(request);
                        }
                        else
                        {
                            // Uses "refund failed" when there is no message to show.
                            Toast.Show(!string.IsNullOrEmpty(result?.Message) ? result.Message : "退款失败",
                                MessageBoxImage.None);
                        }
                    }
                    else
                    {
                        Toast.Show(!string.IsNullOrEmpty(result?.Message) ? result.Message : "退款失败", MessageBoxImage.None);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, the loading window is closed and a toast is shown.
                _logger.Error($"退款失败，失败原因：{ex.Message}");
                LoadingWindowHelper.CloseLoading();
                Toast.Show("退款请求异常，请核实退款状态", MessageBoxImage.None);
            }
        }

        /// <summary>
        /// 查询订单
        /// </summary>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        private async Task SearchOrderDetail(string orderNo)
        {
            // Clears the old detail first so bindings show nothing during the query. An exception
            // is rethrown to the caller after the finally block closes the loading window.
            OrderDetail = null;
            try
            {
                var result = await _takeOrderService.GetOrderDetailAsync(orderNo);
                // Both Success and a non-null payload are needed. Otherwise OrderDetail stays
                // null.
                if (result.Success && result.ActualData != null)
                {
                    TakeOrderDetailModel tempdetail = new TakeOrderDetailModel();
                    tempdetail.ProdDetailList = new List<ProdDetail>();
                    tempdetail.RefundProdDetailList = new List<ProdDetail>();
                    tempdetail.RefundPayFlowList = new List<TakeRefundPayDetail>();

                    tempdetail.OrderType = (int)Enums.OrderType.Sale;
                    tempdetail.OrderNo = orderNo;
                    tempdetail.RefundStatus = result.ActualData.refundStatus;
                    tempdetail.OrderStatus = result.ActualData.orderStatus;
                    tempdetail.RecipientName = result.ActualData.recipientName;
                    tempdetail.RecipientPhone = result.ActualData.recipientPhone;
                    tempdetail.RecipientAddress = result.ActualData.recipientAddress;
                    tempdetail.ReservationType = result.ActualData.reservationType;
                    tempdetail.EstimateArrivalTime = result.ActualData.estimateArrivalTime;
                    tempdetail.FoodType = result.ActualData.foodType;
                    tempdetail.OrderSource = result.ActualData.orderSource;
                    tempdetail.OrderTime = result.ActualData.orderTime;
                    tempdetail.CompletedTime = result.ActualData.completedTime;
                    tempdetail.PayTime = result.ActualData.payTime;
                    // 即时配送订单：实时计算分钟
                    if (tempdetail.ReservationType == (int)global::Order.Core.Enums.ReservationType.立即送达)
                    {
                        // For immediate delivery, CalcOrderTime is the whole minutes since the
                        // order time. Example: ordered 25 minutes 40 seconds ago gives "25".
                        // DateTime.Parse throws on text it cannot read, and that exception
                        // propagates.
                        TimeSpan timeCalc = DateTime.Now - DateTime.Parse(result.ActualData.orderTime);
                        tempdetail.CalcOrderTime = ((int)timeCalc.TotalMinutes).ToString();
                    }
                    // 预约配送订单：直接使用订单时间
                    else if (tempdetail.ReservationType == (int)global::Order.Core.Enums.ReservationType.预定单)
                    {
                        // Reservation orders keep the raw order time text. Other reservation types
                        // leave CalcOrderTime unset.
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

                    // 写入用户信息
                    tempdetail.RecipientName = result.ActualData.recipientName;
                    tempdetail.RecipientAddress = result.ActualData.recipientAddress;
                    tempdetail.RecipientPhone = result.ActualData.recipientPhone;
                    tempdetail.RecipientPhoneDesensitization = result.ActualData.recipientPhoneDesensitization;

                    // A missing product, refund or pay-flow list leaves the matching list empty
                    // rather than null.
                    result.ActualData?.orderDetailCashiers?.ForEach(x =>
                     {
                         ProdDetail detail = new ProdDetail();

                         detail.ProductName = x.productName;
                         detail.SaleQuantity = x.quantity;
                         detail.ProdPrice = x.prodPrice;
                         detail.WeightWay = 2; // 因为新API的数据结构性质，所以这里赋值为2进行乘法，把数量乘为1，核心计算都已经在后端计算出数值了
                         detail.ProdUnitAmt = x.originalSubtotalAmt;
                         detail.ProdPaidAmt = x.originalSubtotalAmt;
                         detail.ProductSaleNo = x.productSaleNo;
                         detail.ProductId = x.productId.ToString();
                         detail.OrderProductNo = x.orderProductNo;
                         detail.SpecId = x.specId.ToString();
                         tempdetail.ProdDetailList.Add(detail);
                     });

                    result.ActualData?.refundDetailCashiers?.ForEach(x =>
                    {
                        ProdDetail detail = new ProdDetail();
                        detail.ProductName = x.productName;
                        detail.SaleQuantity = x.quantity;
                        detail.WeightWay = 2; // 因为新API的数据结构性质，所以这里赋值为2进行乘法，把数量乘为1，核心计算都已经在后端计算出数值了
                        detail.ProdUnitAmt = x.originalSubtotalAmt;
                        detail.ProdPaidAmt = x.originalSubtotalAmt;
                        detail.ProductSaleNo = x.productSaleNo;
                        detail.ProductId = x.productId;
                        detail.OrderProductNo = x.orderProductNo;
                        detail.SpecId = x.specId.ToString();
                        tempdetail.RefundProdDetailList.Add(detail);
                    });

                    result.ActualData?.refundPayDetails?.ForEach(x =>
                    {
                        TakeRefundPayDetail detail = new TakeRefundPayDetail();

                        detail.payFlowNo = x.payFlowNo;
                        detail.payTime = x.payTime;
                        detail.refundedAmt = x.refundedAmt;
                        detail.afterSalesStatus = x.afterSalesStatus;
                        detail.storeProcessingUserName = x.storeProcessingUserName;
                        detail.userApplyDescription = x.userApplyDescription;

                        tempdetail.RefundPayFlowList.Add(detail);
                    });

                    tempdetail.RefundReason = result.ActualData.refundReason;
                    OrderDetail = tempdetail;
                }
                else
                {
                    OrderDetail = null;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// 退款成功相关操作
        /// </summary>
        /// <param name="request"></param>
        private async Task FinalOperation(RefundRequest request)
        {
            // The success toast comes before the follow-up calls, so it shows even if one of them
            // later fails.
            Toast.Show("退款成功");

            // 退款接口返回的时间格式是：2023-10-09 23:13:25:293，不是DateTime格式，所以这里手动格式声明
            string format = "yyyy-MM-dd HH:mm:ss:fff";
            string refundTime = null;
            // RefundOrderNo is parsed with the format above. On success it is rewritten as
            // yyyyMMddHHmmssfff, and the parsed time feeds the receipt. If parsing fails, the
            // time string stays null and the number is sent unchanged.
            if (DateTime.TryParseExact(request.RefundOrderNo, format, null, DateTimeStyles.None, out DateTime parsedDateTime))
            {
                refundTime = $"{parsedDateTime.ToString("yyyy-MM-dd HH:mm")}(系统时间)";

                request.RefundOrderNo = parsedDateTime.ToString("yyyyMMddHHmmssfff");
            }
            
            // The request's order number is set again from _orderNo before logging and the
            // follow-up calls.
            request.OrderNo = _orderNo;
            // The follow-up calls are awaited one by one: status update, optional take-out print,
            // points record, refund order request, optional refund receipt, points calculation.
            // None is caught here, so an exception stops the rest and reaches the caller.
            _logger.PrintConfiguration("退款请求开始", request);

            // 退款仅退货，targetFlag等于3
            await _takeOrderService.RefundOnlyUpdateOrderStatus(request.OrderNo, 3);
            // 打印外卖订单
            if (IsPrintTakeoutOrder)
                PrintTakeoutOrder();
            // 退款时写入会员积分记录
            await _orderService.RefundCreatePointsRecord(request.OrderNo, request.RefundOrderNo, request.RefundPaidAmt);

            // 请求退款订单
            var refundResult = await _orderDetailsService.RefundOrderRequest(request);

            // 打印退款订单
            if (IsPrintRefund)
            {
                PrintRefundOrderReq printRefundOrderReq = new PrintRefundOrderReq();
                // A null result or payload gives an empty payload. refundTime stays null when the
                // refund number did not parse.
                printRefundOrderReq.ActualData = refundResult?.ActualData ?? new PrintRefundOrderReq.ActualDataInfo();
                printRefundOrderReq.ActualData.refundTime = refundTime; //退菜时间,用退菜订单号解析到的时间
                
                bool bl = await _takeOrderPrintService.PrintRefundTakeOutReceipt(new PrintOrderReq()
                {
                    ReportType = "print",
                    orderNo = request.OrderNo,
                    orderDetails = JsonConvert.SerializeObject(printRefundOrderReq, Formatting.None),
                    printNum = 1
                },printRefundOrderReq.ActualData); 
                // Records the print outcome: 0 when the receipt printed, 1 otherwise.
                await _takeOrderService.UpdateOrderRefundStatus(request.OrderNo, bl ? 0 : 1);
            }

            //非会员且整单退款、获取码表中积分规则:OrEA[R1.1]
            if (string.IsNullOrWhiteSpace(request.MemberPhone) && request.RefundPaidAmt == request.OrderPaidAmt)
            {
                // Runs only when the request has no member phone and the refund and paid amount
                // strings are identical, so equal values written differently do not match.
                await _orderService.RefundCalMemberPoints(request.OrderNo, request.RefundOrderNo);
            }

            // Closes the view and disposes only after every follow-up call has completed.
            RegionManagerHelper.CloseRegion(_regionManager, "MainSecondRegion", "TakeOrderRefundView");
            Dispose();
        }

        /// <summary>
        /// 外卖订单打印
        /// </summary>
        private void PrintTakeoutOrder()
        {
            // Prints only on a partial refund. Example: Amt 100 with TotolAmount 60 prints; a full
            // 100 refund does not.
            if (this.Amt != TotolAmount)
            {
                _takeOrderPrintService.PrinteTakeOutOrderByOrderNo(this._orderNo, false);
            }
        }

        /// <summary>
        /// 重试查询接口
        /// </summary>
        public async Task<bool> RetryQueryOrderAsync(RefundRequest request, int maxRetries = 3, int initialDelayMs = 200)
        {
            // Tries up to maxRetries times. A successful query with rows returns true. A
            // successful query with no rows returns false at once, without retrying. Failed
            // queries and exceptions are retried.
            int retryCount = 0;
            int delayMs = initialDelayMs;

            while (retryCount < maxRetries)
            {
                try
                {
                    var result = await _appOrderService.GetServiceOrder(request.RefundOrderNo);

                    if (result != null && result.Success)
                    {
                        // Needs a non-null payload with a non-empty orderDetailNewList. A null
                        // list throws inside the try and counts as a failed attempt.
                        if (result.ActualData != null && result.ActualData.orderDetailNewList.Any())
                        {
                            return true;
                        }
                        else
                        {
                            _logger?.Info($"未查询订单[{request.RefundOrderNo}]的数据，当前订单退货/退款失败");
                            Toast.Show("退款失败", MessageBoxImage.None);
                            return false;
                        }
                    }
                    else
                    {
                        var message = $"查询订单[{request.RefundOrderNo}]失败，错误信息: {result.Message}";
                        _logger?.Info(message);
                        // Only the final failed attempt raises the warning notice. Earlier
                        // failures are only logged.
                        if (retryCount == maxRetries - 1)
                        {
                            await _containerProvider.Resolve<IWaringNotice>().NoticeMSgAsync(message, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The attempt number in the log is 1-based.
                    _logger?.Error(ex, $"第{retryCount + 1}次查询订单[{request.RefundOrderNo}]时发生异常");
                }

                retryCount++;

                // With the defaults (3 tries, 200 ms) the wait happens only once, after the first
                // attempt. delayMs never changes, so there is no growing delay.
                if (retryCount < maxRetries - 1)
                {
                    await Task.Delay(delayMs);
                }
            }

            // Reached only after every attempt failed or threw.
            _logger?.Info($"经过{maxRetries}次重试，仍未查询到订单[{request.RefundOrderNo}]的数据");
            return false;
        }

        /// <summary>
        /// Created on first access and cached, so every binding gets the same instance.
        /// </summary>
        public ICommand RefundDescCommand
        {
            get
            {
                if (_refundDescCommand == null)
                {
                    _refundDescCommand = new DelegateCommand(RefundDesc);
                }
                return _refundDescCommand;
            }
        }

        private DelegateCommand _refundDescCommand;

        private void RefundDesc()
        {
            CyMessageBox.Show("退款规则", CyMessageBoxButton.OK, "知道了", new CyMessagePart
            {
                Text = "1.商品：商品可退款金额是按照订单优惠活动等比计算得出。",
                Color = CustomBrushes.Color666
            });
        }

        /// <summary>
        /// 退款商品列表
        /// </summary>
        private List<RefundTakeProductDetailModel> _detailModels;

        /// <summary>
        /// Also raises ShowNoResult, which depends on this list. Clearing the list in place raises
        /// neither notice.
        /// </summary>
        public List<RefundTakeProductDetailModel> DetailModels
        {
            get { return _detailModels; }
            set
            {
                if (Equals(_detailModels, value))
                    return;
                _detailModels = value;
                OnPropertyChanged(nameof(ShowNoResult));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 是否显示无搜索内容
        /// </summary>
        public bool ShowNoResult => DetailModels == null || DetailModels.Count == 0;

        /// <summary>
        /// 总退款
        /// </summary>
        private decimal _totolAmount;

        /// <summary>
        /// Includes the delivery fee when ValueChangedMethod matched a full refund. It is shown in
        /// the confirm prompt and sent as RefundPaidAmt.
        /// </summary>
        public decimal TotolAmount
        {
            get { return _totolAmount; }
            set
            {
                if (decimal.Equals(_totolAmount, value))
                    return;
                _totolAmount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 退款配送费
        /// </summary>
        private decimal _deliveryAmt;

        /// <summary>
        /// Either the server's refundable delivery fee or 0, as set by ValueChangedMethod.
        /// </summary>
        public decimal DeliveryAmt
        {
            get { return _deliveryAmt; }
            set
            {
                if (decimal.Equals(_deliveryAmt, value))
                    return;
                _deliveryAmt = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 全选
        /// </summary>
        private bool _isAllChecked;

        public bool IsAllChecked
        {
            get => _isAllChecked;
            set
            {
                if (_isAllChecked == value) return;
                _isAllChecked = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 退款支付方式
        /// </summary>
        private List<MoneyDragModel> _moneyDrags;

        /// <summary>
        /// Position in this list is refund priority. The setter compares references, so the move
        /// methods assign a new list to notify.
        /// </summary>
        public List<MoneyDragModel> MoneyDrags
        {
            get { return _moneyDrags; }
            set
            {
                if (Equals(_moneyDrags, value))
                    return;
                _moneyDrags = value;
                OnPropertyChanged(nameof(ShowMoneyList));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 退款订单打印
        /// </summary>
        private bool _isPrintRefund;

        /// <summary>
        /// Every change is saved through the order details service, including the default applied
        /// in OnNavigatedTo.
        /// </summary>
        public bool IsPrintRefund
        {
            get { return _isPrintRefund; }
            set
            {
                if (_isPrintRefund == value)
                    return;
                _isPrintRefund = value;
                OnPropertyChanged();
                _orderDetailsService.SaveRetundBuuton(value);
            }
        }

        /// <summary>
        /// 打印外卖订单
        /// </summary>
        private bool _isPrintTakeoutOrder;

        /// <summary>
        /// Without the RefundPrintTA resource the value stays as it was and no change is raised.
        /// </summary>
        public bool IsPrintTakeoutOrder
        {
            get { return _isPrintTakeoutOrder; }
            set
            {
                if (_isPrintTakeoutOrder == value)
                    return;

                if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.RefundPrintTA, true)) return;

                _isPrintTakeoutOrder = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 退款理由
        /// </summary>
        private string _reason;

        public string Reason
        {
            get
            {
                return _reason;
            }
            set
            {
                if (string.Equals(_reason, value, StringComparison.Ordinal))
                {
                    return;
                }

                _reason = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 显示补充理由
        /// </summary>
        private bool _isOtherReason;

        public bool IsOtherReason
        {
            get { return _isOtherReason; }
            set
            {
                if (_isOtherReason == value)
                    return;
                _isOtherReason = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 补充理由
        /// </summary>
        private readonly string OtherReasonMsg = "其他";
        private string otherReason;

        /// <summary>
        /// Accepts at most 49 characters. Longer text is ignored without a change notice.
        /// </summary>
        public string OtherReason
        {
            get
            {
                return otherReason;
            }
            set
            {
                if (string.Equals(otherReason, value, StringComparison.Ordinal))
                {
                    return;
                }

                if (value.Length < 50)
                {
                    otherReason = value;
                    OnPropertyChanged();
                }
            }
        }

        //是否退货
        private bool _isReturn;

        /// <summary>
        /// Maps to RefundType: true sends "0", false sends "1".
        /// </summary>
        public bool IsReturn
        {
            get { return _isReturn; }
            set
            {
                if (_isReturn == value)
                    return;
                _isReturn = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 是否显示退款支付方式
        /// </summary>
        public bool ShowMoneyList => MoneyDrags != null && MoneyDrags.Count > 1;

        private decimal _totalCount;

        /// <summary>
        /// Sum of checked quantities, with each weighed row counted as one.
        /// </summary>
        public decimal TotalCount
        {
            get => _totalCount;
            set
            {
                if (decimal.Equals(_totalCount, value))
                    return;
                _totalCount = value;
                OnPropertyChanged();
            }
        }

        private decimal _amt;

        /// <summary>
        /// The server's refundable total, CbRefundPaidAmt. ValueChangedMethod compares against it
        /// to detect a full refund, and PrintTakeoutOrder to detect a partial one.
        /// </summary>
        public decimal Amt
        {
            get => _amt;
            set
            {
                if (decimal.Equals(_amt, value))
                    return;
                _amt = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Re-entry guard for ConfirmMethod, reset in its finally block.
        /// </summary>
        public bool _isRefunding;

        /// <summary>
        /// Rebuilt by LoadDefaultRefundReasons for each loaded order.
        /// </summary>
        private ObservableCollection<RefundReason> _refundReasons;

        public ObservableCollection<RefundReason> RefundReasons
        {
            get => _refundReasons;
            set
            {
                if (Equals(_refundReasons, value))
                    return;
                _refundReasons = value;
                OnPropertyChanged();
            }
        }

        private RefundReason _selectedReason;

        /// <summary>
        /// 选中的退款原因
        /// </summary>
        public RefundReason SelectedReason
        {
            get => _selectedReason;
            set
            {
                if (Equals(_selectedReason, value))
                    return;
                _selectedReason = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// One selectable reason. IsChecked marks the default first entry.
        /// </summary>
        public class RefundReason
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public bool IsChecked { get; set; }
        }

        /// <summary>
        /// 退款表单
        /// </summary>
        private void InitCommand()
        {
            CancelCommand = new DelegateCommand(CancelMethod);
            CheckedCommand = new DelegateCommand<RefundTakeProductDetailModel>(CheckedMethod);
            MoveDown = new DelegateCommand<MoneyDragModel>(MoveDownMethod);
            MoveUp = new DelegateCommand<MoneyDragModel>(MoveUpMethod);
            ValueChangedCommand = new DelegateCommand(ValueChangedMethod);
            AllCheckedCommand = new DelegateCommand(AllCheckedMethod);
            ReasonCommand = new DelegateCommand<string>(ReasonMethod);
            ConfirmCommand = new DelegateCommandAsync(ConfirmMethod);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new view and view model for each navigation
            // instead of reusing this one.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            Dispose();
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Defaults for a new screen. IsPrintRefund takes the global print-return default.
            IsAllChecked = true;
            IsReturn = true;
            IsPrintRefund = Global.IsDefaultPrintReturn;

            _orderNo = navigationContext.Parameters.GetValue<string>("OrderNo");
            if (!string.IsNullOrWhiteSpace(_orderNo))
            {
                // Not awaited: loading runs in the background, and errors are logged inside
                // GetRefundOrderInfo.
                GetRefundOrderInfo(_orderNo);
            }
        }


        /// <summary>
        /// OrderStatus "4" selects the five-reason list; any other status selects the six-reason
        /// list. Both end with the "other" entry that ReasonMethod checks for. The first entry
        /// becomes Reason.
        /// </summary>
        private void LoadDefaultRefundReasons(bool isCompleted)
        {
            if (isCompleted)
            {
                RefundReasons = new ObservableCollection<RefundReason>
                {
                    new RefundReason { Id = 1, Name = "已与顾客电话沟通", IsChecked = true },
                    new RefundReason { Id = 2, Name = "配送超时" },
                    new RefundReason { Id = 3, Name = "商品发漏了/发错了" },
                    new RefundReason { Id = 4, Name = "商品损坏" },
                    new RefundReason { Id = 5, Name = OtherReasonMsg }
                };
            }
            else
            {
                RefundReasons = new ObservableCollection<RefundReason>
                {
                    new RefundReason { Id = 1, Name = "已与顾客电话沟通", IsChecked = true },
                    new RefundReason { Id = 2, Name = "没有骑手接单" },
                    new RefundReason { Id = 3, Name = "已打烊" },
                    new RefundReason { Id = 4, Name = "商品缺货" },
                    new RefundReason { Id = 5, Name = "配送超时" },
                    new RefundReason { Id = 6, Name = OtherReasonMsg }
                };
            }

            // 设置默认理由
            Reason = RefundReasons[0].Name;
        }



        /// <summary>
        /// A non-empty Item2 is an error message that stops loading. A null Item1 means the order
        /// was not found. Without a product array, the rows and payment lists stay unset, but Amt,
        /// totals and reasons are still set.
        /// </summary>
        private async Task GetRefundOrderInfo(string orderNo)
        {
            if (string.IsNullOrWhiteSpace(orderNo))
                return;
            try
            {
                LoadingWindowHelper.ShowLoading("");
                var refundResult = await this._orderDetailsService.GetRefundOrderInfo(orderNo, false);
                LoadingWindowHelper.CloseLoading();
                if (!string.IsNullOrEmpty(refundResult.Item2))
                {
                    Toast.Show(refundResult.Item2, MessageBoxImage.None);
                    return;
                }

                this._refundInfoResp = refundResult.Item1;
                if (this._refundInfoResp == null)
                {
                    Toast.Show("订单不存在", MessageBoxImage.None);
                }
                else
                {
                    if (_refundInfoResp.ProdDetailArray != null)
                    {
                        #region 产品列表信息

                        var detailModels = new List<RefundTakeProductDetailModel>();
                        foreach (var item in _refundInfoResp.ProdDetailArray)
                        {
                            // Every product starts checked, with its full refundable quantity as
                            // ReturnNum.
                            detailModels.Add(new RefundTakeProductDetailModel
                            {
                                // 可退款金额
                                CbRefundPaidAmount = item.CbRefundPaidAmount.ToDecimal(),
                                // 已支付金额
                                PaidAmount = item.PaidAmount.ToDecimal(),
                                // 可退款数量
                                CbRefundQuantity = item.CbRefundQuantity.ToDecimal(),
                                ParentId = item.ParentId,
                                ProductId = item.ProductId,
                                ProductImgUrl = item.ProductImgUrl,
                                ProductName = item.ProductName,
                                ProductSaleNo = item.ProductSaleNo,
                                ProductType = item.ProductType,
                                Quantity = item.Quantity.ToDecimal(),
                                // 称重类型
                                WeightWay = item.WeightWay.ToInt(),
                                SaleQuantity = item.SaleQuantity.ToDecimal(),
                                ProdPrice = item.ProdPrice.ToDecimal(),
                                // 退款数量
                                ReturnNum = item.CbRefundQuantity.ToDecimal(),
                                // 复选框
                                IsChecked = true,
                                // 复选框是否禁用
                                IsEnabled = true
                            });
                        }
                        #endregion

                        #region 配送费

                        // A non-zero refundable delivery fee adds a disabled, unchecked row. Its
                        // ProductId holds a notice text, and its amount reaches the total through
                        // the Amt match rather than the checked sum.
                        if (!string.IsNullOrEmpty(this._refundInfoResp.CbDeliveryPaidAmt) && _refundInfoResp.CbDeliveryPaidAmt.ToDecimal() != decimal.Zero)
                        {
                            detailModels.Add(new RefundTakeProductDetailModel
                            {
                                CbRefundPaidAmount = this._refundInfoResp.CbDeliveryPaidAmt.ToDecimal(),
                                PaidAmount = this._refundInfoResp.CbDeliveryPaidAmt.ToDecimal(),
                                CbRefundQuantity = 1,
                                ParentId = "",// 父级产品Id
                                ProductId = "全额退款完成后，配送费将自动原路退还",
                                ProductImgUrl = "",
                                ProductName = "配送费",
                                ProductSaleNo = "配送费",
                                Quantity = 1,
                                SaleQuantity = 1,
                                ReturnNum = 1,
                                IsChecked = false,
                                IsEnabled = false
                            });
                        }
                        #endregion

                        this.DetailModels = detailModels;

                        #region 支付方式
                        var moneyDrags = new List<MoneyDragModel>();
                        int number = 1;
                        // Rows are numbered from 1 in server order. Amount and MaxAmount both
                        // start at the refundable amount, before ValueChangedMethod splits the
                        // total.
                        foreach (var item in _refundInfoResp.PayFlowList)
                        {
                            moneyDrags.Add(new MoneyDragModel
                            {
                                No = number,
                                PmSign = item.PmSign,   // 交易方式
                                PayFlowNo = item.PayFlowNo, // 支付单号【扫呗流水号】
                                Name = LocalizationHelper.GetString(item.PayName),//item.PayName 支付方式名称
                                Amount = item.RefundableAmt.ToDecimal(),
                                MaxAmount = item.RefundableAmt.ToDecimal(),//item.RefundableAmt 可退款金额
                                PayType = item.PayType  // 支付方式
                            });
                            number++;
                        }

                        this.MoneyDrags = moneyDrags;
                        ChangedMoneyMove();
                        #endregion
                    }

                    // Setting Amt before ValueChangedMethod lets the first recalculation detect a
                    // full refund.
                    this.Amt = _refundInfoResp.CbRefundPaidAmt.ToDecimal();
                    this.ValueChangedMethod();

                    LoadDefaultRefundReasons(_refundInfoResp.OrderStatus == "4");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "查询退款单异常");
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }

        // 价格下拉框限制
        private void ChangedMoneyMove()
        {
            // Closes upward movement for the first row and downward movement for the last. With
            // one row, both directions are closed.
            if (this.MoneyDrags != null && this.MoneyDrags.Count > 0)
            {
                this.MoneyDrags[0].IsEnableUp = false;
                this.MoneyDrags.Last().IsEnableDown = false;
            }
        }

        /// <summary>
        /// Publishes CloseReasonMask, drops the refund response and empties both lists in place.
        /// Any later call that reads _refundInfoResp needs a new load.
        /// </summary>
        public void Dispose()
        {
            _eventAggregator.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.CloseReasonMask));
            _refundInfoResp = null;
            MoneyDrags?.Clear();
            DetailModels?.Clear();


            GC.Collect();
        }
    }
}
