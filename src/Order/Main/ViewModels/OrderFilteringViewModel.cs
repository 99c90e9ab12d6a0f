/*
 * Backs an order filter panel that is shown in the "MaskHost" region and closed by clearing that
 * region. When it is navigated to, it receives the dropdown lists, any previously applied criteria
 * and a callback, and it maps the criteria back onto the bound properties. Date presets and the
 * custom date dialog both set StartDate and EndDate, and those setters keep the DateRange text in
 * step. A search validates the amount range, builds an OpenOrderManageListReq, passes it to the
 * callback and closes the panel. Reset puts every selection back to its default.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Cashier.Common.Toast;
using Order.Main.Models;
using Order.Main.Models.Helper;
using Order.Main.Models.Http.Request;
using Order.Main.OrderConsts;
using Order.Main.Service;
using Prism.Commands;
using Prism.Common;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Order.Main.ViewModels;

/// <summary>
/// Implements INavigationAware so that region navigation can hand the panel its lists, its current
/// criteria and its callback through OnNavigatedTo.
/// </summary>
public class OrderFilteringViewModel:BindableBase,INavigationAware
{
    private readonly OrderDetailsService _orderDetailsService;
    /// <summary>
    /// Used to remove every view from the "MaskHost" region, which is how both closing and
    /// searching dismiss the panel.
    /// </summary>
    private readonly IRegionManager _regionManager;
    /// <summary>
    /// Opens the "SelectedDateTimeView" dialog that picks a custom start and end time.
    /// </summary>
    private readonly IDialogService _dialogService;
    // 筛选条件回调
    private Action<OpenOrderManageListReq>? _filterAppliedCallback;

    //选中自定义时间
    private bool _isCustomDateRangeSelected;
    /// <summary>
    /// True while a custom range is in effect. It is set by the SelectedDay setter, by the dialog
    /// callback and by UpdateSelectedDayFromDates when restored dates match no preset.
    /// </summary>
    public bool IsCustomDateRangeSelected
    {
        get => _isCustomDateRangeSelected;
        set
        {
            if (_isCustomDateRangeSelected == value) return;
            SetProperty(ref _isCustomDateRangeSelected, value);
        }
    }

    private string orderNo;

    // 订单号
    public string OrderNo
    {
        get => orderNo;
        set
        {
            if (string.Equals(orderNo, value, StringComparison.Ordinal)) return;
            SetProperty(ref orderNo, value);
        }
    }

    private List<string> days;

    //时间
    public List<string> Days
    {
        // Holds the preset labels added in the constructor. SelectedDay compares against the same
        // OrderConst values, so each label must match one of them.
        get => days;
        set
        {
            if (Equals(days, value)) return;
            SetProperty(ref days, value);
        }
    }

    private string selectedDay;

    //选中时间
    public string SelectedDay
    {
        get => selectedDay;
        set
        {
            // A null value is stored without touching IsCustomDateRangeSelected or the dates. The
            // dialog callback relies on this, so that no preset recomputes over the picked range.
            if (string.Equals(selectedDay, value, StringComparison.Ordinal)) return;

            // 先设置属性值
            if (SetProperty(ref selectedDay, value))
            {
                // 根据不同的日期类型设置日期范围
                if (value == OrderConst.Custom)
                {
                    // 如果是自定义，显示自定义日期控件
                    // 但不要更改日期类型，保持为"自定义"
                    IsCustomDateRangeSelected = true;

                    // 注意：这里不要重置StartDate和EndDate为默认值
                    // 保持当前已设置的具体自定义日期范围
                }
                else if (value != null)
                {
                    // 对于预设日期类型（今天、昨天、本周、本月），隐藏日期控件
                    IsCustomDateRangeSelected = false;
                    // Each date that changes goes through its setter, which rewrites DateRange. No
                    // separate text refresh is needed here.
                    UpdateDateRange(); // 根据预设类型更新日期范围
                }
            }
        }
    }

    private string dateRange;

    // 选择时间的得到的值
    public string DateRange
    {
        // Display text only: it is written by UpdateDateRangeText and never parsed back. Searches
        // read StartDate and EndDate directly.
        get => dateRange;
        set
        {
            if (string.Equals(dateRange, value, StringComparison.Ordinal)) return;
            SetProperty(ref dateRange, value);
        }
    }
    
    private DateTime startDate;

    // 开始时间 
    public DateTime StartDate
    {
        get => startDate;
        set
        {
            if (DateTime.Equals(startDate, value)) return;
            // Assigning both dates rewrites the text twice. After the first assignment the text
            // briefly pairs the new start with the old end.
            if (SetProperty(ref startDate, value))
            {
                UpdateDateRangeText();
            }
            
        }
    }

    private DateTime endDate;

    // 结束时间
    public DateTime EndDate
    {
        get => endDate;
        set
        {
            if (DateTime.Equals(endDate, value)) return;
            if (SetProperty(ref endDate, value))
            {
                UpdateDateRangeText();
            }
            
        }
    }

    private List<string> orderTypes;

    // 订单类型集合
    public List<string> OrderTypes
    {
        get => orderTypes;
        set
        {
            if (Equals(orderTypes, value)) return;
            SetProperty(ref orderTypes, value);
        }
    }

    private List<Models.Http.Response.CashierResp> cashierTypes;
    //收银员集合
    public List<Models.Http.Response.CashierResp> CashierTypes
    {
        // May contain an "All" entry, identified by Id 0 and CashierName equal to OrderConst.All.
        // Search and reset both treat that entry as "no cashier filter".
        get => cashierTypes;
        set
        {
            if (Equals(cashierTypes, value)) return;
            SetProperty(ref cashierTypes, value);
        }
    }


    private Models.Http.Response.CashierResp selectCashierTypes;
    // 选中的收银员
    public Models.Http.Response.CashierResp SelectCashierTypes
    {
        get => selectCashierTypes;
        set
        {
            if (Equals(selectCashierTypes, value)) return;
            SetProperty(ref selectCashierTypes, value);
        }
    }

    private  string selectedOrderType;

    // 选中的订单类型
    public string SelectedOrderType
    {
        get => selectedOrderType;
        set
        {
            if (string.Equals(selectedOrderType, value, StringComparison.Ordinal)) return;
            SetProperty(ref selectedOrderType, value);
        }
    }

    private List<string> orderStates;

    /// <summary>
    /// 订单状态
    /// </summary>
    public List<string> OrderState
    {
        get => orderStates;
        set
        {
            // Lists are compared by reference, so assigning a new list with the same items still
            // raises a change.
            if (Equals(OrderState, value)) return;
            SetProperty(ref orderStates, value);
        }
    }
    private  string queryOrderStatus;
    /// <summary>
    /// 查询的订单状态
    /// </summary>
    public string QueryOrderStatus
    {
        get => queryOrderStatus;
        set
        {
            if (string.Equals(queryOrderStatus, value, StringComparison.Ordinal)) return;
            SetProperty(ref queryOrderStatus, value);
        }
    }
    
    private ObservableCollection<Models.Http.Response.EnumResp>? orderSources;
    /// <summary>
    /// 订单来源
    /// </summary>
    public ObservableCollection<Models.Http.Response.EnumResp> OrderSources
    {
        // Supplied through navigation. Entries are matched by Name when criteria are restored and
        // when a request is built.
        get => orderSources;
        set
        {
            if (Equals(orderSources, value)) return;
            SetProperty(ref orderSources, value);
        }
    }
    private Models.Http.Response.EnumResp? selectedOrderSources;
    /// <summary>
    /// 选中的订单来源
    /// </summary>
    public Models.Http.Response.EnumResp SelectedOrderSources
    {
        get => selectedOrderSources;
        set
        {
            if (Equals(selectedOrderSources, value)) return;
            SetProperty(ref selectedOrderSources, value);
        }
    }
    
    private ObservableCollection<Models.Http.Response.EnumResp>? payMethods;
    /// <summary>
    /// 支付方式
    /// </summary>
    public ObservableCollection<Models.Http.Response.EnumResp> PayMethods
    {
        // Supplied through navigation. Entries are matched by Code, which becomes PmSign in the
        // request.
        get => payMethods;
        set
        {
            if (Equals(payMethods, value)) return;
            SetProperty(ref payMethods, value);
        }
    }
    
    private Models.Http.Response.EnumResp? selectedPayMethod;

    /// <summary>
    /// 选中的支付方式
    /// </summary>
    public Models.Http.Response.EnumResp SelectedPayMethod
    {
        get => selectedPayMethod;
        set
        {
            if (Equals(selectedPayMethod, value)) return;
            SetProperty(ref selectedPayMethod, value);
        }
    }

    private string minPaidAmt;
    /// <summary>
    /// 最小支付金额
    /// </summary>
    public string MinPaidAmt
    {
        get => minPaidAmt;
        set
        {
            if (string.Equals(minPaidAmt, value, StringComparison.Ordinal)) return;
            // Input that fails validation is dropped: the field keeps its previous value and no
            // change is raised. Null and whitespace pass, which is how reset clears the field.
            if (IsValidAmountInput(value))
            {
                SetProperty(ref minPaidAmt, value);
            }
        }
    }

    private string maxPaidAmt;
    /// <summary>
    /// 最大支付金额
    /// </summary>
    public string MaxPaidAmt
    {
        get => maxPaidAmt;
        set
        {
            if (string.Equals(maxPaidAmt, value, StringComparison.Ordinal)) return;
            // The same rule as MinPaidAmt. The two values are only compared against each other
            // when a search runs.
            if (IsValidAmountInput(value))
            {
                SetProperty(ref maxPaidAmt, value);
            }
        }
    }

    // RegionManager属性的访问器
    public IRegionManager TRegionManager => _regionManager;
    
    #region 所有绑定内的Command

    /// <summary>
    /// Commands are created once in InitCommands. The private setters raise PropertyChanged by hand
    /// so that bindings pick up the instance.
    /// </summary>
    private DelegateCommand closeFilterCmd;
    //关闭筛选
    public DelegateCommand CloseFilterCmd
    {
        get => closeFilterCmd;
        private set
        {
            if (Equals(closeFilterCmd, value)) return;
            closeFilterCmd = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(CloseFilterCmd)));
        }
    }

    private DelegateCommand filterSearchCmd;
    //筛选查询
    public DelegateCommand FilterSearchCmd
    {
        get => filterSearchCmd;
        private set
        {
            if (Equals(filterSearchCmd, value)) return;
            filterSearchCmd = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(FilterSearchCmd)));
        }
    }

    private DelegateCommand resetCmd;
    /// <summary>
    /// 重置所有筛选条件到默认值的命令
    /// </summary>
    public DelegateCommand ResetCmd
    {
        get => resetCmd;
        private set
        {
            if (Equals(resetCmd, value)) return;
            resetCmd = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(ResetCmd)));
        }
    }
    
    private DelegateCommand selectDateRangeCmd;
    /// <summary>
    /// 选择时间
    /// </summary>
    public DelegateCommand SelectDateRangeCmd
    {
        get => selectDateRangeCmd;
        private set
        {
            if (Equals(selectDateRangeCmd, value)) return;
            selectDateRangeCmd = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(SelectDateRangeCmd)));
        }
    }
    private DelegateCommand clearOrderNoCmd;
    /// <summary>
    /// 清空订单号
    /// </summary>
    public DelegateCommand ClearOrderNoCmd
    {
        get => clearOrderNoCmd;
        private set
        {
            if (Equals(clearOrderNoCmd, value)) return;
            clearOrderNoCmd = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(ClearOrderNoCmd)));
        }
    }

    #endregion


    /// <summary>
    /// The preset and option lists are filled in first, then the services are stored. None of the
    /// property setters used here touch the services.
    /// </summary>
    public OrderFilteringViewModel(OrderDetailsService orderDetailsService, IRegionManager regionManager,IDialogService dialogService)
    {
        Days= new List<string>
        {
            OrderConst.Today,
            OrderConst.Yestoday,
            OrderConst.Week,
            OrderConst.Month,
            OrderConst.Custom,
        };
        // Selecting Today already runs UpdateDateRange and sets both dates. The next two lines
        // assign the same values, so those setters return early.
        SelectedDay = OrderConst.Today;
        StartDate = DateTime.Now.Date;//初始日期为当日0点
        EndDate = DateTime.Now.Date.AddDays(1).AddSeconds(-1);//初始结束日期为当日23:59:59

        OrderTypes = new List<string>
        {
            OrderConst.All,
            OrderConst.SalesOrder,
            OrderConst.RefundOrder,
        };
        // Stays empty until OnNavigatedTo replaces it with the list passed in by the caller.
        CashierTypes = new List<Models.Http.Response.CashierResp>();
        // Order type and order status both start at "All".
        SelectedOrderType = OrderConst.All;

        OrderState = new List<string>
        {
            OrderConst.All,
            OrderConst.PaySuccess,
            OrderConst.RefundSuccess,
            OrderConst.PendingPay,
            OrderConst.CancelOrder
        };
        QueryOrderStatus = OrderConst.All;
        
        _orderDetailsService=orderDetailsService;
        _regionManager = regionManager;
        _dialogService = dialogService;
        InitCommands();
        
        // 初始化日期范围文本
        UpdateDateRangeText();
        
        // 初始化为空字符串而不是0
        MinPaidAmt = string.Empty;
        // Empty string means no bound. Both amounts pass validation and are left out of the
        // request.
        MaxPaidAmt = string.Empty;
    }
    private void InitCommands()
    {
        CloseFilterCmd = new DelegateCommand(ExecuteCloseFilter);
        FilterSearchCmd = new DelegateCommand(ExecuteFilterSearch);
        ResetCmd = new DelegateCommand(ExecuteReset);
        SelectDateRangeCmd = new DelegateCommand(ExecuteSelectDateRange);
        // Clearing goes through the OrderNo setter, so the bound text box updates.
        ClearOrderNoCmd = new DelegateCommand(()=>
        {
            OrderNo=string.Empty;
        });
    }
    private async Task InitData(  )
    {
    }
    private void UpdateDateRange()
    {
        // Each preset runs from midnight to one second before the next boundary, so its end is
        // inclusive at 23:59:59. Custom and null match no branch, which leaves the dates
        // unchanged.
        if (SelectedDay == OrderConst.Today)
        {
            StartDate = DateTime.Now.Date;
            EndDate = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
        }
        else if (SelectedDay == OrderConst.Yestoday)
        {
            // Yesterday runs from midnight the day before to 23:59:59 the day before, which is one
            // second before today's midnight.
            StartDate = DateTime.Now.Date.AddDays(-1);
            EndDate = DateTime.Now.Date.AddSeconds(-1);
        }
        else if (SelectedDay == OrderConst.Week)
        {
            var now = DateTime.Now.Date;
            // Counts the days back to Monday. DayOfWeek is 0 for Sunday, which gives (7+0-1)%7 = 6
            // days back. Monday gives 0 and Wednesday gives 2, so the week runs Monday 00:00:00 to
            // Sunday 23:59:59.
            var diff = (7 + (int)now.DayOfWeek - 1) % 7;
            StartDate = now.AddDays(-1 * diff);
            EndDate = StartDate.AddDays(7).AddSeconds(-1);
        }
        else if (SelectedDay == OrderConst.Month)
        {
            // Runs from the first of the month at midnight to one second before the first of the
            // next month. In a 30-day month that is day 30 at 23:59:59.
            StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            EndDate = StartDate.AddMonths(1).AddSeconds(-1);
        }
    }
    
    //根据设置的开始时间和结束时间更新UI文本
    private void UpdateDateRangeText()
    {
        // Produces text such as "yyyy-MM-dd 00:00:00 - yyyy-MM-dd 23:59:59" with the actual dates
        // filled in, using the same format the request sends.
        DateRange = $"{StartDate:yyyy-MM-dd HH:mm:ss} - {EndDate:yyyy-MM-dd HH:mm:ss}";
    }

    private void ExecuteCloseFilter()
    {
        // Removing the views closes the panel without invoking the callback, so the caller's
        // criteria stay as they were.
        _regionManager.Regions["MaskHost"].RemoveAll();
    }
    
    // 辅助方法，用于验证输入的金额是否有效
    private bool IsValidAmountInput(string input)
    {
        // 如果为空或为null，则允许清空
        if (string.IsNullOrWhiteSpace(input))
            return true;
            
        // 不允许负数
        if (input.StartsWith("-"))
            return false;
        
        // 只允许数字和一个小数点
        if (!input.All(c => char.IsDigit(c) || c == '.'))
            return false;
        
        // 确保只有一个小数点
        if (input.Count(c => c == '.') > 1)
            return false;
        
        // 单独一个小数点允许输入
        if (input == ".")
            return true;
        
        // 检查是否为有效数值
        if (!decimal.TryParse(input, out decimal value))
            return false;
        
        // 最大支持6位数
        if (value > 999999)
            return false;
        
        // 确保不超过2位小数
        int decimalPointIndex = input.IndexOf('.');
        // Rules are checked in order: empty passes, a leading minus fails, any character other
        // than a digit or '.' fails, a second '.' fails, and a lone "." passes so typing can
        // continue. Then the text must parse, must be at most 999999, and may have at most two
        // decimals. "12.345" has its dot at index 2 and 6-2-1 = 3 decimals, so it fails.
        // "999999.5" parses above 999999, so it also fails.
        if (decimalPointIndex != -1 && input.Length - decimalPointIndex - 1 > 2)
            return false;
        
        // 所有条件都满足，输入有效
        return true;
    }
    
    // 执行筛选查询
    private void ExecuteFilterSearch()
    {
        // 验证金额范围
        decimal? minAmount = null;
        // Blank or unparsable amounts become null, which means no bound. The request is then built
        // from every current selection and handed to the stored callback, and the panel is closed.
        decimal? maxAmount = null;

        // 解析最小金额
        if (!string.IsNullOrWhiteSpace(MinPaidAmt) &&
            decimal.TryParse(MinPaidAmt, out decimal min))
        {
            // Only a parsed value takes part in the min/max comparison and the "F2" formatting, so
            // "5" is sent as "5.00".
            minAmount = min;
        }

        // 解析最大金额
        if (!string.IsNullOrWhiteSpace(MaxPaidAmt) &&
            decimal.TryParse(MaxPaidAmt, out decimal max))
        {
            maxAmount = max;
        }
        // 若最小金额大于最大金额，则提示错误并阻止查询
        if (minAmount.HasValue && maxAmount.HasValue && minAmount.Value > maxAmount.Value)
        {
            Toast.ShowTwo("最小金额不能大于最大金额");
            // Returning here keeps the panel open and skips the callback. The user can correct
            // either amount and search again.
            return;
        }
        // 创建查询请求（可根据需要填充更多属性）
        var request = new OpenOrderManageListReq
        {
            OrderNo = OrderNo,
            CreateTimeBegin = StartDate.ToString("yyyy-MM-dd HH:mm:ss"),
            CreateTimeEnd = EndDate.ToString("yyyy-MM-dd HH:mm:ss"),
            OrderType = GetOrderTypeValue(SelectedOrderType).ToString(),
            CashierId = SelectCashierTypes?.Id == 0 && SelectCashierTypes?.CashierName == OrderConst.All
                ? null
                : SelectCashierTypes?.Id.ToString(),
            OrderSource = SelectedOrderSources?.Name,
            PmSign = SelectedPayMethod?.Code,
            PayStatusEnum = OrderQueryHelper.GetPayStatusEnumValue(QueryOrderStatus),
            MinPaidAmt = minAmount.HasValue ? minAmount.Value.ToString("F2") : string.Empty,
            MaxPaidAmt = maxAmount.HasValue ? maxAmount.Value.ToString("F2") : string.Empty,
            // 标记筛选条件查询类型
            QueryType = 1  // 1表示条件筛选查询
        };

            // 将筛选条件回传给OrderManageViewModel
            _filterAppliedCallback?.Invoke(request);

        // 关闭筛选界面
        _regionManager.Regions["MaskHost"].RemoveAll();
    }
    
    // 将订单类型显示值转换为API所需的数字值
    private int GetOrderTypeValue(string orderType)
    {
        // These codes are the inverse of GetOrderTypeStringValue, so a restored request shows the
        // same order type again.
        if (orderType == OrderConst.All) return 0;
        if (orderType == OrderConst.SalesOrder) return 1;
        if (orderType == OrderConst.RefundOrder) return 2;
        // Any unrecognised label is sent as 0, the same code as "All".
        return 0;
    }

    private void ExecuteReset()
    {
        // 重置搜索条件
        OrderNo = string.Empty;
        
        // 重置日期相关设置
        SelectedDay = OrderConst.Today;
        
        // 重置各选择项
        SelectedOrderType = OrderConst.All;
        // Setting SelectedDay to Today recomputes the dates only when it was not already Today. A
        // custom range always has SelectedDay null or Custom, so choosing Today replaces it.
        QueryOrderStatus = OrderConst.All;
        
        // 重置金额范围
        MinPaidAmt = string.Empty;
        // Clearing both amounts also means the min/max check cannot block the next search.
        MaxPaidAmt = string.Empty;
        
        // 重置下拉框选中项
        SelectedOrderSources = OrderSources?.FirstOrDefault();
        // If the lists were never supplied, these selections become null and the request leaves
        // out those filters.
        SelectedPayMethod = PayMethods?.FirstOrDefault();
        // 收银员默认选择”全部“
        SelectCashierTypes = CashierTypes?.FirstOrDefault(c => c.Id == 0 && c.CashierName == OrderConst.All) ?? CashierTypes?.FirstOrDefault();
    }

    private void ExecuteSelectDateRange()
    {
        // The dialog receives the current range under the keys "start" and "end", and OnCallback
        // reads the result back under the same keys.
        var dialogParameters = new DialogParameters
        {
            { "start", StartDate },
            { "end", EndDate }
        };
        _dialogService.ShowDialog("SelectedDateTimeView",dialogParameters, OnCallback);
    }
    private void OnCallback(IDialogResult result)
    {
        // Any result other than OK leaves the dates, the preset and the text as they were.
        if(result.Result != ButtonResult.OK) return;
        // Cleared first so that the preset logic cannot overwrite the picked dates. A null
        // SelectedDay runs no preset.
        SelectedDay =null;
        
        // 关闭控件并显示自定义范围状态
        IsCustomDateRangeSelected =true;
        
        // 获取日期并更新
        StartDate =  result.Parameters.GetValue<DateTime>("start");
        EndDate =  result.Parameters.GetValue<DateTime>("end");
        // Rewrites the text even when both dates were unchanged, so the setters did not update it.
        UpdateDateRangeText();
    }
    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
       // Returning false means the region does not reuse an existing view for this navigation
       // request.
       return false;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
    }

    public async void OnNavigatedTo(NavigationContext navigationContext)
    {
        // InitData has an empty body, so the rest of this method runs before the await gives
        // control back.
        await InitData();
        // 获取从OrderManageViewModel传来的下拉列表数据集合
        OrderSources =
            navigationContext.Parameters.GetValue<ObservableCollection<Models.Http.Response.EnumResp>>(
                "OrderSources");


        // Replaces the empty list set in the constructor with the caller's cashier list.
        CashierTypes = navigationContext.Parameters
            .GetValue<List<Models.Http.Response.CashierResp>>("CashierTypes");


        PayMethods = navigationContext.Parameters
            .GetValue<ObservableCollection<Models.Http.Response.EnumResp>>("PayMethods");

        // 检查是否有已经应用的筛选条件
        if (navigationContext.Parameters.ContainsKey("CurrentFilterCriteria"))
        {
            // These are the criteria of the last applied search, so reopening the panel shows
            // them. Each value is mapped back through the same rules used to build the request.
            var currentCriteria =
                navigationContext.Parameters.GetValue<OpenOrderManageListReq>("CurrentFilterCriteria");

            // 如果有已应用的筛选条件，则绑定到UI
            if (currentCriteria != null)
            {
                // 绑定收银员
                if (currentCriteria.CashierId != null)
                {
                    // Cashier and pay method are matched again further down with fallbacks. The
                    // later assignments win.
                    SelectCashierTypes =
                        CashierTypes.FirstOrDefault(c => c.Id.ToString() == currentCriteria.CashierId);
                }

                // 绑定支付方式
                if (currentCriteria.PmSign != null)
                {
                    SelectedPayMethod =
                        PayMethods.FirstOrDefault(p =>
                            p.Code == currentCriteria.PmSign);
                }

                // 设置UI绑定的属性
                OrderNo = currentCriteria.OrderNo;

                if (DateTime.TryParse(currentCriteria.CreateTimeBegin, out var startDate))
                {
                    // The setter also refreshes DateRange. Text that does not parse leaves the
                    // current date in place.
                    StartDate = startDate;
                }

                if (DateTime.TryParse(currentCriteria.CreateTimeEnd, out var endDate))
                {
                    // Both dates have to be set before the preset check runs, because it compares
                    // the full pair.
                    EndDate = endDate;
                }

                // 更新日期类型选项
                UpdateSelectedDayFromDates();

                // 设置订单类型
                SelectedOrderType =
                    GetOrderTypeStringValue(int.Parse(currentCriteria.OrderType ?? "0"));

                // 设置订单状态 - 更新为新的API格式
                QueryOrderStatus =
                    OrderQueryHelper.GetPayStatusDisplayValue(currentCriteria.PayStatusEnum);

                // 设置下拉列表的选中项
                if (!string.IsNullOrEmpty(currentCriteria.OrderSource) && OrderSources != null)
                {
                    // Falls back to the first source when the saved name is no longer in the list.
                    SelectedOrderSources = OrderSources.FirstOrDefault(s =>
                                               s.Name ==
                                               currentCriteria.OrderSource) ??
                                           OrderSources.FirstOrDefault();
                }
                else if (OrderSources != null)
                {
                    // 默认选择"全部"（名称为OrderConst.AllOrderSource的项）
                    SelectedOrderSources = OrderSources.FirstOrDefault(s =>
                                               s.Name == OrderConst.AllOrderSource) ??
                                           OrderSources.FirstOrDefault();
                }

                if (!string.IsNullOrEmpty(currentCriteria.PmSign) && PayMethods != null)
                {
                    // Falls back to the first method when the saved code is missing. With no saved
                    // code, the first entry is the default.
                    SelectedPayMethod = PayMethods.FirstOrDefault(p =>
                                            p.Code == currentCriteria.PmSign) ??
                                        PayMethods.FirstOrDefault();
                }
                else if (PayMethods != null)
                {
                    SelectedPayMethod = PayMethods.FirstOrDefault();
                }

                // 如果CashierId不为空，按Id重新匹配收银员
                if (!string.IsNullOrEmpty(currentCriteria.CashierId) &&
                    CashierTypes != null)
                {
                    // Matching uses the Id as a string, because the request stores CashierId as
                    // text.
                    SelectCashierTypes = CashierTypes.FirstOrDefault(c =>
                        c.Id.ToString() == currentCriteria.CashierId);

                    // 如果还是找不到，就选默认项（"全部"）
                    if (SelectCashierTypes == null)
                    {
                        // A saved Id that is not in the list falls back to the "All" entry, or
                        // else to the first cashier.
                        SelectCashierTypes =
                            CashierTypes.FirstOrDefault(c => c.Id == 0 && c.CashierName == OrderConst.All) ??
                            CashierTypes.FirstOrDefault();
                    }
                }
                else if (CashierTypes != null)
                {
                    SelectCashierTypes = CashierTypes.FirstOrDefault(c => c.Id == 0 && c.CashierName == OrderConst.All) ??
                                         CashierTypes.FirstOrDefault();
                }

                // Saved amounts go through the validating setters. A value such as "5.00" is
                // accepted, while a rejected one leaves the field's previous value.
                MinPaidAmt = currentCriteria.MinPaidAmt;
                MaxPaidAmt = currentCriteria.MaxPaidAmt;
                
            }
        }

        if (navigationContext.Parameters.ContainsKey("FilterAppliedCallback"))
        {
            // Stored for ExecuteFilterSearch. Without it a search still closes the panel but
            // passes the request nowhere.
            _filterAppliedCallback =
                navigationContext.Parameters.GetValue<Action<OpenOrderManageListReq>>(
                    "FilterAppliedCallback");
        }

        // Guarantees the text matches the final dates even when no criteria were supplied.
        UpdateDateRangeText();
    }

    // 根据StartDate和EndDate来判断当前是哪种预设日期范围
    private void UpdateSelectedDayFromDates()
    {
        // 判断是否与给定时间范围完全匹配的辅助方法
        bool IsExactDateRange(DateTime start, DateTime end, DateTime presetStart, DateTime presetEnd)
        {
            // Equality is exact to the second, so a range ending at 23:59:58 counts as custom.
            return start == presetStart && end == presetEnd;
        }

        // 根据StartDate和EndDate判断是哪种预设日期
        var now = DateTime.Now;
        var todayStart = now.Date;
        // The presets are rebuilt here with the same arithmetic as UpdateDateRange, so a restored
        // preset compares equal to what that preset would produce now.
        var todayEnd = now.Date.AddDays(1).AddSeconds(-1);

        var yesterdayStart = now.Date.AddDays(-1);
        var yesterdayEnd = now.Date.AddSeconds(-1);

        var weekNow = DateTime.Now.Date;
        // Monday-based, as in UpdateDateRange: Sunday gives (7+0-1)%7 = 6 days back.
        var weekDiff = (7 + (int)weekNow.DayOfWeek - 1) % 7;
        var weekStart = weekNow.AddDays(-1 * weekDiff);
        var weekEnd = weekStart.AddDays(7).AddSeconds(-1);

        var monthStart = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        var monthEnd = monthStart.AddMonths(1).AddSeconds(-1);

        // 判断StartDate和EndDate是否匹配预设的日期范围
        if (IsExactDateRange(StartDate, EndDate, todayStart, todayEnd))
        {
            // Assigning a preset hides the custom control, and UpdateDateRange then writes the
            // same dates, so nothing else changes.
            SelectedDay = OrderConst.Today;
        }
        else if (IsExactDateRange(StartDate, EndDate, yesterdayStart, yesterdayEnd))
        {
            SelectedDay = OrderConst.Yestoday;
        }
        else if (IsExactDateRange(StartDate, EndDate, weekStart, weekEnd))
        {
            SelectedDay = OrderConst.Week;
        }
        else if (IsExactDateRange(StartDate, EndDate, monthStart, monthEnd))
        {
            SelectedDay = OrderConst.Month;
        }
        else
        {
            // 如果不匹配任何预设日期范围，则视为自定义范围
            SelectedDay = null;
            // A null SelectedDay does not change the flag, so it is set here explicitly to show
            // the custom range.
            IsCustomDateRangeSelected = true;
        }
    }

    // 将订单类型数字值转换为界面显示值
    private string GetOrderTypeStringValue(int typeInt)
    {
        // Codes outside 0 to 2 show as "All", matching how GetOrderTypeValue sends unknown labels
        // as 0.
        return typeInt switch
        {
            0 => OrderConst.All,
            1 => OrderConst.SalesOrder,
            2 => OrderConst.RefundOrder,
            _ => OrderConst.All
        };
    }
}
