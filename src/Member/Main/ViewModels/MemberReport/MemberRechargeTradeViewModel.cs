/*
 * Drives a paged, filterable list of member recharge transactions and lets a receipt be reprinted.
 * Every filter change (search text cleared or entered, type, status, date range, sort or reset)
 * bumps _queryVersion, empties Records and the loaded-page list, and calls LoadData. LoadData asks
 * MemberService for the page after the highest one already loaded. _queryLock lets only one page
 * request run at a time, and a request whose version no longer matches when it returns is dropped.
 * _isInit suppresses the reloads that property setters would trigger while navigation or reset
 * sets several filters at once, and dataGone stops scroll-driven paging once a short page arrives.
 */
using Order.Main.Views;
using Cashier.Common.Global;
using Infrastructure;
using Infrastructure.Enums;
using Member.Main.Services;
using Member.Main.Views;
using Member.Main.Views.MemberReport;
using Member.Share.Models;
using Member.Share.Models.Dto;
using Mapster;
using Newtonsoft.Json;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Printer.Core.Interface;
using Printer.Core.Models;
using Shared.Language.Helper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.Common.Toast;
using System.Threading;
using Cashier.Common;
using Cashier.Common.Services;
using Cashier.Common.Model;

namespace Member.Main.ViewModels.MemberReport
{
    /// <summary>
    /// 会员充值列表
    /// </summary>
    public class MemberRechargeTradeViewModel : MemberBaseViewModel, INavigationAware
    {
        private readonly MemberService _memberService;
        private readonly IRegionManager _regionManager;
        private readonly IDialogService _dialogService;
        private readonly IPrinterModulsService _printerModulsService;
        /// <summary>
        /// While true, ComboxSelectionChanged and load-more do nothing; it is raised around bulk
        /// filter changes and lowered at the end of navigation setup, the Enter search and
        /// LoadData's finally block.
        /// </summary>
        private bool _isInit;
        private int _pageNum;
        private int _pageSize;

        /// <summary>
        /// Page numbers already appended to Records; the next request asks for the highest of these
        /// plus one, or for page 1 when the list is empty.
        /// </summary>
        private List<int> _localCachePageNum;
        /// <summary>
        /// A single-slot semaphore, so page loads run one at a time; load-more checks CurrentCount
        /// to skip scroll requests while a load is pending.
        /// </summary>
        private readonly SemaphoreSlim _queryLock = new(1);
        /// <summary>
        /// Incremented by every filter change; LoadData copies it before awaiting and discards the
        /// response if it has changed since.
        /// </summary>
        private int _queryVersion;
        public IRegionManager TRegionManager => _regionManager;
        /// <summary>
        /// True when the latest page returned fewer than _pageSize records (for example 9 of 15),
        /// after which load-more requests are ignored; it is recomputed only when a successful
        /// response is parsed.
        /// </summary>
        private bool dataGone = false;

        /// <summary>
        /// Time of the last press on the go-to-top button; ButtonUpMethod measures the hold against
        /// it.
        /// </summary>
        private DateTime goTopButtonLastButtonDownTime;
        private MemberRechargeTradeView _currentView;
        private bool _isSearchText;
        public bool IsSearchText
        {
            get { return _isSearchText; }
            set { SetProperty(ref _isSearchText, value); }
        }

        private string _startDateTime;
        public string StartDateTime
        {
            get { return _startDateTime; }
            set { SetProperty(ref _startDateTime, value); }
        }

        private string _endDateTime;
        public string EndDateTime
        {
            get { return _endDateTime; }
            set { SetProperty(ref _endDateTime, value); }
        }

        private SortType _transTimeSortType;
        public SortType TransTimeSortType
        {
            get { return _transTimeSortType; }
            set { SetProperty(ref _transTimeSortType, value); }
        }


        private bool _hasRecordData;
        public bool HasRecordData
        {
            get { return _hasRecordData; }
            set { SetProperty(ref _hasRecordData, value); }
        }

        private bool hasNoRecordData = false;
        public bool HasNoRecordData
        {
            get { return hasNoRecordData; }
            set { SetProperty(ref hasNoRecordData, value); }
        }

        private string searchText;
        public string SearchText
        {
            get { return searchText; }
            set
            {
                // Only a change to empty or whitespace reloads at once, restoring the unfiltered
                // list; typed text waits for the Enter command.
                if (SetProperty(ref searchText, value)
                    && string.IsNullOrWhiteSpace(value)
                    )
                {
                    ComboxSelectionChanged();
                }
            }
        }
        private List<Share.Helper.CyEnumItem> _memberAllTransTypeList;
        public List<Share.Helper.CyEnumItem> MemberAllTransTypeList
        {
            get { return _memberAllTransTypeList; }
            set { SetProperty(ref _memberAllTransTypeList, value); }
        }



        private Share.Helper.CyEnumItem _selectedTransType;
        public Share.Helper.CyEnumItem SelectedTransType
        {
            get { return _selectedTransType; }
            set
            {
                if (SetProperty(ref _selectedTransType, value))
                {
                    // Index 0, the all-types entry, offers only the all-status choice. Index 7,
                    // the refund type, uses refund wording for statuses 1 and 2. Every other type
                    // gets the generic processing, successful and failed labels.
                    if (_selectedTransType!.Index == 0)
                    {
                        MemberAllStatusList = new List<Share.Helper.CyEnumItem>() {
                    new ()
                    {
                        Index = 9999,Name = LocalizationHelper.GetString("Member_Recharge_AllStatus")
                    }  };
                    }
                    else if (_selectedTransType!.Index == 7)
                    {
                        MemberAllStatusList = new List<Share.Helper.CyEnumItem>() {
                    new ()
                    {
                        Index = 9999,Name = LocalizationHelper.GetString("Member_Recharge_AllStatus")
                    },
                     new ()
                    {
                        Index = 0,Name =  LocalizationHelper.GetString("Member_Recharge_Status_Processing")
                    },
                       new ()
                    {
                        Index = 1,Name =  LocalizationHelper.GetString("退款成功")
                    },
                       new ()
                    {
                        Index = 2,Name =  LocalizationHelper.GetString("退款失败")
                    },
                    };
                    }
                    else
                    {
                        MemberAllStatusList = new List<Share.Helper.CyEnumItem>() {
                    new ()
                    {
                        Index = 9999,Name = LocalizationHelper.GetString("Member_Recharge_AllStatus")
                    },
                     new ()
                    {
                        Index = 0,Name =  LocalizationHelper.GetString("Member_Recharge_Status_Processing")
                    },
                       new ()
                    {
                        Index = 1,Name =  LocalizationHelper.GetString("Member_Recharge_Status_Successful")
                    },
                       new ()
                    {
                        Index = 2,Name =  LocalizationHelper.GetString("Member_Recharge_Status_Failed")
                    },
                    };
                    }

                    // Resetting to the first entry (index 9999, meaning no status filter) goes
                    // through the SelectedStatus setter, which reloads unless _isInit is set.
                    SelectedStatus = MemberAllStatusList.First();

                }
            }
        }

        private List<Share.Helper.CyEnumItem> _memberAllStatusList;
        public List<Share.Helper.CyEnumItem> MemberAllStatusList
        {
            get { return _memberAllStatusList; }
            set { SetProperty(ref _memberAllStatusList, value); }
        }


        private Share.Helper.CyEnumItem selectedStatus;
        public Share.Helper.CyEnumItem SelectedStatus
        {
            get { return selectedStatus; }
            set
            {
                if (SetProperty(ref selectedStatus, value))
                {
                    ComboxSelectionChanged();
                }
            }
        }



        public ObservableCollection<RechargeRecord> Records { get; set; }
        /// <summary>
        /// Reads the store name from the logged-in user info, which this cast requires to be a
        /// LoginConfirmResultData.
        /// </summary>
        public string DisplayStoreName { get => ((LoginConfirmResultData)Global.UserInfo).user_info.storeName; }

        private DelegateCommand searchTextBoxEnterCmd;
        public ICommand SearchTextBoxEnterCmd => searchTextBoxEnterCmd ?? (searchTextBoxEnterCmd = new DelegateCommand(OnSearchTextBoxEnterMethod));
        private string MemberId;
        /// <summary>
        /// 加载分页
        /// </summary>
        private DelegateCommand loadMoreMemberCommand;
        public ICommand LoadMoreMemberCommand => loadMoreMemberCommand ?? (loadMoreMemberCommand = new DelegateCommand(OnloadMoreMemberMethod));

        /// <summary>
        /// 开始时间 选择
        /// </summary>
        private DelegateCommand startDateTimeCommand;
        public ICommand StartDateTimeCommand => startDateTimeCommand ?? (startDateTimeCommand = new DelegateCommand(OnStartDateTimeMethod));
        /// <summary>
        /// 结束时间 选择
        /// </summary>
        private DelegateCommand endDateTimeCommand;
        public ICommand EndDateTimeCommand => endDateTimeCommand ?? (endDateTimeCommand = new DelegateCommand(OnEndDateTimeMethod));

        private DelegateCommand resetSearchCommand;
        public ICommand ResetSearchCommand => resetSearchCommand ?? (resetSearchCommand = new DelegateCommand(OnResetSearchMethod));


        private DelegateCommand sortCommand;
        public ICommand SortCommand => sortCommand ?? (sortCommand = new DelegateCommand(OnSortMethod));

        /// <summary>
        /// 补打小票
        /// </summary>
        private DelegateCommand<RechargeRecord> rePrintCmd;
        public ICommand RePrintCmd => rePrintCmd ?? (rePrintCmd = new DelegateCommand<RechargeRecord>(OnRePrintMethod));


        /// <summary>
        /// 双击 TOP 定时器
        /// 抬起
        /// </summary>
        private DelegateCommand<MemberRechargeTradeView> goTopButtonUpCommand;
        public ICommand GoTopButtonUpCommand => goTopButtonUpCommand ?? (goTopButtonUpCommand = new DelegateCommand<MemberRechargeTradeView>(ButtonUpMethod));

        /// <summary>
        /// 双击 TOP 定时器
        /// 按下
        /// </summary>
        private DelegateCommand<MemberRechargeTradeView> goTopButtonDownCommand;
        public ICommand GoTopButtonDownCommand => goTopButtonDownCommand ?? (goTopButtonDownCommand = new DelegateCommand<MemberRechargeTradeView>(ButtonDownMethod));


        private void OnSortMethod()
        {
            // Any value other than Desc, including the initial default, switches to Desc.
            if (TransTimeSortType == SortType.Desc)
            {
                TransTimeSortType = SortType.Asc;
            }
            else
            {
                TransTimeSortType = SortType.Desc;
            }
            // Any sort change restarts paging from page 1, so the list is fetched again in the new
            // order.
            ComboxSelectionChanged();
        }

        /// <summary>
        /// 补打充值小票
        /// </summary>
        /// <param name="record"></param>
        private void OnRePrintMethod(RechargeRecord record)
        {
            RePrint(record);
        }
        private async Task<bool> RePrint(RechargeRecord record)
        {
            // Type 5, labelled manual recharge in InitEnumData, is printed straight from the row's
            // own data; other types fetch the recharge again from the server by flow id and
            // transaction time.
            if (record.TransType == 5)
            {
                var rechargeRecord = record.Adapt<RechargeRecordModel>();
                _printerModulsService.PrintBalanceManual(rechargeRecord);
            }
            else
            {
                ReqQueryRecharge req = new();
                req.TerminalTime = record.TransTime;
                req.TerminalTrace = "";
                req.TradeNo = record.FlowId;
                var queryResult = await _memberService.QueryRecharge(req, false);
                // A failed or empty query logs the message, shows it as a toast when there is one,
                // and returns false without printing.
                if (queryResult is null || !queryResult.Success || queryResult.Data == null)
                {
                    _logger.Warn($"会员充值查询：{queryResult?.Message}");
                    if (queryResult?.Message != null)
                    {
                        Toast.Show(queryResult?.Message);
                    }

                    return false;
                }

                var rechargePay = JsonConvert.DeserializeObject<RespRechargePay>(queryResult.Data);
                // Only a PayResultCode of "01" prints; any other code ends with true and no
                // receipt.
                if (rechargePay.PayResultCode== "01")
                {
                    const string dateFormat = "yyyyMMddHHmmss";
                    DateTime.ParseExact(rechargePay.TradeTime, dateFormat, System.Globalization.CultureInfo.InvariantCulture);
                    var paymentRecord = rechargePay.Adapt<RechargePay>();
                    _printerModulsService.PrintRechargePay(paymentRecord, true);
                }
            }

            return true;
        }

        private void InitEnumData()
        {
            MemberAllTransTypeList = new List<Share.Helper.CyEnumItem>() {
                new ()
                {
                    Index = 0,Name =LocalizationHelper.GetString ("Member_Recharge_AllTypes")
                },
                 new ()
                {
                    Index = 1,Name =  LocalizationHelper.GetString("Member_Recharge_Type_Recharge")
                },
                  new ()
                {
                    Index = 4,Name =  LocalizationHelper.GetString("Member_Recharge_Type_RechargeBonus")
                },
                   new ()
                {
                    Index = 5,Name =  LocalizationHelper.GetString("Member_Recharge_Type_ManualRecharge")
                },
                   new ()
                {
                    Index = 7,Name =  LocalizationHelper.GetString("Member_Recharge_Type_RechargeRefund")
                },
            };

            // Selecting the first, all-types entry also builds the matching status list through
            // the SelectedTransType setter.
            SelectedTransType = MemberAllTransTypeList.First();
        }

        private void OnEndDateTimeMethod()
        {
            DialogParameters dp = new();
            dp.Add("start", _startDateTime);
            dp.Add("end", _endDateTime);
            // Both date commands open the same range dialog, seeded with the current start and
            // end, so either picker can change both ends.
            _dialogService.ShowDialog(nameof(SelectedDateTimeView), dp, OnCallback);
        }

        private void OnStartDateTimeMethod()
        {
            DialogParameters dp = new();
            dp.Add("start", _startDateTime);
            dp.Add("end", _endDateTime);
            _dialogService.ShowDialog(nameof(SelectedDateTimeView), dp, OnCallback);
        }

        private void OnCallback(IDialogResult result)
        {
            // Any result other than OK, including cancel, leaves the range and the list untouched.
            if (result.Result != ButtonResult.OK)
            {
                return;
            }
            // Both values are formatted as yyyy-MM-dd HH:mm:ss, the form the request then sends as
            // BeginSettleTime and EndSettleTime.
            StartDateTime = result.Parameters.GetValue<DateTime>("start").ToString("yyyy-MM-dd HH:mm:ss");
            EndDateTime = result.Parameters.GetValue<DateTime>("end").ToString("yyyy-MM-dd HH:mm:ss");

            ComboxSelectionChanged();

        }

        private void OnResetSearchMethod()
        {
            // Raising _isInit stops each of the setters below from launching its own reload, so
            // the reset produces a single query from the LoadData call at the end.
            _isInit = true;
            if (IsSearchText)
            {
                SearchText = "";
            }
            // The default window runs from midnight six days ago through 23:59:59 today, which is
            // seven calendar days including today.
            StartDateTime = DateTime.Today.AddDays(-6).ToString("yyyy-MM-dd HH:mm:ss");
            EndDateTime = DateTime.Now.Date.ToString("yyyy-MM-dd") + " 23:59:59";
            SelectedTransType = MemberAllTransTypeList.First();
            SelectedStatus = MemberAllStatusList.First();
            _queryVersion++;
            _pageNum = 1;
            _localCachePageNum.Clear();
            Records.Clear();

            LoadData();
        }

        private void OnSearchTextBoxEnterMethod()
        {
            // Enter starts a fresh query with the current text. LoadData runs synchronously up to
            // its first await, so _isInit is lowered again before the response arrives.
            _isInit = true;
            _queryVersion++;
            _pageNum = 1;
            _localCachePageNum.Clear();
            Records.Clear();
            LoadData();
            _isInit = false;
        }

        private void OnloadMoreMemberMethod()
        {
            // Scroll-triggered paging is ignored during initialisation, after the last short page,
            // and while another load holds the lock.
            if (_isInit || dataGone)
            {
                return;
            }
            if (_queryLock.CurrentCount == 0)
            {
                return;
            }
            LoadData();
        }


        /// <summary>
        /// 选中查询
        /// </summary>
        private void ComboxSelectionChanged()
        {
            if (_isInit)
            {
                return;
            }
            // Each real filter change invalidates any in-flight page through _queryVersion and
            // starts over from page 1 with an empty list.
            _queryVersion++;
            _pageNum = 1;
            _localCachePageNum.Clear();
            Records.Clear();
            LoadData();
        }

        /// <summary>
        /// 加载列表
        /// </summary>
        private async Task LoadData()
        {
            // No query runs unless the list is in search mode, has search text or is scoped to a
            // MemberId; otherwise the empty-state flags are shown.
            if (!IsSearchText 
                && string.IsNullOrEmpty(SearchText )
                && string.IsNullOrEmpty(MemberId)
                )
            {
                HasRecordData = false;
                HasNoRecordData = true;
                return;
            }
            // Waits for any earlier page load to finish, so two loads never compute the same next
            // page number.
            await _queryLock.WaitAsync();
            try
            {
                var queryVersion = _queryVersion;
                if (!_localCachePageNum.Any())
                {
                    _pageNum = 1;
                }
                else
                {
                    // Example: with pages 1 and 2 loaded, this requests page 3 with a page size of
                    // 15.
                    _pageNum = _localCachePageNum.Max() + 1;
                }
                ReqRechargeTradeList req = new();
                req.PageNumber = _pageNum;
                req.PageSize = _pageSize;
                req.PhoneOrNameOrNo = SearchText;
                req.BeginSettleTime = StartDateTime;
                req.EndSettleTime = EndDateTime;
                // The enum name is sent in lower case, so Desc becomes desc.
                req.TransTimeSortType = TransTimeSortType.ToString().ToLower();
                if (!string.IsNullOrEmpty(MemberId))
                {
                    req.MemberId = MemberId;
                }
                // These null checks matter because OnNavigatedTo calls LoadData before
                // InitEnumData fills the selections; type 0 and status 9999 mean no filter and are
                // left out of the request.
                if (SelectedTransType !=null && SelectedTransType.Index != 0)
                {
                    req.TransType = SelectedTransType.Index.ToString();
                }
                if (SelectedStatus !=null && SelectedStatus.Index !=9999)
                {
                    req.Status = SelectedStatus.Index.ToString();
                }
                BaseResponsesModel<string> responsesModel;
                responsesModel = await _memberService.GetMemberRechargeTradeList(req, true);
                // If a filter changed during the await, this response belongs to an old query. It
                // is dropped, and returning here also skips recording the page number.
                if (queryVersion != _queryVersion)
                {
                    return;
                }
                if (responsesModel is not { Success: true } || responsesModel.Data == null)
                {
                    _logger.Warn($"获取会员充值交易列表异常：{responsesModel?.Message}");
                    if (!string.IsNullOrWhiteSpace(responsesModel?.Message))
                    {
                        Toast.Show(responsesModel.Message);
                    }
                    // A failure on a later page keeps the rows already shown; only a failed first
                    // page switches to the empty state.
                    if (_pageNum < 2)
                    {
                        HasRecordData = false;
                        HasNoRecordData = true;
                    }
                }
                else
                {
                    var respData = JsonConvert.DeserializeObject<MemberRechargeData>(responsesModel.Data);
                    if (respData is null || respData!.Records?.Count == 0)
                    {
                        if (_pageNum < 2)
                        {
                            HasRecordData = false;
                            HasNoRecordData = true;
                        }
                    }
                    else
                    {
                        Records.AddRange(respData.Records);
                        HasRecordData = true;
                        HasNoRecordData = false;
                    }
                    // When respData or its Records is null, the lifted comparison yields false, so
                    // dataGone becomes false rather than true.
                    dataGone = respData?.Records?.Count < _pageSize;
                }
                // The page is recorded after both success and failure responses, so the next
                // load-more asks for the following page.
                _localCachePageNum.Add(_pageNum);
            }
            catch (Exception e)
            {
                _logger.Error(e, "会员查询数据报错:" + e.Message);
            }
            finally
            {
                _queryLock.Release();
                // Releasing first lets a waiting load proceed. _isInit is lowered only after a
                // further 100 ms pause, so scroll paging stays blocked for that time if it was
                // set.
                await Task.Delay(100);
                _isInit = false;
            }
        }

        private void ButtonUpMethod(MemberRechargeTradeView memberListView)
        {
            _currentView = memberListView;
            // The hold is measured from the last press. A release more than 5000 ms after it is
            // ignored, and any shorter hold scrolls to the top; the two remaining branches differ
            // only in their log text.
            var ts = Math.Abs((DateTime.Now - goTopButtonLastButtonDownTime).TotalMilliseconds);

            if (ts > 5000)
            {
                // 直接放弃长按操作，
                return;
            }
            else if (ts > 300)
            {
                _logger.Info("长按呼唤修改查询时间");
                GoTop();
            }
            else
            {
                _logger.Info("短按查询订单");
                GoTop();
            }
            // After a release that scrolls, the stored time becomes now, so a later release with
            // no new press is measured from this one.
            goTopButtonLastButtonDownTime = DateTime.Now;
        }

        private void GoTop()
        {
            if (_currentView != null)
            {
                // Scrolls the leftverScroll viewer of the view captured on the last button
                // release.
                _currentView.leftverScroll.ScrollToTop();
            }
        }
        private void ButtonDownMethod(MemberRechargeTradeView view)
        {
            goTopButtonLastButtonDownTime = DateTime.Now;
        }

        public MemberRechargeTradeViewModel(MemberService memberService, IContainerProvider containerProvider, IRegionManager regionManager, IDialogService dialogService, IPrinterModulsService printerModulsService)
        {
            _memberService = memberService;
            _regionManager = regionManager;
            _dialogService = dialogService;
            _printerModulsService = printerModulsService;
            // 15 rows per page; a page with fewer rows marks the end of the data.
            _pageSize = 15;
            // Starts in init mode, so reloads triggered by setters stay off until OnNavigatedTo
            // has set up the filters.
            _isInit = true;
            _localCachePageNum = new List<int>();
            Records = new ObservableCollection<RechargeRecord>();
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new view model for each navigation to this view
            // instead of reusing this one.
            return false;
        }

        /// <summary>
        /// 离开页面
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Switching to search mode means LoadData will query even without a MemberId or search
            // text; _isInit is set first so that clearing SearchText does not reload.
            IsSearchText = true;
            _pageNum = 1;
            _isInit = true;
            _localCachePageNum.Clear();
            Records.Clear();
            SearchText = ""; 
        }


        /// <summary>
        /// 进入页面
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (navigationContext.Parameters.ContainsKey("MemberId"))
            {
                // A MemberId parameter scopes the list to one member and turns search mode off.
                MemberId = navigationContext.Parameters.GetValue<string>("MemberId");
                IsSearchText = false;
            }
            _pageNum = 1;
            StartDateTime = DateTime.Today.AddDays(-6).ToString("yyyy-MM-dd HH:mm:ss");
            EndDateTime = DateTime.Now.Date.ToString("yyyy-MM-dd") + " 23:59:59";
            _isInit = true;
            SearchText = "";
            // LoadData is not awaited. It runs up to its first await while the type and status
            // selections are still unset, and InitEnumData then fills them with _isInit still
            // true, so their setters do not start a second query.
            LoadData();
            InitEnumData();
            _isInit = false;
        }



    }
}
