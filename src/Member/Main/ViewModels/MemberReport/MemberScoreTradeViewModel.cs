/*
 * Shows a paged list of member points transactions, filtered by search text, date range and
 * transaction type, and sorted by change time. Any filter change goes through
 * ComboxSelectionChanged, which bumps _queryVersion, resets paging, clears Records and calls
 * LoadData; scrolling calls LoadMoreMemberCommand for the next page. _isInit suppresses those
 * reloads while filters are set in code and is cleared at the end of LoadData. LoadData runs one
 * request at a time under _queryLock and derives the next page from _localCachePageNum. It drops
 * any response whose version changed while it waited.
 */
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Toast;
using Infrastructure.Enums;
using Member.Main.Extensions;
using Member.Main.Services;
using Member.Main.Views.MemberReport;
using Member.Share.Models.Dto;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Helper;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Member.Share.Helper;
using System.Diagnostics.CodeAnalysis;

namespace Member.Main.ViewModels.MemberReport
{
    /// <summary>
    /// 会员积分交易列表
    /// </summary>
    public class MemberScoreTradeViewModel : MemberBaseViewModel, INavigationAware
    {
        private readonly MemberService _memberService;
        private readonly IRegionManager _regionManager;
        public IRegionManager TRegionManager => _regionManager;

        private readonly IDialogService _dialogService;
        /// <summary>
        /// While true, ComboxSelectionChanged does nothing and load-more is ignored, so several
        /// properties can be set in code with a single explicit LoadData.
        /// </summary>
        private bool _isInit = false;
        private int _pageNum;
        private int _pageSize;
        /// <summary>
        /// Page numbers already requested; LoadData asks for the highest one plus 1, or page 1 when
        /// the list is empty.
        /// </summary>
        private List<int> _localCachePageNum;
        /// <summary>
        /// Count 1, so only one LoadData holds the request section at a time; load-more checks
        /// CurrentCount to skip rather than queue.
        /// </summary>
        private readonly SemaphoreSlim _queryLock = new SemaphoreSlim(1);
        /// <summary>
        /// Incremented on every reset; LoadData captures it after taking the lock and discards a
        /// response if it changed during the request.
        /// </summary>
        private int _queryVersion;
        /// <summary>
        /// True once a page returned fewer than _pageSize records; load-more then stops until a new
        /// successful response recomputes it.
        /// </summary>
        private bool dataGone;
        /// <summary>
        /// Time of the last press on the go-to-top button, compared on release in ButtonUpMethod.
        /// </summary>
        private DateTime goTopButtonLastButtonDownTime;
        private MemberScoreTradeView _currentView;

        public MemberScoreTradeViewModel(MemberService memberService, IRegionManager regionManager, IDialogService dialogService)
        {
            _memberService = memberService;
            _regionManager = regionManager;
            _dialogService = dialogService;
            // The request page size and the end-of-data threshold, as in the recharge list.
            _pageSize = 15;
            _isInit = true;
            _localCachePageNum = new List<int>();
            Records = new ObservableCollection<ScoreRecord>();
        }

        #region 属性
        /// <summary>
        /// 查询时间 - 开始
        /// </summary>
        private string _startDateTime;
        public string StartDateTime
        {
            get { return _startDateTime; }
            set { SetProperty(ref _startDateTime, value); }
        }

        /// <summary>
        /// 查询时间 - 结束
        /// </summary>
        private string _endDateTime;
        public string EndDateTime
        {
            get { return _endDateTime; }
            set { SetProperty(ref _endDateTime, value); }
        }
        /// <summary>
        /// 交易结算时间排序
        /// </summary>
        private SortType _transTimeSortType;
        public SortType TransTimeSortType
        {
            get { return _transTimeSortType; }
            set { SetProperty(ref _transTimeSortType, value); }
        }

        private bool _hasRecordData = false;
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
                // Only clearing the text to empty or whitespace reloads here; non-empty text is
                // searched when Enter runs SearchTextBoxEnterCmd.
                if (SetProperty(ref searchText, value) && string.IsNullOrWhiteSpace(searchText))
                {
                    ComboxSelectionChanged();
                }
            }
        }

        /// <summary>
        /// 会员积分交易类型
        /// </summary>
        private List<CyEnumItem> _memberAllTransTypeList;
        public List<CyEnumItem> MemberAllTransTypeList
        {
            get { return _memberAllTransTypeList; }
            set { SetProperty(ref _memberAllTransTypeList, value); }
        }

        /// <summary>
        /// 选中的交易类型
        /// </summary>
        private CyEnumItem _selectedTransType;
        public CyEnumItem SelectedTransType
        {
            get { return _selectedTransType; }
            set
            {
                if (SetProperty(ref _selectedTransType, value))
                {
                    ComboxSelectionChanged();
                }
            }
        }

        /// <summary>
        /// 会员积分交易记录
        /// </summary>
        public ObservableCollection<ScoreRecord> Records { get; set; }

        public string DisplayStoreName => Global.UserInfo.user_info.storeName;
        #endregion

        #region 实例化字段

        private DelegateCommand searchTextBoxEnterCmd { get; set; }
        public ICommand SearchTextBoxEnterCmd => searchTextBoxEnterCmd ?? (searchTextBoxEnterCmd = new DelegateCommand(OnSearchTextBoxEnterMethod));

        private DelegateCommand loadMoreMemberCommand { get; set; }
        public DelegateCommand LoadMoreMemberCommand => loadMoreMemberCommand ?? (loadMoreMemberCommand = new DelegateCommand(OnloadMoreMemberMethod));

        private DelegateCommand startDateTimeCommand { get; set; }
        public ICommand StartDateTimeCommand => startDateTimeCommand ?? (startDateTimeCommand = new DelegateCommand(OnStartDateTimeMethod));

        private DelegateCommand endDateTimeCommand { get; set; }
        public ICommand EndDateTimeCommand => endDateTimeCommand ?? (endDateTimeCommand = new DelegateCommand(OnEndDateTimeMethod));

        private DelegateCommand resetSearchCommand { get; set; }
        public ICommand ResetSearchCommand => resetSearchCommand ?? (resetSearchCommand = new DelegateCommand(OnResetSearchMethod));

        private DelegateCommand sortCommand { get; set; }
        public ICommand SortCommand => sortCommand ?? (sortCommand = new DelegateCommand(OnSortMethod));

        private DelegateCommand<MemberScoreTradeView> goTopButtonUpCommand { get; set; }
        public ICommand GoTopButtonUpCommand => goTopButtonUpCommand ?? (goTopButtonUpCommand = new DelegateCommand<MemberScoreTradeView>(ButtonUpMethod));

        private DelegateCommand<MemberScoreTradeView> goTopButtonDownCommand { get; set; }
        public ICommand GoTopButtonDownCommand => goTopButtonDownCommand ?? (goTopButtonDownCommand = new DelegateCommand<MemberScoreTradeView>(ButtonDownMethod));
        #endregion

        #region 方法
        /// <summary>
        /// 排序交易时间
        /// </summary>
        private void OnSortMethod()
        {
            // Toggles between Desc and Asc; any value other than Desc becomes Desc, and the list
            // reloads from page 1.
            if (TransTimeSortType == SortType.Desc)
            {
                TransTimeSortType = SortType.Asc;
            }
            else
            {
                TransTimeSortType = SortType.Desc;
            }
            ComboxSelectionChanged();
        }

        private void InitEnumData()
        {
            // Index 999999 is the "all types" entry; LoadData sends no ChangeType for it and sends
            // "0" or "1" for the other two.
            MemberAllTransTypeList = new List<CyEnumItem>() {
                new CyEnumItem(){ Index = 999999 , Name = LocalizationHelper.GetString("Member_Score_AllTypes")},
                new CyEnumItem(){ Index = 0, Name = LocalizationHelper.GetString("Member_Score_Type_Deduct")},
                new CyEnumItem(){ Index = 1, Name = LocalizationHelper.GetString("Member_Score_Type_Add")}
            };
            // Called from OnNavigatedTo while _isInit is true, so this selection does not start a
            // second load.
            SelectedTransType = MemberAllTransTypeList.First();
        }

        /// <summary>
        /// 选择结束时间
        /// </summary>
        private void OnEndDateTimeMethod()
        {
            DialogParameters parameters = new DialogParameters();
            parameters.Add("start", _startDateTime);
            parameters.Add("end", _endDateTime);
            // The start and end commands open the same dialog with both current dates, and
            // OnCallback updates both ends together.
            _dialogService.ShowDialog("SelectedDateTimeView", parameters, OnCallback);
        }
        /// <summary>
        /// 选中开始时间
        /// </summary>
        private void OnStartDateTimeMethod()
        {
            DialogParameters parameters = new DialogParameters();
            parameters.Add("start", _startDateTime);
            parameters.Add("end", _endDateTime);
            _dialogService.ShowDialog("SelectedDateTimeView", parameters, OnCallback);
        }

        private void OnCallback(IDialogResult result)
        {
            // Cancelling or closing the dialog without OK keeps the current range and does not
            // reload.
            if (result.Result != ButtonResult.OK)
            {
                return;
            }
            // Dates are stored as strings in "yyyy-MM-dd HH:mm:ss" form, which is how LoadData
            // passes them to the request.
            StartDateTime = result.Parameters.GetValue<DateTime>("start").ToString("yyyy-MM-dd HH:mm:ss");
            EndDateTime = result.Parameters.GetValue<DateTime>("end").ToString("yyyy-MM-dd HH:mm:ss");
            ComboxSelectionChanged();
        }

        /// <summary>
        /// 重置搜索并查询
        /// </summary>
        private void OnResetSearchMethod()
        {
            // _isInit stays true while the properties are reset, so each setter's reload is
            // skipped; the single LoadData below runs instead and clears _isInit in its finally.
            _isInit = true;
            SearchText = "";
            // The default range runs from 00:00:00 six days ago to 23:59:59 today, which is seven
            // calendar days.
            StartDateTime = DateTime.Today.AddDays(-6).ToString("yyyy-MM-dd HH:mm:ss");
            EndDateTime = DateTime.Now.Date.ToString("yyyy-MM-dd") + " 23:59:59";
            SelectedTransType = MemberAllTransTypeList.First();
            // Bumping the version makes any in-flight request drop its response instead of
            // appending stale rows.
            _queryVersion++;
            _pageNum = 1;
            _localCachePageNum.Clear();
            Records.Clear();
            LoadData();
        }

        /// <summary>
        /// 搜索框回车事件
        /// </summary>
        private void OnSearchTextBoxEnterMethod()
        {
            _isInit = true;
            _queryVersion++;
            _pageNum = 1;
            _localCachePageNum.Clear();
            Records.Clear();
            LoadData();
            // LoadData is not awaited, so this runs as soon as LoadData yields; LoadData's finally
            // sets _isInit to false again later.
            _isInit = false;
        }

        /// <summary>
        /// 加载更多事件
        /// </summary>
        private void OnloadMoreMemberMethod()
        {
            // Ignored during a reset or initial load, and once the last page has been reached.
            if (_isInit || dataGone)
            {
                return;
            }
            // A load already holding the lock means a page is in flight; returning here avoids
            // asking for the same page twice.
            if (_queryLock.CurrentCount == 0)
            {
                return;
            }
            LoadData();
        }

        /// <summary>
        /// 下拉框选择事件
        /// </summary>
        private void ComboxSelectionChanged()
        {
            // Reloads from page 1 with the current filters, unless a reset in code is under way.
            if (!_isInit)
            {
                _queryVersion++;
                _pageNum = 1;
                _localCachePageNum.Clear();
                Records.Clear();
                LoadData();
            }
        }

        /// <summary>
        /// 积分交易记录加载
        /// </summary>
        private async Task LoadData()
        {
            //执行LoadMoreData需要关闭自动加载的开关，不然会自动循环加载下一页
            LoadMoreMemberCommand.IsActive = false;

            // The version is read after the lock is acquired, so a reset made while this call
            // waited is served with the new filters rather than discarded.
            await _queryLock.WaitAsync();
            var queryVersion = _queryVersion;
            try
            {
                // For example, after pages 1 and 2 are recorded, this request asks for page 3 with
                // 15 rows.
                if (!_localCachePageNum.Any())
                {
                    _pageNum = 1;
                }
                else
                {
                    _pageNum = _localCachePageNum.Max() + 1;
                }
                var request = new ReqScoreList
                {
                    PageNumber = _pageNum,
                    PageSize = _pageSize,
                    PhoneOrNameOrNo = SearchText,
                    BeginSettleTime = StartDateTime,
                    EndSettleTime = EndDateTime,
                    ChangeTimeSortType = TransTimeSortType.ToString().ToLower()
                };
                // 交易类型 全部则不限制
                if (SelectedTransType != null && SelectedTransType.Index != 999999)
                {
                    request.ChangeType = SelectedTransType.Index.ToString();
                }

                var response = await _memberService.GetMemberScoreList(request, true);
                // A stale response returns here; the finally block still releases the lock, and
                // the newer load turns LoadMoreMemberCommand back on.
                if (queryVersion != _queryVersion)
                {
                    return;
                }
                if (response == null || !response.Success || response.Data == null)
                {
                    _logger.Warn($"获取会员积分交易列表异常：{response?.Message}");
                    if (!string.IsNullOrWhiteSpace(response?.Message))
                    {
                        Toast.Show(response.Message);
                    }
                    // The empty-state flags are set only when page 1 fails, so rows already shown
                    // from earlier pages stay visible.
                    if (_pageNum < 2)
                    {
                        HasRecordData = false;
                        HasNoRecordData = true;
                    }
                }
                else
                {
                    var result = JsonConvert.DeserializeObject<MemberScoreData>(response.Data);

                    if (result == null || result.Records?.Count == 0)
                    {

                        if (_pageNum < 2)
                        {
                            HasRecordData = false;
                            HasNoRecordData = true;
                        }
                    }
                    else
                    {
                        Records.AddRange(result.Records);
                        HasRecordData = true;
                        HasNoRecordData = false;
                    }

                    // When result is null, the lifted comparison of null with _pageSize is false,
                    // so dataGone becomes false; for example, 15 rows leave it false and 9 rows
                    // set it true.
                    dataGone = result?.Records?.Count < _pageSize;
                }
                // The page is recorded whether the request succeeded or not, so the next load-more
                // moves on to the following page number.
                _localCachePageNum.Add(_pageNum);
                LoadMoreMemberCommand.IsActive = true;

            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"会员查询数据报错:{ex.Message}");
            }
            finally
            {
                // After the lock is released, _isInit stays true for another 100 ms, and
                // OnloadMoreMemberMethod keeps returning early until it is cleared.
                _queryLock.Release();
                await Task.Delay(100);
                _isInit = false;
            }
        }

        private void ButtonUpMethod(MemberScoreTradeView memberListView)
        {
            _currentView = memberListView;
            // The value is in milliseconds despite the name; for example, a 200 ms press takes the
            // short branch, 1000 ms the long one, and anything over 5000 ms does nothing.
            var spanSeconds = Math.Abs((DateTime.Now - goTopButtonLastButtonDownTime).TotalMilliseconds);
            if (spanSeconds > 5000)
            {
                return;
            }

            if (spanSeconds > 300)
            {
                _logger.Info($"长按呼唤修改查询时间");
                GoTop();
            }
            else
            {
                _logger.Info($"短按查询订单");
                GoTop();

            }

            // Resetting the timestamp here means a second release within 5 s, without a new press,
            // still scrolls to the top.
            goTopButtonLastButtonDownTime = DateTime.Now;
        }

        private void GoTop()
        {
            if (_currentView != null)
                _currentView.leftverScroll.ScrollToTop();
        }

        private void ButtonDownMethod(MemberScoreTradeView view)
        {
            goTopButtonLastButtonDownTime = DateTime.Now;
        }

        /// <summary>
        /// 是否支持导航
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new view instance on each navigation instead of
            // reusing this one.
            return false;
        }


        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // _isInit is set before SearchText is cleared, so leaving the view does not start a
            // reload.
            _pageNum = 1;
            _isInit = true;
            _localCachePageNum.Clear();
            Records.Clear();
            SearchText = "";
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _pageNum = 1;
            StartDateTime = DateTime.Today.AddDays(-6).ToString("yyyy-MM-dd HH:mm:ss");
            EndDateTime = DateTime.Now.Date.ToString("yyyy-MM-dd") + " 23:59:59";
            _isInit = true;
            SearchText = "";
            _localCachePageNum.Clear();
            Records.Clear();
            // LoadData builds its request from the current SelectedTransType before InitEnumData
            // runs; on first navigation that is null, so no ChangeType is sent, matching the
            // all-types entry set next.
            LoadData();
            InitEnumData();
            _isInit = false;
        }
        #endregion
    }
}
