/*
 * Drives a cashier income-statement screen: it turns a date choice into a start/end range, fetches
 * summary figures, payment-method totals and a sales trend from the payment report service, and
 * feeds them into one shared IncomeStatementModel that the view binds to. A query runs in a fixed
 * order: SetQueryDateTime fixes the range and _datetime, GetBusinessRequset builds the request
 * from that range, then the three service calls run concurrently. The trend data is cached in
 * SalesTrendList so ChangeQuery can redraw the chart for net sales or order count without another
 * request. SetCharts picks an hourly, daily, stepped-daily or monthly layout from the date type.
 * Every layout fills ChartLabels first and then hands re-keyed groups to SetChartValues, which
 * matches them against those labels.
 */
using Infrastructure.Interfaces;
using LiveCharts;
using LiveCharts.Defaults;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Strings;
using Shared.Model.Request;
using Shared.Model.Response;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Toast;
using Cashier.Infrastructure.Helper;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Service.Interface;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cashier.Main.Views.DataView;
using Cashier.Common.Interface;
using System.Globalization;

namespace Cashier.Main.ViewModels.DataView
{
    /// <summary>
    /// View model for the income statement; it also supplies the tooltip unit and per-point date
    /// strings through ITooltipDataProvider.
    /// </summary>
    public class IncomeStatementViewModel : INavigationAware, ITooltipDataProvider 
    {
        private readonly ILsLogger _lsLogger;
        private readonly IContainerProvider _containerProvider;
        private readonly IRegionManager _regionManager;
        private readonly NavManager _navManager;
        private readonly IPaymentReportService _paymentReportService;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Single model instance created in the constructor and mutated in place by every query,
        /// chart and toast method; bindings follow it rather than a replaced object.
        /// </summary>
        public IncomeStatementModel DataModel { get; set; }
        
        /// <summary>
        /// Mirrors the unit that SetChartValues last set, so it changes when ChangeQuery switches
        /// between net sales and order count.
        /// </summary>
        public string ValueUnit => DataModel.LineSeriesUnit;
        /// <summary>
        /// Explicit interface member handing the tooltip the full date/time strings that line up
        /// index-for-index with the chart points.
        /// </summary>
        IList<string> ITooltipDataProvider.ChartDateTimes => DataModel.ChartDateTimes;

        public DelegateCommand LoadCommand { get; set; }
        public DelegateCommand BusinessSumTipsCommand { get; set; }
        public DelegateCommand ShowNetSalesTipsCommand { get; set; }
        public DelegateCommand OrderCountTipsShowCommand { get; set; }
        public DelegateCommand<string> ToastShowCommand { get; set; }
        public DelegateCommand OrderSourceCommand { get; set; }
        public DelegateCommand CashierStatisticsCommand { get; set; }
        public DelegateCommand DiscountInfoCommand { get; set; }
        /// <summary>
        /// Takes a nullable date type so a null command parameter is accepted; QueryOrderStatistics
        /// ignores null.
        /// </summary>
        public DelegateCommand<DateType?> QueryOrderDetailCommand { get; set; }
        public DelegateCommand<string> ChangeQueryCommand { get; set; }

        /// <summary>
        /// Date type of the last accepted query. It starts as Today, changes only after
        /// SetQueryDateTime succeeds, and is reused by ChangeQuery, navigation parameters and the
        /// non-custom branch of ChartToWeekOrMonth.
        /// </summary>
        private DateType _datetime = DateType.Today;
        /// <summary>
        /// TypeStr value that selects the net-sales series; any other non-empty TypeStr selects
        /// order count (group index 1) in SetChartValues.
        /// </summary>
        private const string _typeStr = "netsaleAmt";

        public IncomeStatementViewModel(
            ILsLogger lsLogger,
            IContainerProvider containerProvider,
            IRegionManager _regionManager,
            NavManager navManager,
            IPaymentReportService paymentReportService,
            IDialogService dialogService)
        {
            this._lsLogger = lsLogger;
            this._containerProvider = containerProvider;
            this._paymentReportService = paymentReportService;
            this._navManager = navManager;
            this._dialogService = dialogService;

            // The model must exist before InitCommand runs, because InitCommand assigns its
            // YFormatter.
            DataModel = new IncomeStatementModel();
            InitCommand();
        }

        /// <summary>
        /// 初始化命令绑定
        /// </summary>
        private void InitCommand()
        {
            this.LoadCommand = new DelegateCommand(LoadData);
            this.BusinessSumTipsCommand = new DelegateCommand(ShowBusinessSumTips);
            this.ShowNetSalesTipsCommand = new DelegateCommand(ShowNetSalesTips);
            this.OrderCountTipsShowCommand = new DelegateCommand(ShowOrderCountTips);
            this.ToastShowCommand = new DelegateCommand<string>(ToastShow);
            this.OrderSourceCommand = new DelegateCommand(OrderSourceMethod);
            this.CashierStatisticsCommand = new DelegateCommand(CashierStatisticsMethod);
            this.DiscountInfoCommand = new DelegateCommand(DiscountInfoMethod);
            // The async lambda wraps QueryOrderStatistics so the command can pass a date type; the
            // returned Task is awaited only inside the lambda.
            this.QueryOrderDetailCommand = new DelegateCommand<DateType?>(async type => await QueryOrderStatistics(type));
            this.ChangeQueryCommand = new DelegateCommand<string>(ChangeQuery);

            // Axis labels show zero or negative values as "￥0". Other values use N0, so 12345.6
            // becomes "￥12,346" with the current culture's group separator.
            this.DataModel.YFormatter = value => value <= 0 ? "￥0" : "￥" + value.ToString("N0");
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        public void LoadData()
        {
            // Starts today's query without awaiting it, so LoadData returns before the service
            // calls complete and the model is filled in later.
            QueryOrderStatistics(DateType.Today);
        }

        /// <summary>
        /// 切换查询类型（订单量或净销售额）
        /// </summary>
        private void ChangeQuery(string obj)
        {
            // A null or empty parameter leaves TypeStr and the chart unchanged.
            if (string.IsNullOrEmpty(obj))
            {
                return;
            }

            DataModel.TypeStr = obj;
            // Redraws from the cached SalesTrendList for the current _datetime. If no trend has
            // loaded yet, SetCharts returns without drawing.
            SetCharts(_datetime);
        }

        /// <summary>
        /// 查询数据统计
        /// </summary>
        private async Task QueryOrderStatistics(DateType? datetime)
        {
            // A null date type does nothing; the loading window is never shown.
            if (!datetime.HasValue)
            {
                return;
            }

            try
            {
                // A false result means a custom-range dialog was not confirmed. The early return
                // still passes through the finally block, so CloseLoading runs even though
                // ShowLoading was not called.
                if (!SetQueryDateTime(datetime))
                {
                    return;
                }

                LoadingWindowHelper.ShowLoading(string.Empty);
                // Built after SetQueryDateTime because it reads the new StartTime and EndTime from
                // the model.
                BusinessReq req = GetBusinessRequset();

                // 使用异步方法并行加载数据
                var dataSummaryTask = _paymentReportService.GetDataSummary(req);
                // UpdateChartVisuals builds its own request from the same model range and stores
                // the trend, so the chart refreshes alongside the summary and payment list.
                var chartTask = UpdateChartVisuals(_datetime);
                var paymentTask = GetPmSignStatistics(req);

                // If any of the three tasks fails, WhenAll rethrows and control goes to the catch.
                // The summary fields are then left as they were, although tasks that finished may
                // already have updated the chart or payment list.
                await Task.WhenAll(dataSummaryTask, chartTask, paymentTask);

                // The task has already completed here, so this await only unwraps its result.
                var dataSummary = await dataSummaryTask;
                // Summary fields are copied only for a successful response with data; otherwise
                // the previous figures stay on screen.
                if (dataSummary != null && dataSummary.Success && dataSummary.ActualData != null)
                {
                    DataModel.NetRevenues = dataSummary.ActualData.netSalesAmt;
                    DataModel.CogsAmt = dataSummary.ActualData.cogsAmt;
                    DataModel.DiscountAmt = dataSummary.ActualData.discountAmt;
                    DataModel.DiscountedUnitPrice = dataSummary.ActualData.discountedUnitPrice;
                    DataModel.GrossProfit = dataSummary.ActualData.grossMargin;
                    DataModel.MemberRechargeAmount = dataSummary.ActualData.memberRechargeAmount;
                    DataModel.OrderNum = dataSummary.ActualData.orderNum;
                    DataModel.ProfitAmt = dataSummary.ActualData.profitAmt;
                    DataModel.RefundAmt = dataSummary.ActualData.refundAmt;
                    DataModel.RefundNum = dataSummary.ActualData.refundNum;
                }
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged, not the exception message.
                _lsLogger.Error("收款报表查询失败: " + ex.StackTrace);
            }
            finally
            {
                await Task.CompletedTask;
                // Closes the loading window on success, on caught errors and on the early
                // dialog-cancel return.
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// 设置查询日期范围
        /// </summary>
        private bool SetQueryDateTime(DateType? datetime)
        {
            // Every date type gets a default start/end pair first. For Custom, the dialog callback
            // replaces this pair when the user confirms.
            var time = DateTimeUtilsHelper.StartToEndTime(datetime.Value);

            if (datetime == DateType.Custom)
            {
                // The dialog is seeded with the current range so it opens on the last query's
                // dates.
                var dialogParameters = new DialogParameters
                {
                    { "start", DataModel.StartTime },
                    { "end", DataModel.EndTime }
                };

                var drResult = ButtonResult.None;
                // The code reads drResult right after ShowDialog returns, so it depends on the
                // callback having already run by then; any result other than OK cancels the query.
                _dialogService.ShowDialog("SelectedDateTimeView", dialogParameters, (dr) =>
                {
                    drResult = dr.Result;
                    if (dr.Result == ButtonResult.OK)
                    {
                        DateTime startTime = dr.Parameters.GetValue<DateTime>("start");
                        DateTime endTime = dr.Parameters.GetValue<DateTime>("end");
                        // Custom dates are stored in the same "yyyy-MM-dd HH:mm:ss" text form as
                        // the helper's output, which GetBusinessRequset and ChartToWeekOrMonth
                        // later parse.
                        time = Tuple.Create(startTime.ToString("yyyy-MM-dd HH:mm:ss"), endTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                });
                
                if (drResult != ButtonResult.OK)
                    return false;
            }
            else
            {
                time = DateTimeUtilsHelper.StartToEndTime(datetime.Value);
            }

            // _datetime and the model are updated only once a range is accepted, so a cancelled
            // dialog leaves the previous query state intact.
            _datetime = datetime.Value;
            DataModel.IsDay = _datetime == DateType.Today;
            // Today and WeekBeginning show only the start date. Every other type shows "start To
            // end", using the localized word between the two dates.
            DataModel.DateTitle = _datetime == DateType.Today || _datetime == DateType.WeekBeginning
                ? time.Item1.ConvertStringToData()
                : $"{time.Item1.ConvertStringToData()} {Strings.To} {time.Item2.ConvertStringToData()}";
            
            DataModel.StartTime = time.Item1;
            DataModel.EndTime = time.Item2;
            DataModel.DateType = _datetime;
            return true;
        }

        /// <summary>
        /// 显示业务合计提示
        /// </summary>
        private void ShowBusinessSumTips()
        {
            // Only sets the flag to true; nothing in this class clears it.
            DataModel.IsShowBusinessSumTips = true;
        }

        /// <summary>
        /// 显示净销售额提示
        /// </summary>
        private void ShowNetSalesTips()
        {
            DataModel.IsShowNetSalesTips = true;
        }

        /// <summary>
        /// 显示订单量提示
        /// </summary>
        private void ShowOrderCountTips()
        {
            DataModel.IsShowOrderCountTips = true;
        }

        /// <summary>
        /// 显示Toast提示
        /// </summary>
        private void ToastShow(string toast)
        {
            // Each known key turns on one tip flag. Unknown or null keys fall through and do
            // nothing.
            switch (toast)
            {
                case "Profit":
                    DataModel.IsShowProfitTips = true;
                    break;
                case "GrossProfit":
                    DataModel.IsShowGrossProfit = true;
                    break;
                case "DiscPrice":
                    DataModel.IsShowDiscPriceTips = true;
                    break;
                case "OrderDiscount":
                    DataModel.IsShowOrderDiscountTips = true;
                    break;
            }
        }

        /// <summary>
        /// 订单来源统计方法
        /// </summary>
        private void OrderSourceMethod()
        {
            // The request is serialized to JSON so the order-source page receives the same store,
            // tenant and date range as this screen.
            var requestStr = JsonConvert.SerializeObject(GetBusinessRequset());
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("title", Strings.OrderSource);
            parameters.Add("opType", DataViewEnumType.OrderSourceReport);
            parameters.Add("dataType", _datetime);
            parameters.Add("jsonstr", requestStr);

            // Opens the order-source list in the "MaskHost" region.
            _navManager.RequestNavigate<OrderSourceDataListView>("MaskHost", parameters);
        }

        /// <summary>
        /// 收银员统计方法
        /// </summary>
        private void CashierStatisticsMethod()
        {
            // Unlike the order-source page, this passes the raw start/end strings and the date
            // type rather than a serialized request.
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("title", Strings.CashierStatistics);
            parameters.Add("opType", DataViewEnumType.CashierDataReport);
            parameters.Add("startTime", DataModel.StartTime);
            parameters.Add("endTime", DataModel.EndTime);
            parameters.Add("dateType", DataModel.DateType);

            // Uses the same generic list view as the discount report; opType tells that view which
            // report to show.
            _navManager.NavProductRegion("MaskHost", "", nameof(DataListCommanTopView), "", "", parameters);
        }

        /// <summary>
        /// 优惠统计方法
        /// </summary>
        private void DiscountInfoMethod()
        {
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("title", Strings.PromotionComposition);
            parameters.Add("opType", DataViewEnumType.DiscountComReport);
            parameters.Add("startTime", DataModel.StartTime);
            parameters.Add("endTime", DataModel.EndTime);
            parameters.Add("dateType", DataModel.DateType);

            _navManager.NavProductRegion("MaskHost", "", nameof(DataListCommanTopView), "", "", parameters);
        }

        /// <summary>
        /// 获取业务请求参数
        /// </summary>
        private BusinessReq GetBusinessRequset()
        {
            BusinessReq model = new BusinessReq();
            // Store and tenant come from the global logged-in user, so a user must be loaded
            // before any query runs.
            model.storeId = Global.UserInfo.user_info.storeId;
            model.tenantId = Global.UserInfo.user_info.tenantId;
            // Keeps only the date part by cutting at the first space, so "yyyy-MM-dd HH:mm:ss"
            // becomes "yyyy-MM-dd". A time without a space gives IndexOf -1 and Substring throws.
            model.startDateTime = DataModel.StartTime.Substring(0, DataModel.StartTime.IndexOf(' '));
            model.endDateTime = DataModel.EndTime.Substring(0, DataModel.EndTime.IndexOf(' '));
            // included is always sent as an empty string.
            model.included = string.Empty;

            return model;
        }

        /// <summary>
        /// 获取支付方式统计数据
        /// </summary>
        private async Task GetPmSignStatistics(BusinessReq model)
        {
            // Assumes "no data" up front; only adding an item clears the flag. On a failed
            // response the flag stays true while the old list is kept.
            DataModel.IsShowNoMessage = true;

            var data = await _paymentReportService.GetPmSignStatistics(model);
            if (data != null && data.Success && data.ActualData != null)
            {
                // The list is cleared only after a successful response, so a failed call does not
                // wipe the previous payment breakdown.
                DataModel.PaymentDistributionList.Clear();

                if (data.ActualData.Any())
                {
                    foreach (var item in data.ActualData)
                    {
                        DataModel.IsShowNoMessage = false;

                        PaymentDistributionInfo info = new PaymentDistributionInfo();
                        info.PmSignREVAmt = item.saleAmt;
                        info.PmSignNetRevenues = item.netSalesAmt;
                        info.PmSignSaleCount = item.payOrderNum;
                        info.PmSign = item.pmSign;
                        info.PmSignName = item.pmSignName;
                        info.PmSignRefundAmt = item.refundAmt;

                        DataModel.PaymentDistributionList.Add(info);
                    }
                }
            }
        }

        /// <summary>
        /// 更新图表数据
        /// </summary>
        public async Task UpdateChartVisuals(DateType type)
        {
            // Fresh collections replace the old ones before the request, so the chart empties
            // while data loads.
            DataModel.ChartLabels = new ObservableCollection<string>();
            DataModel.ChartValues = new ChartValues<decimal>();
            DataModel.ChartPointValues.Clear();
            // Nulling the cache makes a ChangeQuery during loading, or after a failed load, a
            // no-op in SetCharts.
            DataModel.SalesTrendList = null;

            var data = await _paymentReportService.GetNetSalesAmtStatistics(GetBusinessRequset());
            if (data != null && data.Success && data.ActualData != null)
            {
                DataModel.SalesTrendList = data.ActualData;
                // Draws with the type passed in, which QueryOrderStatistics sets to the newly
                // accepted _datetime.
                SetCharts(type);
            }
        }

        /// <summary>
        /// 设置图表展示
        /// </summary>
        private void SetCharts(DateType type)
        {
            try
            {
                // No cached trend means nothing to draw. The collections emptied by
                // UpdateChartVisuals stay empty.
                if (DataModel.SalesTrendList == null)
                {
                    return;
                }

                // 清空现有数据
                if (DataModel.ChartLabels.Any())
                    DataModel.ChartLabels.Clear();
                
                if (DataModel.ChartValues.Any())
                    DataModel.ChartValues.Clear();
                
                if (DataModel.ChartPointValues.Any())
                    DataModel.ChartPointValues.Clear();
                
                // ChartDateTimes must be emptied here because SetChartDateTimes appends to it
                // rather than replacing it.
                if (DataModel.ChartDateTimes.Any())
                    DataModel.ChartDateTimes.Clear();

                // Defaults that each layout may override: the label step and the date text used by
                // tooltips.
                DataModel.XStep = 1;
                DataModel.WeekStr = string.Empty;

                switch (type)
                {
                    case DateType.Today:
                    // WeekBeginning uses the same 25-hour layout as Today.
                    case DateType.WeekBeginning:
                        ChartToDay(DataModel.SalesTrendList, DataModel.TypeStr);
                        break;
                    case DateType.LastWeek:
                        ChartToWeekOrMonth(DataModel.SalesTrendList, DataModel.TypeStr);
                        break;
                    case DateType.Month:
                        ChartToWeekOrMonth(DataModel.SalesTrendList, DataModel.TypeStr, "MM-dd", 3);
                        break;
                    case DateType.Custom:
                        // Custom ranges choose the layout by length. For example, 5 days shows
                        // daily labels with step 1, 20 days steps by 3, 60 days steps by 7, and
                        // anything over 90 days switches to natural months.
                        var totalDays = DateTimeUtilsHelper.GetTotalDays(DataModel.StartTime, DataModel.EndTime);
                        if (totalDays <= 1)
                        {
                            ChartToDay(DataModel.SalesTrendList, DataModel.TypeStr);
                        }
                        else if (totalDays <= 7)
                        {
                            ChartToWeekOrMonth(DataModel.SalesTrendList, DataModel.TypeStr, "MM-dd", 1, true);
                        }
                        else if (totalDays > 7 && totalDays <= 31)
                        {
                            ChartToWeekOrMonth(DataModel.SalesTrendList, DataModel.TypeStr, "MM-dd", 3, true);
                        }
                        else if (totalDays > 31 && totalDays <= 90)
                        {
                            ChartToWeekOrMonth(DataModel.SalesTrendList, DataModel.TypeStr, "MM-dd", 7, true);
                        }
                        else if (totalDays > 90)
                        {
                            ChartToDisplayMonth(DataModel.SalesTrendList, DataModel.TypeStr);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Catches errors from every layout. This matters for ChartToDisplayMonth, which
                // has no try block of its own.
                _lsLogger.Error($"绘制图标报错，错误原因：{ex}");
            }
        }

        /// <summary>
        /// 按小时展示数据
        /// </summary>
        private void ChartToDay(List<Dictionary<string, decimal>> dicList, string typeStr)
        {
            // Range(0, 25) yields 25 labels, "00:00" through "24:00", so the hour after 23:00 gets
            // its own point.
            var allHours = Enumerable.Range(0, 25)
                .Select(h => $"{h:D2}:00")
                .ToList();

            foreach (var item in allHours)
            {
                DataModel.ChartLabels.Add(item);
            }

            // Hourly charts label every second hour.
            DataModel.XStep = 2;
            // The tooltip prefix is the start day in zh-CN form with a Chinese weekday, whatever
            // the UI culture.
            DataModel.WeekStr = Convert.ToDateTime(DataModel.StartTime).ToString("yyyy/MM/dd ddd", new CultureInfo("zh-CN"));
            List<Dictionary<string, decimal>> processedGroups = new List<Dictionary<string, decimal>>();

            if (dicList.Any())
            {
                foreach (var originalDict in dicList)
                {
                    var processedDict = new Dictionary<string, decimal>();
                    foreach (var kvp in originalDict)
                    {
                        // Keys are expected as "date time"; a key without a space makes parts[1]
                        // throw. For example "… 13:00:00" becomes "13:00" to match the hour
                        // labels.
                        var parts = kvp.Key.Split(' ');
                        var timePart = parts[1];
                        string hourStr;

                        // "24:00:00" is matched exactly and becomes the 25th label, "24:00".
                        if (timePart == "24:00:00")
                            hourStr = "24:00";
                        else
                            hourStr = timePart.Substring(0, 5);

                        processedDict[hourStr] = kvp.Value;
                    }
                    processedGroups.Add(processedDict);
                }
            }
            else
            {
                // With no groups from the service, two zero-filled groups are built from the 25
                // labels so both series still draw flat lines.
                SetNullListChartValues(processedGroups);
            }

            // Passing allHours makes SetChartValues index by hour and also build the hour-level
            // tooltip strings.
            SetChartValues(processedGroups, typeStr, allHours);
        }

        /// <summary>
        /// 按天或周展示数据
        /// </summary>
        private void ChartToWeekOrMonth(List<Dictionary<string, decimal>> dicList, string typeStr, string toStringStr = "MM-dd", int displayInterval = 1, bool IsUseDataModel = false)
        {
            try
            {
                DateTime tempStartTime, tempEndTime;

                // Preset types take the range from _datetime through the helper; custom ranges
                // parse the model's own start/end text.
                if (!IsUseDataModel)
                {
                    var queryTimes = DateTimeUtilsHelper.GetStartToEndTimeByDateTime(_datetime);
                    tempStartTime = queryTimes.Item1;
                    tempEndTime = queryTimes.Item2;
                }
                else
                {
                    // The parse results are ignored. An unparsable string leaves
                    // DateTime.MinValue, which would make SetChartDateTimes start from year 1.
                    DateTime.TryParseExact(DataModel.StartTime, "yyyy-MM-dd HH:mm:ss", null,
                        System.Globalization.DateTimeStyles.None, out tempStartTime);
                    DateTime.TryParseExact(DataModel.EndTime, "yyyy-MM-dd HH:mm:ss", null,
                        System.Globalization.DateTimeStyles.None, out tempEndTime);
                }

                DataModel.XStep = displayInterval;
                // Labels have to exist before the groups are built, because SetNullListChartValues
                // and SetChartValues both key off ChartLabels.
                SetChartDateTimes(tempStartTime, tempEndTime, toStringStr);
                List<Dictionary<string, decimal>> processedGroups = new List<Dictionary<string, decimal>>();

                if (dicList.Any())
                {
                    foreach (var originalDict in dicList)
                    {
                        var processedDict = new Dictionary<string, decimal>();
                        foreach (var kvp in originalDict)
                        {
                            // Drops the first five characters, so a "yyyy-MM-dd" key becomes
                            // "MM-dd", the same text as the default label format.
                            var latterPart = kvp.Key.Substring(5);
                            processedDict[latterPart] = kvp.Value;
                        }
                        processedGroups.Add(processedDict);
                    }
                }
                else
                {
                    SetNullListChartValues(processedGroups);
                }

                SetChartValues(processedGroups, typeStr);
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the chart keeps whatever was added before the
                // failure.
                _lsLogger.Error("按天间隔展示数据失败，错误原因：" + ex.Message);
            }
        }

        /// <summary>
        /// 显示自然月数据
        /// </summary>
        private void ChartToDisplayMonth(List<Dictionary<string, decimal>> dicList, string typeStr)
        {
            // Labels come straight from the helper's month strings, and keys are used unchanged,
            // so the service keys must match those strings exactly.
            var chartLabels = DateTimeUtilsHelper.GetNaturalMonthsByStr(DataModel.StartTime, DataModel.EndTime);
            // A null or empty month list leaves the chart blank, and ChartDateTimes stays empty,
            // so there are no per-point tooltip dates in this layout.
            if (chartLabels != null && chartLabels.Any())
            {
                DataModel.ChartLabels = new ObservableCollection<string>(chartLabels);
                List<Dictionary<string, decimal>> processedGroups = new List<Dictionary<string, decimal>>();

                if (dicList.Any())
                {
                    foreach (var originalDict in dicList)
                    {
                        var processedDict = new Dictionary<string, decimal>();
                        foreach (var kvp in originalDict)
                        {
                            var latterPart = kvp.Key;
                            processedDict[latterPart] = kvp.Value;
                        }
                        processedGroups.Add(processedDict);
                    }
                }
                else
                {
                    SetNullListChartValues(processedGroups);
                }

                SetChartValues(processedGroups, typeStr);
            }
        }

        /// <summary>
        /// 按月展示数据
        /// </summary>
        private void ChartToMonth(List<Dictionary<string, decimal>> dicList, string typeStr)
        {
            // Takes its range from _datetime like the preset branch of ChartToWeekOrMonth, with
            // labels at every third day in "MM-dd" form.
            var originalTimes = DateTimeUtilsHelper.GetStartToEndTimeByDateTime(_datetime);
            var datetimeFormats = DateTimeUtilsHelper.GetDateRangeStrings(originalTimes.Item1, originalTimes.Item2, "MM-dd", 3);
            DataModel.ChartLabels = new ObservableCollection<string>(datetimeFormats);

            List<Dictionary<string, decimal>> processedGroups = new List<Dictionary<string, decimal>>();
            // There is no empty-list fallback here, so an empty dicList reaches SetChartValues,
            // which returns without drawing anything.
            foreach (var originalDict in dicList)
            {
                var processedDict = new Dictionary<string, decimal>();
                foreach (var kvp in originalDict)
                {
                    var latterPart = kvp.Key.Substring(5);
                    processedDict[latterPart] = kvp.Value;
                }
                processedGroups.Add(processedDict);
            }

            SetChartValues(processedGroups, typeStr);
        }

        /// <summary>
        /// 设置图表数据值
        /// </summary>
        private void SetChartValues(List<Dictionary<string, decimal>> processedGroups, string typeStr, List<string> allHours = null)
        {
            // Nothing to plot, so the previous axis range and series title stay as they were.
            if (processedGroups == null || !processedGroups.Any())
            {
                return;
            }

            // Group 0 holds net sales and group 1 holds order counts. If the order group is
            // missing, an empty dictionary is used, so every point plots as 0.
            var valuesDict = _typeStr == typeStr ? processedGroups.FirstOrDefault() ?? new Dictionary<string, decimal>() 
                : (processedGroups.Count > 1 ? processedGroups[1] : new Dictionary<string, decimal>());
            DataModel.LineSeriesTitle = typeStr == _typeStr ? Strings.NetSales : Strings.OrderCount;
            DataModel.LineSeriesUnit = typeStr == _typeStr ? Strings.元 : Strings.Transaction;
            var chartDateTimes = new List<string>();

            if (allHours == null)
            {
                // Points are indexed by label position. A label missing from the data plots as 0,
                // and keys with no matching label are ignored.
                for (int i = 0; i < DataModel.ChartLabels.Count; i++)
                {
                    var value = valuesDict.TryGetValue(DataModel.ChartLabels[i], out var v) ? v : 0m;
                    DataModel.ChartPointValues.Add(new ObservablePoint(i, Convert.ToDouble(value)));
                }
            }
            else
            {
                for (int i = 0; i < allHours.Count; i++)
                {
                    var value = valuesDict.TryGetValue(allHours[i], out var v) ? v : 0m;
                    DataModel.ChartPointValues.Add(new ObservablePoint(i, Convert.ToDouble(value)));
                    var dateTimeChart = DataModel.WeekStr + " " + allHours[i];
                    chartDateTimes.Add(dateTimeChart);
                }
                // Replaces ChartDateTimes, so each hourly point's tooltip reads as the day string
                // followed by the hour.
                DataModel.ChartDateTimes = chartDateTimes;
            }

            // 动态设置坐标轴范围
            var maxValue = valuesDict.Values.Max();
            // Adds 30% headroom, so a maximum of 100 gives a ceiling of 130 and a step of 32.5. A
            // maximum of 0 or below gives max + 30, so 0 becomes 30. An empty dictionary makes Max
            // throw, and the caller's catch logs it.
            DataModel.YMaxValue = maxValue + (maxValue > 0 ? maxValue * 0.3m : 30);
            DataModel.YMinValue = 0;
            // Four Y-axis intervals from zero up to the ceiling.
            DataModel.YStep = DataModel.YMaxValue / 4;
        }

        /// <summary>
        /// 设置空数据的默认值
        /// </summary>
        private void SetNullListChartValues(List<Dictionary<string, decimal>> processedGroups)
        {
            // Always adds exactly two groups, so both the net-sales index 0 and the order-count
            // index 1 exist.
            for (int i = 0; i <= 1; i++)
            {
                var values = new Dictionary<string, decimal>();
                // Uses whatever labels are current, so it must run after the layout has filled
                // ChartLabels.
                foreach (var hour in DataModel.ChartLabels)
                {
                    values.Add(hour, 0);
                }
                processedGroups.Add(values);
            }
        }

        /// <summary>
        /// 设置图表日期时间
        /// </summary>
        private void SetChartDateTimes(DateTime startTime, DateTime endTime, string toStringStr = "MM-dd")
        {
            var chartLabels = new List<string>();

            // Compares dates only, so both end days are included. A range covering a whole week
            // yields seven labels.
            for (DateTime date = startTime.Date; date <= endTime.Date; date = date.AddDays(1))
            {
                chartLabels.Add(date.ToString(toStringStr));
                // WeekStr is overwritten on each loop, leaving it as the last day's string. Each
                // day is also appended to ChartDateTimes for tooltips.
                DataModel.WeekStr = date.ToString("yyyy/MM/dd ddd", new CultureInfo("zh-CN"));
                DataModel.ChartDateTimes.Add(DataModel.WeekStr);
            }

            DataModel.ChartLabels = new ObservableCollection<string>(chartLabels);
        }

        /// <summary>
        /// 导航相关方法
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false tells Prism never to reuse an existing instance of this view for a
            // new navigation request.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Each visit resets the chart selector to net sales.
            DataModel.TypeStr = _typeStr;
        }
    }
}
