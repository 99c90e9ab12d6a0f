/*
 * Drives the store order list screen: it keeps one shared filter request, fills a paged order list
 * from the local order store or from the server, and shows summary figures and the detail of the
 * checked order with its refund, print, share-pay and copy actions. The date menu, the order
 * source choice, the filter view and share-pay jumps all write into that request, and the
 * SelectDate and SelectedOrderSources setters start a search unless _isInit or isToFrom holds them
 * back. OnNavigatedTo subscribes to refresh events, loads lookup lists and runs the first search;
 * OnNavigatedFrom unsubscribes. Each search clears the list, refreshes statistics, loads the first
 * page, checks the first row if there is one and loads its detail, and scrolling near the bottom
 * appends further pages.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Event;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Common.Services;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Cashier.Dtos.Order;
using Cashier.UIPro.Windows;
using Infrastructure;
using Infrastructure.DTO.Promotion;
using Infrastructure.Interfaces;
using Mapster;
using Newtonsoft.Json;
using Order.Core.Event;
using Order.Core.Interfaces;
using Order.Main.Business;
using Order.Main.Events;
using Order.Main.Http;
using Order.Main.Models.Entities;
using Order.Main.Models.Http.Request;
using Order.Main.Models.Http.Response;
using Order.Main.Models.StoreOrder;
using Order.Main.OrderConsts;
using Order.Main.Service;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Printer.Core.Interface;
using Shared.Language.Strings;
using Shared.Util.Helper;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Order.Main.ViewModels
{
    /// <summary>
    /// Prism creates a fresh instance for each navigation because IsNavigationTarget returns false,
    /// so the lists, filter and event subscriptions set up in the constructor and OnNavigatedTo
    /// start anew every time the view is shown.
    /// </summary>
    public class StoreOrderViewModel : OrderBindableBase,INavigationAware
    {
        private readonly ILsLogger _logger;
        private readonly OrderDetailsService _orderDetailsService;
        private readonly OrderPrintService _orderPrintService;
        private readonly IRegionManager _regionManager;
        private readonly IDialogService _dialogService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IPrinterModulsService _printerModulsService;
        private readonly IAppOrderService _appOrderService;
        /// <summary>
        /// Page size for local paging and for the local last-page test; a local page that returns
        /// fewer than 20 rows marks the list as ended.
        /// </summary>
        private  readonly int _pageSize = 20;
        /// <summary>
        /// One-based page number used only by the local query path. ClearOrderModels resets it to 1
        /// and each local page load advances it, while the server path pages by StartId instead.
        /// </summary>
        private int _pageIndex = 1;
        private StoreOrderModel _dataModel;
        /// <summary>
        /// Captured from the latest scroll event so SearchOrder can jump back to the top after a
        /// new search; it stays null until the list has been scrolled once.
        /// </summary>
        private ScrollViewer _scrollViewer;
        /// <summary>
        /// False during the first search after navigation, so no no-orders toast appears on entry;
        /// OnNavigatedTo sets it to true after that search and OnNavigatedFrom clears it again.
        /// </summary>
        private bool _isLoading = false;
        /// <summary>
        /// While true, the SelectDate and SelectedOrderSources setters update state without
        /// starting a search. It is true from construction, set again at the start of OnNavigatedTo
        /// and cleared at its end.
        /// </summary>
        private bool _isInit = true;
        /// <summary>
        /// Navigation parameter key under which ViewShareCode passes the amount to collect.
        /// </summary>
        public const string SharePayAmount = "SharePayAmount";
        /// <summary>
        /// Set by QueryOffLineOrderList when a jump filters on the LcPay sign, which lets
        /// OnFilterApplied search even during initialisation; ResetFilterMethod clears it.
        /// </summary>
        public bool isSharePayPaySource = false;
        /// <summary>
        /// While true, changing SelectedOrderSources does not search on its own and OnFilterApplied
        /// always searches, so a filter set from code leaves the search to OnFilterApplied.
        /// </summary>
        public bool isToFrom = false;

        /// <summary>
        /// Pay method choices for the filter view; starts with a single all entry with code "0",
        /// and GetPayMethods appends the server list after it when online.
        /// </summary>
        private ObservableCollection<EnumResp> payMethods = new ()
        {
            new ()
            {
                Code = "0",
                Name = OrderConst.All
            }
        };

        private List<CashierResp> cashierTypes = new ();
        private DateTime _endDateTime;
        private DateTime _startDateTime;
        /// <summary>
        /// Summary figures shown above the list, kept as display strings; OrderStatus fills them
        /// with two decimals, and ClearOrderModels puts OrderNum and PaidAmt back to "0".
        /// </summary>
        private string _orderNum = "0";
        private string _paidAmt = "0";
        private string _netRevenuesAmt = "0";
        private bool _isFilterActive;
        private BitmapImage _refundImage;
        /// <summary>
        /// The one request object every query reads. The filter view, date menu, order source and
        /// SearchOrder all write into this same instance, so a value set in one place, such as
        /// CashierId, stays in later searches until the object is replaced.
        /// </summary>
        private OpenOrderManageListReq _currentFilterRequest;
        private string _dateRange;
        private ObservableCollection<OrderModel> orderModels = new ();
        private ObservableCollection<EnumResp> _queryType;
        private EnumResp _selectedQueryType;
        private ObservableCollection<EnumResp> _orderSources;
        private EnumResp _selectedOrderSources;
        private List<DateMenu> _dates;
        private DateMenu _selectDate;
        /// <summary>
        /// Set once the latest page says no more data follows; NextSerchOrder stops loading while
        /// it is true.
        /// </summary>
        private bool _isLastPage = false;
        /// <summary>
        /// Guards the server path of NextSerchOrder so bursts of scroll events do not start
        /// overlapping page requests.
        /// </summary>
        private bool _isNextPageLoading = false;
        public IRegionManager TRegionManager => this._regionManager;

        public StoreOrderModel DataModel
        {
            get => this._dataModel;
            set
            {
                if (Equals(this._dataModel, value))
                {
                    return;
                }

                this._dataModel = value;
                this.OnPropertyChanged(nameof(this.DataModel));
            }
        }
        public BitmapImage RefundImage
        {
            get => this._refundImage;
            set
            {
                if (Equals(this._refundImage, value))
                {
                    return;
                }

                this._refundImage = value;
                this.OnPropertyChanged(nameof(this.RefundImage));
            }
        }
        /// <summary>
        /// Set true by OnFilterApplied and false by the constructor and ResetFilterMethod.
        /// </summary>
        public bool IsFilterActive
        {
            get => _isFilterActive;
            set
            {
                if (_isFilterActive != value)
                {
                    _isFilterActive = value;
                    OnPropertyChanged(nameof(IsFilterActive));
                }
            }
        }
        public ObservableCollection<EnumResp> PayMethods
        {
            get => this.payMethods;
            set
            {
                if (Equals(this.payMethods, value))
                {
                    return;
                }

                this.payMethods = value;
                this.OnPropertyChanged(nameof(this.PayMethods));
            }
        }

        public List<CashierResp> CashierTypes
        {
            get => this.cashierTypes;
            set
            {
                if (Equals(this.cashierTypes, value))
                {
                    return;
                }

                this.cashierTypes = value;
                this.OnPropertyChanged(nameof(this.CashierTypes));
            }
        }
        public OpenOrderManageListReq CurrentFilterRequest
        {
            get => _currentFilterRequest;
            set
            {
                // QueryOrderNo and OrderType read straight from the request, so replacing the
                // request also raises change notices for both of them.
                if (_currentFilterRequest != value)
                {
                    _currentFilterRequest = value;
                    OnPropertyChanged(nameof(CurrentFilterRequest));
                    OnPropertyChanged(nameof(QueryOrderNo));
                    OnPropertyChanged(nameof(OrderType));
                }
            }
        }
        public string OrderNum
        {
            get => _orderNum;
            set
            {
                if (_orderNum != value)
                {
                    _orderNum = value;
                    OnPropertyChanged(nameof(OrderNum));
                }
            }
        }
        /// <summary>
        /// Display text of the active range as begin - end, written by UpdateDateTimeFromDateMenu
        /// and OnFilterApplied.
        /// </summary>
        public string DateRange
        {
            get => _dateRange;
            set
            {
                if (_dateRange != value)
                {
                    _dateRange = value;
                    OnPropertyChanged(nameof(DateRange));
                }
            }
        }

        public string PaidAmt
        {
            get => _paidAmt;
            set
            {
                if (_paidAmt != value)
                {
                    _paidAmt = value;
                    OnPropertyChanged(nameof(PaidAmt));
                }
            }
        }

        public string NetRevenuesAmt
        {
            get => _netRevenuesAmt;
            set
            {              
                if (_netRevenuesAmt != value)
                {
                    _netRevenuesAmt = value;
                    OnPropertyChanged(nameof(NetRevenuesAmt));
                }
            }
        }
        /// <summary>
        /// 查询订单号属性
        /// </summary>
        public string QueryOrderNo
        {
            // Reads and writes the order number inside CurrentFilterRequest; with no request the
            // getter yields null and the setter does nothing.
            get => CurrentFilterRequest?.OrderNo;
            set
            {
                if (string.Equals(this.QueryOrderNo, value, StringComparison.Ordinal))
                {
                    return;
                }

                if (CurrentFilterRequest != null)
                {
                    if (CurrentFilterRequest.OrderNo != value)
                    {
                        CurrentFilterRequest.OrderNo = value;
                        OnPropertyChanged(nameof(QueryOrderNo));
                    }
                }
            }
        }
        /// <summary>
        /// 查询类型下拉框
        /// </summary>
        public ObservableCollection<EnumResp> QueryType
        {
            get => this._queryType;
            set
            {
                if (this._queryType == value)
                {
                    return;
                }

                this._queryType = value;
                this.OnPropertyChanged(nameof(this.QueryType));
            }
        }
        /// <summary>
        /// 选中的查询类型
        /// </summary>
        public EnumResp SelectedQueryType
        {
            get => this._selectedQueryType;
            set
            {
                if (this._selectedQueryType == value)
                {
                    return;
                }

                this._selectedQueryType = value;
                this.OnPropertyChanged(nameof(this.SelectedQueryType));
            }
        }
        /// <summary>
        /// 订单来源下拉框
        /// </summary>
        public ObservableCollection<EnumResp> OrderSources
        {
            get => this._orderSources;
            set
            {
                if (this._orderSources == value)
                {
                    return;
                }

                this._orderSources = value;
                this.OnPropertyChanged(nameof(this.OrderSources));
            }
        }
        /// <summary>
        /// 选中的订单来源
        /// </summary>
        public EnumResp SelectedOrderSources
        {
            get => this._selectedOrderSources;
            set
            {
                if (this._selectedOrderSources == value)
                {
                    return;
                }

                this._selectedOrderSources = value;
                OnPropertyChanged(nameof(SelectedOrderSources));
                // During initialisation, or with no request yet, only the selection changes.
                // Otherwise the selected entry's Code goes into the request, the all-sources entry
                // clearing it to null, and a search starts unless isToFrom holds it back.
                if (CurrentFilterRequest != null && !_isInit)
                {                                                       
                    if(value != null && value.Name != OrderConst.AllOrderSource)
                    {
                        CurrentFilterRequest.OrderSource = value.Code;
                    }
                    else
                    {
                        CurrentFilterRequest.OrderSource = null;
                    }

                   if(!isToFrom)
                    {
                        SearchOrder();
                    }
                }
            }
        }

        /// <summary>
        /// 日期选择下拉框
        /// </summary>
        public List<DateMenu> Dates
        {
            get => this._dates;
            set
            {
                if (Equals(this._dates, value))
                {
                    return;
                }

                this._dates = value;
                this.OnPropertyChanged(nameof(this.Dates));
            }
        }
        /// <summary>
        /// 选中的日期
        /// </summary>
        public DateMenu SelectDate
        {
            get => this._selectDate;
            set
            {
                if (this._selectDate == value)
                {
                    return;
                }

                this._selectDate = value;
                OnPropertyChanged(nameof(SelectDate));
                // The range is written into the request before any search so the query uses the
                // newly selected period; during initialisation the range is still updated but no
                // search runs.
                this.UpdateDateTimeFromDateMenu(value);
                if (CurrentFilterRequest != null && !_isInit)
                {
                    SearchOrder();
                }
            }
        }
        public bool IsLastPage
        {
            get => this._isLastPage;
            set
            {
                if (_isLastPage != value)
                {
                    _isLastPage = value;
                    OnPropertyChanged(nameof(IsLastPage));
                }
            }
        }
        /// <summary>
        /// 订单类型
        /// </summary>
        public int OrderType
        {
            // Stored as a string on the request; a null request or null type reads as 0, and
            // int.Parse throws if the stored text is not a number.
            get => int.Parse(CurrentFilterRequest?.OrderType ?? "0");
            set
            {
                // Unlike the date and source setters, this one searches at once with no _isInit
                // check, and does nothing when no request exists.
                if (OrderType == value) return;
                if (CurrentFilterRequest != null)
                {
                    string val = value.ToString();
                    if (CurrentFilterRequest.OrderType != val)
                    {
                        CurrentFilterRequest.OrderType = val;
                        OnPropertyChanged(nameof(OrderType));
                        SearchOrder();
                    }
                }
            }
        }
        /// <summary>
        /// 订单集合/商品数
        /// </summary>
        public ObservableCollection<OrderModel> OrderModels
        {
            get => this.orderModels;
            set
            {
                if (Equals(this.orderModels, value))
                {
                    return;
                }

                this.orderModels = value;
                this.OnPropertyChanged(nameof(this.OrderModels));
            }
        }

        /// <summary>
        /// 选中的订单
        /// </summary>
        private DelegateCommand<OrderModel> _selectedOrderModelCommand;

        public DelegateCommand<OrderModel> SelectedOrderModelCommand
        {
            get => this._selectedOrderModelCommand;
            set
            {
                if (Equals(this._selectedOrderModelCommand, value))
                {
                    return;
                }

                this._selectedOrderModelCommand = value;
                this.OnPropertyChanged(nameof(this.SelectedOrderModelCommand));
            }
        }
        /// <summary>
        /// 查询订单
        /// </summary>
        private DelegateCommand _queryOrderCmd;

        public DelegateCommand QueryOrderCmd
        {
            get => this._queryOrderCmd;
            set
            {
                if (Equals(this._queryOrderCmd, value))
                {
                    return;
                }

                this._queryOrderCmd = value;
                this.OnPropertyChanged(nameof(this.QueryOrderCmd));
            }
        }
        /// <summary>
        /// 打开筛选
        /// </summary>
        private DelegateCommand _openFilterCmd;

        public DelegateCommand OpenFilterCmd
        {
            get => this._openFilterCmd;
            set
            {
                if (Equals(this._openFilterCmd, value))
                {
                    return;
                }

                this._openFilterCmd = value;
                this.OnPropertyChanged(nameof(this.OpenFilterCmd));
            }
        }
        /// <summary>
        /// 复制订单号
        /// </summary>
        private DelegateCommand _copyOrderNoCommand;

        public DelegateCommand CopyOrderNoCommand
        {
            get => this._copyOrderNoCommand;
            set
            {
                if (Equals(this._copyOrderNoCommand, value))
                {
                    return;
                }

                this._copyOrderNoCommand = value;
                this.OnPropertyChanged(nameof(this.CopyOrderNoCommand));
            }
        }
        /// <summary>
        /// 复制退单订单号
        /// </summary>
        private DelegateCommand _copyRefundOrderNoCommand;

        public DelegateCommand CopyRefundOrderNoCommand
        {
            get => this._copyRefundOrderNoCommand;
            set
            {
                if (Equals(this._copyRefundOrderNoCommand, value))
                {
                    return;
                }

                this._copyRefundOrderNoCommand = value;
                this.OnPropertyChanged(nameof(this.CopyRefundOrderNoCommand));
            }
        }
        /// <summary>
        /// 选择日期
        /// </summary>
        private DelegateCommand _selectedDateTimeCommand;

        public DelegateCommand SelectedDateTimeCommand
        {
            get => this._selectedDateTimeCommand;
            set
            {
                if (Equals(this._selectedDateTimeCommand, value))
                {
                    return;
                }

                this._selectedDateTimeCommand = value;
                this.OnPropertyChanged(nameof(this.SelectedDateTimeCommand));
            }
        }
        /// <summary>
        /// 重置筛选
        /// </summary>
        private DelegateCommand _resetFilterCmd;

        public DelegateCommand ResetFilterCmd
        {
            get => this._resetFilterCmd;
            set
            {
                if (Equals(this._resetFilterCmd, value))
                {
                    return;
                }

                this._resetFilterCmd = value;
                this.OnPropertyChanged(nameof(this.ResetFilterCmd));
            }
        }

        /// <summary>
        /// 暂存订单
        /// </summary>
        private DelegateCommand _pendingCmd;

        public DelegateCommand PendingCmd
        {
            get => this._pendingCmd;
            set
            {
                if (Equals(this._pendingCmd, value))
                {
                    return;
                }

                this._pendingCmd = value;
                this.OnPropertyChanged(nameof(this.PendingCmd));
            }
        }
        /// <summary>
        /// 退款
        /// </summary>

        private DelegateCommand _refundCommand;

        public DelegateCommand RefundCommand
        {
            get => this._refundCommand;
            set
            {
                if (Equals(this._refundCommand, value))
                {
                    return;
                }

                this._refundCommand = value;
                this.OnPropertyChanged(nameof(this.RefundCommand));
            }
        }
        /// <summary>
        /// 查找订单
        /// </summary>
        private DelegateCommand _findOrderCommand;

        public DelegateCommand FindOrderCommand
        {
            get => this._findOrderCommand;
            set
            {
                if (Equals(this._findOrderCommand, value))
                {
                    return;
                }

                this._findOrderCommand = value;
                this.OnPropertyChanged(nameof(this.FindOrderCommand));
            }
        }
        /// <summary>
        /// 滚动条命令
        /// </summary>
        private DelegateCommand<object> _scrollChangedCommand;

        public DelegateCommand<object> ScrollChangedCommand
        {
            get => this._scrollChangedCommand;
            set
            {
                if (Equals(this._scrollChangedCommand, value))
                {
                    return;
                }

                this._scrollChangedCommand = value;
                this.OnPropertyChanged(nameof(this.ScrollChangedCommand));
            }
        }
        /// <summary>
        /// 打印命令
        /// </summary>

        private DelegateCommand _orderPrintCommand;

        public DelegateCommand OrderPrintCommand
        {
            get => this._orderPrintCommand;
            set
            {
                if (Equals(this._orderPrintCommand, value))
                {
                    return;
                }

                this._orderPrintCommand = value;
                this.OnPropertyChanged(nameof(this.OrderPrintCommand));
            }
        }
        /// <summary>
        /// 打开分享付界面
        /// </summary>

        private DelegateCommand _viewShareCodeCommand;

        public DelegateCommand ViewShareCodeCommand
        {
            get => this._viewShareCodeCommand;
            set
            {
                if (Equals(this._viewShareCodeCommand, value))
                {
                    return;
                }

                this._viewShareCodeCommand = value;
                this.OnPropertyChanged(nameof(this.ViewShareCodeCommand));
            }
        }
        /// <summary>
        /// 通知服务取消订单
        /// </summary>
        private DelegateCommand _cancelOrderCommand;

        public DelegateCommand CancelOrderCommand
        {
            get => this._cancelOrderCommand;
            set
            {
                if (Equals(this._cancelOrderCommand, value))
                {
                    return;
                }

                this._cancelOrderCommand = value;
                this.OnPropertyChanged(nameof(this.CancelOrderCommand));
            }
        }
        /// <summary>
        /// 优惠活动点击命令
        /// </summary>
        private DelegateCommand<List<DiscountShowItem>> _promotionClickCommand;

        public DelegateCommand<List<DiscountShowItem>> PromotionClickCommand
        {
            get => this._promotionClickCommand;
            set
            {
                if (Equals(this._promotionClickCommand, value))
                {
                    return;
                }

                this._promotionClickCommand = value;
                this.OnPropertyChanged(nameof(this.PromotionClickCommand));
            }
        }
        /// <summary>
        /// Called once from the constructor, before any view binds, so the command properties are
        /// set when the view first reads them.
        /// </summary>
        private void InitCommand()
        {
            SelectedOrderModelCommand = new DelegateCommand<OrderModel>(SelectedOrderModelMethod);
            QueryOrderCmd = new DelegateCommand(QueryOrderMethod);
            OpenFilterCmd = new DelegateCommand(OpenFilterMethod);
            CopyOrderNoCommand = new DelegateCommand(CopyOrderNoMethod);
            CopyRefundOrderNoCommand = new DelegateCommand(CopyRefundOrderNoMethod);
            SelectedDateTimeCommand = new DelegateCommand(SelectedDateTimeMethod);
            ResetFilterCmd = new DelegateCommand(ResetFilterMethod);
            RefundCommand = new DelegateCommand(RefundMethod);
            FindOrderCommand = new DelegateCommand(FindOrderMethod);
            ScrollChangedCommand = new DelegateCommand<object>(ScrollChangedMethod);
            OrderPrintCommand = new(OrderPrintMethod);
            PendingCmd = new DelegateCommand(PendingMethod);
            ViewShareCodeCommand = new DelegateCommand(ViewShareCode);
            CancelOrderCommand = new DelegateCommand(CancelOrder);
            PromotionClickCommand = new DelegateCommand<List<DiscountShowItem>>(PromotionClickMethod);
        }

        /// <summary>
        /// Shows a toast naming the discounts used on an item, joined with a full-width comma.
        /// Entries with ActivityType 8 are left out: for A of type 1 and B of type 8 only A is
        /// named, and if every entry is left out nothing is shown.
        /// </summary>
        private void PromotionClickMethod(List<DiscountShowItem> discountShowItems)
        {
            if (discountShowItems == null || !discountShowItems.Any()) return;
            string result = string.Join("，", discountShowItems.Where(a => a.ActivityType != 8).Select(item => item.ActivityName));
            if (!string.IsNullOrEmpty(result))
            {
                Toast.Show($"已使用“{result}”优惠", MessageBoxImage.None);
            }
        }

        /// <summary>
        /// Cancels the shown share-pay order on the server after the user confirms. On success the
        /// local share-pay status is updated, the list is searched again and OrderSaveSucessEvent
        /// is published; on failure the server message is shown.
        /// </summary>
        private async void CancelOrder()
        {
            try
            {
                if (CyMessageBox.Show( "确认取消订单?", "","确定取消") == true)
                {
                    LoadingWindowHelper.ShowLoading();
                    var response = await _orderDetailsService.SharePayCancel(DataModel.OrderDetail.OrderNo);
                    // Loading is closed right after the call returns, before the result is
                    // checked; the catch closes it too in case the call throws.
                    LoadingWindowHelper.CloseLoading();
                    if (response != null && response?.Success == true)
                    {
                        _appOrderService.UpdateSharePayOrderStatus(DataModel.OrderDetail.OrderNo, false);
                        Toast.Show("取消成功", MessageBoxImage.None);
                        ListRefreshMethod();
                        _eventAggregator.GetEvent<OrderSaveSucessEvent>().Publish();
                    }
                    else
                    {
                        Toast.Show(response?.Message);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error($"分享付取消订单失败,错误原因：{e}", null);
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// Opens the share-pay code view in the mask region for the shown order, passing the amount
        /// to receive under the SharePayAmount key along with the order number.
        /// </summary>
        private void ViewShareCode()
        {
            var navigation = new NavigationParameters
                {
                    { "PaySource", PaySource.LeshuaSharePay },
                    { SharePayAmount, DataModel.OrderDetail.ReceiveAmt },
                    { "orderNo", DataModel.OrderDetail.OrderNo }
                };
            this._regionManager.RequestNavigate("MaskHost", "SharePayMainView", navigation);
        }

        private void PendingMethod()
        {
            this._regionManager.RequestNavigate("MaskHost", "PendingPayOrderView");
        }

        /// <summary>
        /// Prints the shown order. An unpaid order whose sign maps to LcPay gets a pre-order slip;
        /// otherwise the receipt is printed only if a checkout template is in use or the order is a
        /// refund, and the user is told to set up a template if neither holds.
        /// </summary>
        private void OrderPrintMethod()
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.orderListPrint)) return;
            if(!string.IsNullOrEmpty(DataModel.OrderDetail.PmSign) && DataModel.OrderDetail.PmSign.PmsignToPaymentType() == PmSignType.LcPay && DataModel.OrderDetail.PayStatus == 0)
            {
                _orderPrintService.PrintePreOrder(DataModel.OrderDetail, true);
                return;
            }
            if (_printerModulsService.IsExitIsUsingPrintTemplate((int)Printer.Core.Enums.TemplatePrintType.CheckOut) || DataModel.OrderDetail.IsRefund)
            {
                // The detail model is mapped back to the response type the print service takes.
                var orderDetailResp = DataModel.OrderDetail.Adapt<OrderDetailResp>();
                _orderPrintService.PrinteOrder(orderDetailResp);
            }
            else
            {
                Toast.ShowTwo("请前往【模版-小票模版】设置模版", MessageBoxImage.None);
            }        
        }
        /// <summary>
        /// 滚动发现下一页命令
        /// </summary>
        /// <param name="scroll"></param>
        private void ScrollChangedMethod(object scroll)
        {
            // Loads the next page when the viewer is less than 20 from the bottom: with
            // ScrollableHeight 1000 and VerticalOffset 985 the gap is 15, so a page loads. The
            // returned task is not awaited here.
            this._scrollViewer = scroll as ScrollViewer;
            if (this._scrollViewer.ScrollableHeight - this._scrollViewer.VerticalOffset < 20)
            {
                this.NextSerchOrder();
            }
        }
        /// <summary>
        /// 查找命令
        /// </summary>
        private async void FindOrderMethod()
        {
            // Looks up the orders GetOrderNo returns for the shown order number, its refund flag
            // and the current local-or-server choice. None shows a toast, one is taken directly,
            // and several open a list dialog where OK picks the returned orderNo and any other
            // result keeps the current order.
            string orderno = DataModel.OrderDetail.OrderNo;
            bool isrefund = DataModel.OrderDetail.IsRefund;
            var orders = await _orderDetailsService.GetOrderNo(SelectedByService(), isrefund, orderno);
            string selectedOrderNo = "";
            if (orders.Count == 0)
            {
                Toast.Show("未能查询到订单", MessageBoxImage.None);
                return;
            }
            if (orders.Count == 1)
            {
                selectedOrderNo = orders[0].OrderNo;
            }
            else
            {
                DialogParameters parameters = new DialogParameters();
                parameters.Add("refundorders", orders);
                this._dialogService.ShowDialog("OrderRefundListView", parameters, dialogResult =>
                {
                    if (dialogResult.Result == ButtonResult.OK)
                    {
                        selectedOrderNo = dialogResult.Parameters.GetValue<string>("orderNo");
                    }
                    else
                    {
                        selectedOrderNo = orderno;
                    }
                });
            }
            // Only when a different order was picked is the detail reloaded and the check mark
            // moved to the matching row; if that order is not in the loaded rows, no row stays
            // checked.
            if (DataModel.OrderDetail.OrderNo != selectedOrderNo)
            {
                await SearchOrderDetail(selectedOrderNo);
                foreach (var model in OrderModels)
                {
                    model.IsChecked = false;
                    if (model.OrderNo == selectedOrderNo)
                    {
                        model.IsChecked = true;
                    }
                }
            }

        }
        /// <summary>
        /// 退单命令
        /// </summary>
        private void RefundMethod()
        {
           
            // Refund needs the returns permission and an online connection; it then opens the
            // refund view in the main second region for the shown order.
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.orderReturns))
            { return; }
            if(!GlobalData.Instance.IsOnline)
            {
                Toast.Show("离线模式不允许退款", MessageBoxImage.None);
                return;
            }
            var navigation = new NavigationParameters
            {
                {"OrderNo", DataModel.OrderDetail.OrderNo}
            };
           this._regionManager.RequestNavigate("MainSecondRegion", "OrderRefundView", navigation);
            
        }

        private void ResetFilterMethod()
        {
            // Clearing the request first means the SelectDate change made by
            // UpdateDateMenuFromDates below finds no request, so it neither rewrites dates nor
            // searches.
            CurrentFilterRequest = null;
            DateTime date = DateTime.Now;
            string begintime = date.Date.DateToString();
            date = DateTime.Now;
            DateTime dateTime = date.Date;           
            dateTime = dateTime.AddDays(1);
            string endtime = dateTime.AddSeconds(-1).DateToString();
            // With today's start and end, this selects the Today menu entry.
            UpdateDateMenuFromDates(begintime, endtime);
            IsFilterActive = false;
            isSharePayPaySource = false;
            var req = new OpenOrderManageListReq
            {
                OrderType = "0",
                QueryType = 1
            };
            date = DateTime.Now;
            DateTime startDateTime = date.Date;
            req.CreateTimeBegin = startDateTime.DateToString();
            date = DateTime.Now;
            DateTime nextDay = date.Date;
            nextDay = nextDay.AddDays(1);
            DateTime endDateTime = nextDay.AddSeconds(-1);
            req.CreateTimeEnd = endDateTime.DateToString();
            CurrentFilterRequest = req;
            // Writes the selected entry's range and DateRange text into the new request, which the
            // SelectDate setter could not do while the request was null.
            UpdateDateTimeFromDateMenu(SelectDate);
            // Changing the source through its setter already starts a search, since the view is
            // past initialisation, so the method returns to avoid a second one; if the first
            // source is already selected it searches directly.
            if(SelectedOrderSources != OrderSources.FirstOrDefault())
            {
                SelectedOrderSources = OrderSources.FirstOrDefault();
                return;
            }
            SearchOrder();
        }
        private void CopyOrderNoMethod()
        {
            // Copies only when a detail with a non-empty order number is shown.
            if (DataModel.OrderDetail != null && !string.IsNullOrEmpty(DataModel.OrderDetail.OrderNo))
                ClipboardHelper.Copy(DataModel.OrderDetail.OrderNo);
        }

        private void CopyRefundOrderNoMethod()
        {
            if (DataModel.OrderDetail != null && !string.IsNullOrEmpty(DataModel.OrderDetail.RefundOrderNo))
            {
                ClipboardHelper.Copy(DataModel.OrderDetail.RefundOrderNo);
            }
        }
        /// <summary>
        /// Hands the current request, the lookup lists and OnFilterApplied as a callback to the
        /// filter view. The request's OrderSource is first set to the selected source's Name, the
        /// form OnFilterApplied matches on; SearchOrder later replaces it with the Code.
        /// </summary>
        private void OpenFilterMethod()
        {
            NavigationParameters parameters = new NavigationParameters();
            CurrentFilterRequest.OrderSource = SelectedOrderSources.Name;
            parameters.Add("CurrentFilterCriteria", CurrentFilterRequest);
            parameters.Add("OrderSources", OrderSources);
            parameters.Add("CashierTypes", CashierTypes);
            parameters.Add("PayMethods", PayMethods);
            parameters.Add("FilterAppliedCallback", (Action<OpenOrderManageListReq>)OnFilterApplied);
            _regionManager.RequestNavigate("MaskHost", "OrderFilteringView", parameters);
           
        }
        private void QueryOrderMethod()
        {
            SearchOrder();
        }

        /// <summary>
        /// Clicking the already checked row does nothing. Otherwise every row is unchecked, the
        /// clicked one checked, and its detail loaded without waiting.
        /// </summary>
        private void SelectedOrderModelMethod(OrderModel model)
        {
            if (model.IsChecked) return;
            foreach (var moc in OrderModels)
            {
                moc.IsChecked = false;
            }
            model.IsChecked = true;
            SearchOrderDetail(model.OrderNo);
        }

        /// <summary>
        /// Opens the date range dialog seeded with the last range held in _startDateTime and
        /// _endDateTime; OnCallback handles the result.
        /// </summary>
        private void SelectedDateTimeMethod()
        {
            DialogParameters parameters = new DialogParameters();
            parameters.Add("start", _startDateTime);
            parameters.Add("end", _endDateTime);
            _dialogService.ShowDialog("SelectedDateTimeView", parameters, OnCallback);
        }

        /// <summary>
        /// Only an OK result is used. Custom is the first entry in Dates, so if another entry was
        /// selected, switching to Custom lets the setter apply the stored range and search, and the
        /// method returns; if Custom was already selected the setter would not fire, so the range
        /// is applied and the search run here.
        /// </summary>
        private void OnCallback(IDialogResult result)
        {
            if (result.Result != ButtonResult.OK)
            {
                return;
            }
            _startDateTime = result.Parameters.GetValue<DateTime>("start");
            _endDateTime = result.Parameters.GetValue<DateTime>("end");
            if (SelectDate != Dates.FirstOrDefault())
            {
                SelectDate = Dates.FirstOrDefault();
                return;
            }
            UpdateDateTimeFromDateMenu(SelectDate);
            SearchOrder();
        }
        /// <summary>
        /// Picks the refund stamp image for the current UI culture and loads it as a pack URI from
        /// the Cashier assembly; if creating the image throws, the error goes to the console and
        /// the default image is used.
        /// </summary>
        private void LoadRefundImage()
        {
            string currentCultureName = WPFLocalizeExtension.Engine.LocalizeDictionary.CurrentCulture.Name;
            string imageName = GetRefundImageName(currentCultureName);
            try
            {
                string uriString = $"/Cashier;component/Resource/Images/{imageName}";               
                RefundImage = new BitmapImage(new System.Uri(uriString, System.UriKind.RelativeOrAbsolute));
            }
            catch (System.Exception ex)
            {
                Console.WriteLine($"Failed to load refund image for culture {currentCultureName}: {ex.Message}");
                // fallback to default
                string defaultImage = "/Cashier;component/Resource/Images/refund.png";
                RefundImage = new BitmapImage(new System.Uri(defaultImage, System.UriKind.RelativeOrAbsolute));
            }

        }
        /// <summary>
        /// Keyed by exact culture name with no parent-culture lookup: en maps to refund_en.png, but
        /// en-US is not listed, so GetRefundImageName returns refund.png for it.
        /// </summary>
        private static readonly Dictionary<string, string> _imageNameMap = new()
        {
            { "zh-CN", "refund.png" },
            { "zh-HK", "refund.png" },
            { "en", "refund_en.png" },
            { "ms-MY", "refund_ms-MY.png" },
            { "id", "refund_id.png" }
        };

        private string GetRefundImageName(string cultureName)
        {
            return _imageNameMap.TryGetValue(cultureName,out var name) 
                ? name : "refund.png"; // fallback
        }

        /// <summary>
        /// Builds the initial state in an order the setters depend on: the order sources exist
        /// before one is selected, the request exists before the date menu is matched, and _isInit
        /// is still true so none of these setters start a search.
        /// </summary>
        public StoreOrderViewModel(OrderDetailsService orderDetails, IDialogService dialogService, ILsLogger logger, IRegionManager regionManager,OrderPrintService orderPrintService,IEventAggregator eventAggregator
            ,IPrinterModulsService printerModulsService,AppOrderService appOrderService )
        {
            _orderDetailsService = orderDetails;
            _regionManager = regionManager;
            _logger = logger;
            _dialogService = dialogService;
            _orderPrintService = orderPrintService;
            _eventAggregator = eventAggregator;
            _appOrderService = appOrderService;
            _printerModulsService = printerModulsService;
            DataModel = new StoreOrderModel();
            this.InitCommand();
            // The two built-in entries come first, current device then all sources, both with a
            // null Code. SelectedByService and SearchOrder treat the first entry as the local
            // device choice, and OrderSelectInfo later appends the server's sources after these
            // two.
            OrderSources = new ObservableCollection<EnumResp>()
            {
                new ()
                {
                    Name = Strings.当前设备,
                    Code = null
                },
                new ()
                {
                    Name = OrderConst.AllOrderSource,
                    Code = null
                }
            };
            this.SelectedOrderSources = OrderSources.FirstOrDefault();
            _startDateTime = DateTime.Now.Date;
            _endDateTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
            // Default request covers today from 00:00:00 to 23:59:59 with order type 0 and query
            // type 1.
            var filter = new OpenOrderManageListReq
            {
                OrderType = "0",
                QueryType = 1,
                CreateTimeBegin = DateTime.Now.Date.DateToString(),
                CreateTimeEnd = DateTime.Now.Date.AddDays(1).AddSeconds(-1).DateToString(),
            };
            this.CurrentFilterRequest = filter;
            IsFilterActive = false;
            // Custom must stay first: OnCallback and the fallback below use the first entry of
            // Dates as Custom.
            Dates = new List<DateMenu>
            {
                new()
                {
                    Name = OrderConst.Custom,
                    DateType = DateType.Custom
                },
                new ()
                {
                    Name = OrderConst.Today,
                    DateType = DateType.Today
                },
                new()
                {
                    Name = OrderConst.Yestoday,
                    DateType = DateType.Yesterday
                },
                new ()
                {
                    Name = OrderConst.Week,
                    DateType = DateType.Week
                },
                new()
                {
                    Name = OrderConst.Month,
                    DateType = DateType.Month
                }
            };
            // Today's range matches the Today entry, and the SelectDate setter writes the same
            // range back into the request and fills DateRange.
            UpdateDateMenuFromDates(CurrentFilterRequest.CreateTimeBegin,CurrentFilterRequest.CreateTimeEnd);
            if(SelectDate == null)
            {
                SelectDate = Dates.First();
            }               
            LoadRefundImage();
        }

        /// <summary>
        /// Turns a share-pay jump model into a filter and applies it through OnFilterApplied, which
        /// then decides whether to search. OrderSource is filled with a source name, the form
        /// OnFilterApplied matches against.
        /// </summary>
        private void QueryOffLineOrderList(ToOffLineOrderListModel model)
        {
            if(model == null) return;
            isSharePayPaySource = false;
            OpenOrderManageListReq openOrderManageListReq = new OpenOrderManageListReq();
            openOrderManageListReq.CreateTimeBegin = model.StartDateTime;
            openOrderManageListReq.CreateTimeEnd = model.EndDateTime;

            if (model.PmSignType == PmSignType.LcPay)
            {
                // For the LcPay sign the fixed sign code "06" is sent, and the source is current
                // device unless the pay source is CloudRetail, which uses all sources.
                openOrderManageListReq.PmSign = "06";
                isSharePayPaySource = true;
                if (model.PaySource != PaySource.CloudRetail)
                {
                    openOrderManageListReq.OrderSource = Strings.当前设备;
                }
                else
                {
                    openOrderManageListReq.OrderSource =  OrderConst.AllOrderSource;
                }
                openOrderManageListReq.PayStatusEnum = model.PayStatusEnum;
            }
            else
            {
                openOrderManageListReq.PayStatusEnum = model.PayStatusEnum;
                openOrderManageListReq.OrderSource = OrderConst.AllOrderSource;
            }
            if (!string.IsNullOrEmpty(model.OrderNo))
            {
                openOrderManageListReq.OrderNo = model.OrderNo;
                // Also written through QueryOrderNo into the request still in use, before
                // OnFilterApplied replaces it.
                QueryOrderNo = model.OrderNo;
            }
            openOrderManageListReq.QueryType = 1;
            this.OnFilterApplied(openOrderManageListReq);
            // Reset once OnFilterApplied has run up to its first await, so later source changes
            // start their own searches again.
            isToFrom = false;

        }

        /// <summary>
        /// Handler for OrderListRefresh and for a successful cancel; reruns the search with the
        /// current filter from the first page.
        /// </summary>
        private async void ListRefreshMethod()
        {
            await SearchOrder();
        }

        /// <summary>
        /// Loads the lookup lists in sequence: query types, cashiers, pay methods, then order
        /// sources. OnNavigatedTo does not await it, so the first search can run before the
        /// server's order sources have been appended.
        /// </summary>
        private async void Init()
        {
            this.QueryType = new ObservableCollection<EnumResp>
            {
                new ()
                {
                    Code = "0",
                    Name = "订单号"
                },
                new ()
                {
                    Code = "1",
                    Name = "取餐号"
                }
            };     
            await GetQueryCashierList();
            await GetPayMethods();
            await OrderSelectInfo();         
        }

        /// <summary>
        /// Only when online; appends each server pay method after the built-in all entry. A failed
        /// or empty response leaves only that entry.
        /// </summary>
        private async Task GetPayMethods()
        {
            if (GlobalData.Instance.IsOnline)
            {
                var result = await _orderDetailsService.QueryPmSignList();
                if (result.Success && result.ActualData != null)
                {
                    foreach (var item in result.ActualData)
                    {
                        PayMethods.Add(item);
                    }
                }
            }          
        }

        /// <summary>
        /// Builds the cashier list with an all entry of Id 0 first, then the store's cashiers if
        /// the call succeeds; the store id comes from the logged-in user's info.
        /// </summary>
        private async Task GetQueryCashierList()
        {
            var req = new SlidingReq
            {
                StoreId = ((LoginConfirmResultData)Cashier.Common.Global.Global.UserInfo).user_info.storeId
            };
            var resp = await _orderDetailsService.QueryCashierList(req);
            var data = new List<CashierResp>
            {
                new ()
                {
                    Id = 0,
                    CashierName = OrderConst.All
                }
            };
            if (resp.Success)
            {
                if (resp.ActualData?.SlideList != null)
                {
                    data.AddRange(resp.ActualData.SlideList);
                }
            }
            this.CashierTypes = data;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        /// <summary>
        /// Removes the handlers added in OnNavigatedTo so a view that has gone no longer reacts to
        /// refresh or share-pay events, and turns the no-orders toast off again.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
           this._isLoading = false;
            this._eventAggregator.GetEvent<OrderListRefresh>().Unsubscribe(ListRefreshMethod);
            this._eventAggregator.GetEvent<QuerySharePayOrderEvent>().Unsubscribe(QueryOffLineOrderList);
        }

        /// <summary>
        /// Holds _isInit true while it subscribes, starts loading lookups and applies the current
        /// date menu, so setters touched here do not search. A toOfflineOrderStr parameter carries
        /// a JSON share-pay model and leads to QueryOffLineOrderList with isToFrom set; otherwise
        /// an OrderNo parameter preselects that number with all sources before the normal search.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            var toOfflineOrderStr = navigationContext.Parameters.GetValue<string>("toOfflineOrderStr");//分享付订单跳转
            var orderNo = navigationContext.Parameters.GetValue<string>("OrderNo");
            _isInit = true;
            this._eventAggregator.GetEvent<OrderListRefresh>().Subscribe(ListRefreshMethod);
            this._eventAggregator.GetEvent<QuerySharePayOrderEvent>().Subscribe(QueryOffLineOrderList);
            this.Init();
            
           
            UpdateDateTimeFromDateMenu(SelectDate);
            if (!string.IsNullOrEmpty(toOfflineOrderStr))
            {
                isToFrom = true;
                var model = JsonConvert.DeserializeObject<ToOffLineOrderListModel>(toOfflineOrderStr);
                this.QueryOffLineOrderList(model);
            }
            else
            {
                if (!string.IsNullOrEmpty(orderNo))
                {
                    QueryOrderNo = orderNo;
                    // Because _isInit is true this selection does not search; the SearchOrder
                    // below runs once with the order number and the all-sources entry.
                    SelectedOrderSources = OrderSources.FirstOrDefault(x => x.Name == OrderConst.AllOrderSource);
                }               
                await SearchOrder();
            }
            // From here on, empty results show a toast and date or source changes search on their
            // own.
            this._isLoading = true;
            _isInit = false;
        }

        /// <summary>
        /// Empties the list and detail and puts the page counter and last-page flag back to a
        /// first-page state; NetRevenuesAmt is left for OrderStatus to overwrite.
        /// </summary>
        private void ClearOrderModels()
        {
            OrderModels.Clear();
            DataModel.OrderDetail = null;
            DataModel.ShowNoDetail = DataModel.OrderDetail == null;
            IsLastPage = false;        
            this.PaidAmt = "0";
            this.OrderNum = "0";
            _pageIndex = 1;
        }

        /// <summary>
        /// Runs a fresh query from the first page: clear the list, scroll to the top, copy the
        /// selected source into the request, refresh statistics, load a page from the local store
        /// or the server, then check the first row and load its detail. Loading is closed in
        /// finally even if a step throws.
        /// </summary>
        private async Task SearchOrder()
        {
            ClearOrderModels();
            if (this._scrollViewer != null)
            {
                this._scrollViewer.ScrollToVerticalOffset(0);
            }
            this.DataModel.OrderDetail = null;
            try
            {
                LoadingWindowHelper.ShowLoading();
                // req is the same object as CurrentFilterRequest, so the writes below persist in
                // the shared request.
                var req = CurrentFilterRequest;
                req.OrderSource = SelectedOrderSources.Code;
                // A null StartId asks the server for the first page.
                req.StartId = null;
                // 0 for the first, current device entry and 1 for any other.
                req.QueryType = SelectedOrderSources != OrderSources.First() ? 1 : 0;
                req.OrderSourceType = 1;
                // When the business permission OnlyViewMyOwnOrder is "1" the query is limited to
                // the logged-in user's id, which then stays in the request for later pages and
                // statistics.
                if (Cashier.Common.Global.Global.CurBusinessPermission.OnlyViewMyOwnOrder == "1")
                {
                    req.CashierId = ((LoginConfirmResultData)Cashier.Common.Global.Global.UserInfo).userId;
                    CurrentFilterRequest.CashierId = ((LoginConfirmResultData)Cashier.Common.Global.Global.UserInfo).userId;
                }
                // Local store for the current device with a range under 30 days, server otherwise.
                var selectedOnlineOrder = this.SelectedByService();
                if(!selectedOnlineOrder)
                {
                    await OrderStatus();
                    // The local query is synchronous and paged by index: a first page with 20 rows
                    // leaves IsLastPage false, one with 13 rows sets it.
                    var result = _orderDetailsService.QueryOrderList(req, _pageIndex, _pageSize);
                    IsLastPage = result.Count < _pageSize;
                    CreateOrderModels(result);
                    _pageIndex++;
                }
                else
                {
                    // The current device entry has a null Code, so the server request gets the
                    // fixed source value "1" in its place.
                    if (this.SelectedOrderSources == this.OrderSources.First())
                    {
                        req.OrderSource = "1";
                    }
                    await OrderStatus();
                    var result = await _orderDetailsService.QueryBaseSlideListResult(req);
                    if (result.Success && result.ActualData != null)
                    {
                        // The server reports the end itself, with IsLastPage equal to 1.
                        IsLastPage = result.ActualData.IsLastPage == 1;
                        CreateOrderModels(result.ActualData.SlideList);
                    }
                    else
                    {
                        Toast.Show(result.Message, MessageBoxImage.None);
                    }
                }
                if (OrderModels.Count > 0)
                {
                    // The first row is checked and its detail loaded without waiting.
                    OrderModels[0].IsChecked = true;
                    SearchOrderDetail(OrderModels[0].OrderNo);
                }

                if(_isLoading && OrderModels.Count <= 0)
                {
                    Toast.ShowTwo("无订单数据", MessageBoxImage.None);
                }
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// Appends the next page after the last loaded row. Nothing happens on the last page or
        /// with an empty list, since the first page must come from SearchOrder. The local path asks
        /// for page _pageIndex; the server path passes the last row's StartId as a cursor.
        /// </summary>
        public async Task NextSerchOrder()
        {
            if (IsLastPage || OrderModels == null || OrderModels.Any() == false) return;
            var selectedOnlineOrder = SelectedByService();
            if(!selectedOnlineOrder)
            {
                var result = _orderDetailsService.QueryOrderList(CurrentFilterRequest, _pageIndex, _pageSize);
                IsLastPage = result.Count < _pageSize;
                CreateOrderModels(result);
                _pageIndex++;
            }
            else
            {
                // The flag is cleared in finally, so a failed request does not stop later pages
                // from loading.
                if (_isNextPageLoading || OrderModels == null || OrderModels.Count <= 0) return;
                _isNextPageLoading = true;
                try
                {
                    CurrentFilterRequest.StartId = this.OrderModels.Last().StartId;             
                    var result = await _orderDetailsService.QueryBaseSlideListResult(CurrentFilterRequest);
                    if (result.Success && result.ActualData != null)
                    {
                        IsLastPage = result.ActualData.IsLastPage == 1;
                        CreateOrderModels(result.ActualData.SlideList);
                    }
                    else
                    {
                        Toast.Show(result.Message, MessageBoxImage.None);
                    }
                }
                finally
                {
                    _isNextPageLoading = false;
                }
            }
        }

        /// <summary>
        /// Maps list rows into OrderModel rows and appends them. A row with no source name shows
        /// the cash register label, unless it has a source code, in which case the name is looked
        /// up and can be null if nothing matches. Order time is shown as MM-dd HH:mm.
        /// </summary>
        private void CreateOrderModels(List<OrderManageListResp> resps)
        {
            foreach (var item in resps)
            {
                var sourceName = string.IsNullOrEmpty(item.OrderSourceName) ? OrderConst.CashRegister : item.OrderSourceName;
                if (!string.IsNullOrEmpty(item.orderSource) && string.IsNullOrEmpty(item.OrderSourceName))
                {
                    sourceName = GetOrderSourceName(item.orderSource.ToInt());
                }
               this.OrderModels.Add(new OrderModel
               {
                   Amt = item.Amt,
                   DiscAmt = item.DiscAmt,
                   PaidAmt = item.PaidAmt,
                   ReceiveAmt = item.ReceiveAmt,
                   RefundPaidAmt = item.RefundPaidAmt,
                   CashierName = item.CashierName,
                   VelvebexTerminalNo = item.LcpayTerminalNo,
                   MemberNo = item.MemberNo,
                   OrderNo = item.OrderNo,
                   OrderSource = item.orderSource,
                   OrderSourceName = sourceName,
                   OrderStatus = item.OrderStatus,
                   OrderTime = item.OrderTime.DateTimeConvertor("MM-dd HH:mm"),
                   PayStatus = item.PayStatus,
                   PayStatusName = item.PayStatusName,
                   PayTypeName = item.PayTypeName,
                   PosNo = item.PosNo,
                   ProdNum = item.ProdNum,
                   RefundReason = item.RefundReason,
                   RefundStatus = item.RefundStatus.ToInt(),
                   StartId = item.StartId,
                   StoreId = item.StoreId,
                   PmSign =item.PmSign
               });
            }
        }

        /// <summary>
        /// Returns false, meaning the local store, only when the current device entry is selected
        /// and the range spans under 30 days. Today 00:00:00 to 23:59:59 spans about 1 day and
        /// stays local; a 31-day month from the 1st to its last second spans just under 31 days and
        /// goes to the server, while a 30-day month stays local.
        /// </summary>
        private bool SelectedByService()
        {
            if(SelectedOrderSources == OrderSources.First()) // 本机等于第一个选项
            {
                if((_endDateTime - _startDateTime).TotalDays < 30) // 本机方式不允许超过30天
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Loads and shows the detail of one order from the same side the list came from. It first
        /// clears the detail and hides the refund button, so while loading, or when nothing is
        /// found, the panel shows no detail.
        /// </summary>
        private async Task SearchOrderDetail(string orderNo)
        {
            DataModel.OrderDetail = null;
            DataModel.ShowNoDetail = true;
            DataModel.ShowRefundButton = false;
            var selectedOnlineOrder = this.SelectedByService();
            OrderDetailModel detail = null;
            if(selectedOnlineOrder)
            {
                // 走https查询
                var getOrderDetail = await _orderDetailsService.GetOrderDetail(orderNo);

                // A null response returns here, leaving the detail cleared and ShowNoDetail true
                // from above; the refund button check at the end is skipped.
                if (getOrderDetail == null) return;

                if (getOrderDetail.Success)
                {
                    detail = getOrderDetail.ActualData.Adapt<OrderDetailModel>();
                    // Server data is flagged as service data so package child quantities are shown
                    // as absolute values.
                    GetShowOrderDetailList(detail,true);
                }
                else
                {
                    DataModel.OrderDetail = null;
                }
            }
            else
            {
                try
                {
                    var order = _orderDetailsService.GetTaskOrderEntity(orderNo);
                    if(order == null)
                    {
                        DataModel.OrderDetail = null;
                    }
                    else if (string.IsNullOrEmpty(order.OrderNo))
                    {                        
                        // A local entity with an empty order number is not shown directly; the
                        // list is filtered to that number over the current range and all sources
                        // instead, with isToFrom set so OnFilterApplied searches.
                        var req = new OpenOrderManageListReq
                        {
                            CreateTimeBegin = _startDateTime.DateToString(),
                            CreateTimeEnd = _endDateTime.DateToString(),
                            PayStatusEnum = "ALL",
                            QueryType = 1,
                            OrderSource = OrderConst.AllOrderSource,
                            OrderNo = orderNo
                        };
                        QueryOrderNo = orderNo;
                        isToFrom = true;
                        OnFilterApplied(req);
                        isToFrom = false;
                    }
                    else
                    {
                        detail = order.Adapt<OrderDetailModel>();
                        GetShowOrderDetailList(detail);
                        // The source name is set from the local source code after
                        // GetShowOrderDetailList has placed the detail in DataModel.
                        DataModel.OrderDetail.OrderSourceName = GetOrderSourceName(order.OrderSource);
                        // An unpaid local order is checked against its payment result. If it was
                        // paid, the detail and the checked list row are marked paid, and a
                        // share-pay order is printed when auto print for share-pay and printing
                        // are both on.
                        if (order.PayStatus == 0)
                        {
                            var (hasPay,resultStr) = await _appOrderService.IsOrderPaySuccess(orderNo);                           
                            if (hasPay)
                            {
                                DataModel.OrderDetail.PayStatus = 1;
                                var checkedModel = OrderModels.FirstOrDefault(o => o.IsChecked);
                                if (checkedModel != null)
                                {
                                    checkedModel.PayStatus = "1";
                                }
                                if(DataModel.OrderDetail.IsSharePayOrder && Cashier.Common.Global.Global.IsAutoPrintSharePay && Cashier.Common.Global.Global.IsOpenPrint)
                                {
                                    _appOrderService.Print(orderNo, false);
                                }
                            }
                        }
                    }
                }
                catch (Exception x)
                {
                    _logger.Error("查询本地订单详情失败，错误原因:" + x.Message, null);
                }
            }
         
            // Refund is offered only for a paid order, PayStatus 1, that is either from the server
            // or a local order whose LocalStatus equals RefundingPaidSuccess.
            DataModel.ShowNoDetail = DataModel.OrderDetail == null;
            if(DataModel.OrderDetail != null && DataModel.OrderDetail.PayStatus == 1)
            {
                if((DataModel.OrderDetail.IsLocal 
                    && DataModel.OrderDetail.LocalStatus == (int)OrderStatusEnum.RefundingPaidSuccess)
                    || !DataModel.OrderDetail.IsLocal)
                {
                    DataModel.ShowRefundButton = true;
                }
                else
                {
                    DataModel.ShowRefundButton = false;
                }
            }
            else
            {
                DataModel.ShowRefundButton = false;
            }

        }

        /// <summary>
        /// Prepares the product, refund and pay flow lists of a detail for display, then stores it
        /// in DataModel and sets the share-pay flags. Products with a voucher number are grouped
        /// per voucher and the rest go to plain lists; a separator line shows only when both kinds
        /// exist.
        /// </summary>
        private void GetShowOrderDetailList(OrderDetailModel orderDetail, bool isService = false)
        {
            // Runs first, so the discount labels it adds to ProdDetailList entries are in place
            // before those entries are grouped below.
            CreateVipPrice(orderDetail);
            DataModel.IsShowProductLine =  false;
            DataModel.IsShowRefundProductLine = false;
            #region 消费订单列表

            List<IGrouping<string, OrderProductDetail>> verifyNoGroups;
            if (orderDetail.ProdDetailList != null && orderDetail.ProdDetailList.Any())
            {
                //判断是否有团购券相关的商品
                if (orderDetail.ProdDetailList.Exists(e => !string.IsNullOrEmpty(e.verifyNo)))
                {
                    // Grouping by verifyNo also yields a group for products without one, whose
                    // items reach NotGroupBuyProductDetail through the else branch below. With A
                    // and B on voucher V1 and C on none, one voucher group holds A and B and C
                    // lands in the plain list.
                    verifyNoGroups = orderDetail.ProdDetailList.GroupBy(p => p.verifyNo).ToList();
                    if (verifyNoGroups is {Count: > 0 })
                    {
                        foreach (var iGrouping in verifyNoGroups)
                        {
                            var verifyNo = iGrouping.Key;
                            var orderProductDetails = iGrouping.ToList();
                            GroupBuyOrderProductDetail groupBuyOrderProductDetail =
                                new GroupBuyOrderProductDetail();
                            groupBuyOrderProductDetail.VerifyNo = verifyNo;
                            groupBuyOrderProductDetail.VoucherName = orderDetail.DiscDetailList?
                                .Find(f => f.ActivityNumber == verifyNo)
                                ?.ActivityName;
                            // Each group stands for one voucher, so the count is always 1.
                            groupBuyOrderProductDetail.VoucherCount = 1;
                            foreach (var prod in orderProductDetails)
                            {
                                var std = prod.Adapt<OrderProductDetail>();
                                if(isService && std.ProductType == 2)
                                {
                                    std.ChildProductInfoList?.ForEach(child =>
                                    {
                                        child.saleQuantity = Math.Abs(child.saleQuantity);
                                    });
                                }                               
                                // Each product overwrites InvStatus, so the detail keeps the value
                                // of the last product handled.
                                orderDetail.InvStatus = std.InvStatus;
                                std.GroupVoucherImg = _orderDetailsService.GetGroupVoucherImg(std.productTag);
                                std.IsShowGroupVoucherImg = !string.IsNullOrEmpty(prod.verifyNo);
                                if (!string.IsNullOrEmpty(verifyNo))
                                {
                                    groupBuyOrderProductDetail.ProductDetails.Add(std);
                                    groupBuyOrderProductDetail.VoucherImg = std.GroupVoucherImg;
                                    // VoucherProductAmt sums the subtotals of the voucher's
                                    // products, e.g. 12.00 and 8.50 give 20.50.
                                    groupBuyOrderProductDetail.VoucherProductAmt += std.ProdSubtotalAmt;
                                 
                                }
                                else
                                {
                                    orderDetail.NotGroupBuyProductDetail.Add(std);
                                }

                            }
                            if (groupBuyOrderProductDetail.ProductDetails != null &&
                                groupBuyOrderProductDetail.ProductDetails.Any())
                            {
                                // The voucher's paid amount is the pay flow whose OutTradeNo
                                // equals the voucher number, or 0 if none matches.
                                groupBuyOrderProductDetail.VoucherAmt = orderDetail.PayFlowList?.Find(f => f.OutTradeNo == verifyNo)?.PaidAmt ??0;
                                orderDetail.GroupBuyProductDetail.Add(groupBuyOrderProductDetail);
                            }

                            
                        }
                    }
                    if (orderDetail.NotGroupBuyProductDetail.Any() && orderDetail.GroupBuyProductDetail.Any())
                    {
                        DataModel.IsShowProductLine = true;
                    }
                }
                else
                {
                    // With no voucher products, the original entries go to the plain list as they
                    // are; for service data their package children are then given absolute
                    // quantities.
                    orderDetail.NotGroupBuyProductDetail.AddRange(orderDetail.ProdDetailList);
                    if (isService)
                    {
                        foreach (var std in orderDetail.NotGroupBuyProductDetail.Where(w => w.ProductType == 2).ToList())
                        {
                            std.ChildProductInfoList?.ForEach(child =>
                            {
                                child.saleQuantity = Math.Abs(child.saleQuantity);
                            });
                        }
                    }
                }
          
            }
           #endregion 

            #region 退单商品列表
            // Same grouping for refunded products, except quantities and voucher amounts are made
            // absolute so refunds display as positive numbers, e.g. a PaidAmt of -20 shows as 20.
            if (orderDetail.RefundProdDetailList != null && orderDetail.RefundProdDetailList.Any())
            { 
                //判断是否有团购券相关的商品
                if (orderDetail.RefundProdDetailList.Exists(e => !string.IsNullOrEmpty(e.verifyNo)))
                {
                    var list = orderDetail.RefundProdDetailList.GroupBy(p => p.verifyNo).ToList();
                    if (list is {Count: > 0 })
                    {
                        foreach (var iGrouping in list)
                        {
                            var verifyNo = iGrouping.Key;
                            var orderProductDetails = iGrouping.ToList();
                            GroupBuyOrderProductDetail groupBuyOrderProductDetail =
                                new GroupBuyOrderProductDetail();
                            groupBuyOrderProductDetail.VerifyNo = verifyNo;
                            groupBuyOrderProductDetail.VoucherName = orderDetail.DiscDetailList?
                                .Find(f => f.ActivityNumber == verifyNo)
                                ?.ActivityName;
                            groupBuyOrderProductDetail.VoucherCount = 1;
                            foreach (var prod in orderProductDetails)
                            {
                                var std = prod.Adapt<OrderProductDetail>();
                                if (isService && std.ProductType == 2)
                                {
                                    std.ChildProductInfoList?.ForEach(child =>
                                    {
                                        child.saleQuantity = Math.Abs(child.saleQuantity);
                                    });
                                }
                                orderDetail.InvStatus = std.InvStatus;
                                std.SaleQuantity = Math.Abs(std.SaleQuantity);
                                std.GroupVoucherImg = _orderDetailsService.GetGroupVoucherImg(std.productTag);
                                std.IsShowGroupVoucherImg = !string.IsNullOrEmpty(prod.verifyNo);
                                if (!string.IsNullOrEmpty(verifyNo))
                                {
                                    groupBuyOrderProductDetail.ProductDetails.Add(std);
                                    groupBuyOrderProductDetail.VoucherImg = std.GroupVoucherImg;
                                    groupBuyOrderProductDetail.VoucherProductAmt += std.ProdSubtotalAmt;
                                }
                                else
                                {
                                    orderDetail.RefundNotGroupBuyProductDetail.Add(std);
                                }

                            }
                            if (groupBuyOrderProductDetail.ProductDetails != null &&
                                groupBuyOrderProductDetail.ProductDetails.Any())
                            {
                                groupBuyOrderProductDetail.VoucherAmt = Math.Abs(orderDetail.RefundPayFlowList?.Find(f => f.OutTradeNo == verifyNo)?.PaidAmt??0);
                                orderDetail.RefundGroupBuyProductDetail.Add(groupBuyOrderProductDetail);
                            }

                        }
                        // The refund separator line needs both voucher and plain refund products.
                        if (orderDetail.RefundNotGroupBuyProductDetail.Any() && orderDetail.RefundGroupBuyProductDetail.Any())
                        {
                            DataModel.IsShowRefundProductLine = true;
                        }
                       
                    }
                }
                else
                {
                    orderDetail.RefundNotGroupBuyProductDetail.AddRange(orderDetail.RefundProdDetailList);
                    if (isService )
                    {
                        foreach (var std in orderDetail.RefundNotGroupBuyProductDetail.Where(w => w.ProductType == 2).ToList())
                        {
                            std.ChildProductInfoList?.ForEach(child =>
                            {
                                child.saleQuantity = Math.Abs(child.saleQuantity);
                            });
                        }

                    }
                }

            }

  
           #endregion

           // Set only after both lists are built, so the view receives the finished detail.
           DataModel.OrderDetail = orderDetail;

            if (DataModel.OrderDetail.PayFlowList != null && DataModel.OrderDetail.PayFlowList.Any())
            {
                DataModel.OrderDetail.IsShowFlowList = true;
            }
            else
            {
                DataModel.OrderDetail.IsShowFlowList = false;
            }

            // Group-buy pay flows get a voucher name from the discount entry whose ActivityNumber
            // equals the flow's OutTradeNo; without discount entries they stay unnamed.
            if (DataModel.OrderDetail.PayFlowList != null && DataModel.OrderDetail.PayFlowList.Any())
            {
                //找出集礼卡团购支付方式添加团购名称
                var list = DataModel.OrderDetail.PayFlowList.Where(f => f.PmSign.IsGroupBuy());
                if (list != null && list.Any())
                {
                    foreach (var flow in list)
                    {
                        if (DataModel.OrderDetail.DiscDetailList != null)
                        {
                            flow.PayVoucherName = DataModel.OrderDetail.DiscDetailList.FirstOrDefault(f=>f.ActivityNumber == flow.OutTradeNo)?.ActivityName;
                        }
                    }
                }
            }
            // Same voucher naming for refund pay flows.
            if (DataModel.OrderDetail.RefundPayFlowList != null && DataModel.OrderDetail.RefundPayFlowList.Any())
            {
                var list = DataModel.OrderDetail.RefundPayFlowList.Where(f => f.PmSign.IsGroupBuy());
                if (list != null && list.Any())
                {
                    foreach (var flow in list)
                    {
                        if (DataModel.OrderDetail.DiscDetailList != null)
                        {
                            flow.PayVoucherName = DataModel.OrderDetail.DiscDetailList.FirstOrDefault(f=>f.ActivityNumber == flow.OutTradeNo)?.ActivityName;
                        }
                    }
                }
            }

            // Must follow the assignment above, since it reads and writes DataModel.OrderDetail.
            IsSharePayOrder();
        }

        /// <summary>
        /// Builds the discount summary and per-product discount labels from DiscDetailList. Every
        /// summary flag is reset first, so a detail without discounts leaves them off. Pay-type
        /// discounts are merged by ActivityType and ActivityNumber, the others by ActivityType
        /// alone.
        /// </summary>
        private void CreateVipPrice(OrderDetailModel resp)
        {
            DataModel.DiscDetailModels = null;
            DataModel.ShowDiscAmt = false;
            DataModel.IsDiscDetailList = false;
            DataModel.DiscDetailName = "";
            DataModel.IsPayDiscDetailList = false;
            DataModel.PayDiscName = "";
            DataModel.IsShwoCustomerPayableAmt = false;
            if (!string.IsNullOrEmpty(resp?.RefundReason))
            {
                resp.RefundReason = Shared.Language.Helper.LocalizationHelper.GetStringByValue(resp?.RefundReason, "zh-CN");
            }
            List<DiscDetailModel> list = new List<DiscDetailModel>();
            List<DiscDetailModel> discDetailModelsByPay = new List<DiscDetailModel>();
            if (resp.DiscDetailList == null)
            {
                return;
            }

            foreach (var item in resp.DiscDetailList)
            {
                ActivityType activityType = item.ActivityType.ToInt().ActivityTypeIntToEnumType();
                if (activityType.IsPayDiscount())
                {
                    var modelByPay = discDetailModelsByPay.FirstOrDefault(p => p.ActivityType == item.ActivityType && p.ActivityNumber == item.ActivityNumber);
                    if (modelByPay != null)
                    {
                        modelByPay.DiscAmt += item.DiscAmt;
                    }
                    else
                    {
                        if(item.DiscAmt!= 0)
                        {
                            discDetailModelsByPay.Add(item.Adapt<DiscDetailModel>());
                        }
                    }
                }
                else
                {
                    // A new key is added only if its amount is not 0, but later entries with the
                    // same key are summed even at 0: two type 3 entries of 2.00 and 1.50 merge
                    // into one of 3.50.
                    var model = list.FirstOrDefault(t => t.ActivityType == item.ActivityType);
                    if (model != null)
                    {
                        model.DiscAmt += item.DiscAmt;
                    }
                    else
                    {
                        if(item.DiscAmt != 0)
                        {
                            list.Add(item.Adapt<DiscDetailModel>());
                        }              
                    }
                }
                
                
                // Non-pay discounts tied to a product sale number become a label on that product;
                // a sale number with no matching product adds nothing.
                if (!string.IsNullOrEmpty(item.ProductSaleNo) && !activityType.IsPayDiscount())
                {
                    var prod = resp.ProdDetailList.FirstOrDefault(t => t.ProductSaleNo == item.ProductSaleNo);
                    if (prod != null)
                    {
                        DiscountShowItem showItem = new DiscountShowItem();
                        showItem.ActivityName = item.ActivityName;
                        
                        showItem.DiscountRatio = item.DiscountRatio;
                        showItem.LabelType = item.LabelType;
                       
                        // Activity types above 20 share label type 100; lower ones use their
                        // parsed enum value, or 0 when the text does not parse.
                        if (item.ActivityType.ToInt() > 20)
                        {
                            showItem.ActivityType = 100;
                        }
                        else
                        {
                            if (Enum.TryParse(item.ActivityType, out ActivityType index))
                                showItem.ActivityType = (int)index;
                            else
                                showItem.ActivityType = 0;
                        }

                        // The original subtotal is shown beside the price for labelled discounts
                        // other than group-buy ones.
                        if (showItem.ActivityType != 0 && !item.ActivityType.IsGroupBuy())
                        {
                            prod.IsShowOriginalSubtotalAmt = true;
                        }
                        showItem.SetActivityName();
                        prod.DiscountShowList.Add(showItem);
                    }
                }

            }

            DataModel.DiscDetailModels = list;
            
            DataModel.PayDiscList = discDetailModelsByPay;

            // One discount shows its own name and amount; several show only their sum, e.g. 3.50
            // and 1.00 give 4.50.
            if (list.Any())
            {
                DataModel.ShowDiscAmt = true;
                DataModel.IsDiscDetailList = (list.Count > 1);
                if (!DataModel.IsDiscDetailList)
                {
                    DataModel.DiscDetailName = list[0].ActivityName;
                    DataModel.DiscAmt = list[0].DiscAmt;
                }
                else
                {
                    DataModel.DiscAmt = list.Sum(d => d.DiscAmt);
                }
            }

            // Pay discounts are always shown as a list with a total, made absolute for OrderType
            // 2.
            if (discDetailModelsByPay.Any())
            {
                DataModel.IsShwoCustomerPayableAmt = true;
                DataModel.IsPayDiscDetailList = true;
                    DataModel.PayDiscAmt = discDetailModelsByPay.Sum(a => a.DiscAmt);
                if(resp.OrderType.GetValueOrDefault() == 2)
                {
                    DataModel.PayDiscAmt = Math.Abs(DataModel.PayDiscAmt);
                }
            }

           

          
        }

        /// <summary>
        /// Marks the shown detail as share-pay when any pay flow sign maps to LcPay, or, without
        /// such a flow, when the detail's own sign does. Order status 1 shows the share-code button
        /// and the remaining time from the order time; status 5 shows the cancelled state with its
        /// reason. All three flags are reset first.
        /// </summary>
        private void IsSharePayOrder()
        {
            DataModel.OrderDetail.IsSharePayOrder = false;
            DataModel.OrderDetail.IsShowSharePayOrderCancel = false;
            DataModel.OrderDetail.IsShowShareCodeBtn = false;
            var payFlowModel = DataModel.OrderDetail.PayFlowList?.FirstOrDefault(f => f.PmSign.PmsignToPaymentType() == PmSignType.LcPay);
            if (payFlowModel != null)
            {
                // A matching flow also sets the detail's own sign to the fixed value "06";
                // OrderPrintMethod later reads the detail's sign when choosing what to print.
                DataModel.OrderDetail.PmSign = "06";
                DataModel.OrderDetail.IsSharePayOrder = true;
                if (DataModel.OrderDetail.OrderStatus == 1)
                {
                    DataModel.OrderDetail.RemainingTime = DateTimeUtil.GetExpiraTime(DataModel.OrderDetail.OrderTime);

                    DataModel.OrderDetail.IsShowShareCodeBtn = true;
                }
                else if (DataModel.OrderDetail.OrderStatus == 5)
                {
                    DataModel.OrderDetail.IsShowSharePayOrderCancel = true;
                    // A merchant cancellation shows the reason in full-width brackets; any other
                    // reason shows the standard share-order cancel text.
                    if (DataModel.OrderDetail.RefundReason == Strings.商家主动取消订单)
                    {
                        DataModel.OrderDetail.SharePayOrderCancelSource =
                            $"（{DataModel.OrderDetail.RefundReason}）";
                    }
                    else
                    {
                        DataModel.OrderDetail.SharePayOrderCancelSource =
                            Strings.Tb_ShareOrderCancel;
                    }
                }
            }
            else
            {
                if(!string.IsNullOrEmpty(DataModel.OrderDetail.PmSign) && DataModel.OrderDetail.PmSign.PmsignToPaymentType() == PmSignType.LcPay)
                {
                    DataModel.OrderDetail.IsSharePayOrder = true;
                    if (DataModel.OrderDetail.OrderStatus == 1)
                    {
                        DataModel.OrderDetail.RemainingTime = DateTimeUtil.GetExpiraTime(DataModel.OrderDetail.OrderTime);

                        DataModel.OrderDetail.IsShowShareCodeBtn = true;
                    }
                    else if (DataModel.OrderDetail.OrderStatus == 5)
                    {
                        DataModel.OrderDetail.IsShowSharePayOrderCancel = true;
                        if (DataModel.OrderDetail.RefundReason == Strings.商家主动取消订单)
                        {
                            DataModel.OrderDetail.SharePayOrderCancelSource =
                                $"（{DataModel.OrderDetail.RefundReason}）";
                        }
                        else
                        {
                            DataModel.OrderDetail.SharePayOrderCancelSource =
                                Strings.Tb_ShareOrderCancel;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds a source name by numeric code, first in OrderSources. If none matches and the list
        /// still holds only the two built-in entries, the cached JSON list in GlobalData is
        /// searched; null comes back when nothing matches.
        /// </summary>
        private string GetOrderSourceName( int orderSource)
        {
            var orderSourceStr = OrderSources.FirstOrDefault(f => f.Code.ToInt() == orderSource)?.Name;
            if (string.IsNullOrEmpty(orderSourceStr))
            {
                if (OrderSources.Count == 2)
                {
                    var orderSourceList = JsonConvert.DeserializeObject<List<EnumResp>>(GlobalData.OrderSourceList);
                    if (orderSourceList != null && orderSourceList.Any())
                    {
                        orderSourceStr = orderSourceList.FirstOrDefault(f => f.Code.ToInt() == orderSource)?.Name;
                    }
                }
            }
            return orderSourceStr;
        }

        /// <summary>
        /// Appends the server's order sources after the two built-in ones; if the call fails or
        /// returns none, the cached JSON list in GlobalData is appended instead, and if that is
        /// empty too only the built-in entries remain.
        /// </summary>
        private async Task OrderSelectInfo()
        {
            var value = await _orderDetailsService.QueryOrderSourceList();
           
            if (value.Success && value.ActualData!= null && value.ActualData.Any())
            {
                OrderSources.AddRange(value.ActualData);
            }
            else 
            {
                if (!string.IsNullOrEmpty(GlobalData.OrderSourceList))
                {
                    var list = JsonConvert.DeserializeObject<List<EnumResp>>(GlobalData.OrderSourceList);
                    OrderSources.AddRange(list);
                }
            }
        }

        /// <summary>
        /// Refreshes the three summary figures from a statistics request copied from the current
        /// filter, on the same side as the list. Amounts get two decimals, e.g. 1234.5 becomes
        /// 1234.50, and a failed server call shows zeros.
        /// </summary>
        private async Task OrderStatus()
        {
            var req = new OrderManageListReq
            {
                CreateTimeBegin = CurrentFilterRequest.CreateTimeBegin,
                CreateTimeEnd = CurrentFilterRequest.CreateTimeEnd,
                OrderNo = CurrentFilterRequest.OrderNo,
                PayStatusEnum = CurrentFilterRequest.PayStatusEnum,
                PmSign = CurrentFilterRequest.PmSign,
                MinPaidAmt = CurrentFilterRequest.MinPaidAmt,
                MaxPaidAmt = CurrentFilterRequest.MaxPaidAmt,
                OrderType = OrderType,
                QueryType = CurrentFilterRequest.QueryType,
                OrderSource = CurrentFilterRequest.OrderSource
            };

            // CashierId is a string on the filter and a long on the statistics request; when empty
            // it is left unset.
            if (!string.IsNullOrEmpty(CurrentFilterRequest.CashierId))
                req.CashierId = CurrentFilterRequest.CashierId.ToLong();

            if (SelectedByService())
            {
                var statsResp = await _orderDetailsService.QueryOrderStats(req);

                if (statsResp.Success)
                {
                    OrderNum = statsResp.ActualData.OrderNum.ToString();
                    PaidAmt = statsResp.ActualData.PaidAmt.ToString("0.00");
                    NetRevenuesAmt = statsResp.ActualData.netRevenuesAmt.ToString("0.00");
                }
                else
                {
                    OrderNum = "0";
                    PaidAmt = "0.00";
                    NetRevenuesAmt = "0.00";
                }
            }
            else
            {
                var order = _orderDetailsService.GetOrderStats(req);
                OrderNum = order.OrderNum.ToString();
                PaidAmt = order.PaidAmt.ToString("0.00");
                NetRevenuesAmt = order.netRevenuesAmt.ToString("0.00");
            }
        }

        #region filterView处理

        /// <summary>
        /// Makes a filter from the filter view or a jump current: its dates go into the range
        /// fields, the source selection and date menu are matched to it, and a search runs unless
        /// the date menu has already started one.
        /// </summary>
        private async void OnFilterApplied(OpenOrderManageListReq newFilterCriteria)
        {
           

            this.CurrentFilterRequest = newFilterCriteria;
                      
            // The out variables shadow the fields of the same name, so the fields change only when
            // both texts parse; otherwise the previous range is kept.
            if (DateTime.TryParse(newFilterCriteria.CreateTimeBegin, out DateTime _startDateTime) && DateTime.TryParse(newFilterCriteria.CreateTimeEnd, out DateTime _endDateTime))
            {
                this._startDateTime = _startDateTime;
                this._endDateTime = _endDateTime;
            }
            IsFilterActive = true;
            // 检查更新 SelectedOrderSources 状态以保持一致性
            if (OrderSources != null)
            {
                // OrderSource holds a source Name here, not a Code. If no entry matches, the
                // selection falls back to all sources and then to the first entry. The source
                // setter's own search is held back here, so this method searches once below.
                var wasToFrom = isToFrom;
                isToFrom = true;
                SelectedOrderSources = this.OrderSources.FirstOrDefault(s => s.Name == CurrentFilterRequest.OrderSource);
                
                if(SelectedOrderSources == null)
                {
                    SelectedOrderSources = OrderSources.FirstOrDefault(s => s.Name == OrderConst.AllOrderSource) 
                        ?? OrderSources.FirstOrDefault(); 
                }
                isToFrom = wasToFrom;
            }

            // 更新DateMenu选择
            var currentDataType = SelectDate.DateType;
            // If this changes SelectDate, its setter rewrites the request's dates to that menu's
            // range and, after initialisation, searches; a Custom match keeps the range just
            // parsed.
            UpdateDateMenuFromDates(CurrentFilterRequest.CreateTimeBegin,CurrentFilterRequest.CreateTimeEnd);
            DateRange = this._startDateTime.DateToString() + " - " + this._endDateTime.DateToString();
            // Searches when forced by isToFrom, when a share-pay jump arrives during
            // initialisation, or when the menu type stayed the same after initialisation, since
            // then the setter did not search. For example, with Custom selected and a filter for
            // today, the setter moves to Today and searches, so no search runs here.
            if (isToFrom || (isSharePayPaySource && this._isInit) || 
                (currentDataType == SelectDate.DateType && !this._isInit))
            {
                await SearchOrder();
            }
        }
        /// <summary>
        /// 从DateMenu更新时间范围
        /// </summary>
        /// <param name="dateMenu"></param>
        private void UpdateDateTimeFromDateMenu(DateMenu dateMenu)
        {
            // Does nothing without a request or menu entry, which lets ResetFilterMethod change
            // the menu while the request is null.
            if (this.CurrentFilterRequest == null || dateMenu == null) return;

            DateTime beginTime, endTime;

            // Each range runs from 00:00:00 to 23:59:59. On the 10th of a month, Yesterday gives
            // the 9th and Month gives the 1st to the last day; Week comes from
            // DateTimeUtilsHelper, and Custom reuses the stored range.
            switch (dateMenu.DateType)
            {
                case DateType.Today:
                    beginTime = DateTime.Now.Date;
                    endTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                    break;
                case DateType.Yesterday:
                    beginTime = DateTime.Now.Date.AddDays(-1);
                    endTime = DateTime.Now.Date.AddSeconds(-1);
                    break;
                case DateType.Week:
                    (DateTime start, DateTime end) = DateTimeUtilsHelper.GetStartToEndTimeByDateTime(dateMenu.DateType);
                    beginTime = start;
                    endTime = end;
                    break;
                case DateType.Month:
                    beginTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                    endTime = beginTime.AddMonths(1).AddSeconds(-1);
                    break;
                case DateType.Custom:
                default:
                    beginTime = _startDateTime;
                    endTime = _endDateTime;
                    break;
            }

            // 更新 CurrentFilterRequest 的时间
            CurrentFilterRequest.CreateTimeBegin = beginTime.DateToString();
            CurrentFilterRequest.CreateTimeEnd = endTime.DateToString();

            // 更新 DateRange 显示格式
            this.DateRange = beginTime.DateToString() + " - " + endTime.DateToString();

            // 同步内部时间字段（用于自定义日期范围）
            this._startDateTime = beginTime;
            this._endDateTime = endTime;
        }
        /// <summary>
        /// 从时间范围更新DateMenu选择
        /// </summary>
        private void UpdateDateMenuFromDates(string beginTime, string endTime)
        {   
            // Start days must be equal; the end day may equal the target's or be one day later, so
            // an end of 23:59:59 or of 00:00 the next day both count. For today 00:00 to tomorrow
            // 00:00, the end day equals today plus one and matches.
            static bool IsSameDayRange(DateTime start1,DateTime end1, DateTime start2,DateTime end2)
            {
                if(start1.Date == start2.Date)
                {
                    if(end1.Date == end2.Date  || end1.Date == (end2.AddDays(1)).Date)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }

            // 解析开始时间和结束时间
            if (DateTime.TryParse(beginTime, out DateTime begin) &&
                DateTime.TryParse(endTime, out DateTime end))
            {
                // 先检查是否与当天时间一致
                if (IsSameDayRange(begin,end, DateTime.Now.Date,DateTime.Now.Date.AddDays(1).AddSeconds(-1)))
                {
                    // Checks run in the order Today, Yesterday, Week, Month, and the first match
                    // wins.
                    SelectDate = Dates.FirstOrDefault(d => d.DateType == DateType.Today);
                }
                // 昨天
                else if (IsSameDayRange(begin, end, DateTime.Now.Date.AddDays(-1), DateTime.Now.Date.AddSeconds(-1)))
                {
                    SelectDate = Dates.FirstOrDefault(d => d.DateType == DateType.Yesterday);
                }
                //本周
                else if (IsSameDayRange(begin, end, DateTime.Now.Date.AddDays(-((int)DateTime.Now.DayOfWeek - 1)), DateTime.Now.Date.AddDays(-((int)DateTime.Now.DayOfWeek - 1)).AddDays(7).AddSeconds(-1)))
                {
                    // The week starts on the day found by stepping back DayOfWeek minus 1 days: on
                    // a Wednesday, value 3, that is two days back to Monday, and the end is seven
                    // days later less one second.
                    SelectDate = Dates.FirstOrDefault(d => d.DateType == DateType.Week);
                }
                // 本月
                else if (IsSameDayRange(begin, end, new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddSeconds(-1)))
                {
                    SelectDate = Dates.FirstOrDefault(d => d.DateType == DateType.Month);
                }

                // 其他时间范围转为自定义
                else
                {
                    // Any range that matches no preset, like one that does not parse, selects
                    // Custom.
                    SelectDate = Dates.FirstOrDefault(d => d.DateType == DateType.Custom);
                }                
            }
            else
            {
                // 如果无法解析时间，默认设置为自定义
                SelectDate = Dates.FirstOrDefault(d => d.DateType == DateType.Custom);
            }

        }

        #endregion
    }
}
