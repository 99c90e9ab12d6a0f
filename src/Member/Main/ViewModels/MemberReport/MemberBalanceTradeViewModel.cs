/*
 * Shows a paged, filtered list of member balance transactions, either for one member whose id
 * arrives with navigation or for a member searched by phone, name or number. Every filter change
 * (search text, date range, type, status, sort) goes through ComboxSelectionChanged, which bumps a
 * query version, resets paging and clears Records before calling LoadData. The load-more command
 * calls LoadData to append the next page. LoadData runs one request at a time and fetches the page
 * after the highest one already loaded. It drops any response whose query version has changed
 * meanwhile.
 */
using Cashier.Common;
using Cashier.Common.Attributes;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Model;
using Member.Share.Event;
using Member.Share.Helper;
using Member.Share.Models;
using Member.Share.Models.Dto;

using Infrastructure.Enums;
using Member.Main.Models;
using Member.Main.Services;
using Member.Main.Views.MemberReport;

using NLog;

using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;

using Shared.Language.Helper;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Cashier.Common.Helper;
using Newtonsoft.Json;
using Infrastructure;
using Member.Share.Enums;
using Toast = Cashier.Common.Toast;

namespace Member.Main.ViewModels.MemberReport
{
    [ResourceType(ResourceAuthKey.memberTransactionDetails)]
    public class MemberBalanceTradeViewModel : MemberBaseViewModel, INavigationAware
    {
        private readonly MemberService _memberService;
        private readonly IRegionManager _regionManager;
        private readonly IDialogService _dialogService;


        public IRegionManager TRegionManager => _regionManager;

        /// <summary>
        /// When true, ComboxSelectionChanged and load-more do nothing; set while navigation, reset
        /// or search assign several values at once, and cleared by LoadData 100 ms after a load
        /// ends.
        /// </summary>
        private bool _isInit;
        private int _pageNum;
        private int _pageSize;//每页要显示的条数
        /// <summary>
        /// Pages already requested for the current query; the next request asks for the maximum
        /// plus one, so a repeated load-more after a slow response moves on instead of asking for
        /// the same page.
        /// </summary>
        private List<int> _localCachePageNum;  //缓存页数（目的：靠近底部之前会一直自动加载的，之前使用"查询锁"考虑到如果超时了会接受完直接又触发一次）
        /// <summary>
        /// Lets one LoadData run at a time; load-more also reads its free count to skip while a
        /// load is in flight.
        /// </summary>
        private readonly SemaphoreSlim _queryLock;
        /// <summary>
        /// Bumped whenever the query changes; a LoadData that started under an older value discards
        /// its response.
        /// </summary>
        private int _queryVersion;

        /// <summary>
        /// Set from the navigation parameter; when present, every request is limited to this
        /// member.
        /// </summary>
        private string MemberId;

        /// <summary>
        /// True in search mode; OnNavigatedTo sets it false when a member id is passed, and
        /// OnNavigatedFrom sets it back to true.
        /// </summary>
        private bool _isSearchText;
        public bool IsSearchText { get => _isSearchText; set => SetProperty(ref _isSearchText, value); }



        private string _startDateTime;//开始时间
        /// <summary>
        /// 开始时间
        /// </summary>
        public string StartDateTime
        {
            get => _startDateTime;
            set => SetProperty(ref _startDateTime, value);
        }

        private string _endDateTime;//结束时间
        /// <summary>
        /// 结束时间
        /// </summary>
        public string EndDateTime
        {
            get => _endDateTime;
            set => SetProperty(ref _endDateTime, value);
        }

        //交易时间排序
        private SortType _transTimeSortType;
        public SortType TransTimeSortType
        {
            get => _transTimeSortType;
            set => SetProperty(ref _transTimeSortType, value);
        }

        //是否新获取数据
        private bool _hasRecordData;
        public bool HasRecordData
        {
            get => _hasRecordData;
            set => SetProperty(ref this._hasRecordData, value);
        }

        private bool hasNoRecordData;
        public bool HasNoRecordData
        {
            get => hasNoRecordData;
            set => SetProperty(ref hasNoRecordData, value);
        }

        #region Bind

        private string searchText;
        /// <summary>
        /// 搜索输入的值
        /// </summary>
        public string SearchText
        {
            get => searchText;
            set
            {
                // Only clearing the text re-queries at once; non-empty text waits for the Enter
                // command.
                if (SetProperty(ref searchText, value) && string.IsNullOrWhiteSpace(searchText))
                    ComboxSelectionChanged();
            }
        }

        private List<CyEnumItem> _memberAllTransTypeList;
        public List<CyEnumItem> MemberAllTransTypeList
        {
            get => _memberAllTransTypeList;
            set => SetProperty(ref _memberAllTransTypeList, value);
        }

        private CyEnumItem _selectedTransType;
        public CyEnumItem SelectedTransType
        {
            get => _selectedTransType;
            set
            {
                // Each real change of type or status starts a new first-page query unless _isInit
                // is set.
                if (SetProperty(ref _selectedTransType, value))
                    ComboxSelectionChanged();
            }
        }
        private List<CyEnumItem> _memberAllStatusList;
        public List<CyEnumItem> MemberAllStatusList
        {
            get => _memberAllStatusList;
            set => SetProperty(ref _memberAllStatusList, value);
        }

        private CyEnumItem selectedStatus;
        public CyEnumItem SelectedStatus
        {
            get => selectedStatus;
            set
            {
                if (SetProperty(ref selectedStatus, value))
                    ComboxSelectionChanged();
            }
        }

        #endregion


        /// <summary>
        /// Cleared on every new query and appended to page by page.
        /// </summary>
        public ObservableCollection<BalanceRecord> Records { get; set; }

        /// <summary>
        /// 显示门店
        /// </summary>
        public string DisplayStoreName => ((LoginConfirmResultData)Cashier.Common.Global.Global.UserInfo).user_info.storeName;

        #region command

        private DelegateCommand searchTextBoxEnterCmd { get; set; }

        public ICommand SearchTextBoxEnterCmd
        {
            get { return searchTextBoxEnterCmd ?? (searchTextBoxEnterCmd = new DelegateCommand(OnSearchTextBoxEnterMethod)); }
        }

        private DelegateCommand loadMoreMemberCommand { get; set; }

        public ICommand LoadMoreMemberCommand
        {
            get { return loadMoreMemberCommand ?? (loadMoreMemberCommand = new DelegateCommand(OnloadMoreMemberMethod)); }
        }

        private DelegateCommand startDateTimeCommand { get; set; }

        public ICommand StartDateTimeCommand => startDateTimeCommand ??= new DelegateCommand(OnStartDateTimeMethod);

        private DelegateCommand endDateTimeCommand { get; set; }

        public ICommand EndDateTimeCommand => endDateTimeCommand ??= new DelegateCommand(OnEndDateTimeMethod);


        private DelegateCommand resetSearchCommand { get; set; }

        public ICommand ResetSearchCommand
        {
            get { return resetSearchCommand ?? (resetSearchCommand = new DelegateCommand(OnResetSearchMethod)); }
        }


        private DelegateCommand sortCommand { get; set; }
        public ICommand SortCommand => sortCommand ??= new DelegateCommand(OnSortMethod);

        private void OnSortMethod()
        {
            // Toggles between Desc and Asc, with any other value going to Desc, then reloads from
            // page 1.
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

        /// <summary>
        /// 回到顶部命令
        /// </summary>
        /// <returns></returns>
        private DelegateCommand<MemberBalanceTradeView> goTopButtonUpCommand { get; set; }

        /// <summary>
        /// The view arrives as the command parameter, so GoTop can scroll its list.
        /// </summary>
        public ICommand GoTopButtonUpCommand => goTopButtonUpCommand ??= new DelegateCommand<MemberBalanceTradeView>(ButtonUpMethod);

        private DelegateCommand<MemberBalanceTradeView> goTopButtonDownCommand { get; set; }

        public ICommand GoTopButtonDownCommand => goTopButtonDownCommand ??= new DelegateCommand<MemberBalanceTradeView>(ButtonDownMethod);

        #endregion

        /// <summary>
        /// 该方法的作用是初始化下拉框的值
        /// 需求中的值都需要用枚举类型的值
        /// </summary>
        private void InitEnumData()
        {
            // Type index 0 stands for all types and status index 9999 for all statuses; LoadData
            // leaves these filters out of the request.
            MemberAllTransTypeList = new List<CyEnumItem>
                        {
                            new CyEnumItem{Index = 0,Name=LocalizationHelper.GetString("Member_Balance_AllTypes")},
                            new CyEnumItem{Index = 2,Name=LocalizationHelper.GetString("Member_Balance_Type_Consume")},
                            new CyEnumItem{Index = 3,Name=LocalizationHelper.GetString("Member_Balance_Type_ConsumptionRefund")},
                            new CyEnumItem{Index = 6,Name=LocalizationHelper.GetString("Member_Balance_Type_ManualWriteOff")},
                        };

            MemberAllStatusList = new List<CyEnumItem>
                        {
                            new CyEnumItem{Index=9999, Name=LocalizationHelper.GetString("Member_Balance_AllStatus")},
                            new CyEnumItem {Index = 0, Name = LocalizationHelper.GetString("Member_Balance_Status_Processing")},
                            new CyEnumItem {Index = 1, Name = LocalizationHelper.GetString("Member_Balance_Status_Successful")},
                            new CyEnumItem {Index = 2, Name = LocalizationHelper.GetString("Member_Balance_Status_Failed")},
                        };
            // Selecting the first items goes through ComboxSelectionChanged, which only queries if
            // _isInit is false.
            SelectedTransType = MemberAllTransTypeList.First();
            SelectedStatus = MemberAllStatusList.First();
        }

        /// <summary>
        /// 点击结束选择时间
        /// </summary>
        private void OnEndDateTimeMethod()
        {
            // Both date buttons open the same dialog with the current range, and one callback sets
            // both ends.
            DialogParameters param = new()
            {
                { "start", _startDateTime },
                { "end", _endDateTime }
            };
            _dialogService.ShowDialog("SelectedDateTimeView", param, OnCallback);
        }

        /// <summary>
        /// 点击开始选择时间
        /// </summary>
        private void OnStartDateTimeMethod()
        {
            DialogParameters param = new()
            {
                { "start", _startDateTime },
                { "end", _endDateTime }
            };
            _dialogService.ShowDialog("SelectedDateTimeView", param, OnCallback);
        }

        private void OnCallback(IDialogResult result)
        {
            // 检查结果是否是确认操作
            if (result.Result != ButtonResult.OK) return;

            // A cancelled dialog leaves the range untouched; on OK both DateTimes are formatted
            // into the text form the request uses, and the list reloads.
            StartDateTime = result.Parameters.GetValue<DateTime>("start").ToString("yyyy-MM-dd HH:mm:ss"); // 重置开始时间框
            EndDateTime = result.Parameters.GetValue<DateTime>("end").ToString("yyyy-MM-dd HH:mm:ss"); // 重置结束时间框
            ComboxSelectionChanged();
        }

        /// <summary>
        /// 重置查询条件
        /// </summary>
        private void OnResetSearchMethod()
        {
            // Keeps each of the following setters from starting its own query.
            _isInit = true;
            if (IsSearchText) SearchText = ""; // 重置搜索框
            // Default range: six days before today at midnight through today 23:59:59, seven
            // calendar days in all.
            StartDateTime = DateTime.Today.AddDays(-6).ToString("yyyy-MM-dd HH:mm:ss"); // 重置开始时间框
            EndDateTime = DateTime.Now.Date.ToString("yyyy-MM-dd") + " 23:59:59";
            SelectedTransType = MemberAllTransTypeList.First();
            SelectedStatus = MemberAllStatusList.First();

            //以上操作会触发前序查询，这里再清空执行一次
            _queryVersion++;
            // The version bump above invalidates any load already started, and the page state is
            // cleared so that the load below starts at page 1.
            _pageNum = 1;
            _localCachePageNum.Clear();
            Records.Clear();
            _ = LoadData();
        }

        private void OnSearchTextBoxEnterMethod()
        {
            // Enter runs the search with the current filters; _isInit is cleared here and again
            // when LoadData finishes.
            _isInit = true;
            _queryVersion++;
            _pageNum = 1;
            _localCachePageNum.Clear();
            Records.Clear();
            _ = LoadData();
            _isInit = false;
        }

        /// <summary>
        /// 鼠标方向键选中值改变触发（方向键向下选择会自动加载查询条件之外的数据，所以右面的代码逻辑拦截）
        /// </summary>
        private void OnloadMoreMemberMethod()
        {
            // Load-more is ignored during initialisation, after the last page, or while a load
            // holds the semaphore, so scrolling near the bottom does not queue duplicate page
            // requests.
            if (_isInit || dataGone)
                return;
            if (_queryLock.CurrentCount == 0)
            {
                return;
            }
            _ = LoadData();
        }

        /// <summary>
        /// ComboxSelectionChanged 时调用的方法
        /// </summary>
        private void ComboxSelectionChanged()
        {
            // New version, page 1, empty cache and list, then a fresh load.
            if (!_isInit)
            {
                _queryVersion++;
                _pageNum = 1;
                _localCachePageNum.Clear();
                Records.Clear();
                _ = LoadData();
            }
        }

        /// <summary>
        /// Set by LoadData when a page returns fewer records than the page size.
        /// </summary>
        private bool dataGone = false; //是否获取完

        /// <summary>
        /// 分页加载会员余额交易记录
        /// </summary>
        /// <returns></returns>
        private async Task LoadData()
        {
            // In search mode with no text and no member id there is nothing to query, so the empty
            // state shows; this return comes before the semaphore is taken.
            if (!IsSearchText && string.IsNullOrEmpty(SearchText) && string.IsNullOrEmpty(MemberId))
            {
                HasRecordData = false;
                HasNoRecordData = true;
                return;
            }
            await _queryLock.WaitAsync(); // 等待锁
            try
            {
                try
                {
                    // Captured before the await so that a filter change during the request can be
                    // detected.
                    var version = _queryVersion;
                    // For example, with pages 1 and 2 loaded the cache holds {1,2} and this
                    // request asks for page 3; an empty cache gives page 1.
                    if (!_localCachePageNum.Any())
                    {
                        _pageNum = 1;
                    }
                    else
                    {
                        _pageNum = _localCachePageNum.Max() + 1;
                    }

                    // The sort direction is sent as the lowercase enum name, such as "desc" or
                    // "asc".
                    var reqModel = new ReqBalanceTradeList
                    {
                        PageNumber = _pageNum,
                        PageSize = _pageSize,
                        PhoneOrNameOrNo = SearchText,
                        BeginSettleTime = StartDateTime,
                        EndSettleTime = EndDateTime,
                        TransTimeSortType = TransTimeSortType.ToString().ToLower()
                    };
                    if (!string.IsNullOrEmpty(MemberId))
                    {
                        reqModel.MemberId = MemberId;
                    }

                    // The null checks cover a load started before InitEnumData has filled the
                    // selections, as in the first navigation; then no type or status filter is
                    // sent.
                    if (SelectedTransType != null && SelectedTransType.Index != 0) { reqModel.TransType = SelectedTransType.Index.ToString(); }
                    if (SelectedStatus != null && SelectedStatus.Index != 9999) { reqModel.Status = SelectedStatus.Index.ToString(); }

                    BaseResponsesModel<string> list;
                    list = await _memberService.GetMemberBalanceTradeList(reqModel, true);
                    // A stale response returns here without touching Records or the page cache;
                    // the finally block still releases the lock.
                    if (version != _queryVersion) return;
                    if (list == null || !list.Success|| list.Data==null)
                    {
                        _logger.Warn("获取会员余额交易列表异常：" + list?.Message);
                        if (!string.IsNullOrWhiteSpace(list?.Message))
                        {
                            Toast.Toast.Show(list.Message, MessageBoxImage.None);
                        }
                        // A failure on a later page keeps the records already shown; only a failed
                        // first page switches to the empty state.
                        if (_pageNum < 2)
                        {
                            HasRecordData = false;
                            HasNoRecordData = true;
                        }
                    }
                    else
                    {
                        // The service returns JSON text, which is deserialized here into the page
                        // model.
                        MemberBalanceData data = JsonConvert.DeserializeObject<MemberBalanceData>(list.Data);
                        //绑定数据
                        //会员余额交易列表
                        if (data == null || data.Records?.Count == 0)
                        {
                            if (_pageNum < 2)
                            {
                                HasRecordData = false;
                                HasNoRecordData = true;
                            }
                        }
                        else
                        {
                            Records.AddRange(data.Records);
                            HasRecordData = true;
                            HasNoRecordData = false;
                        }

                        // With a page size of 20, a page of 15 records sets dataGone and stops
                        // load-more, while a full page of 20 leaves it false; when data is null
                        // the lifted comparison gives false.
                        dataGone = data?.Records?.Count < _pageSize;
                    }
                    // Recorded after any non-stale response, failed or not, so the next request
                    // uses the following page number.
                    _localCachePageNum.Add(_pageNum);
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and swallowed, and the finally block still releases
                    // the lock.
                    _logger.Error(ex, "会员查询数据报错:" + ex.Message);
                }
            }
            finally
            {
                // The lock is freed before the 100 ms delay, and _isInit is cleared only after the
                // delay, so load-more stays blocked for that short window whenever _isInit was
                // set.
                _queryLock.Release(); // 释放锁
                await Task.Delay(100); //这里针对在获取数据时滚到了底部触发，延时100毫秒等会在放开
                _isInit = false;
            }
        }

        /// <summary>
        /// Time of the last press on the go-top button; ButtonUpMethod measures the press length
        /// from it.
        /// </summary>
        private DateTime goTopButtonLastButtonDownTime;

        private MemberBalanceTradeView _currentView;

        /// <summary>
        /// 按下事件
        /// </summary>
        /// <param name="view"></param>
        private void ButtonDownMethod(MemberBalanceTradeView view)
        {
            goTopButtonLastButtonDownTime = DateTime.Now;
        }

        /// <summary>
        /// 松开事件
        /// </summary>
        /// <param name="memberListView"></param>
        private void ButtonUpMethod(MemberBalanceTradeView memberListView)
        {
            _currentView = memberListView;
            // For example, a 400 ms press counts as long and a 150 ms press as short; both only
            // scroll to the top, and they differ only in the log line. A press longer than 5000 ms
            // does nothing.
            var span = Math.Abs((DateTime.Now - goTopButtonLastButtonDownTime).TotalMilliseconds);
            if (span > 5000)//按下到松开超过 N秒所有操作都梗概
            {
                return;
            }
            else if (span > 300)
            {
                _logger.Info("长按呼唤修改查询时间");
                GoTop();//回顶部
            }
            else
            {
                _logger.Info("短按查询订单");
                GoTop();//回顶部
            }
            goTopButtonLastButtonDownTime = DateTime.Now;
        }

        #region 回到顶部

        private void GoTop()
        {
            if (_currentView != null)
            {
                // leftverScroll is a named element of the view.
                _currentView.leftverScroll.ScrollToTop();
            }
        }


        #endregion

        #region  INavigationAware

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new instance for each navigation instead of
            // reusing this one.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

            // Leaving resets to search mode and empties the page state; _isInit stops the cleared
            // search text from starting a query.
            IsSearchText = true;
            _pageNum = 1;
            _isInit = true;
            _queryVersion++;
            _localCachePageNum.Clear();
            Records.Clear();
            SearchText = "";//清空会员搜索框
        }
        public void OnNavigatedTo(NavigationContext navigationContext)
        {

            // With a member id, the list shows that member's transactions and loads without search
            // text.
            if (navigationContext.Parameters.ContainsKey("MemberId"))
            {
                MemberId = navigationContext.Parameters.GetValue<string>("MemberId");
                IsSearchText = false; //不需要我们搜索进去的
            }
            _pageNum = 1;
            var startDateTime = DateTime.Today.AddDays(-6).ToString("yyyy-MM-dd HH:mm:ss");//默认7天前
            var EndDateTime = DateTime.Now.Date.ToString("yyyy-MM-dd") + " 23:59:59";

            StartDateTime = startDateTime;
            this.EndDateTime = EndDateTime;
            // Set before SearchText, LoadData and InitEnumData so their setters start no extra
            // queries; the single LoadData call below makes the first page query.
            _isInit = true;
            SearchText = ""; //清空会员搜索框
            _ = LoadData(); //加载数据
            // Runs after LoadData has started; when the semaphore was free, that request has
            // already been built, so on the first navigation it goes out with no filters selected.
            InitEnumData(); //初始化数据
                            // 确保查询逻辑在初始化值设置完成后执行（忽略选项框回调导致执行）
            _isInit = false;

        }

        #endregion
    }
}
