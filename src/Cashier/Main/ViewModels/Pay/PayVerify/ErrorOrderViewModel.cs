/*
 * Lists error orders from the app order service, filtered by order number, a creation-time range
 * and whether accepted results are shown, and pages them ten rows per request by default with an
 * append-style load-more. Search, query, reset, refresh, the date dialog and checkbox changes lead
 * into SearchOrders, which either replaces the Orders collection or appends to it, and keeps the
 * last reported total for paging. After the first search, a background pass and then a five-second
 * DispatcherTimer re-check each listed order's payment through QueryPay and swap confirmed orders
 * for a freshly queried row. A shared CancellationTokenSource, replaced on refresh and cancelled
 * on close, stops those passes between orders.
 */
using Cashier.Common.Share;
using Cashier.Dtos.Order;
using Cashier.Dtos.Pay;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.IO;
using Cashier.Infrastructure.Model;
using Cashier.Main.Mask;
using Cashier.Model.Enums;
using Cashier.Model.N7HD;
using Cashier.Model.Pay;
using Cashier.Model.RequestParam;
using Cashier.Model.RequestParam.Pay;
using Cashier.Service.Interface;
using Cashier.UI.Controls;
using Cashier.Main.ViewModels;
using Cashier.UIPro.Controls;
using Cashier.UIPro.Prompt;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using NLog;
using Order.Core.Interfaces;
using Prism.Commands;
using Prism.Common;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Newtonsoft.Json.Linq;
using Prism.Events;
using Shared.Language.Strings;

namespace Cashier.Main.ViewModels.Pay.PayVerify;

public class ErrorOrderViewModel : MiveDorViewModelBase
{
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
    private readonly NavManager _navManager;
    /// <summary>
    /// Raw order-number filter text; SearchOrders trims it, and when it is non-empty the start/end
    /// order check is skipped.
    /// </summary>
    private string orderInfo;

    private IContainerProvider _containerProvider;
    private IAppOrderService _appOrderService;
    private readonly IN7Service _n7Service;

    public string OrderInfo
    {
        get => orderInfo;
        set
        {
            if (string.Equals(orderInfo, value, StringComparison.Ordinal)) return;

            SetProperty(ref orderInfo, value, nameof(OrderInfo));

            // 命令状态
            RaisePropertyChanged(nameof(SearchCommand));
            RaisePropertyChanged(nameof(LoadMoreDataCommand));
        }
    }

    private DelegateCommand searchCommand;

    public ICommand SearchCommand =>
        searchCommand ??= new DelegateCommand(Search);

    /// <summary>
    /// Opens a date-range picker seeded with StartTime and EndTime, or the current time when either
    /// is null, and on confirmation stores the chosen range and runs a first-page query. The Prism
    /// dialog "SelectedDateTimeView" is tried first. If resolving IDialogService throws or returns
    /// something else, the empty catch lets control fall through to a hand-built modal window.
    /// Errors in the fallback are swallowed by the outer catch, so they are not reported.
    /// </summary>
    private void PerformSelectedDateTime()
    {
        try
        {
            try
            {
                if (_containerProvider.Resolve(typeof(IDialogService)) is IDialogService dialogService)
                {
                    var dialogParameters = new DialogParameters
                    {
                        {
                            "start", StartTime ?? DateTime.Now
                        },
                        {
                            "end", EndTime ?? DateTime.Now
                        }
                    };

                    dialogService.ShowDialog("SelectedDateTimeView", dialogParameters, r =>
                    {
                        // Only OK applies the dialog's values; each setter rebuilds DateRange
                        // before PerformQueryCmd reloads page one.
                        if (r.Result == ButtonResult.OK)
                        {
                            StartTime = r.Parameters.GetValue<DateTime>("start");
                            EndTime = r.Parameters.GetValue<DateTime>("end");

                            PerformQueryCmd();
                        }
                    });
                    // Returning here keeps the fallback window from also opening once the dialog
                    // service was found.
                    return;
                }
            }
            catch
            {
            }


            // 创建日期选择控件
            var dateSelect = new DateSelectPicker();

            // 创建窗口实例
            var window = new Window
            {
                Title = "选择日期",
                Content = dateSelect,
                Width = 1000,
                Height = 650,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = Application.Current.MainWindow,
                WindowStyle = WindowStyle.None,
                Background = Brushes.White,
                ResizeMode = ResizeMode.NoResize
            };

            // 创建数据上下文，初始化开始日期和结束日期
            var datePickerVm = new DateTimePickerViewModel()
            {
                StartDate = StartTime ?? DateTime.Now,
                EndDate = EndTime ?? DateTime.Now
            };
            // The picker control takes its dates from this view model, which also owns the confirm
            // and cancel commands; the two-way bindings below keep the control's StartDate and
            // EndDate in step with the view model while the window is open.
            dateSelect.DataContext = datePickerVm;

            // 处理确认按钮
            datePickerVm.ConfirmCommand = new DelegateCommand(() =>
            {
                // 将选定的开始日期和结束日期赋给ErrorOrderViewModel
                StartTime = datePickerVm.StartDate;
                EndTime = datePickerVm.EndDate;

                // 发送查询命令
                PerformQueryCmd();

                // 关闭窗口
                window.DialogResult = true;
                window.Close();
            });

            // 处理取消按钮
            datePickerVm.CancelCommand = new DelegateCommand(() =>
            {
                // Cancel leaves StartTime and EndTime untouched and runs no query.
                window.DialogResult = false;
                window.Close();
            });

            // 将控件的确认和取消命令绑定到ViewModel的命令
            dateSelect.ConfirmCommand = datePickerVm.ConfirmCommand;
            dateSelect.CancelCommand = datePickerVm.CancelCommand;

            // 绑定开始日期和结束日期
            var startDateBinding = new Binding("StartDate")
            {
                Source = datePickerVm,
                Mode = BindingMode.TwoWay
            };
            dateSelect.SetBinding(DateSelectPicker.StartDateProperty, startDateBinding);

            var endDateBinding = new Binding("EndDate")
            {
                Source = datePickerVm,
                Mode = BindingMode.TwoWay
            };
            dateSelect.SetBinding(DateSelectPicker.EndDateProperty, endDateBinding);

            // 显示窗口
            window.ShowDialog();
        }
        catch (Exception)
        {
        }
    }

    private DateTime? startTime;

    public DateTime? StartTime
    {
        get => startTime;

        set
        {
            // Nullable.Equals treats two nulls as equal, so assigning the current value again
            // raises nothing and leaves DateRange as it is.
            if (Nullable.Equals(startTime, value)) return;

            // 属性设置逻辑是为了支持从xaml中绑定数据
            if (SetProperty(ref startTime, value, nameof(StartTime)))
            {
                UpdateDateRange();
            }


            // 命令状态
            RaisePropertyChanged(nameof(SearchCommand));
            RaisePropertyChanged(nameof(SelectedDateTimeCommand));
            RaisePropertyChanged(nameof(LoadMoreDataCommand));
        }
    }

    private DateTime? endTime;

    public DateTime? EndTime
    {
        get => endTime;

        set
        {
            if (Nullable.Equals(endTime, value)) return;
            // 属性设置逻辑是为了支持从xaml中绑定数据
            if (SetProperty(ref endTime, value, nameof(EndTime)))
            {
                UpdateDateRange();
            }

            // 命令状态
            RaisePropertyChanged(nameof(SearchCommand));
            RaisePropertyChanged(nameof(SelectedDateTimeCommand));
            RaisePropertyChanged(nameof(LoadMoreDataCommand));
        }
    }

    /// <summary>
    /// Display text for the active range, rebuilt by UpdateDateRange whenever either bound changes.
    /// </summary>
    private string dateRange = "";

    public string DateRange
    {
        get => dateRange;

        set
        {
            if (string.Equals(dateRange, value, StringComparison.Ordinal)) return;

            SetProperty(ref dateRange, value, nameof(DateRange));
        }
    }

    /// <summary>
    /// Sent to the service as IsAcceptResults on every search; changing it reloads page one through
    /// UpdateDataOnCheckBox.
    /// </summary>
    private bool isShowingPendingResults;

    /// <summary>
    /// 是否展示处理结果
    /// </summary>
    public bool IsShowingPendingResults
    {
        get => isShowingPendingResults;

        set
        {
            if (isShowingPendingResults == value)
                return;

            SetProperty(ref isShowingPendingResults, value, nameof(IsShowingPendingResults));

            UpdateDataOnCheckBox(value);

            RaisePropertyChanged(nameof(SearchCommand));
            RaisePropertyChanged(nameof(LoadMoreDataCommand));
        }
    }

    /// <summary>
    /// Formats whichever bounds are set as yyyy-MM-dd HH:mm. Both set gives the start, the
    /// localized To word and the end; one alone gives just that time; neither gives the localized
    /// All text.
    /// </summary>
    private void UpdateDateRange()
    {
        if (StartTime.HasValue && EndTime.HasValue)
        {
            DateRange = $"{StartTime:yyyy-MM-dd HH:mm} {Strings.To} {EndTime:yyyy-MM-dd HH:mm}";
        }
        else if (StartTime.HasValue)
        {
            DateRange = StartTime.Value.ToString("yyyy-MM-dd HH:mm");
        }
        else if (EndTime.HasValue)
        {
            DateRange = EndTime.Value.ToString("yyyy-MM-dd HH:mm");
        }
        else
        {
            DateRange = Strings.All;
        }
    }

    /// <summary>
    /// The preset range commands below only set StartTime and EndTime; the list is not reloaded
    /// until a search, query or refresh runs.
    /// </summary>
    private DelegateCommand toDayCmd;

    public ICommand ToDayCmd =>
        toDayCmd ?? (toDayCmd = new DelegateCommand(PerformToDayCmd));

    private DelegateCommand yesterDayCmd;

    public ICommand YesterDayCmd =>
        yesterDayCmd ?? (yesterDayCmd = new DelegateCommand(PerformYesterDayCmd));

    private DelegateCommand lastWeekCmd;

    public ICommand LastWeekCmd =>
        lastWeekCmd ?? (lastWeekCmd = new DelegateCommand(PerformLastWeekCmd));

    private DelegateCommand lastMonthCmd;

    public ICommand LastMonthCmd =>
        lastMonthCmd ?? (lastMonthCmd = new DelegateCommand(PerformLastMonthCmd));

    private DelegateCommand selectedDateTimeCommand;

    public ICommand SelectedDateTimeCommand =>
        selectedDateTimeCommand ?? (selectedDateTimeCommand = new DelegateCommand(PerformSelectedDateTime));

    private KeyValueItem selectedPayStatus;

    public KeyValueItem SelectedPayStatus
    {
        get => selectedPayStatus;

        set
        {
            if (Equals(selectedPayStatus, value)) return;

            selectedPayStatus = value;

            RaisePropertyChanged(nameof(SelectedPayStatus));
        }
    }

    /// <summary>
    /// currentPage is 1-based; it is reset to 1 by query, refresh and checkbox changes and advanced
    /// by LoadMoreData. _totalCount holds the last total the service reported and bounds
    /// LoadMoreData.
    /// </summary>
    private int currentPage = 1;
    private int pageSize = 10;
    private int _totalCount;

    /// <summary>
    /// Rows requested per call in SearchOrders.
    /// </summary>
    public int PageSize
    {
        get => pageSize;

        set
        {
            if (pageSize == value) return;

            pageSize = value;

            RaisePropertyChanged(nameof(SearchCommand));
            RaisePropertyChanged(nameof(LoadMoreDataCommand));
            RaisePropertyChanged(nameof(PageSize));
        }
    }

    /// <summary>
    /// Set to the first row after every search or load-more, or null when the list is empty.
    /// </summary>
    private CasherSureOrderModelDto selectedOrder;

    public CasherSureOrderModelDto SelectedOrder
    {
        get => selectedOrder;
        set
        {
            if (Equals(selectedOrder, value)) return;

            selectedOrder = value;

            RaisePropertyChanged(nameof(SelectedOrder));
        }
    }

    private ObservableCollection<CasherSureOrderModelDto> orders;

    /// <summary>
    /// Bound list of error orders. A fresh search replaces the whole instance, so the setter
    /// notifies Orders itself and the commands bound next to it, while load-more, deletion and the
    /// status pass change the existing instance in place.
    /// </summary>
    public ObservableCollection<CasherSureOrderModelDto> Orders
    {
        get => orders;
        set
        {
            if (Equals(orders, value)) return;

            orders = value;

            // 命令状态
            RaisePropertyChanged(nameof(SearchCommand));
            RaisePropertyChanged(nameof(DeleteByOrderIdCmd));
            RaisePropertyChanged(nameof(LoadMoreDataCommand));
            RaisePropertyChanged(nameof(Orders));
        }
    }

    public IRegionManager TRegionManager => _navManager.IRegionManager;

    private readonly IMiveDorPayService _miveDorPayService;
    /// <summary>
    /// _dispatcherTimer drives the repeating status pass, _cancellationTokenSource stops a pass
    /// between orders, and _isTaskRunning keeps timer ticks from overlapping each other.
    /// </summary>
    private DispatcherTimer _dispatcherTimer;
    private CancellationTokenSource _cancellationTokenSource;
    private bool _isTaskRunning;

    /// <summary>
    /// Init sets today's range before anything is queried, and currentPage starts at 1 for the
    /// first search.
    /// </summary>
    public ErrorOrderViewModel(IMiveDorPayService miveDorPayService, IContainerProvider container, IAppOrderService appOrderService, NavManager navManager, IN7Service n7Service) : base(null)
    {
        _navManager = navManager;
        _containerProvider = container;
        _appOrderService = appOrderService;
        _miveDorPayService = miveDorPayService;

        Orders = new ObservableCollection<CasherSureOrderModelDto>();

        Init();
        currentPage = 1;

        _dispatcherTimer = new DispatcherTimer
        {
            Interval = TimeSpan.FromSeconds(5)
        };

        // 初始化 CancellationTokenSource
        _cancellationTokenSource = new CancellationTokenSource();

        _dispatcherTimer.Tick += dispatcherTimer_Tick;

        // The first search is queued with InvokeAsync, so it runs on the UI thread after
        // construction. The first status pass then runs on a thread-pool thread with the token
        // current at that time, and the timer is started on the UI thread only after that pass
        // ends, unless a refresh starts it sooner.
        Application.Current.Dispatcher.InvokeAsync(() =>
        {
            // 先搜索订单
            SearchOrders();

            // 启动后台任务获取订单数据
            Task.Run(async () =>
            {
                await GetOrdersAsync(_cancellationTokenSource.Token);

                // 回到 UI 线程启动定时器
                Application.Current.Dispatcher.Invoke(() =>
                {
                    _dispatcherTimer.Start();
                });
            });
        });
        _n7Service = n7Service;
    }

    /// <summary>
    /// async void so the event handler can await the pass. A tick arriving while a pass is still
    /// running returns at once. A pass waits 2 s after each order that is confirmed or throws, so
    /// three such orders already outlast the 5 s interval and the next tick is skipped. The token
    /// is read at tick time, so passes started after a refresh use the new source.
    /// </summary>
    private async void dispatcherTimer_Tick(object sender, EventArgs e)
    {
        if (_isTaskRunning)
        {
            return;
        }
        _isTaskRunning = true;
        await GetOrdersAsync(_cancellationTokenSource.Token);
        _isTaskRunning = false;
    }

    //后台任務，每隔2S去查詢一下訂單的狀態
    public async Task GetOrdersAsync(CancellationToken cancellationToken)
    {
        // A null or empty list ends the pass with nothing queried.
        if (this.Orders == null || this.Orders.Count == 0)
            return;
        try
        {
            // Orders is changed on the dispatcher inside this loop, so the loop walks the
            // AdaptClone result rather than the bound collection.
            var listOrder = this.Orders.AdaptClone();
            // Cancellation is checked only at the top of each order and the 2 s delay takes no
            // token, so a pass cancelled during a query or delay still finishes the current order.
            foreach (var order in listOrder)
            {
                try
                {
                    //如果發送取消，則不要執行
                    if (cancellationToken.IsCancellationRequested)
                        break;

                    // A false QueryPay result moves on to the next order through continue and
                    // skips the 2 s delay; only confirmed orders and exceptions are followed by
                    // the wait.
                    if (!await QueryPay(order))
                    {
                        continue;
                    }

                    // The bound collection is changed on the UI thread through Dispatcher.Invoke,
                    // which blocks this pass until the change is done. A confirmed order is
                    // matched by OrderId, removed, and looked up again by OrderNo. If the service
                    // still returns it as an error order, the fresh row is appended at the end of
                    // the list; otherwise it stays gone.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // 移除查询成功的订单
                        var result = Orders.FirstOrDefault(o => o.OrderId == order.OrderId);
                        if (result != null)
                        {
                            this.Orders.Remove(result);

                            var pendingOrder = QueryByOrderId(order.OrderNo);
                            if (pendingOrder != null)
                            {
                                Orders.Add(pendingOrder);
                            }
                        }
                    });
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "查询订单失败");
                }

                // 避免请求过快
                await Task.Delay(2000);
            }
        }
        catch (Exception ex)
        {
            // Failures outside the per-order handling, such as in AdaptClone, are logged and end
            // the pass.
            _logger.Error(ex);
        }
    }

    /// <summary>
    /// Runs QueryPay once over every error order the service returns with QueryAll, not just the
    /// listed page, and never changes Orders. As in GetOrdersAsync, cancellation is checked before
    /// each order, and the 10 ms pause follows only confirmed orders or ones that threw.
    /// </summary>
    public async Task HandlePendingOrderOnce(CancellationToken cancellationToken)
    {
        var parameter = new CasherSureQueryParamDto
        {
            // 处理所有的
            QueryAll = true
        };
        // Item2 of the service tuple is the order list; Item1, the total, is not used here.
        var orders = _appOrderService.GetErrorOrders(parameter).Item2;
        foreach (var order in orders)
        {
            try
            {
                //如果發送取消，則不要執行
                if (cancellationToken.IsCancellationRequested)
                    break;

                if (!await QueryPay(order))
                {
                    continue;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "查询订单失败");
            }

            // 避免请求过快
            await Task.Delay(10);
        }
    }
    /// <summary>
    /// Returns true when the order's payment counts as settled. Orders with IsCashierSure above 1
    /// return false without any service call. A false isSuccess still counts as success when the
    /// returned message is non-empty: (false, "x") yields true, while (false, "") and (false, null)
    /// yield false. Any exception is logged and gives false.
    /// </summary>
    private async Task<bool> QueryPay(CasherSureOrderModelDto order)
    {
        try
        {
            if (order.IsCashierSure > 1)
            {
                // 如果是电话核销或者是垫子核销，则不能进入这个分类
                return false;
            }
            // 定义返回结果
            var(isSuccess, message) = await _appOrderService.IsOrderPaySuccess(order.OrderNo);

            // 判断是否成功
            var succeed = isSuccess;
            var query_paytype = message;
            if (!succeed && !string.IsNullOrEmpty(query_paytype))
            {
                succeed = true;
            }

            return succeed;
        }
        catch (Exception ex)
        {
            _logger.Error("离线订单核销支付结果报错，错误原因" + ex.Message);
        }
        return false;
    }

    // 查询校园订单
    private async Task<ResponsePayDto> GetSchoolOrderAsync(CasherSureOrderModelDto order)
    {
        // Builds a school payment status query from the order's stored terminal trace and time,
        // plus the school code, merchant number and terminal number read from ThridPayContent. The
        // first trade in the reply is mapped to a ResponsePayDto. Returns null when
        // ThridPayContent is empty, the call fails, the reply has no trades, the state is not one
        // handled below, or any exception is thrown.
        try
        {
            var payDto = new ResponsePayDto();
            if (string.IsNullOrEmpty(order.ThridPayContent))
            {
                return null;
            }
            var payinfo = order.ThridPayContent.ToObject<ObtarexTerminalParaResult>();
            // A new dashless GUID is the terminal trace of this query itself, while payTrace and
            // payTime identify the original payment being looked up.
            var schoolQueryParam = new SchoolPayQueryParam
            {
                payVer = "300",
                payType = "000",
                terminalTrace = Guid.NewGuid().ToString("N"),
                terminalTime = DateTime.Now.ToString("yyyyMMdd")
            };
            schoolQueryParam.payTrace = order.TerminalTrace;
            schoolQueryParam.payTime = order.TerminalTime;
            // When ToObject yields null, groupId, merchantNo and terminalNo stay unset, but the
            // query is still sent.
            if (payinfo != null)
            {
                schoolQueryParam.groupId = payinfo.SchoolCode;
                schoolQueryParam.merchantNo = payinfo.MerchantNo;
                schoolQueryParam.terminalNo = payinfo.TerminalNo;
            }

            // 查询在线支付信息
            var responseData = await _miveDorPayService.SchoolQueryAsync(schoolQueryParam);
            if (responseData.Success && responseData.ReturnData != null)
            {
                var _appOrderService = _containerProvider.Resolve<IAppOrderService>();

                // Only respCode 10000 with the success flag set reads trade_list, and only its
                // first entry decides the result.
                if (responseData.ReturnData.respCode == "10000" && responseData.ReturnData.success)
                {
                    if (responseData.ReturnData.data == null || responseData.ReturnData.data.trade_list.IsNullOrEmpty())
                    {
                        return null;
                    }

                    var onlineData = responseData.ReturnData.data.trade_list[0];
                    var orderState = onlineData.orderState;
                    // SUCCESS maps to result_code 01. REFUND, CLOSED, REVOKED and PAYERROR map to
                    // 02. Any other state returns null.
                    if (orderState == "SUCCESS")
                    {
                        // 只有支付成功的才进行入账
                        return new ResponsePayDto
                        {
                            return_code = "01",
                            result_code = "01",
                            out_trade_no = onlineData.outTradeNo,
                            pay_type = onlineData.tradeType,
                            total_fee = onlineData.totalFee,
                            end_time = onlineData.endTime
                        };
                    }

                    if (orderState == "REFUND" || orderState == "CLOSED" || orderState == "REVOKED" ||
                        orderState == "PAYERROR")
                    {
                        return new ResponsePayDto
                        {
                            return_code = "01",
                            result_code = "02",
                            out_trade_no = onlineData.outTradeNo,
                            pay_type = onlineData.tradeType,
                            total_fee = onlineData.totalFee,
                            end_time = onlineData.endTime
                        };
                    }

                    return null;
                }

                // respCode 20000 maps to result_code 02 with empty trade fields and a total_fee
                // built from the local order amount through MoneyHelper.YuanToFen, not from the
                // reply.
                if (responseData.ReturnData.respCode == "20000")
                {
                    return new ResponsePayDto
                    {
                        return_code = "01",
                        result_code = "02",
                        out_trade_no = "",
                        pay_type = "",
                        total_fee = MoneyHelper.YuanToFen(order.Amount.ToInt()).ToString(),
                        end_time = ""
                    };
                }

                return null;
            }

            return null;
        }
        catch (Exception)
        {
            return null;
        }
    }
    /// <summary>
    /// Queries the pay service and deserializes the raw reply into ResponsePayDto. A
    /// deserialization error is logged and yields null; an exception from QueryAsync itself is not
    /// caught here and reaches the caller.
    /// </summary>
    private async Task<ResponsePayDto> GetOrderAsync(RequestQueryPay requestQueryPay)
    {
        var responsedata = await _miveDorPayService.QueryAsync(requestQueryPay);

        ResponsePayDto responsePay = null;
        try
        {
            responsePay = JsonConvert.DeserializeObject<ResponsePayDto>(responsedata);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "查询订单响应数据反序列化ResponsePay失败");
        }
        return responsePay;
    }
    //通過N7高頭的查詢接口，查詢狀態
    private async Task<ResponsePayDto> GetOrderAsycByN7(RequestQueryPay queryPay)
    {
        // Queries the N7HD pre-pay status with the request's trace, time and total fee, and copies
        // the reply into a ResponsePayDto. receipt_fee, pay_trace and pay_time come from the
        // request; the other fields come from the reply. A null reply gives null.
        var param = new N7HDSendModel()
        {
            terminal_trace = queryPay.terminal_trace,
            terminal_time = queryPay.terminal_time,
            total_fee = queryPay.total_fee
        };
        var res = await _n7Service.QueryPrePay(param);

        if (res != null)
        {
            var schoolresult = new ResponsePayDto()
            {
                channel_order_no = res.out_trade_no,
                receipt_fee = param.total_fee,
                out_trade_no = res.out_trade_no,
                pay_trace = param.terminal_trace,
                pay_time = param.terminal_time,
                return_code = res.return_code,
                result_code = res.result_code,
                return_msg = res.return_msg,
                pay_type = res.pay_type,
                end_time = res.end_time,
                total_fee = res.total_fee
            };
            return schoolresult;
        }
        return null;
    }
    /// <summary>
    /// Resets the filter state read by the first search: the accepted-results flag and today's
    /// range from DateTimeHelper.GetToday.
    /// </summary>
    private void Init()
    {
        var statuss = typeof(OrderVerificationStatus).GetValueDescriptions();
        statuss.RemoveAll(o => o.Key == 0.ToString());
        // The field already starts false, so the setter returns early here and starts no search.
        IsShowingPendingResults = false;
        var (defaultStartTime, defaultEndTime) = DateTimeHelper.GetToday();
        StartTime = defaultStartTime;
        EndTime = defaultEndTime;
        // The date setters rebuild DateRange only when the value changes; this call also covers
        // the case where both returned early.
        UpdateDateRange();
    }


    private void Search()
    {
        SearchOrders();
    }

    /// <summary>
    /// 根据id 查询
    /// </summary>
    /// <param name="orderNo"></param>
    /// <returns></returns>
    private CasherSureOrderModelDto QueryByOrderId(string orderNo)
    {
        // Asks for at most one error order with this number. An empty result gives null, which
        // GetOrdersAsync reads as the order no longer being listed as an error order.
        var param = new CasherSureQueryParamDto
        {
            OrderNo = orderNo,
            // 只要1条
            pageSize = 1
        };
        var result = _appOrderService.GetErrorOrders(param);
        return result.Item2.Count > 0 ? result.Item2[0] : null;
    }

    private void SearchOrders(bool isAppending = false)
    {
        // The start/end order check runs only when no order number is given. With an order number,
        // an inverted range is still sent to the service.
        var orderNo = OrderInfo.SafeTrim();

        if (string.IsNullOrWhiteSpace(orderNo))
        {
            if (StartTime != null
                && EndTime != null
                && StartTime > EndTime)
            {
                Toast.Show("开始时间不能大于结束时间");
                return;
            }
        }

        // Both bounds are sent as text from their default ToString in the current culture.
        var parameter = new CasherSureQueryParamDto
        {
            OrderNo = orderNo,
            OrderCreateStart = StartTime.ToString(),
            OrderCreateEnd = EndTime.ToString()
        };
        //  性能优化，增加是否第一次进来获取总数

        parameter.countAtFirstPageOnly = true;

        // data is the same object as parameter, extended with paging and the accepted-results
        // flag; countAtFirstPageOnly asks the service to count only on the first page.
        var data = parameter;
        data.pageIndex = currentPage;
        data.pageSize = PageSize;
        // 是否显示处理后的
        data.IsAcceptResults = isShowingPendingResults;
        var query = _appOrderService.GetErrorOrders(data);
        var totalCount = query.Item1;
        var orders = query.Item2;
        // A total of -1 leaves _totalCount unchanged, so the first page's total keeps bounding
        // LoadMoreData on later pages.
        if (totalCount != -1)
        {
            _totalCount = totalCount;
        }

        // Appending adds to the existing instance so the rows already shown stay; a fresh search
        // swaps in a new collection through the Orders setter.
        if (isAppending)
        {
            foreach (var order in orders)
            {
                Orders.Add(order);
            }
        }
        else
        {
            Orders = new ObservableCollection<CasherSureOrderModelDto>(orders);
        }

        SelectedOrder = Orders.FirstOrDefault();
    }

    private DelegateCommand resetCmd;

    public ICommand ResetCmd =>
        resetCmd ?? (resetCmd = new DelegateCommand(PerformResetCmd));

    private DelegateCommand<long?> deleteByOrderIdCmd;

    public ICommand DeleteByOrderIdCmd =>
        deleteByOrderIdCmd ?? (deleteByOrderIdCmd = new DelegateCommand<long?>(PerformDeleteByOrderIdCmd));

    /// <summary>
    /// Clears the order-number filter and restores today's range, then reloads page one.
    /// </summary>
    private void PerformResetCmd()
    {
        OrderInfo = string.Empty;
        var (defaultStartTime, defaultEndTime) = DateTimeHelper.GetToday();
        StartTime = defaultStartTime;
        EndTime = defaultEndTime;
        PerformQueryCmd();
    }

    private DelegateCommand queryCmd;

    public ICommand QueryCmd =>
        queryCmd ?? (queryCmd = new DelegateCommand(PerformQueryCmd));

    /// <summary>
    /// async void command handler. The 100 ms delay yields to the dispatcher so the loading window
    /// can appear before the synchronous search runs on the UI thread.
    /// </summary>
    private async void PerformQueryCmd()
    {
        var loadingWindow = new LoadingWindow();
        Toast.ShowTopmost(loadingWindow);
        await Task.Delay(100);
        currentPage = 1;
        SearchOrders();
        loadingWindow?.Close();
    }

    /// <summary>
    /// 刷新结果
    /// </summary>
    public ICommand LoadMoreDataCommand =>
        loadMoreDataCommand ?? (loadMoreDataCommand = new DelegateCommand(LoadMoreData));

    /// <summary>
    /// A null id does nothing. Otherwise, the first row with that FlowId has its extra order info
    /// removed by OrderNo through the service, and the row is taken out of the list without a
    /// reload.
    /// </summary>
    private void PerformDeleteByOrderIdCmd(long? flowId)
    {
        if (flowId.HasValue)
        {
            var model = Orders.FirstOrDefault(o => o.FlowId == flowId.Value);
            if (model == null) return;
            _appOrderService.RemoveOrderExtInfo(model.OrderNo);
            Orders.Remove(model);
        }
    }

    private DelegateCommand loadMoreDataCommand;

    /// <summary>
    /// 页面加载下一页数据
    /// </summary>
    public void LoadMoreData()
    {
        // isLoading drops overlapping calls. Paging stops once the list holds the reported total:
        // with a total of 23 and a page size of 10, pages 1 to 3 bring the list to 10, 20 and 23
        // rows, and the next call returns at 23 >= 23 without a request.
        if (isLoading)
            return;

        isLoading = true;

        if (Orders.Count >= _totalCount)
        {
            isLoading = false;
            return;
        }

        // The page number advances before the request, and the appended page lands behind the rows
        // already shown.
        currentPage++;

        SearchOrders(true);

        isLoading = false;
    }

    private DelegateCommand refreshCmd;
    private bool isLoading;

    public ICommand RefreshCmd =>
        refreshCmd ?? (refreshCmd = new DelegateCommand(PerformRefreshCmd));

    /// <summary>
    /// Reloads page one into a cleared list. It then cancels the current token so a running status
    /// pass stops before its next order, installs a fresh source for later ticks, and restarts the
    /// timer so the next tick comes a full 5 s later.
    /// </summary>
    private async void PerformRefreshCmd()
    {
        var loadingWindow = new LoadingWindow();
        Toast.ShowTopmost(loadingWindow);
        await Task.Delay(100);
        currentPage = 1;
        Orders.Clear();
        SearchOrders();
        _cancellationTokenSource.Cancel();
        _cancellationTokenSource = new CancellationTokenSource();
        _dispatcherTimer.Stop();
        _dispatcherTimer.Start();


        loadingWindow?.Close();
    }

    private DelegateCommand closeCmd;

    public ICommand CloseCmd =>
        closeCmd ?? (closeCmd = new DelegateCommand(PerformCloseCmd));

    /// <summary>
    /// Ends status checking for this view: it cancels the token, stops the timer and detaches the
    /// tick handler, so later timer starts run no pass.
    /// </summary>
    private void PerformCloseCmd()
    {
        _cancellationTokenSource.Cancel();
        _dispatcherTimer.Stop();
        _dispatcherTimer.Tick -= dispatcherTimer_Tick;
    }

    private void PerformToDayCmd()
    {
        var (defaultStartTime, defaultEndTime) = DateTimeHelper.GetToday();
        StartTime = defaultStartTime;
        EndTime = defaultEndTime;
    }

    private void PerformYesterDayCmd()
    {
        var (defaultStartTime, defaultEndTime) = DateTimeHelper.GetYesterday();
        StartTime = defaultStartTime;
        EndTime = defaultEndTime;
    }

    private void PerformLastWeekCmd()
    {
        var (defaultStartTime, defaultEndTime) = DateTimeHelper.GetLastWeek();
        StartTime = defaultStartTime;
        EndTime = defaultEndTime;
    }

    private void PerformLastMonthCmd()
    {
        var (defaultStartTime, defaultEndTime) = DateTimeHelper.GetLastMonth();
        StartTime = defaultStartTime;
        EndTime = defaultEndTime;
    }

    /// <summary>
    /// Reloads from page one; SearchOrders reads the flag from its field, which the setter has
    /// already updated.
    /// </summary>
    private void UpdateDataOnCheckBox(bool value)
    {
        currentPage = 1;
        SearchOrders();
    }

    //更新数据
    public void AutoRefreshPedingOrder()
    {
        // The window starts at midnight six days before today, so with today it spans seven
        // calendar days; the service receives the start as yyyy-MM-dd.
        var staticTime = DateTime.Now.AddDays(-6).Date;

        var finishOrders =
            _appOrderService
                .GetOrderListByBeginTime(staticTime.ToString("yyyy-MM-dd"));
        if (finishOrders != null && finishOrders.Any())
        {
            foreach (var order in finishOrders)
            {
                // Orders for which the service returns no entity are skipped.
                if (_appOrderService.GetOrderEntityDto(order.OrderNo) is null)
                {
                    continue;
                }

                var deleteOrder = new CasherSureOrderModelDto();
                deleteOrder.OrderNo = order.OrderNo;
            }
        }
    }
}
