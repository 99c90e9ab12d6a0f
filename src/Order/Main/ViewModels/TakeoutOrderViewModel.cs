/*
 * Runs a WPF screen that lists takeout and self-pickup orders, shows totals and the detail of one
 * order, and offers print, refund, copy and lookup actions. OnNavigatedTo subscribes to
 * TakeRefundEvent, then calls Init to rebuild the filter lists and a fresh OpenOrderManageListReq,
 * then awaits SearchOrder. The _isInit flag is held true during this, so the filter setters do not
 * each start a search. SearchOrder turns the selected filters into that shared request, loads the
 * totals, then loads the orders, checks the first row and loads its detail. When
 * GlobalData.Instance.IsOnline is true, these calls go to the remote services; otherwise they go
 * to the local TakeOrderDetailsService. Scrolling near the bottom calls NextSerchOrder, which uses
 * the last row's StartId as the cursor and is serialised by a one-slot semaphore.
 */
using RefundPayDetail = Order.Core.Models.TakeOrder.Response.RefundPayDetail;
using Cashier.Common;
using Cashier.Common.Attributes;
using Cashier.Common.Enums;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using HandyControl.Controls;
using HandyControl.Data;
using Infrastructure;
using Infrastructure.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Order.Core.Interfaces;
using Order.Core.Models.OrderEntitys;
using Order.Core.Models.TakeOrder.Response;
using Order.Infrastructure;
using Order.Main.Models;
using Order.Main.Models.Entities;
using Order.Main.Models.Helper;
using Order.Main.Models.Http.Request;
using Order.Main.Models.Http.Response;
using Order.Main.Models.TakeOrder;
using Order.Main.OrderConsts;
using Order.Main.Service;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Navigation;
using static Order.Main.OrderConsts.OrderConst;
using ScrollViewer = System.Windows.Controls.ScrollViewer;


namespace Order.Main.ViewModels
{
    /// <summary>
    /// 外带/跑腿订单
    /// </summary>
    public class TakeoutOrderViewModel : OrderBindableBase, INavigationAware
    {
        /// <summary>
        /// 日志
        /// </summary>
        private ILsLogger _logger;

        /// <summary>
        /// 订单详情
        /// </summary>
        private readonly OrderDetailsService _orderDetailsService;

        /// <summary>
        /// 打印
        /// </summary>
        private readonly OrderPrintService _orderPrintService;
        /// <summary>
        /// Used by SelectPrintReceipt to print a receipt by order number, either for the order
        /// itself or for each of its refund orders.
        /// </summary>
        private readonly TakeOrderPrintService _takeOrderPrintService;

        /// <summary>
        /// Used by RefundMethod to open TakeOrderRefundView in MainSecondRegion, and exposed
        /// read-only through TRegionManager.
        /// </summary>
        private readonly IRegionManager _regionManager;

        //添加IEventAggregator
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 订单详情弹框
        /// </summary>
        private readonly IDialogService _dialogService;
       
        /// <summary>
        /// Remote detail source: SearchOrderDetail calls GetOrderDetailAsync on it only when
        /// SelectedByService reports the client is online.
        /// </summary>
        private readonly ITakeOrderService _takeOrderService;//外带订单服务
        /// <summary>
        /// Local source used when offline, for the order list, the order detail, the refund orders
        /// of an order and the order totals.
        /// </summary>
        private readonly TakeOrderDetailsService _takeOrderDetailsService;//本地外带订单服务

        /// <summary>
        /// 订单列表滚动条
        /// </summary>
        private ScrollViewer _scrollViewer;
        #region

        /// <summary>
        /// 每页数量
        /// </summary>
        private int _pageSize = 20;

        /// <summary>
        /// 用于获取下一页数据
        /// </summary>
        private int _pageIndex = 1;
        /// <summary>
        /// Exposes the injected region manager to bindings or callers that need to navigate from
        /// this screen.
        /// </summary>
        public IRegionManager TRegionManager => _regionManager;

        /// <summary>
        /// End of the active date range, kept in step with CurrentFilterRequest by
        /// UpdateDateTimeFromDateMenu and read back when the custom (DateType.None) entry is
        /// selected.
        /// </summary>
        private DateTime _endDateTime;
        /// <summary>
        /// Start of the active date range; set to today's midnight by Init, overwritten by the
        /// custom-range dialog and by every UpdateDateTimeFromDateMenu call.
        /// </summary>
        private DateTime _startDateTime;
        /// <summary>
        /// True while Init and the first search run, so the filter setters only store their value
        /// instead of calling SearchOrder once per default. OnNavigatedTo and ResetFilterMethod set
        /// it before Init and clear it afterwards.
        /// </summary>
        private bool _isInit = true;
        private bool _isFilterActive;
        /// <summary>
        /// One-slot lock held by NextSerchOrder while it fetches a page; ScrollChangedMethod reads
        /// CurrentCount and skips a scroll event when the count is 0, so one page request runs at a
        /// time.
        /// </summary>
        private readonly SemaphoreSlim _queryLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Init resets this to false; PropertyChanged is raised only when the value actually
        /// changes.
        /// </summary>
        public bool IsFilterActive
        {
            get { return _isFilterActive; }
            set
            {
                if (_isFilterActive != value)
                {
                    _isFilterActive = value;
                    OnPropertyChanged(nameof(IsFilterActive));
                }
            }
        }

        /// <summary>
        /// 当前筛选参数
        /// </summary>
        private OpenOrderManageListReq _currentFilterRequest;
        /// <summary>
        /// Holds the filter object that SearchOrder, NextSerchOrder and OrderStatus all read and
        /// write. Replacing it also raises QueryOrderNo and OrderSources, so an order-number box
        /// bound to the old request's OrderNo shows the new request's value, which is null after
        /// Init.
        /// </summary>
        public OpenOrderManageListReq CurrentFilterRequest
        {
            get { return _currentFilterRequest; }
            set
            {
                if (_currentFilterRequest != value)
                {
                    _currentFilterRequest = value;
                    OnPropertyChanged(nameof(CurrentFilterRequest));
                    // 手动通知绑定属性更新
                    OnPropertyChanged(nameof(QueryOrderNo));
                    OnPropertyChanged(nameof(OrderSources));
                }
            }
        }

        /// <summary>
        /// Order count shown above the list, kept as text; OrderStatus fills it from the stats
        /// query and ClearOrderModels puts it back to "0".
        /// </summary>
        private string _orderNum = "0";
        /// <summary>
        /// 订单数量
        /// </summary>
        public string OrderNum
        {
            get { return _orderNum; }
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
        /// Paid total shown above the list as text. The offline stats path formats it with "0.00",
        /// a failed online query writes "0.00", and ClearOrderModels writes "0".
        /// </summary>
        private string _paidAmt = "0";
        /// <summary>
        /// 订单金额
        /// </summary>
        public string PaidAmt
        {
            get { return _paidAmt; }
            set
            {
                if (_paidAmt != value)
                {
                    _paidAmt = value;
                    OnPropertyChanged(nameof(PaidAmt));
                }
            }
        }
        /// <summary>
        /// Display text of the active range, written by UpdateDateTimeFromDateMenu as "start - end"
        /// with both ends in yyyy-MM-dd HH:mm:ss form.
        /// </summary>
        private string _dateRange;//消费时间
        public string DateRange
        {
            get { return _dateRange; }
            set
            {
                if (_dateRange != value)
                {
                    _dateRange = value;
                    OnPropertyChanged(nameof(DateRange));
                }
            }
        }

        /// <summary>
        /// 订单号 数据绑定属性
        /// </summary>
        public string QueryOrderNo
        {
            //获取CurrentFilterRequest非空时的OrderNo属性
            get => CurrentFilterRequest?.OrderNo;

            // When CurrentFilterRequest is null, the getter returns null and the inner check
            // fails, so typed text is not stored anywhere. Once a request exists, the typed number
            // goes straight into the request that the next search sends.
            set
            {
                // 防止重复设置相同值导致递归
                if (string.Equals(QueryOrderNo, value, StringComparison.Ordinal))
                    return;

                // 更新CurrentFilterRequest.OrderNo值
                if (CurrentFilterRequest != null && CurrentFilterRequest.OrderNo != value)
                {
                    //主要目的是保存用户的输入（双向数据绑定）
                    CurrentFilterRequest.OrderNo = value;
                    //通知WPF UI 属性已改变，刷新界面上所有绑定该属性的控件
                    OnPropertyChanged(nameof(QueryOrderNo));
                }
            }
        }

        /// <summary>
        /// Source choices. Init rebuilds this list with "全部来源" (code "-1") and "自营" (code "0");
        /// OrderSelectInfo can append the sources returned by the service.
        /// </summary>
        private ObservableCollection<EnumResp> _orderSources;
        /// <summary>
        /// 来源数据集合
        /// </summary>
        public ObservableCollection<EnumResp> OrderSources
        {
            get { return _orderSources; }
            set
            {
                if (_orderSources != value)
                {
                    _orderSources = value;
                    OnPropertyChanged(nameof(OrderSources));
                }
            }
        }
        /// <summary>
        /// Selected source; its setter writes the code into CurrentFilterRequest.OrderSource and
        /// may start a search.
        /// </summary>
        private EnumResp _selectedOrderSources;
        /// <summary>
        /// 来源选中
        /// </summary>
        public EnumResp SelectedOrderSources
        {
            get { return _selectedOrderSources; }
            set
            {
                if (_selectedOrderSources != value)
                {
                    _selectedOrderSources = value;
                    OnPropertyChanged(nameof(SelectedOrderSources));

                    //确保 CurrentFilterRequest 不为空，才更新属性（避免在未初始化前重复更新）
                    if (CurrentFilterRequest != null)
                    {
                        //判断 value 是否为 null 或 Name == "全部设备"，如果满足条件就执行下一个判断。
                        if (value != null && value.Name != "当前设备" && value.Name != "全部设备")
                        {
                            // "全部来源" is not one of the two names checked above, so its code "-1"
                            // is written here; SearchOrder later turns "-1" into null before
                            // sending the request.
                            CurrentFilterRequest.OrderSource = value.Code;
                        }
                        else
                        {
                            CurrentFilterRequest.OrderSource = null;
                        }
                        // Outside initialisation, a new source starts a search. SearchOrder is not
                        // awaited, so the setter returns before the list reloads.
                        if (!_isInit)
                        {
                            SearchOrder();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Order-type choices: "-1" is the placeholder meaning no filter, "3" is 外卖 and "4" is 自提.
        /// SearchOrder and OrderStatus send these codes as FoodType.
        /// </summary>
        private ObservableCollection<EnumResp> _foodTypeList;
        /// <summary>
        /// 订单类型数据集合
        /// </summary>
        public ObservableCollection<EnumResp> FoodTypeList
        {
            get { return _foodTypeList; }
            set
            {
                if (_foodTypeList != value)
                {
                    _foodTypeList = value;
                    OnPropertyChanged(nameof(FoodTypeList));
                }
            }
        }
        /// <summary>
        /// Selected order type. The setter does not write into the request; SearchOrder and
        /// OrderStatus read it when they build their filters.
        /// </summary>
        private EnumResp _selectedFoodType;
        /// <summary>
        /// 订单类型选中
        /// </summary>
        public EnumResp SelectedFoodType
        {
            get { return _selectedFoodType; }
            set
            {
                if (_selectedFoodType != value)
                {
                    _selectedFoodType = value;
                    OnPropertyChanged(nameof(SelectedFoodType));
                    // During Init this only stores the default; afterwards each change reloads the
                    // list.
                    if (!_isInit)
                    {
                        SearchOrder();
                    }
                }
            }
        }
        /// <summary>
        /// Status choices built by Init. SearchOrder maps them to OrderStatus or RefundStatus
        /// codes, and reads two of them by name to force a food type.
        /// </summary>
        private ObservableCollection<EnumResp> _orderStaus;
        /// <summary>
        /// 订单状态数据集合
        /// </summary>
        public ObservableCollection<EnumResp> OrderStaus
        {
            get { return _orderStaus; }
            set
            {
                if (_orderStaus != value)
                {
                    _orderStaus = value;
                    OnPropertyChanged(nameof(OrderStaus));
                }
            }
        }
        /// <summary>
        /// Selected status; read by SearchOrder and OrderStatus, never written into the request by
        /// the setter.
        /// </summary>
        private EnumResp _selectedOrderStaus;
        /// <summary>
        /// 订单状态选中
        /// </summary>
        public EnumResp SelectedOrderStaus
        {
            get { return _selectedOrderStaus; }
            set
            {
                if (_selectedOrderStaus != value)
                {
                    _selectedOrderStaus = value;
                    OnPropertyChanged(nameof(SelectedOrderStaus));
                    // Changing the status outside initialisation reloads the list with the new
                    // filter.
                    if (!_isInit)
                    {
                        SearchOrder();
                    }
                }
            }
        }
        /// <summary>
        /// Date-range menu. The last entry is "自定义" (DateType.None), and OnCallback relies on that
        /// position when it switches to the custom range.
        /// </summary>
        private List<DateMenu> _dates;
        /// <summary>
        /// 时间范围数据集合
        /// </summary>
        public List<DateMenu> Dates
        {
            get { return _dates; }
            set
            {
                if (!Equals(_dates, value))
                {
                    _dates = value;
                    OnPropertyChanged(nameof(Dates));
                }
            }
        }
        /// <summary>
        /// Selected date range; the setter recomputes the range before it searches.
        /// </summary>
        private DateMenu _selectDate;
        /// <summary>
        /// 时间范围选中
        /// </summary>
        public DateMenu SelectDate
        {
            get { return _selectDate; }
            set
            {
                if (_selectDate != value)
                {
                    _selectDate = value;
                    OnPropertyChanged(nameof(SelectDate));
                    // Runs before the search below, so the request already holds the new
                    // CreateTimeBegin and CreateTimeEnd when SearchOrder sends it.
                    UpdateDateTimeFromDateMenu(value);
                    if (!_isInit)
                    {
                        SearchOrder();
                    }
                }
            }
        }
        /// <summary>
        /// Search-field choices: order number, take number and customer phone, with codes "0" to
        /// "2".
        /// </summary>
        private ObservableCollection<EnumResp> _queryType;//查询类型
        public ObservableCollection<EnumResp> QueryType
        {
            get { return _queryType; }
            set
            {
                if (_queryType != value)
                {
                    _queryType = value;
                    OnPropertyChanged(nameof(QueryType));
                }
            }
        }
        private EnumResp _selectedQueryType;//查询类型
        /// <summary>
        /// Only stored and notified. SearchOrder and OrderStatus set the request's QueryType to 1
        /// on their own, not from this selection.
        /// </summary>
        public EnumResp SelectedQueryType
        {
            get { return _selectedQueryType; }
            set
            {
                if (_selectedQueryType != value)
                {
                    _selectedQueryType = value;
                    OnPropertyChanged(nameof(SelectedQueryType));
                }
            }
        }
        /// <summary>
        /// 是否最后一页
        /// </summary>
        private bool _isLastPage;
        /// <summary>
        /// Set from the server's IsLastPage value, which counts as the last page only when it
        /// equals 1; NextSerchOrder returns at once while this is true.
        /// </summary>
        public bool IsLastPage
        {
            get { return _isLastPage; }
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
        /// Rows of the list. An online search clears this collection and then fills it, and each
        /// online next page appends to it; an offline search replaces the whole collection.
        /// </summary>
        private ObservableCollection<OrderModel> orderModels = new ObservableCollection<OrderModel>();
        public ObservableCollection<OrderModel> OrderModels
        {
            get { return orderModels; }
            set
            {
                if (!Equals(orderModels, value))
                {
                    orderModels = value;
                    OnPropertyChanged(nameof(OrderModels));
                }
            }
        }
        private TakeOrderDetailModel _orderDetail;
        /// <summary>
        /// Detail shown on the right. It is set to null while loading and on failure, and to a
        /// freshly built model on success.
        /// </summary>
        public TakeOrderDetailModel OrderDetail
        {
            get { return _orderDetail; }
            set
            {
                if (_orderDetail != value)
                {
                    _orderDetail = value;
                    // ShowNoDetail is derived from OrderDetail, so it is raised here as well;
                    // otherwise the empty-detail placeholder would not refresh.
                    OnPropertyChanged(nameof(ShowNoDetail));
                    OnPropertyChanged(nameof(OrderDetail));
                }
            }
        }
        /// <summary>
        /// True whenever no detail is loaded, including while SearchOrderDetail is fetching one.
        /// </summary>
        public bool ShowNoDetail => OrderDetail == null;

        /// <summary>
        /// Opens the receipt chooser; OrderPrintMethod sets it to true only after the print
        /// permission check passes.
        /// </summary>
        private bool _isOpenPrint;
        /// <summary>
        /// 是否打开选择订单模式
        /// </summary>
        public bool IsOpenPrint
        {
            get { return _isOpenPrint; }
            set
            {
                if (_isOpenPrint != value) { _isOpenPrint = value; OnPropertyChanged(nameof(IsOpenPrint)); }
            }
        }
        /// <summary>
        /// Receipt kinds that can be printed for the current detail. SetPrintBtn rebuilds it after
        /// each detail load, and SelectPrintReceipt receives one of its items.
        /// </summary>
        private ObservableCollection<EnumResp> _printReceiptList;
        /// <summary>
        /// 打印小票集合
        /// </summary>
        public ObservableCollection<EnumResp> PrintReceiptList
        {
            get { return _printReceiptList; }
            set
            {
                if (_printReceiptList != value) { _printReceiptList = value; OnPropertyChanged(nameof(PrintReceiptList)); }
            }
        }
        #endregion
        #region Command
        private DelegateCommand<OrderModel> selectedOrderModelCommand;
        /// <summary>
        /// Bound per row of the list; the parameter is the OrderModel the user clicked.
        /// </summary>
        public DelegateCommand<OrderModel> SelectedOrderModelCommand
        {
            get { return selectedOrderModelCommand; }
            set
            {
                if (!Equals(selectedOrderModelCommand, value))
                {
                    selectedOrderModelCommand = value;
                    OnPropertyChanged(nameof(SelectedOrderModelCommand));
                }
            }
        }
        private DelegateCommand queryOrderCmd;
        /// <summary>
        /// 查询
        /// </summary>
        public DelegateCommand QueryOrderCmd
        {
            get { return queryOrderCmd; }
            set
            {
                if (!Equals(queryOrderCmd, value))
                {
                    queryOrderCmd = value;
                    OnPropertyChanged(nameof(QueryOrderCmd));
                }
            }
        }
        private DelegateCommand _copyOrderNoCommand;
        /// <summary>
        /// 复制订单号
        /// </summary>
        public DelegateCommand CopyOrderNoCommand
        {
            get { return _copyOrderNoCommand; }
            set
            {
                if (!Equals(_copyOrderNoCommand, value))
                {
                    _copyOrderNoCommand = value;
                    OnPropertyChanged(nameof(CopyOrderNoCommand));
                }
            }
        }
        private DelegateCommand _copyRefundOrderNoCommand;
        /// <summary>
        /// 复制退款订单号
        /// </summary>
        public DelegateCommand CopyRefundOrderNoCommand
        {
            get { return _copyRefundOrderNoCommand; }
            set
            {
                if (!Equals(_copyRefundOrderNoCommand, value))
                {
                    _copyRefundOrderNoCommand = value;
                    OnPropertyChanged(nameof(CopyRefundOrderNoCommand));
                }
            }
        }

        private DelegateCommand _selectedDateTimeCommand;
        /// <summary>
        /// 自定时间范围调用命令
        /// </summary>
        public DelegateCommand SelectedDateTimeCommand
        {
            get { return _selectedDateTimeCommand; }
            set
            {
                if (!Equals(_selectedDateTimeCommand, value))
                {
                    _selectedDateTimeCommand = value;
                    OnPropertyChanged(nameof(SelectedDateTimeCommand));
                }
            }
        }
        private DelegateCommand _resetFilterCmd;
        /// <summary>
        /// 重置
        /// </summary>
        public DelegateCommand ResetFilterCmd
        {
            get { return _resetFilterCmd; }
            set
            {
                if (!Equals(_resetFilterCmd, value))
                {
                    _resetFilterCmd = value;
                    OnPropertyChanged(nameof(ResetFilterCmd));
                }
            }
        }

        private DelegateCommand _refundCommand;
        /// <summary>
        /// 退款
        /// </summary>
        public DelegateCommand RefundCommand
        {
            get { return _refundCommand; }
            set
            {
                if (!Equals(_refundCommand, value))
                {
                    _refundCommand = value;
                    OnPropertyChanged(nameof(RefundCommand));
                }
            }
        }
        private DelegateCommand _findOrderCommand;
        /// <summary>
        /// 查看订单
        /// </summary>
        public DelegateCommand FindOrderCommand
        {
            get { return _findOrderCommand; }
            set
            {
                if (!Equals(_findOrderCommand, value))
                {
                    _findOrderCommand = value;
                    OnPropertyChanged(nameof(FindOrderCommand));
                }
            }
        }
        /// <summary>
        /// 滚动加载
        /// </summary>
        private DelegateCommand<object> scrollChangedCommand;
        /// <summary>
        /// The view passes its ScrollViewer as the parameter, and ScrollChangedMethod uses it to
        /// detect that the list is near the bottom.
        /// </summary>
        public DelegateCommand<object> ScrollChangedCommand
        {
            get { return scrollChangedCommand; }
            set
            {
                if (!Equals(scrollChangedCommand, value))
                {
                    scrollChangedCommand = value;
                    OnPropertyChanged(nameof(ScrollChangedCommand));
                }
            }
        }

        /// <summary>
        /// 点击打印
        /// </summary>
        private DelegateCommand _orderPrintCommand;
        /// <summary>
        /// 打印
        /// </summary>
        public DelegateCommand OrderPrintCommand
        {
            get { return _orderPrintCommand; }
            set
            {
                if (!Equals(_orderPrintCommand, value))
                {
                    _orderPrintCommand = value;
                    OnPropertyChanged(nameof(OrderPrintCommand));
                }
            }
        }

        /// <summary>
        /// 打印外带单/退款单
        /// </summary>
        private DelegateCommand<object> _selectPrintReceiptCommand;
        /// <summary>
        /// 打印订单类型
        /// </summary>
        public DelegateCommand<object> SelectPrintReceiptCommand
        {
            get { return _selectPrintReceiptCommand; }
            set
            {
                if (!Equals(_selectPrintReceiptCommand, value))
                {
                    _selectPrintReceiptCommand = value;
                    OnPropertyChanged(nameof(SelectPrintReceiptCommand));
                }
            }
        }
        #endregion
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Stores the injected services and creates the commands. No data is loaded here; loading
        /// starts in OnNavigatedTo.
        /// </summary>
        public TakeoutOrderViewModel(
            ILsLogger logger,
            OrderDetailsService orderDetails,
            IDialogService dialogService,
            IEventAggregator eventAggregator,
            IRegionManager regionManager,
            OrderPrintService orderPrintService,
            ITakeOrderService takeOrderService,
            TakeOrderDetailsService takeOrderDetailsService,
            TakeOrderPrintService takeOrderPrintService)
        {
            _logger = logger;
            _orderDetailsService = orderDetails;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _dialogService = dialogService;
            _orderPrintService = orderPrintService;
            _takeOrderPrintService = takeOrderPrintService;
            _takeOrderService = takeOrderService;
            _takeOrderDetailsService = takeOrderDetailsService;
            InitCommand();
        }

        /// <summary>
        /// 绑定方法
        /// </summary>
        private void InitCommand()
        {
            // Each command is created once and forwards to the private method of the matching name
            // below.
            SelectedOrderModelCommand = new DelegateCommand<OrderModel>(SelectedOrderModelMethod);
            QueryOrderCmd = new DelegateCommand(QueryOrderMethod);
            CopyOrderNoCommand = new DelegateCommand(CopyOrderNoMethod);
            CopyRefundOrderNoCommand = new DelegateCommand(CopyRefundOrderNoMethod);
            SelectedDateTimeCommand = new DelegateCommand(SelectedDateTimeMethod);
            ResetFilterCmd = new DelegateCommand(ResetFilterMethod);
            RefundCommand = new DelegateCommand(RefundMethod);
            FindOrderCommand = new DelegateCommand(FindOrderMethod);
            ScrollChangedCommand = new DelegateCommand<object>(ScrollChangedMethod);
            OrderPrintCommand = new DelegateCommand(OrderPrintMethod);
            SelectPrintReceiptCommand = new DelegateCommand<object>(SelectPrintReceipt);
        }

        //打印按钮
        private void OrderPrintMethod()
        {
            // Stops here, without opening the receipt chooser, when the current user lacks the
            // takeaway print resource.
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.orderTakeWayPrint, true))
                return;
            IsOpenPrint = true;
        }

        /// <summary>
        /// 打印外带单/退款单
        /// </summary>
        /// <param name="obj"></param>
        void SelectPrintReceipt(object obj)
        {
            // A null parameter, such as a cleared selection in the chooser, prints nothing.
            if (obj == null) return;

            var enumResp = obj as EnumResp;
            // A code other than "0" (SetPrintBtn uses "1" for 退款单) prints one receipt per refund
            // order number, so a list with two entries prints twice and an empty list prints
            // nothing. Code "0", or a parameter that is not an EnumResp, takes the else branch and
            // prints the order itself.
            if (enumResp != null && enumResp.Code != "0")
            {
                if (OrderDetail.RefundOrderNoList != null && OrderDetail.RefundOrderNoList.Any())
                {
                    foreach (var item in OrderDetail.RefundOrderNoList)
                    {
                        _takeOrderPrintService.PrinteTakeOutOrderByOrderNo(item, true);
                    }
                }
            }
            else
            {
                _takeOrderPrintService.PrinteTakeOutOrderByOrderNo(OrderDetail.OrderNo, true);
            }
        }

        private void ScrollChangedMethod(object scroll)
        {
            _scrollViewer = scroll as ScrollViewer;
            // Loads more once the list is within 20 units of the bottom. For example,
            // ScrollableHeight 1000 and VerticalOffset 985 leave 15, which is under 20, so the
            // next page is requested.
            if (_scrollViewer.ScrollableHeight - _scrollViewer.VerticalOffset < 20)
            {
                // A count of 0 means NextSerchOrder holds the lock. Returning here drops this
                // scroll event instead of queuing a second request for the same cursor.
                if (_queryLock.CurrentCount == 0) { return; }
                // Not awaited; the scroll handler returns while the page loads in the background.
                NextSerchOrder();
            }
        }
        /// <summary>
        /// Looks up the orders linked to the current detail, passing the online flag, the detail's
        /// refund flag and its order number.
        /// </summary>
        private async void FindOrderMethod()
        {
            var orderno = OrderDetail.OrderNo;
            var isRefund = OrderDetail.IsRefund;
            var result = await _orderDetailsService.GetOrderNo(SelectedByService(), isRefund, orderno);
            string orderNo = "";
            // With no match, a toast is shown and the method stops; with one match, that order is
            // opened directly.
            if (result.Count == 0)
            {
                Toast.Show("未能查询到订单", MessageBoxImage.None);
                return;
            }
            else if (result.Count == 1)
            {
                orderNo = result[0].OrderNo;
            }
            else
            {
                DialogParameters dialogParams = new DialogParameters();
                dialogParams.Add("refundorders", result);
                // With several matches, a dialog lists them. OK takes the order number the dialog
                // returns, and any other result keeps the current number, so the check below skips
                // the reload.
                _dialogService.ShowDialog("OrderRefundListView", dialogParams, dialogResult =>
                {
                    if (dialogResult.Result == ButtonResult.OK)
                    {
                        orderNo = dialogResult.Parameters.GetValue<string>("orderNo");
                    }
                    else
                    {
                        orderNo = orderno;
                    }
                });
            }
            // Reloads only when a different order was chosen, then moves the row check to the
            // matching order number. If that number is not in the loaded rows, no row stays
            // checked.
            if (OrderDetail.OrderNo != orderNo)
            {
                await SearchOrderDetail(orderNo);
                foreach (var item in OrderModels)
                {
                    item.IsChecked = false;
                    if (item.OrderNo == orderNo)
                    {
                        item.IsChecked = true;
                    }
                }
            }
        }

        private void RefundMethod()
        {
            // Stops when the current user lacks the takeaway refund resource; otherwise the refund
            // view opens with the current order number as the "OrderNo" parameter.
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.orderTakeWayReturns, true))
                return;
            var param = new NavigationParameters();
            param.Add("OrderNo", OrderDetail.OrderNo);
            _regionManager.RequestNavigate("MainSecondRegion", "TakeOrderRefundView", param);
        }

        private void ResetFilterMethod()
        {
            // Init contains no await, so it runs fully under _isInit and none of its setters
            // search. SearchOrder is not awaited, so _isInit is cleared as soon as the search
            // reaches its first await.
            _isInit = true;
            Init();
            SearchOrder();
            _isInit = false;
        }

        private void CopyOrderNoMethod()
        {
            // Copies only when a detail is loaded and has a non-empty order number.
            if (OrderDetail != null && !string.IsNullOrEmpty(OrderDetail.OrderNo))
            {
                ClipboardHelper.Copy(OrderDetail.OrderNo, true);
            }
        }
        private void CopyRefundOrderNoMethod()
        {
            // Same guard for the refund order number.
            if (OrderDetail != null && !string.IsNullOrEmpty(OrderDetail.RefundOrderNo))
            {
                ClipboardHelper.Copy(OrderDetail.RefundOrderNo, true);
            }
        }
        /// <summary>
        /// 查询
        /// </summary>
        private void QueryOrderMethod()
        {
            SearchOrder();
        }
        /// <summary>
        /// 切换订单
        /// </summary>
        /// <param name="model"></param>
        private void SelectedOrderModelMethod(OrderModel model)
        {
            // A click on the row that is already checked does nothing, so its detail is not
            // fetched again.
            if (model.IsChecked) return;
            foreach (var item in OrderModels)
            {
                item.IsChecked = false;
            }
            model.IsChecked = true;
            // Unchecks every row, checks the clicked one, then loads its detail. That load is not
            // awaited, and it reads the take number from the checked row.
            this.SearchOrderDetail(model.OrderNo);
        }
        /// <summary>
        /// 自定义时间范围
        /// </summary>
        private void SelectedDateTimeMethod()
        {
            // Opens the range dialog at the currently active start and end, not at a fixed
            // default.
            DialogParameters param = new DialogParameters();
            param.Add("start", _startDateTime);
            param.Add("end", _endDateTime);
            _dialogService.ShowDialog("SelectedDateTimeView", param, OnCallback);
        }
        private void OnCallback(IDialogResult result)
        {
            // Only OK changes anything; a cancelled dialog leaves the range and the list as they
            // were.
            if (result.Result == ButtonResult.OK)
            {
                _startDateTime = result.Parameters.GetValue<DateTime>("start");
                _endDateTime = result.Parameters.GetValue<DateTime>("end");

                // If the custom entry is not yet selected, selecting it runs the setter, which
                // reads the just-stored times through the DateType.None case and searches. If it
                // is already selected, the setter would not fire because the value is unchanged,
                // so the update and the search are done here.
                if (SelectDate != Dates.LastOrDefault())
                {
                    SelectDate = Dates.LastOrDefault();
                }
                else
                {
                    UpdateDateTimeFromDateMenu(SelectDate);
                    SearchOrder();
                }
            }
        }
        /// <summary>
        /// Rebuilds every option list with new objects, selects the first item of each, and creates
        /// a new request for today. The selection setters run before the new request is assigned,
        /// so the date-range logic at the end writes into the new request.
        /// </summary>
        private async void Init()
        {
            // "-1" means no status filter. "全额退款" (code "0") filters on RefundStatus instead of
            // OrderStatus. "待配送" and "待自提" share code "3", so SearchOrder and OrderStatus tell
            // them apart by Name to force FoodType "3" or "4".
            OrderStaus = new ObservableCollection<EnumResp>
            {
                new EnumResp ( ) { Code = "-1", Name = "订单状态" },
                new EnumResp ( ) { Code = "2", Name = "待备货" },
                new EnumResp ( ) { Code = "3", Name = "待配送" },
                new EnumResp ( ) { Code = "6", Name = "配送中"},
                new EnumResp ( ) { Code = "3", Name = "待自提" },
                new EnumResp ( ) { Code = "4", Name = "已完成" },
                new EnumResp ( ) { Code = "0", Name = "全额退款" }
            };

            FoodTypeList = new ObservableCollection<EnumResp>
            {
                new EnumResp ( ) { Code = "-1", Name = "订单类型" },
                new EnumResp ( ) { Code = "3", Name = "外卖" },
                new EnumResp ( ) { Code = "4", Name = "自提" },
            };

            OrderSources = new ObservableCollection<EnumResp>
            {
                new EnumResp ( ) { Code = "-1", Name = "全部来源" },
                new EnumResp ( ) { Code = "0", Name = "自营" }
            };

            Dates = new List<DateMenu>
            {
                new DateMenu () { Name = "今天",DateType = DateType.Today  },
                new DateMenu () { Name = "昨天" ,DateType = DateType.Yesterday },
                new DateMenu () { Name = "本周",DateType = DateType.Week },
                new DateMenu () { Name = "本月",DateType = DateType.Month },
                new DateMenu () { Name = "自定义",DateType = DateType.None },
            };
            QueryType = new ObservableCollection<EnumResp>
            {
                new EnumResp(){ Code="0",Name="订单号"},
                new EnumResp(){ Code="1",Name="取货号"},
                new EnumResp(){ Code="2",Name="顾客手机号"},
            };

            // Callers set _isInit before calling Init, so these assignments only store the
            // defaults and do not search.
            SelectedOrderStaus = OrderStaus.FirstOrDefault();
            SelectedFoodType = FoodTypeList.FirstOrDefault();
            // This setter checks both CurrentFilterRequest and _isInit. On first load the request
            // is still null at this point; on a reset the previous request exists when this is
            // set.
            SelectedOrderSources = OrderSources.FirstOrDefault();
            SelectedQueryType = QueryType.FirstOrDefault();

            // Today's bounds as local time, from 00:00:00 to 23:59:59, because one second is taken
            // off the next midnight. These match the times placed in the new request below.
            _startDateTime = DateTime.Now.Date;//本地时间
            _endDateTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1);//23:59:59

            //当前时间查询条件
            CurrentFilterRequest = new OpenOrderManageListReq()
            {
                OrderType = "0",
                CreateTimeBegin = DateTime.Now.Date.ToString("yyyy-MM-dd HH:mm:ss"),
                CreateTimeEnd = DateTime.Now.Date.AddDays(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                QueryType = 1
            };

            // The new request holds today's range, so UpdateDateMenuFromDates matches the "今天"
            // entry. Because Dates was just rebuilt, that entry is a new object, so the SelectDate
            // setter runs and rewrites the range.
            IsFilterActive = false;

            //根据时间范围更新当前选择的时间类型
            UpdateDateMenuFromDates(CurrentFilterRequest.CreateTimeBegin, CurrentFilterRequest.CreateTimeEnd);
            // Falls back to the first menu entry if no entry matched the range.
            if (SelectDate == null)
            {
                SelectDate = Dates.First();
            }
            IsLastPage = false;
        }
        /// <summary>
        /// Empties the list and the detail, and resets the totals and paging, so that
        /// NextSerchOrder can fetch again after a new search.
        /// </summary>
        private void ClearOrderModels()
        {
            OrderModels.Clear();
            OrderDetail = null;
            PaidAmt = "0";
            OrderNum = "0";
            _pageIndex = 1;
            _isLastPage = false;
        }
        /// <summary>
        /// 加载订单
        /// </summary>
        private async Task SearchOrder()
        {
            // Starts every search from an empty list, with page 1 and no detail.
            ClearOrderModels();
            _scrollViewer?.ScrollToHorizontalOffset(0);
            OrderDetail = null;

            #region 业务逻辑
            // The same object as CurrentFilterRequest, not a copy. Every change below persists,
            // and NextSerchOrder later sends it again with only StartId changed.
            var orderReq = CurrentFilterRequest;
            orderReq.OrderStatus = null;
            orderReq.RefundStatus = null;
            // Status mapping. For example, "已完成" (code "4") sends OrderStatus [4], "全额退款" (code
            // "0") sends RefundStatus [2], and the "-1" placeholder sends neither.
            if (SelectedOrderStaus != null && SelectedOrderStaus.Code != "-1")
            {
                if (SelectedOrderStaus.Code == "0")
                {
                    orderReq.RefundStatus = new List<int>() { 2 };
                }
                else
                {
                    orderReq.OrderStatus = new List<int>() { Convert.ToInt32(SelectedOrderStaus.Code) };
                }
            }
            // A status of "待配送" or "待自提" overrides the order-type dropdown, so picking "待自提" sends
            // FoodType "4" even while "外卖" is selected.
            if (SelectedOrderStaus?.Name == "待配送")
            {
                orderReq.FoodType = "3";
            }
            else if (SelectedOrderStaus?.Name == "待自提")
            {
                orderReq.FoodType = "4";
            }
            else
            {
                orderReq.FoodType = SelectedFoodType != null && SelectedFoodType.Code != "-1" ? SelectedFoodType.Code : null;
            }

            // Every fresh search clears the paging cursor and the channel, and pins order type
            // "1", source type 2 and query type 1. So the "0" order type set in Init is not what
            // gets sent. The source written by SelectedOrderSources is kept; only "-1" (全部来源)
            // is cleared, as it means no source filter.
            if (orderReq.OrderSource == "-1") orderReq.OrderSource = null;
            orderReq.StartId = null;
            orderReq.OrderType = "1";
            orderReq.OrderSourceType = 2;
            orderReq.QueryType = 1;
            orderReq.OrderChannel = null;
            // Limits both the list and the totals to the pay status that OrderQueryHelper maps
            // from OrderConst.PaySuccess.
            orderReq.PayStatusEnum = OrderQueryHelper.GetPayStatusEnumValue(OrderConst.PaySuccess);
            //cashierid 需传入当前用户id
            if (Global.CurBusinessPermission.OnlyViewMyOwnOrder == "1")
            {
                // When the business permission OnlyViewMyOwnOrder is "1", only the logged-in
                // cashier's orders are requested. orderReq and CurrentFilterRequest are the same
                // object, so both assignments set one field.
                orderReq.CashierId = ((LoginConfirmResultData)Global.UserInfo).userId;
                CurrentFilterRequest.CashierId = ((LoginConfirmResultData)Global.UserInfo).userId;
            }
            // Logs the full outgoing filter as JSON before the queries run.
            _logger.Info("查询条件" + JsonConvert.SerializeObject(orderReq));
            #endregion
            // Totals are fetched and awaited before the list, using the same filter values, so the
            // header and the rows describe one query.
            await OrderStatus();
            if (SelectedByService())
            {
                var resultModel = await _orderDetailsService.QueryBaseSlideListResult(orderReq);
                if (resultModel.Success && resultModel.ActualData != null)
                {
                    // StartId was set to null above, so this branch runs on every fresh online
                    // search and empties the list before the first page is added.
                    if (string.IsNullOrEmpty(orderReq.StartId))
                    { OrderModels.Clear(); }
                    this.IsLastPage = resultModel.ActualData.IsLastPage == 1;
                    // Each returned row keeps its own StartId, and NextSerchOrder sends the
                    // StartId of the last row as the cursor for the next page. OrderTime is
                    // shortened to "MM-dd HH:mm" for display.
                    foreach (var item in resultModel.ActualData.SlideList)
                    {
                        OrderModels.Add(
                            new OrderModel()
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
                                OrderSourceName = item.OrderSourceName,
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
                                FoodType = item.FoodType,
                                OrderChannel = item.OrderChannel,

                                TakeNo = item.TakeNo,
                                StoreId = item.StoreId,
                            }
                        );
                    }
                }
            }
            else
            {
                // The offline query takes _pageIndex and _pageSize, which are 1 and 20 after
                // ClearOrderModels, and the result replaces the collection instead of filling it.
                var queryOrderModels = _takeOrderDetailsService.QueryTakeOrderList(orderReq, _pageIndex, _pageSize);
                OrderModels = new ObservableCollection<OrderModel>(queryOrderModels);
            }
            
            //传统滚动
            if (OrderModels.Count > 0)
            {
                // The first row is checked before its detail loads, because SearchOrderDetail
                // copies the take number and icon from the checked row. The detail call is not
                // awaited.
                OrderModels[0].IsChecked = true;
                SearchOrderDetail(OrderModels[0].OrderNo);
            }
        }
        public async Task NextSerchOrder()
        {
            // Nothing to fetch when the server already reported the last page, or when the list is
            // empty and there is no row to take a cursor from.
            if (IsLastPage) return;
            if (OrderModels == null || !OrderModels.Any()) return;
            try
            {
                // Held for the whole fetch and released in finally; ScrollChangedMethod reads the
                // lock's count to skip scroll events during this time.
                await _queryLock.WaitAsync();
                LoadingWindowHelper.ShowLoading("");
                // The cursor is the last loaded row's StartId, and all other filter fields are
                // left as SearchOrder set them.
                CurrentFilterRequest.StartId = OrderModels.Last().StartId;
                var resultModel = await _orderDetailsService.QueryBaseSlideListResult(CurrentFilterRequest);
                if (resultModel.Success && resultModel.ActualData != null)
                {
                    // The new page's rows are appended after the existing ones; the list is not
                    // cleared here.
                    this.IsLastPage = resultModel.ActualData.IsLastPage == 1;
                    foreach (var item in resultModel.ActualData.SlideList)
                    {
                        OrderModels.Add(
                            new OrderModel()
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
                                OrderSourceName = item.OrderSourceName,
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
                                FoodType = item.FoodType,
                                OrderChannel = item.OrderChannel,

                                TakeNo = item.TakeNo,
                                StoreId = item.StoreId,

                            }
                        );
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Released in finally, so a failed request does not block later scroll loads.
                _queryLock.Release();
                LoadingWindowHelper.CloseLoading();
            }
            // After a page, the first row is checked and its detail loaded only when no row is checked.
            if (OrderModels.Count > 0 && !OrderModels.Any(x => x.IsChecked))
            {
                OrderModels[0].IsChecked = true;
                await SearchOrderDetail(OrderModels[0].OrderNo);
            }

        }
        /// <summary>
        /// 是否调用cloud
        /// </summary>
        /// <returns></returns>
        private bool SelectedByService()
        {
            // Online means the remote services are used; offline uses TakeOrderDetailsService.
            if (!GlobalData.Instance.IsOnline) return false;
            return true;
        }
        /// <summary>
        /// 加载订单详情
        /// </summary>
        /// <param name="orderNo"></param>
        private async Task SearchOrderDetail(string orderNo)
        {
            // Cleared first, so ShowNoDetail is true while the fetch runs and stays true if the
            // order is not found.
            OrderDetail = null;
            LoadingWindowHelper.ShowLoading("");
            try
            {
                #region 切换查询 外卖/自提回归
                if (SelectedByService())
                {
                    var orderDetailData = await _takeOrderService.GetOrderDetailAsync(orderNo);
                    // Read through ApiResponse; a failed call or empty data leaves the detail
                    // null.
                    if (((ApiResponse)orderDetailData).Success && orderDetailData.ActualData != null)
                    {
                        var info = orderDetailData.ActualData;
                        var tempdetail = new TakeOrderDetailModel();
                        tempdetail.ProdDetailList = new List<ProdDetail>();
                        tempdetail.RefundProdDetailList = new List<ProdDetail>();
                        tempdetail.RefundPayFlowList = new List<RefundPayDetail>();
                        // Marks the built detail as a sale order, whichever branch builds it.
                        tempdetail.OrderType = (int)Enums.OrderType.Sale;
                        tempdetail.OrderNo = orderNo;
                        tempdetail.RefundStatus = info.refundStatus; //退款状态 0:未申请退款 1:申请退款中 2:已退款
                        tempdetail.OrderStatus = info.orderStatus; //订单状态:订单状态: -1: 已作废 0: 待付款 2: 待备货 3:  待配送 4: 已完成 5: 备货中 6: 配送中
                        tempdetail.RecipientName = info.recipientName;
                        tempdetail.RecipientPhone = info.recipientPhone;
                        tempdetail.RecipientAddress = info.recipientAddress;
                        tempdetail.ReservationType = info.reservationType;
                        tempdetail.EstimateArrivalTime = info.estimateArrivalTime;
                        tempdetail.FoodType = info.foodType;
                        tempdetail.RefundPaidAmt = info.refundPaidAmt;
                        tempdetail.OrderTime = info.orderTime;
                        tempdetail.CompletedTime = info.completedTime;
                        tempdetail.PayTime = info.payTime;
                        //订单备注
                        if (tempdetail.ReservationType == (int)global::Order.Core.Enums.ReservationType.立即送达) //ReservationType  顾客取货时间,1:立即取货 2:预约取货
                        {
                            // For an immediate order, CalcOrderTime holds the whole minutes since
                            // the order was placed. For example, an order placed 12 minutes 40
                            // seconds ago gives "12". DateTime.Parse throws if orderTime cannot be
                            // parsed, and the catch below rethrows.
                            var diff = DateTime.Now - DateTime.Parse(info.orderTime);
                            tempdetail.CalcOrderTime = ((int)diff.TotalMinutes).ToString();
                        }
                        else if (tempdetail.ReservationType == (int)global::Order.Core.Enums.ReservationType.预定单)
                        {
                            // For a scheduled order, CalcOrderTime holds the order time text
                            // itself instead of elapsed minutes.
                            tempdetail.CalcOrderTime = info.orderTime;
                        }
                        ///取货号
                        tempdetail.TakeNo = OrderModels.Where(x => x.IsChecked).FirstOrDefault()?.TakeNo;
                        // The take number and icon come from the checked row, not from the detail
                        // response, and are null when no row is checked.
                        tempdetail.OrderIcon = OrderModels.Where(x => x.IsChecked).FirstOrDefault()?.OrderIcon;

                        tempdetail.ProdNum = info.prodNum; //商品数量 
                        tempdetail.Memo = info.memo;  //备注

                        // Amt is filled from receiveAmt, and PaidAmt below from paidAmt.
                        tempdetail.Amt = info.receiveAmt; 
                        tempdetail.DiscAmt = info.discAmt;  
                        tempdetail.DeliveryPaidAmt = info.deliveryPaidAmt;
                        tempdetail.PaidAmt = info.paidAmt; 

                        ///收银员
                        tempdetail.CashierName = info.cashierName;
                        tempdetail.OutTradeNo = info.outTradeNo;
                        tempdetail.OrderChannel = info.orderChannel;

                        tempdetail.RecipientName = info.recipientName;
                        tempdetail.RecipientAddress = info.recipientAddress;
                        tempdetail.RecipientPhone = info.recipientPhone;
                        tempdetail.RecipientPhoneDesensitization = info.recipientPhoneDesensitization;
                        // Each sold line becomes a ProdDetail; ProdPaidAmt takes the original
                        // subtotal, and product and spec ids are turned into strings.
                        info.orderDetailCashiers?.ForEach(x =>
                        {
                            var data = new ProdDetail();
                            data.ProductName = x.productName;
                            data.SaleQuantity = x.quantity;
                            data.ProdPrice = x.prodPrice;
                            data.WeightWay = 2;
                            data.ProdUnitAmt = x.prodUnitAmt;
                            data.ProdPaidAmt = x.originalSubtotalAmt;
                            data.ProductSaleNo = x.productSaleNo;
                            data.ProductId = x.productId.ToString();
                            data.OrderProductNo = x.orderProductNo; 

                            data.SpecId = x.specId.ToString();

                            tempdetail.ProdDetailList.Add(data);
                        });
                        // A positive delivery fee is added as an extra "配送费" line with quantity 1,
                        // so a fee of 5 shows as one line at 5 in price, unit amount and paid
                        // amount.
                        if (tempdetail.DeliveryPaidAmt > 0)
                        {
                            var model = new ProdDetail()
                            {
                                ProductName = "配送费",
                                SaleQuantity = 1,
                                WeightWay = 2,
                                ProdPrice = tempdetail.DeliveryPaidAmt,
                                ProdUnitAmt = tempdetail.DeliveryPaidAmt,
                                ProdPaidAmt = tempdetail.DeliveryPaidAmt
                            };
                            tempdetail.ProdDetailList.Add(model);
                        }
                        // Refund lines take ProdPaidAmt from prodSubtotalAmt, while sold lines
                        // take it from originalSubtotalAmt.
                        info.refundDetailCashiers?.ForEach(x =>
                        {
                            var data = new ProdDetail();
                            data.ProductName = x.productName;
                            data.SaleQuantity = x.quantity;
                            data.WeightWay = 2;
                            data.ProdUnitAmt = x.prodUnitAmt;
                            data.ProdPaidAmt = x.prodSubtotalAmt;
                            data.ProductSaleNo = x.productSaleNo;
                            data.ProductId = x.productId;
                            data.OrderProductNo = x.orderProductNo;

                            data.SpecId = x.specId.ToString();

                            tempdetail.RefundProdDetailList.Add(data);
                        });
                        //退款 配送费 
                        if (info.refundStatus == (int)global::Order.Core.Enums.RefundStatusEnum.Success && info.foodType == (int)FoodType.Delivery)
                        {
                            var model = new ProdDetail()
                            {
                                ProductName = "配送费",
                                SaleQuantity = 1,
                                WeightWay = 2,
                                ProdPrice = tempdetail.DeliveryPaidAmt,
                                ProdUnitAmt = tempdetail.DeliveryPaidAmt,
                                ProdPaidAmt = tempdetail.DeliveryPaidAmt
                            };
                            tempdetail.RefundProdDetailList.Add(model);
                        }
                        // Copies each refund payment record, including the after-sales status and
                        // both the customer's and the store's descriptions.
                        info.refundPayDetails?.ForEach(x =>
                        {
                            var data = new RefundPayDetail();
                            data.payFlowNo = x.payFlowNo;
                            data.payTime = x.payTime;
                            data.refundedAmt = x.refundedAmt;
                            data.afterSalesStatus = x.afterSalesStatus;
                            data.storeProcessingUserName = x.storeProcessingUserName;
                            data.userApplyDescription = x.userApplyDescription;
                            data.storeProcessingDescription = x.storeProcessingDescription;

                            tempdetail.RefundPayFlowList.Add(data);
                        });
                        tempdetail.RefundReason = info.refundReason;
                        // These refund order numbers are what the "退款单" receipt loops over in
                        // SelectPrintReceipt.
                        tempdetail.RefundOrderNoList = info.refundOrderNoList;
                        
                            OrderDetail = tempdetail;
                            // The print options depend on the refund status, so they are rebuilt
                            // each time a detail is shown.
                            SetPrintBtn(OrderDetail.RefundStatus);
                    }
                    else
                    {
                        OrderDetail = null;
                    }
                }
                else
                {
                    // Offline detail. A null result leaves OrderDetail null from the start of the
                    // method, and no print options are rebuilt.
                    var symedorOrderRpc = _takeOrderDetailsService.GetTakeOrderDetail(orderNo);
                    if (symedorOrderRpc != null)
                    {
                        var info = new TakeOrderDetailModel();
                        info.ProdDetailList = new List<ProdDetail>();
                        info.RefundProdDetailList = new List<ProdDetail>();
                        info.RefundPayFlowList = new List<RefundPayDetail>();
                        info.OrderType = (int)Enums.OrderType.Sale;
                        info.OrderNo = orderNo;
                        info.RefundStatus = symedorOrderRpc.OrderInfo.RefundStatus;
                        info.OrderStatus = symedorOrderRpc.OrderInfo.OrderStatus;
                        info.RecipientName = symedorOrderRpc.OrderInfo.RecipientName;
                        info.RecipientPhone = symedorOrderRpc.OrderInfo.RecipientPhone;
                        info.RecipientAddress = symedorOrderRpc.OrderInfo.RecipientAddress;
                        info.ReservationType = symedorOrderRpc.OrderInfo.ReservationType;
                        info.EstimateArrivalTime = symedorOrderRpc.OrderInfo.EstimateArrivalTime;
                        info.FoodType = symedorOrderRpc.OrderInfo.FoodType;
                        info.RefundPaidAmt = symedorOrderRpc.OrderInfo.RefundPaidAmt;
                        info.OrderTime = symedorOrderRpc.OrderInfo.OrderTime;
                        info.CompletedTime = symedorOrderRpc.OrderInfo.CompletedTime;
                        info.PayTime = symedorOrderRpc.OrderInfo.PayTime;
                        //订单备注
                        if (info.ReservationType == (int)global::Order.Core.Enums.ReservationType.立即送达)
                        {
                            var diff = DateTime.Now - DateTime.Parse(symedorOrderRpc.OrderInfo.OrderTime);
                            info.CalcOrderTime = ((int)diff.TotalMinutes).ToString();
                        }
                        else if (info.ReservationType == (int)global::Order.Core.Enums.ReservationType.预定单)
                        {
                            info.CalcOrderTime = symedorOrderRpc.OrderInfo.OrderTime;
                        }
                        ///取货号
                        info.TakeNo = OrderModels.Where(x => x.IsChecked).FirstOrDefault()?.TakeNo;
                        info.OrderIcon = OrderModels.Where(x => x.IsChecked).FirstOrDefault()?.OrderIcon;
                        //订单备注
                        info.Memo = symedorOrderRpc.OrderInfo.Memo;
                        //应收金额
                        info.Amt = symedorOrderRpc.OrderInfo.ReceiveAmt;
                        // 优惠金额
                        info.DiscAmt = symedorOrderRpc.OrderInfo.DiscAmt;
                        //配送费
                        info.DeliveryPaidAmt = symedorOrderRpc.OrderInfo.DeliveryPaidAmt;
                        //应付金额
                        info.PaidAmt = symedorOrderRpc.OrderInfo.PaidAmt;
                        ///收银员
                        info.CashierName = ((Cashier.Dtos.Order.OrderBaseEntityDto)symedorOrderRpc.OrderInfo).CashierName;
                        // The external trade number is taken from the first order flow only.
                        info.OutTradeNo=symedorOrderRpc.OrderFlows[0]?.OutTradeNo;

                        info.OrderChannel = symedorOrderRpc.OrderInfo.OrderChannel.ToString();

                        info.RecipientName = symedorOrderRpc.OrderInfo.RecipientName;
                        info.RecipientAddress = symedorOrderRpc.OrderInfo.RecipientAddress;
                        info.RecipientPhone = symedorOrderRpc.OrderInfo.RecipientPhone;
                        info.RecipientPhoneDesensitization = symedorOrderRpc.OrderInfo.RecipientPhoneDesensitization;

                        symedorOrderRpc.OrderProducts?.ForEach(x =>
                        {
                            var data = new ProdDetail();
                            data.ProductName = x.ProductName;
                            data.SaleQuantity = x.Quantity;
                            data.ProdPrice = x.ProdPrice;
                            data.WeightWay = 2;
                            data.ProdUnitAmt = x.ProdUnitAmt;
                            data.ProdPaidAmt = x.OriginalSubtotalAmt;
                            data.ProductSaleNo = x.ProductSaleNo;
                            data.ProductId = x.ProductId.ToString();
                            data.OrderProductNo = x.OrderProductNo;

                            data.SpecId = x.SpecId.ToString();

                            info.ProdDetailList.Add(data);
                        });
                        info.RefundReason = symedorOrderRpc.OrderInfo.RefundReason;
                        //退货订单
                        if (symedorOrderRpc.OrderInfo.RefundStatus != 0)
                        {
                            info.RefundOrderNoList = new List<string>();
                            var refundOrderList = _takeOrderDetailsService.GetRefundOrderList(symedorOrderRpc.OrderInfo.OrderNo);
                            if (refundOrderList != null && refundOrderList.Any())
                            {
                                foreach (var item in refundOrderList)
                                {
                                    info.RefundOrderNoList.Add(item.OrderNo);

                                    // Each refund order is loaded separately by its number; one
                                    // that is not found still leaves its number in
                                    // RefundOrderNoList.
                                    var thisOrderModel = _takeOrderDetailsService.GetRefundOrderEntity(item.OrderNo);
                                    if (thisOrderModel != null)
                                    {
                                        thisOrderModel?.OrderProducts?.ForEach(x =>
                                        {
                                            var data = new ProdDetail();
                                            data.ProductName = x.ProductName;
                                            data.SaleQuantity = x.Quantity;
                                            data.WeightWay = 2;
                                            data.ProdUnitAmt = x.ProdUnitAmt;
                                            data.ProdPaidAmt = x.ProdSubtotalAmt;
                                            data.ProductSaleNo = x.ProductSaleNo;
                                            data.ProductId = x.ProductId.ToString(); 
                                            data.OrderProductNo = x.OrderProductNo;

                                            data.SpecId = x.SpecId.ToString();

                                            info.RefundProdDetailList.Add(data);
                                        });
                                        thisOrderModel?.OrderFlows?.ForEach(x =>
                                        {
                                            var data = new RefundPayDetail();
                                            data.payFlowNo = x.PayFlowNo;
                                            data.payTime = x.PayTime;
                                            data.refundedAmt = x.RefundAmt;
                                            //退款申请说明
                                            data.storeProcessingDescription = item.Memo;
                                            info.RefundPayFlowList.Add(data);
                                        });
                                    }
                                }
                            }
                        }
                        OrderDetail = info;
                        // Shown first, then the receipt choices are set from the offline refund
                        // status.
                        SetPrintBtn(OrderDetail.RefundStatus);
                    }
                }
                #endregion
            }
            catch (Exception)
            {
                // Rethrows, so a parse or service failure reaches the caller, and finally still
                // closes the loading overlay.
                throw;
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// Builds a TakeOrderDetailModel from an OrderCashierDetailData with the same mapping as
        /// the online branch of SearchOrderDetail, except that no delivery-fee lines are added. It
        /// then shows the model and rebuilds the print options.
        /// </summary>
        private void SetTakeOrderDetail(string orderNo, OrderCashierDetailData result)
        {
            var tempdetail = new TakeOrderDetailModel();
            tempdetail.ProdDetailList = new List<ProdDetail>();
            tempdetail.RefundProdDetailList = new List<ProdDetail>();
            tempdetail.RefundPayFlowList = new List<RefundPayDetail>();
            tempdetail.OrderType = (int)Enums.OrderType.Sale;
            tempdetail.OrderNo = orderNo;
            tempdetail.RefundStatus = result.refundStatus; //退款状态 0:未申请退款 1:申请退款中 2:已退款
            tempdetail.OrderStatus = result.orderStatus; //订单状态:订单状态: -1: 已作废 0: 待付款 2: 待备货 3:  待配送 4: 已完成 5: 备货中 6: 配送中
            tempdetail.RecipientName = result.recipientName;
            tempdetail.RecipientPhone = result.recipientPhone;
            tempdetail.RecipientAddress = result.recipientAddress;
            tempdetail.ReservationType = result.reservationType;
            tempdetail.EstimateArrivalTime = result.estimateArrivalTime;
            tempdetail.FoodType = result.foodType;
            tempdetail.RefundPaidAmt = result.refundPaidAmt;
            tempdetail.OrderTime = result.orderTime;
            tempdetail.CompletedTime = result.completedTime;
            tempdetail.PayTime = result.payTime;
            //订单备注
            if (tempdetail.ReservationType == (int)global::Order.Core.Enums.ReservationType.立即送达) //ReservationType  顾客取货时间,1:立即取货 2:预约取货
            {
                // Same whole-minute calculation as in SearchOrderDetail: the time since orderTime,
                // truncated, for immediate orders.
                var diff = DateTime.Now - DateTime.Parse(result.orderTime);
                tempdetail.CalcOrderTime = ((int)diff.TotalMinutes).ToString();
            }
            else if (tempdetail.ReservationType == (int)global::Order.Core.Enums.ReservationType.预定单)
            {
                tempdetail.CalcOrderTime = result.orderTime;
            }
            ///取货号
            tempdetail.TakeNo = OrderModels.Where(x => x.IsChecked).FirstOrDefault()?.TakeNo;
            tempdetail.OrderIcon = OrderModels.Where(x => x.IsChecked).FirstOrDefault()?.OrderIcon;

            tempdetail.ProdNum = result.prodNum; //商品数量 
            tempdetail.Memo = result.memo;  //备注

            tempdetail.Amt = result.receiveAmt;  //应收
            tempdetail.DiscAmt = result.discAmt;  //优惠
            tempdetail.DeliveryPaidAmt = result.deliveryPaidAmt; //配送费用
            tempdetail.PaidAmt = result.paidAmt; //实收

            ///收银员
            tempdetail.CashierName = result.cashierName;
            tempdetail.OutTradeNo = result.outTradeNo;
            tempdetail.OrderChannel = result.orderChannel;

            tempdetail.RecipientName = result.recipientName;
            tempdetail.RecipientAddress = result.recipientAddress;
            tempdetail.RecipientPhone = result.recipientPhone;
            tempdetail.RecipientPhoneDesensitization = result.recipientPhoneDesensitization;
            // Mapping sold lines here does not depend on result being null, but the field reads
            // above this line dereference result directly.
            result?.orderDetailCashiers?.ForEach(x =>
            {
                var data = new ProdDetail();
                data.ProductName = x.productName;
                data.SaleQuantity = x.quantity;
                data.ProdPrice = x.prodPrice;
                data.WeightWay = 2;
                data.ProdUnitAmt = x.prodUnitAmt;
                data.ProdPaidAmt = x.originalSubtotalAmt;
                data.ProductSaleNo = x.productSaleNo;
                data.ProductId = x.productId.ToString(); 
                data.OrderProductNo = x.orderProductNo; 

                data.SpecId = x.specId.ToString();

                tempdetail.ProdDetailList.Add(data);
            });
            result?.refundDetailCashiers?.ForEach(x =>
            {
                var data = new ProdDetail();
                data.ProductName = x.productName;
                data.SaleQuantity = x.quantity;
                data.WeightWay = 2;
                data.ProdUnitAmt = x.prodUnitAmt;
                data.ProdPaidAmt = x.prodSubtotalAmt;
                data.ProductSaleNo = x.productSaleNo;
                data.ProductId = x.productId;
                data.OrderProductNo = x.orderProductNo;

                data.SpecId = x.specId.ToString();

                tempdetail.RefundProdDetailList.Add(data);
            });
            result?.refundPayDetails?.ForEach(x =>
            {
                var data = new RefundPayDetail();
                data.payFlowNo = x.payFlowNo;
                data.payTime = x.payTime;
                data.refundedAmt = x.refundedAmt;
                data.afterSalesStatus = x.afterSalesStatus;
                data.storeProcessingUserName = x.storeProcessingUserName;
                data.userApplyDescription = x.userApplyDescription;
                data.storeProcessingDescription = x.storeProcessingDescription;

                tempdetail.RefundPayFlowList.Add(data);
            });

            tempdetail.RefundReason = result.refundReason;
            tempdetail.RefundOrderNoList = result.refundOrderNoList;
      
            OrderDetail = tempdetail;
            SetPrintBtn(OrderDetail.RefundStatus);
        }

        /// <summary>
        /// 来源
        /// </summary>
        /// <returns></returns>
        private async Task OrderSelectInfo()
        {
            #region 业务逻辑
            // Appends the service's sources after the defaults from Init; on failure the list
            // keeps only what it already had.
            var resultResp = await _orderDetailsService.QueryOrderSourceList();
            if (resultResp.Success)
            {
                OrderSources.AddRange(resultResp.ActualData);
            }
            #endregion
        }
        /// <summary>
        /// Builds its own OrderManageListReq from CurrentFilterRequest and repeats SearchOrder's
        /// status and food-type mapping, pinning OrderType 1, OrderSourceType 2 and QueryType 1. A
        /// change to the filter mapping in SearchOrder must be repeated here, or the totals will
        /// not match the list.
        /// </summary>
        private async Task OrderStatus()
        {
            #region 业务逻辑
            var orderReq = this.CurrentFilterRequest;
            // OrderSource is copied after SearchOrder has already turned "-1" into null, because
            // SearchOrder runs its filter steps before it awaits this method.
            var info = new OrderManageListReq()
            {
                CreateTimeBegin = CurrentFilterRequest.CreateTimeBegin,
                CreateTimeEnd = CurrentFilterRequest.CreateTimeEnd,
                OrderNo = CurrentFilterRequest.OrderNo,
                OrderSource = CurrentFilterRequest.OrderSource,
                PayStatusEnum = OrderQueryHelper.GetPayStatusEnumValue(OrderConst.PaySuccess),
                OrderType = 1,
                OrderSourceType=2,
                QueryType=1,
            };
            info.OrderStatus = null;
            info.RefundStatus = null;
            if (SelectedOrderStaus != null && SelectedOrderStaus.Code != "-1")
            {
                if (SelectedOrderStaus.Code == "0")
                {
                    info.RefundStatus = new List<int>() { 2 };
                }
                else
                {
                    info.OrderStatus = new List<int>() { Convert.ToInt32(SelectedOrderStaus.Code) };
                }
            }
            if (SelectedOrderStaus?.Name == "待配送")
            {
                info.FoodType = "3";
            }
            else if (SelectedOrderStaus?.Name == "待自提")
            {
                info.FoodType = "4";
            }
            else
            {
                info.FoodType = SelectedFoodType != null && SelectedFoodType.Code != "-1" ? SelectedFoodType.Code : null;
            }
            // The cashier id is stored as a string on the list request but is sent as a long here,
            // and only when it is set.
            if (!string.IsNullOrEmpty(orderReq.CashierId)) info.CashierId = orderReq.CashierId.ToLong();

            #endregion

            if (SelectedByService())
            {
                var resultModel = await _orderDetailsService.QueryOrderStats(info);
                if (resultModel.Success)
                {
                    // A successful online query fills both totals; a failed one writes "0" and
                    // "0.00".
                    OrderNum = resultModel.ActualData.OrderNum.ToString();
                    PaidAmt = resultModel.ActualData.PaidAmt.ToString();
                }
                else
                {
                    //更新为0
                    this.OrderNum = "0";
                    this.PaidAmt = "0.00";
                }
            }
            else
            {
                // The offline totals come from the local service, and the amount is formatted to
                // two decimals.
                var lsOrderState = _takeOrderDetailsService.GetTakeOrderStats(info);
                OrderNum = lsOrderState.OrderNum.ToString();
                PaidAmt = lsOrderState.PaidAmt.ToString("0.00");
            }

        }

        /// <summary>
        /// 刷新版
        /// </summary>
        private async void ListRefreshMethod()
        {
            // Handler for TakeRefundEvent, subscribed while this view is active, so a refund
            // elsewhere reloads the list from the first page.
            await this.SearchOrder();
        }
        /// <summary>
        /// 时间刷新器
        /// </summary>
        /// <param name="dateMenu"></param>
        private void UpdateDateTimeFromDateMenu(DateMenu dateMenu)
        {
            // With no request yet, or no menu item, there is nothing to write the range into.
            if (CurrentFilterRequest == null || dateMenu == null)
                return;

            DateTime start, end;
            switch (dateMenu.DateType)
            {
                // Today runs from 00:00:00 to 23:59:59.
                case DateType.Today:
                    start = DateTime.Now.Date;
                    end = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                    break;
                case DateType.Yesterday:
                    // Yesterday ends one second before today's midnight, at 23:59:59 of the
                    // previous day.
                    start = DateTime.Now.Date.AddDays(-1);
                    end = DateTime.Now.Date.AddSeconds(-1);
                    break;
                case DateType.Week:
                    // 获取本周开始（周一 00:00:00）
                    var now = DateTimeUtilsHelper.GetStartToEndTimeByDateTime(dateMenu.DateType);
                    start = now.Item1;
                    end = now.Item2;
                    break;
                case DateType.Month:
                    // Month runs from the 1st at 00:00:00 to one second before the 1st of the next
                    // month. For example, in a 30-day month it ends on the 30th at 23:59:59.
                    start = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                    end = start.AddMonths(1).AddSeconds(-1);
                    break;
                case DateType.None:
                default:
                    // The custom entry, and any unknown type, reuse the stored times set by the
                    // dialog in OnCallback.
                    start = _startDateTime;
                    end = _endDateTime;
                    break;
            }

            // The request carries the range as text in yyyy-MM-dd HH:mm:ss form, which
            // UpdateDateMenuFromDates parses back.
            CurrentFilterRequest.CreateTimeBegin = start.ToString("yyyy-MM-dd HH:mm:ss");
            CurrentFilterRequest.CreateTimeEnd = end.ToString("yyyy-MM-dd HH:mm:ss");
            DateRange = $"{start:yyyy-MM-dd HH:mm:ss} - {end:yyyy-MM-dd HH:mm:ss}";

            // 更新当前选中的实际DateTime值（不影响DateMenu选择）
            _startDateTime = start;
            _endDateTime = end;
        }
        /// <summary>
        /// 根据起止时间判断属于哪个时间范围菜单
        /// </summary>
        /// <param name="beginTime">起始时间字符串</param>
        /// <param name="endTime">结束时间字符串</param>
        private void UpdateDateMenuFromDates(string beginTime, string endTime)
        {
            // Checks run in the order today, yesterday, this week, this month, and the first match
            // wins; a range that matches none is treated as custom.
            if (DateTime.TryParse(beginTime, out DateTime start) && DateTime.TryParse(endTime, out DateTime end))
            {
                // 判断是否为今天
                if (IsSameDayRange(start, end, DateTime.Now.Date, DateTime.Now.Date.AddDays(1).AddSeconds(-1)))
                {
                    SelectDate = Dates.FirstOrDefault(d => d.DateType == DateType.Today);
                    return;
                }

                // 判断昨天
                if (IsSameDayRange(start, end, DateTime.Now.Date.AddDays(-1), DateTime.Now.Date.AddSeconds(-1)))
                {
                    SelectDate = Dates.FirstOrDefault(d => d.DateType == DateType.Yesterday);
                    return;
                }

                // 判断本周 
                if (IsSameDayRange(start, end,
                    DateTime.Now.Date.AddDays(-(int)DateTime.Now.DayOfWeek + 1),
                    DateTime.Now.Date.AddDays(-(int)DateTime.Now.DayOfWeek + 1).AddDays(7).AddSeconds(-1)))
                {
                    SelectDate = Dates.FirstOrDefault(d => d.DateType == DateType.Week);
                    return;
                }
                // 判断本月
                if (IsSameDayRange(start, end,
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                    new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddSeconds(-1)))
                {
                    SelectDate = Dates.FirstOrDefault(d => d.DateType == DateType.Month);
                    return;
                }

                // 其他情况归为自定义
                SelectDate = Dates.FirstOrDefault(d => d.DateType == DateType.None);
            }
            else
            {
                // 如果无法解析日期，默认选择无筛选
                SelectDate = Dates.FirstOrDefault(d => d.DateType == DateType.None);
            }
        }

        // 辅助方法：判断两个日期范围是否相同（考虑时间部分的微小差异）
        bool IsSameDayRange(DateTime start1, DateTime end1, DateTime start2, DateTime end2)
        {
            // Compares calendar dates only, and lets the end fall on the same date or the next
            // one. For example, start today 00:00 with end today 23:59:59 or tomorrow 00:00:00
            // both count as today.
            return start1.Date == start2.Date &&
                   (end1.Date == end2.Date || end1.Date == end2.Date.AddDays(1));
        }

        /// <summary>
        /// 更新打印单据UI栏
        /// </summary>
        /// <returns></returns>
        async Task UpdatePrintTicket()
        {
        }

        /// <summary>
        /// Status None offers only "外卖单" (code "0"), status Success offers only "退款单" (code "1"),
        /// and any other status offers both. A new collection is assigned, so bindings receive a
        /// change notification.
        /// </summary>
        private void SetPrintBtn(int refundStatus)
        {
            if (PrintReceiptList != null && PrintReceiptList.Any())
            {
                PrintReceiptList.Clear();
            }
            PrintReceiptList = new ObservableCollection<EnumResp>();
            if (refundStatus != (int)global::Order.Core.Enums.RefundStatusEnum.Success) 
            {
                PrintReceiptList.Add(new EnumResp() { Code = "0", Name = "外卖单" });
            }
            if (refundStatus != (int)global::Order.Core.Enums.RefundStatusEnum.None)
            {
                PrintReceiptList.Add(new EnumResp() { Code = "1", Name = "退款单" });
            }
        }
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false means Prism does not reuse this instance for navigation requests to
            // the view.
            return false;
        }
        //激活切换窗口
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Unsubscribed on leaving, so refunds made while this screen is inactive do not reload
            // it.
            _eventAggregator.GetEvent<TakeRefundEvent>().Unsubscribe(ListRefreshMethod);
        }
        //激活导航至窗口
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The flag is set before subscribing and before Init, so none of the default
            // selections start a search. It is cleared only after the awaited first search has
            // finished.
            _isInit = true;
            _eventAggregator.GetEvent<TakeRefundEvent>().Subscribe(ListRefreshMethod);
            Init();
            // Writes the selected range into the new request again before the first search is
            // sent.
            UpdateDateTimeFromDateMenu(SelectDate);

            // Awaited, so _isInit stays true until the first list, the totals and the first detail
            // request have been started.
            await SearchOrder();
            _isInit = false;
            await UpdatePrintTicket();
        }
    }
}
