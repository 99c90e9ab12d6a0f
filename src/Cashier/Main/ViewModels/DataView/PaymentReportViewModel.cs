/*
 * Backs a payment report screen that loads a date range's collection figures and opens related
 * views. LoadCommand reads the saved "IsIncluded" setting and queries today's report. Every query
 * goes through QueryPayDetailMethod: SetQueryDateTime fixes the range into DataModel, possibly
 * through a date dialog, then three service calls run together and their results fill the totals,
 * the pay-type groups and the offline amount. DataModel.StartTime and EndTime, with _datetime, are
 * the state shared by the query and by the commands that navigate to detail lists or publish the
 * unpaid-order switch event, so those commands always use the range last applied.
 */
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Toast;
using Cashier.Infrastructure.Helper;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Main.Views.DataView;
using Cashier.Service.Interface;
using Cashier.Service.Sys;
using Infrastructure.Interfaces;
using Order.Core.Event;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Shared.Model.Request;
using System.Collections.ObjectModel;

namespace Cashier.Main.ViewModels.DataView
{
    /// <summary>
    /// The PropertyChanged weaver adds INotifyPropertyChanged at build time, so property setters
    /// raise change notifications without hand-written code.
    /// </summary>
    [PropertyChanged.AddINotifyPropertyChangedInterface]
    public class PaymentReportViewModel : INavigationAware
    {
        private readonly ILsLogger _lsLogger;
        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly NavManager _navManager;
        private readonly IPaymentReportService _paymentReportService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Pay status written into the ToOffLineOrderListModel that ToOrderList publishes.
        /// </summary>
        private const string PayStatusEnum = "NOT_PAY";

        public PaymentReportModel DataModel { get; set; }
        public DelegateCommand LoadCommand { get; set; }
        public DelegateCommand<string> ToastShowCommand { get; set; }
        public DelegateCommand<DateType?> QueryPayDetailCommand { get; set; }
        public DelegateCommand<DateType?> SelectTimeCommand { get; set; }
        public DelegateCommand OpenVipAmtCommand { get; set; }
        public DelegateCommand PaySourceCommand { get; set; }
        public DelegateCommand VipRechargeGroupCommand { get; set; }
        public DelegateCommand ToOrderListCommand { get; set; }

        public PaymentReportViewModel(ILsLogger lsLogger,
                                      IContainerProvider containerProvider,
                                      IEventAggregator eventAggregator,
                                      NavManager navManager,
                                      IPaymentReportService paymentReportService,
                                      IDialogService dialogService)
        {
            _lsLogger = lsLogger;
            _containerProvider = containerProvider;
            _eventAggregator = eventAggregator;
            _navManager = navManager;
            _paymentReportService = paymentReportService;
            _dialogService = dialogService;
            // DataModel must exist before InitCommands, because every command handler reads or
            // writes it.
            DataModel = new PaymentReportModel();

            InitCommands();
        }
        private void InitCommands()
        {
            LoadCommand = new DelegateCommand(LoadDataMethod);
            ToastShowCommand = new DelegateCommand<string>(ToastShowMethod);
            SelectTimeCommand = new DelegateCommand<DateType?>(SelectTimeMethod);
            // The handler is async, so the query runs after the command returns; failures inside
            // its try block are caught and shown there.
            QueryPayDetailCommand = new DelegateCommand<DateType?>(async (type) => await QueryPayDetailMethod(type));
            OpenVipAmtCommand = new DelegateCommand(OpenVipAmtMethod);
            PaySourceCommand = new DelegateCommand(PaySourceMethod);
            VipRechargeGroupCommand = new DelegateCommand(VipRechargeGroupMethod);
            ToOrderListCommand = new DelegateCommand(ToOrderList);
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadDataMethod()
        {
            //获取是否含入统计
            var dictionaryService = _containerProvider.Resolve<DictionaryService>();
            // The saved setting is read before the first query because GetBusinessRequset sends it
            // as the included flag.
            DataModel.IsIncluded = dictionaryService.GetConfigBool("IsIncluded");

            // Not awaited: the method runs synchronously until its first await, then
            // LoadDataMethod returns while the three requests are still running.
            QueryPayDetailMethod(DateType.Today);
        }
        /// <summary>
        /// 显示提示信息
        /// </summary>
        private void ToastShowMethod(string str)
        {
            // Keys not listed are ignored; this class only sets these flags to true and never
            // resets them.
            switch (str)
            {
                case "PaymentReports":
                    DataModel.IsShowPaymentReports = true;
                    break;
                case "PayAmount":
                    DataModel.IsShowPayAmountTips = true;
                    break;
                case "OnlinePayment":
                    DataModel.IsShowOnlinePaymentTips = true;
                    break;
                case "PayDisc":
                    DataModel.IsShowPayDiscTips = true;
                    break;
                case "MemberRegracheAmt":
                    DataModel.IsShowMemberRegracheAmtTips = true;
                    break;
                case "OtherAmt":
                    DataModel.IsShowOtherTips = true;
                    break;
            }
        }
        /// <summary>
        /// 切换时间
        /// </summary>
        private void SelectTimeMethod(DateType? datetime)
        {
            // The flag is read only while QueryPayDetailMethod is still synchronous, before its
            // first await, and SetQueryDateTime runs in that part, so it sees true; every other
            // caller leaves it false.
            _isBtnCustom = true;
            QueryPayDetailMethod(datetime);
            _isBtnCustom = false;
        }
        /// <summary>
        /// True only during SelectTimeMethod; tells SetQueryDateTime to open the date dialog for
        /// Custom instead of reusing the previous range.
        /// </summary>
        private bool _isBtnCustom = false;

        /// <summary>
        /// 查询账单信息
        /// </summary>
        private async Task QueryPayDetailMethod(DateType? datetime)
        {
            // A null type leaves the screen as it was, and IsShowNoMessage is not updated.
            if (datetime == null)
                return;

            try
            {
                // On a cancelled dialog the method returns from inside the try: the finally block
                // still calls CloseLoading, but the IsShowNoMessage update at the end does not
                // run.
                if (!SetQueryDateTime(datetime))
                    return;

                LoadingWindowHelper.ShowLoading();
                // Reset so the offline-order amount is shown only when this query returns a
                // positive value.
                DataModel.IsShowOffLineOrderAmt = false;

                //设置查询日期YYYY-mm-dd
                var requset = GetBusinessRequset();

                // All three requests start before the await so they run concurrently; if any
                // throws, WhenAll rethrows into the catch, and after it completes .Result does not
                // block.
                var volumeQueryTask = _paymentReportService.GetAmountStatistics(requset);
                var payinfoQueryTask = _paymentReportService.QueryPayTypeStatic(requset);
                var offVolumeQueryTask = _paymentReportService.GetPayStatistics(requset);
                await Task.WhenAll(volumeQueryTask, payinfoQueryTask, offVolumeQueryTask);

                var volumeResult = volumeQueryTask.Result;
                // If this result fails, the amount fields keep the previous range's values.
                if (volumeResult != null && volumeResult.Success && volumeResult.ActualData != null)
                {
                    DataModel.PaymentAmt = volumeResult.ActualData.paymentAmt;
                    DataModel.OnlinePaymentAmt = volumeResult.ActualData.onlinePaidAmount;//线上收款
                    DataModel.CashPaymentAmt = volumeResult.ActualData.cashPaidAmount;//线下收款
                    // Formatting with "0.##" and parsing back keeps at most two decimals, e.g.
                    // 12.3456 becomes 12.35.
                    DataModel.MemberPayAmt = (volumeResult.ActualData.memberPayAmt).ToString("0.##").ToDecimal();//会员支付
                    DataModel.MemberPaymentAmt = volumeResult.ActualData.memberPaymentAmt;
                    DataModel.DiscAmt = volumeResult.ActualData.discAmt;
                    DataModel.PaymentNum = volumeResult.ActualData.paymentNum;
                    DataModel.RefundAmt = volumeResult.ActualData.refundAmt;
                    DataModel.PaidAmt = volumeResult.ActualData.paidAmt;
                    DataModel.OnlinePaidAmount = volumeResult.ActualData.onlinePaidAmount;
                    DataModel.CashPaidAmount = volumeResult.ActualData.cashPaidAmount;
                    DataModel.GroupBuyAmt = volumeResult.ActualData.groupBuyPaidAmount;
                }

                // The old rows are cleared first, so a failed or empty pay-type result leaves the
                // list empty and the no-data message shown.
                DataModel.ItemsSourceList?.Clear();
                var payTypeResult = payinfoQueryTask.Result;
                if (payTypeResult != null && payTypeResult.Success && payTypeResult.ActualData != null && payTypeResult.ActualData.Any())
                {
                    var infoList = payTypeResult.ActualData;
                    var payInfoList = new List<PayTypeList>();
                    // Grouping by the anonymous pair compares both values, so one payModel
                    // returned with two names makes two groups; groups keep the order in which
                    // they first appear.
                    foreach (var piSource in infoList.GroupBy(ei => new { ei.payModel, ei.payModelName }))
                    {
                        var payInfos = new List<PaymentDataInfo>(piSource.Count());
                        decimal paymentAmt = 0;
                        int paymentNum = 0;
                        decimal paidAmt = 0;
                        decimal memberAmt = 0;
                        decimal refundAmt = 0;
                        // Each row is copied and summed into its group; e.g. rows with PaymentAmt
                        // 10 and 5 and PaymentNum 1 and 2 give a group total of 15 and 3.
                        foreach (var pc in piSource)
                        {
                            var paymentDataInfo = new PaymentDataInfo
                            {
                                PayType = pc.payType,
                                PayTypeName = pc.payTypeName,
                                PaymentAmt = pc.paymentAmt,
                                PaymentNum = pc.paymentNum,
                                PaidAmt = pc.paidAmt,
                                MemberAmt = pc.memberAmt,
                                RefundAmt = pc.refundAmt
                            };
                            payInfos.Add(paymentDataInfo);
                            paymentAmt += pc.paymentAmt;
                            paymentNum += pc.paymentNum;
                            paidAmt += pc.paidAmt;
                            memberAmt += pc.memberAmt;
                            refundAmt += pc.refundAmt;
                        }
                        // The total row carries only sums and no PayType or PayTypeName.
                        var totalPayInfo = new PaymentDataInfo
                        {
                            PaymentAmt = paymentAmt,
                            PaymentNum = paymentNum,
                            PaidAmt = paidAmt,
                            MemberAmt = memberAmt,
                            RefundAmt = refundAmt
                        };
                        payInfoList.Add(new PayTypeList
                        {
                            PayModel = piSource.Key.payModel,
                            PayModelName = piSource.Key.payModelName,
                            PayList = new ObservableCollection<PaymentDataInfo>(payInfos),
                            TotalPayInfo = totalPayInfo,
                            IsShowLine = true
                        });
                    }

                    // Every group gets IsShowLine true; only the last one is switched to false.
                    var lastAssTypeName = payInfoList.LastOrDefault();
                    if (lastAssTypeName != null)
                        lastAssTypeName.IsShowLine = false;
                    
                    // A new collection replaces the cleared one rather than being filled item by
                    // item.
                    DataModel.ItemsSourceList = new ObservableCollection<PayTypeList>(payInfoList);
                }

                var offlinePaymentResult = offVolumeQueryTask.Result;
                if (offlinePaymentResult != null && offlinePaymentResult.Success && offlinePaymentResult.ActualData != null)
                {
                    // The amount is always formatted, but the offline flag is set only when it is
                    // above zero.
                    DataModel.OfflinePaymentAmt = offlinePaymentResult.ActualData.offlinePaymentAmt.DecimalTostringFormat();
                    if (offlinePaymentResult.ActualData.offlinePaymentAmt > 0)
                    {
                        DataModel.IsShowOffLineOrderAmt = true;
                    }
                }
            }
            catch (Exception e)
            {
                _lsLogger.Error($"收款报表查询失败: {e.StackTrace}");
                // The previous period's pay-type rows are dropped, as on a failed pay-type result,
                // and the user is told, so the figures left under the new date title are not taken
                // for its result.
                DataModel.ItemsSourceList?.Clear();
                Toast.Show("收款报表查询失败");
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }

            // Runs after success or a caught exception, driving the no-data message from whatever
            // rows remain.
            if (DataModel.ItemsSourceList != null && DataModel.ItemsSourceList.Any())
                DataModel.IsShowNoMessage = false;
            else
                DataModel.IsShowNoMessage = true;
        }

        /// <summary>
        /// 设置时间
        /// </summary>
        private bool SetQueryDateTime(DateType? datetime)
        {
            // For Custom this value is always replaced below before the method can return true.
            Tuple<string, string> time = DateTimeUtilsHelper.StartToEndTime(datetime.Value);
            if (datetime == DateType.Custom)
            {
                // Only a time button press opens the dialog; a rerun with Custom from
                // OpenVipAmtMethod or LoadDataMethod reuses the stored range.
                if (_isBtnCustom)
                {
                    // The dialog is seeded with the current range strings.
                    DialogParameters param = new();
                    param.Add("start", DataModel.StartTime);
                    param.Add("end", DataModel.EndTime);

                    var drResult = ButtonResult.None;
                    // ShowDialog is modal, so this callback has run and drResult is set before the
                    // check below.
                    _dialogService.ShowDialog("SelectedDateTimeView", param, dr =>
                    {
                        drResult = dr.Result;
                        if (dr.Result == ButtonResult.OK)
                        {
                            var start = dr.Parameters.GetValue<DateTime>("start");
                            var end = dr.Parameters.GetValue<DateTime>("end");
                            // This format keeps a space between date and time, which
                            // GetBusinessRequset relies on to cut out the date.
                            time = Tuple.Create(start.ToString("yyyy-MM-dd HH:mm:ss"), end.ToString("yyyy-MM-dd HH:mm:ss"));
                        }
                    });

                    // Any result other than OK leaves the range, title and data untouched.
                    if (drResult != ButtonResult.OK)
                        return false;
                }
                else
                {
                    time = Tuple.Create(DataModel.StartTime, DataModel.EndTime);//使用上一次的时间
                }
            }
            else
            {
                time = DateTimeUtilsHelper.StartToEndTime(datetime.Value);
            }

            // Remembered so OpenVipAmtMethod can rerun the same range type.
            _datetime = datetime.Value;
            DataModel.IsDay = datetime == DateType.Today;
            // Single-day ranges show one date; others show start, the localized connector and end.
            if (_datetime == DateType.Today || _datetime == DateType.Yesterday)
            {
                DataModel.DateTitle = CommonMethods.ConvertStringToData(time.Item1);
            }
            else
            {
                DataModel.DateTitle = CommonMethods.ConvertStringToData(time.Item1) + " " + Strings.To + " " + CommonMethods.ConvertStringToData(time.Item2);
            }

            // These strings feed the request, the next dialog's seed values and every navigation
            // parameter set.
            DataModel.StartTime = time.Item1;
            DataModel.EndTime = time.Item2;
            DataModel.DateType = _datetime;
            return true;
        }
        /// <summary>
        /// Range type last applied; starts as Today.
        /// </summary>
        private DateType _datetime = DateType.Today;

        /// <summary>
        /// 打开会员储值
        /// </summary>
        private void OpenVipAmtMethod()
        {
            // Reruns with the last range type so the new IsIncluded value applies; not awaited, so
            // the setting is saved while the query is still running.
            QueryPayDetailMethod(_datetime);

            //记录统计方式
            var dictionaryService = _containerProvider.Resolve<DictionaryService>();
            // Saved so the next LoadDataMethod starts with the same choice.
            dictionaryService.SaveConfig("IsIncluded", DataModel.IsIncluded.ToString());
        }
        /// <summary>
        /// 收款来源
        /// </summary>
        private void PaySourceMethod()
        {
            NavigationParameters parameters = new();
            parameters.Add("title", Strings.CollectionSource);
            parameters.Add("opType", DataViewEnumType.PaySourceDataReport);
            //订单操作要求必须和买单时间一致
            parameters.Add("startTime", DataModel.StartTime);
            parameters.Add("endTime", DataModel.EndTime);
            parameters.Add("dateType", DataModel.DateType);
            // Sent as "1" or "0", matching the request's included field; the member recharge view
            // below gets no included parameter.
            parameters.Add("included", DataModel.IsIncluded ? "1" : "0");

            // Opens the list view in the "MaskHost" region with the report's own range, so its
            // figures cover the same period.
            _navManager.RequestNavigate<DataListCommanTopView>("MaskHost", parameters, false);
        }
        /// <summary>
        /// 会员充值收款组成
        /// </summary>
        private void VipRechargeGroupMethod()
        {
            NavigationParameters parameters = new();
            parameters.Add("title", LocalizationHelper.GetStringByValue("会员充值收款组成", "zh-CN"));
            parameters.Add("opType", DataViewEnumType.VipRechargeGroupReport);
            //订单操作要求必须和买单时间一致
            parameters.Add("startTime", DataModel.StartTime);
            parameters.Add("endTime", DataModel.EndTime);
            parameters.Add("dateType", DataModel.DateType);

            _navManager.RequestNavigate<DataListCommanTopView>("MaskHost", parameters, false);
        }

        /// <summary>
        /// 跳转到未收款订单
        /// </summary>
        private void ToOrderList()
        {
            _lsLogger.Info("跳转到订单页面");
            Common.Model.ToOffLineOrderListModel offLine = new();
            //订单操作要求必须和买单时间一致
            offLine.StartDateTime = DataModel.StartTime;
            offLine.EndDateTime = DataModel.EndTime;
            offLine.PayStatusEnum = PayStatusEnum;
            // The filter travels as JSON inside the published tuple; what opens the order list is
            // the event's subscriber.
            _eventAggregator.GetEvent<SwitchOrderEvent>().Publish((0, offLine.ToJson(), null));
        }
        /// <summary>
        /// Sends only the date parts, so the time of day is dropped for the server; a StartTime or
        /// EndTime without a space makes Substring throw, which QueryPayDetailMethod's catch
        /// reports.
        /// </summary>
        private BusinessReq GetBusinessRequset()
        {
            return new BusinessReq
            {
                storeId = Global.UserInfo.user_info.storeId,
                tenantId = Global.UserInfo.user_info.tenantId,
                startDateTime = DataModel.StartTime.Substring(0, DataModel.StartTime.IndexOf(' ')),
                endDateTime = DataModel.EndTime.Substring(0, DataModel.EndTime.IndexOf(' ')),
                included = DataModel.IsIncluded ? "1" : "0"
            };
        }

        /// <summary>
        /// Returning false makes Prism create a new view model instance for each navigation to this
        /// view instead of reusing this one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext) => false;
        public void OnNavigatedFrom(NavigationContext navigationContext) { }
        /// <summary>
        /// Nothing is done on arrival; data loading starts from LoadCommand.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }
    }
}
