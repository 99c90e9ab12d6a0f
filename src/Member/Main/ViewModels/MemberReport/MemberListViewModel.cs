/*
 * Shows a paged, filterable member list with summary statistics and opens member actions such as
 * recharge, manual balance change, enable/disable and trade history. OnNavigatedTo fills the
 * status and level filters, loads the statistics and requests the first page through LoadData.
 * Later filter changes, searches and resets clear the list and page cache before reloading.
 * Scrolling asks for further pages until a short page marks the end. The shared flags _isInit and
 * _isReset, together with _queryLock, stop filter setters and overlapping requests from starting
 * extra loads.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Member.Main.Services;
using Member.Main.Views.MemberReport;
using Member.Share.Event;
using Member.Share.Helper;
using Member.Share.Servers;
using Newtonsoft.Json;
using Prism.Events;
using Prism.Regions;
using Shared.Util;
using System.Windows;
using Member.Main.Enums;
using Member.Share.Models.Dto;
using Member.Share.Models;
using Cashier.Common.Toast;
using Prism.Commands;
using Cashier.Common.Enums.Permissions;
using Cashier.Common;
using Cashier.UIPro.Windows;
using HandyControl.Controls;
using Shared.Language.Helper;
using System.Collections.Concurrent;
using System.Threading;

namespace Member.Main.ViewModels.MemberReport;

/// <summary>
/// 会员列表
/// </summary>
public class MemberListViewModel : MemberBaseViewModel, INavigationAware
{
    private readonly MemberService _memberService;
    private readonly IRegionManager _regionManager;
    private readonly IEventAggregator _eventAggregator;
    private readonly INavRegionManager _navRegionManager;

    public IRegionManager TRegionManager => _regionManager;
    /// <summary>
    /// Starts true, so filter setters run during setup do not trigger a reload. LoadData also
    /// raises it while a request is running, which makes it the re-entry guard for every load path.
    /// </summary>
    private bool _isInit = true;
    /// <summary>
    /// Raised only while OnResetSearchMethod rewrites several filters at once, so each setter skips
    /// its own reload and a single LoadData runs at the end; LoadData's finally block lowers it.
    /// </summary>
    private bool _isReset = false;
    public bool IsLastPage { get; set; }
    /// <summary>
    /// 页码
    /// </summary>
    private int _pageNum = 1;
    /// <summary>
    /// 页大小
    /// </summary>
    private int _pageSize = 10;
    /// <summary>
    /// Set when the last response returned fewer records than _pageSize; OnloadMoreMemberMethod
    /// then stops asking for pages.
    /// </summary>
    private bool dataGone = false;

    /// <summary>
    /// Captured from the go-top button's command parameter so GoTop can reach the view's scroll
    /// viewer.
    /// </summary>
    private MemberListView _currentView;

    /// <summary>
    /// 本地已缓存的页码
    /// </summary>
    private List<int> _localCachePageNum = new List<int>();
    /// <summary>
    /// 是否存在数据
    /// </summary>
    private bool _hasRecordData;

    public bool HasRecordData
    {
        get { return _hasRecordData; }
        set { SetProperty(ref _hasRecordData, value); }
    }
    private bool hasNoRecordData;
    /// <summary>
    /// 是否没有数据
    /// </summary>
    public bool HasNoRecordData
    {
        get { return hasNoRecordData; }
        set { SetProperty(ref hasNoRecordData, value); }
    }

    /// <summary>
    /// 保证加载锁（确保，前一次的数据已经成功加载）
    /// </summary>
    private readonly SemaphoreSlim _queryLock = new SemaphoreSlim(1, 1);

    private Record _recordsSelectedItem;
    public Record RecordsSelectedItem
    {
        get
        {
            return _recordsSelectedItem;
        }
        set
        {
            SetProperty(ref _recordsSelectedItem, value);
        }
    }
    public ObservableCollection<Record> Records { get; set; } = new ObservableCollection<Record>();
    private string searchText;
    public string SearchText
    {
        set
        {
            // Clearing the search box reloads at once, without Enter; non-empty text waits for
            // SearchTextBoxEnterCmd. SetProperty returns false when the value is unchanged, so
            // setting an empty box to empty again does nothing.
            if (SetProperty(ref searchText, value) && string.IsNullOrWhiteSpace(searchText))
            {
                ComboxSelectionChanged();
            }
        }
        get => searchText;
    }
    private MemberStatisticalDto _memberStatistical;
    public MemberStatisticalDto memberStatistical
    {
        set { SetProperty(ref _memberStatistical, value); }
        get => _memberStatistical;
    }
    private string _currentMonthRange;
    /// <summary>
    /// 当前月份
    /// </summary>
    public string CurrentMonthRange
    {
        get { return _currentMonthRange; }
        set { SetProperty(ref _currentMonthRange, value); }
    }

    private ObservableCollection<CyEnumItem> _memberAllLevelList;
    /// <summary>
    /// 会员等级清单
    /// </summary>
    public ObservableCollection<CyEnumItem> MemberAllLevelList
    {
        get { return _memberAllLevelList; }
        set { SetProperty(ref _memberAllLevelList, value); }
    }

    private CyEnumItem selectedLevel;
    /// <summary>
    /// 当前选中的会员等级
    /// </summary>
    public CyEnumItem SelectedLevel
    {
        get { return selectedLevel; }
        set
        {
            // A new level reloads from page 1 through ComboxSelectionChanged, unless init or reset
            // is in progress.
            if (SetProperty(ref selectedLevel, value))
            {
                ComboxSelectionChanged();
            }
        }
    }

    private ObservableCollection<CyEnumItem> _memberAllStatusList;
    /// <summary>
    /// 会员状态清单
    /// </summary>
    public ObservableCollection<CyEnumItem> MemberAllStatusList
    {
        get { return _memberAllStatusList; }
        set { SetProperty(ref _memberAllStatusList, value); }
    }

    private CyEnumItem selectedStatus;
    /// <summary>
    /// 当前选中的会员状态
    /// </summary>
    public CyEnumItem SelectedStatus
    {
        get { return selectedStatus; }
        set
        {
            // Same reload rule as SelectedLevel, using the status filter.
            if (SetProperty(ref selectedStatus, value))
            {
                ComboxSelectionChanged();
            }
        }
    }
    
    private bool _isMoreMenuOpen;
    /// <summary>
    /// 更多菜单打开
    /// </summary>
    public bool IsMoreMenuOpen
    {
        get { return _isMoreMenuOpen; }
        set { SetProperty(ref _isMoreMenuOpen, value); }
    }
    /// <summary>
    /// Raw level list kept so the member detail view can receive it as a navigation parameter.
    /// </summary>
    private ObservableCollection<LevelEnumDto> levelEnumDtos;

    private bool _isShowRecharge = true;
    /// <summary>
    /// 子项更多是否开启
    /// </summary>
    public bool IsShowRecharge
    {
        get { return _isShowRecharge; }
        set { SetProperty(ref _isShowRecharge, value); }
    }
    public MemberListViewModel(MemberService memberService, IRegionManager regionManager, IEventAggregator eventAggregator, INavRegionManager navRegionManager)
    {
        _memberService = memberService;
        _regionManager = regionManager;
        _eventAggregator = eventAggregator;
        _navRegionManager = navRegionManager;


        // Both events refresh the list, and recharge also refreshes the statistics;
        // OnNavigatedFrom removes these subscriptions.
        _eventAggregator.GetEvent<OnMemberRegisterSuccessEvent>().Subscribe(MemberRegisterSuccess);
        _eventAggregator.GetEvent<OnMemberRechargeSuccessEvent>().Subscribe(MemberRechargeSuccess);
    }


    /// <summary>
    /// 初始化下拉列表
    /// </summary>
    private async Task InitEnumData()
    {
        // Builds the level filter: a first item with Index 0 meaning "all levels", followed by one
        // item per server level. On an exception the list becomes empty.
        try
        {
            // 查询会员等级数据
            var response = await _memberService.GetLevel(false);
            if (response == null || !response.Success || response.Data == null)
            {
                _logger.Warn("获取会员等级异常：" + response?.Message);
            }
            else
            {
                // response.Data is a JSON string holding a list of LevelEnumDto.
                levelEnumDtos = new ObservableCollection<LevelEnumDto>(JsonConvert.DeserializeObject<List<LevelEnumDto>>(response.Data));
                if (levelEnumDtos == null || levelEnumDtos.Count == 0)
                {
                    _logger.Warn("会员等级为空");
                    MemberAllLevelList = new ObservableCollection<CyEnumItem>();
                }
                else
                {
                    MemberAllLevelList = new ObservableCollection<CyEnumItem>()
                    {
                        new ()
                        {
                            Index = 0,
                            Name = LocalizationHelper.GetString("Member_AllLevels")
                        }
                    };
                    // Each level's Level becomes the item Index, which LoadData sends as the Level
                    // filter whenever it is not 0.
                    MemberAllLevelList.AddRange(levelEnumDtos.Select(a => new CyEnumItem() { Index = a.Level, Name = a.LevelName }).ToList());
                }

            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "会员等级查询异常");
            MemberAllLevelList = new ObservableCollection<CyEnumItem>();
        }

        // Selects the first item, normally "all levels". The setter may start a reload if init has
        // already finished by the time this awaited method resumes.
        SelectedLevel = MemberAllLevelList.First();
    }

    private DelegateCommand searchTextBoxEnterCmd;
    public System.Windows.Input.ICommand SearchTextBoxEnterCmd => searchTextBoxEnterCmd ??= new DelegateCommand(OnSearchTextBoxEnterMethod);
    private DelegateCommand resetSearchCommand;
    public System.Windows.Input.ICommand ResetSearchCommand => resetSearchCommand ??= new DelegateCommand(OnResetSearchMethod);
    private DelegateCommand loadMoreMemberCommand;
    public System.Windows.Input.ICommand LoadMoreMemberCommand => loadMoreMemberCommand ??= new DelegateCommand(OnloadMoreMemberMethod);
    private DelegateCommand insertMemberCmd;
    public System.Windows.Input.ICommand InsertMemberCmd => insertMemberCmd ??= new DelegateCommand(OnInsertMemberMethod);
    private DelegateCommand<Record> showMemberBasicInfoViewCmd;
    public System.Windows.Input.ICommand ShowMemberBasicInfoViewCmd => showMemberBasicInfoViewCmd ??= new DelegateCommand<Record>(OnShowMemberBasicInfoViewMethod);
    private DelegateCommand<Record> showMemberRechargeCmd;
    public System.Windows.Input.ICommand ShowMemberRechargeCmd => showMemberRechargeCmd ??= new DelegateCommand<Record>(OnShowMemberRechargeMethod);
    private DelegateCommand<MemberListView> goTopButtonUpCommand;
    public System.Windows.Input.ICommand GoTopButtonUpCommand => goTopButtonUpCommand ??= new DelegateCommand<MemberListView>(ButtonUpMethod);
    private DelegateCommand<MemberListView> goTopButtonDownCommand;
    public System.Windows.Input.ICommand GoTopButtonDownCommand => goTopButtonDownCommand ??= new DelegateCommand<MemberListView>(ButtonDownMethod);
    private DelegateCommand<Record> memberBalancePayCmd;
    public System.Windows.Input.ICommand MemberBalancePayCmd => memberBalancePayCmd ??= new DelegateCommand<Record>(OnMemberBalancePayMethod);
    private DelegateCommand<Record> memberBalanceRechargeCmd;
    public System.Windows.Input.ICommand MemberBalanceRechargeCmd => memberBalanceRechargeCmd ??= new DelegateCommand<Record>(OnMemberBalanceRechargeMethod);
    private DelegateCommand<Record> memberRechargeTradeCmd;
    public System.Windows.Input.ICommand MemberRechargeTradeCmd => memberRechargeTradeCmd ??= new DelegateCommand<Record>(OnMemberRechargeTradeMethod);
    private DelegateCommand<Record> memberBalanceTradeCmd;
    public System.Windows.Input.ICommand MemberBalanceTradeCmd => memberBalanceTradeCmd ??= new DelegateCommand<Record>(OnMemberBalanceTradeMethod);
    private DelegateCommand<Record> memberStatusOperatorCmd;
    public System.Windows.Input.ICommand MemberStatusOperatorCmd => memberStatusOperatorCmd ??= new DelegateCommand<Record>(OnMemberStatusOperatorMethodAsync);
    /// <summary>
    /// 会员状态操作【启用/停用】
    /// </summary>
    private void OnMemberStatusOperatorMethodAsync(Record record)
    {
        // Without the disable resource the command silently does nothing. The status change is
        // started without awaiting its result.
        if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.memberForbidden))
        {
            return;
        }

        MemberStatusOperator(record);

        // Releases any mouse capture held by the clicked control, so the list keeps receiving
        // clicks after the action.
        System.Windows.Input.Mouse.Capture(null);
    }

    /// <summary>
    /// 用户禁用/启用逻辑
    /// </summary>
    /// <param name="record"></param>
    /// <returns></returns>
    private async Task<bool> MemberStatusOperator(Record record)
    {
        // A normal member is disabled only after a confirmation dialog; a disabled member is
        // re-enabled without one. Any other status value falls through and nothing happens. The
        // result is false only when the user cancels the dialog.
        if (record.MemberStatus == (int)Member.Share.Enums.MemberStatus.Normal)
        {
            var permit = CyMessageBox.Show_WarningModel(LocalizationHelper.GetString("Member_Statue_Title"), LocalizationHelper.GetString("Member_Statue_Content"), LocalizationHelper.GetString("Common_Confirm"));
            if (!permit)
            {
                return false;
            }
            // The second argument is passed as true here, while list and statistics queries pass
            // false.
            var response = await _memberService.StopMember(new() { Id = record.Id.ToString() }, true);
            if (response == null || !response.Success || response.Data == null)
            {
                // On failure the service message is shown when there is one, otherwise a generic
                // network string. The record keeps its old status.
                Toast.Show(response?.Message ?? LocalizationHelper.GetString("NoNet1"), MessageBoxImage.None);
                _logger.Warn("停用会员异常：" + response?.Message);
                return true;
            }
            Toast.Show(LocalizationHelper.GetString("Member_Deactivated"), MessageBoxImage.Information);
            // Status 2 matches the "disabled" entry of the status filter, and 1 matches "active".
            record.MemberStatus = 2;

            // 更新列表
            var index = Records.IndexOf(record);
            if (index >= 0)
            {
                // Removing and reinserting the same object at the same index makes the
                // ObservableCollection raise change notifications, so the row redraws with the new
                // status.
                Records.RemoveAt(index);
                Records.Insert(index, record);
            }

        }
        else if (record.MemberStatus == (int)Member.Share.Enums.MemberStatus.Disabled)
        {
            var response = await _memberService.EnableMember(new() { Id = record.Id.ToString() }, true);
            if (response == null || !response.Success || response.Data == null)
            {
                Toast.Show(response?.Message ?? LocalizationHelper.GetString("NoNet1"), MessageBoxImage.None);
                _logger.Warn("启用会员异常：" + response?.Message);
                return true;
            }
            Toast.Show(LocalizationHelper.GetString("已启用"), MessageBoxImage.Information);
            record.MemberStatus = 1;

            // 更新列表
            var index = Records.IndexOf(record);
            if (index >= 0)
            {
                Records.RemoveAt(index);
                Records.Insert(index, record);
            }
        }
        return true;
    }

    /// <summary>
    /// 跳转到会员余额消费记录
    /// </summary>
    /// <param name="record"></param>
    private void OnMemberBalanceTradeMethod(Record record)
    {
        // Needs the member-transaction menu permission; opens the shared trade-info host with
        // "View" selecting the balance-consumption tab.
        if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.member_transaction))
        {
            return;
        }

        var param = new NavigationParameters();
        param.Add("MemberId", record.Id);
        param.Add("View", "MemberBalanceTradeView");
        _navRegionManager.NavProductRegion("MaskHost_NoClose", "", "MemberTradeInfoView", "", "", param);
        System.Windows.Input.Mouse.Capture(null);
    }

    /// <summary>
    /// 跳转到会员充值记录
    /// </summary>
    /// <param name="record"></param>
    private void OnMemberRechargeTradeMethod(Record record)
    {
        // Same host as the balance-trade command, with "View" selecting the recharge-history tab
        // and guarded by the member-recharge menu permission.
        if (!PermissionsManager.Instance.IsCurrentUserHasMenu(MenuAuthKey.member_recharge))
        {
            return;
        }
        var param = new NavigationParameters();
        param.Add("MemberId", record.Id);
        param.Add("View", "MemberRechargeTradeView");
        _navRegionManager.NavProductRegion("MaskHost_NoClose", "", "MemberTradeInfoView", "", "", param);
        System.Windows.Input.Mouse.Capture(null);
    }



    /// <summary>
    /// 会员充值
    /// </summary>
    /// <param name="record"></param>
    private void OnMemberBalanceRechargeMethod(Record record)
    {
        // Opens the manual balance view in recharge mode. The passed SuccessEvent callback lets
        // that view reset this list and refresh the statistics after it succeeds.
        if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.memberSupplementaryRegistration))
        {
            return;
        }
        var param = new NavigationParameters();
        param.Add("Record", record);
        param.Add("ManualType", ManualType.Recharge);
        Action successAction = () =>
        {
            OnResetSearchMethod();
            SetMemberStatisticalAsync();
        };
        param.Add("SuccessEvent", successAction);
        _navRegionManager.NavProductRegion("MaskHost_NoClose", "", "MemberBalanceManualMinView", "", "", param);
        System.Windows.Input.Mouse.Capture(null);
    }

    /// <summary>
    /// 扣款
    /// </summary>
    /// <param name="record"></param>
    private void OnMemberBalancePayMethod(Record record)
    {
        // Same manual balance view in Pay mode, guarded by the verification resource, with the
        // same success callback.
        if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.memberVerification))
        {
            return;
        }
        var param = new NavigationParameters();
        param.Add("Record", record);
        param.Add("ManualType", ManualType.Pay);
        Action successAction = () =>
        {
            OnResetSearchMethod();
            SetMemberStatisticalAsync();
        };
        param.Add("SuccessEvent", successAction);
        _navRegionManager.NavProductRegion("MaskHost_NoClose", "", "MemberBalanceManualMinView", "", "", param);
        System.Windows.Input.Mouse.Capture(null);
    }

    /// <summary>
    /// Time of the last press on the go-top button; ButtonUpMethod measures the hold length from
    /// it.
    /// </summary>
    private DateTime goTopButtonLastButtonDownTime = DateTime.Now;
    /// <summary>
    /// 按钮抬起逻辑
    /// </summary>
    private void ButtonUpMethod(MemberListView memberListView)
    {
        _currentView = memberListView;
        // Milliseconds the button was held. For example, a release 400 ms after the press takes
        // the long-press branch, 200 ms takes the short branch, and both scroll to the top.
        // Holding longer than 5000 ms does nothing.
        var stratDownTime = Math.Abs((DateTime.Now - goTopButtonLastButtonDownTime).TotalMilliseconds);

        // 超过5秒，什么也不做
        if (stratDownTime > 5000)
        {
            return;
        }
        else if (stratDownTime > 300)
        {
            _logger.Info("长按呼唤修改查询时间");
            GoTop();
        }
        else
        {
            _logger.Info("短按查询订单");
            GoTop();
        }
        // Resets the timestamp so the next release without a new press is measured from this
        // moment.
        goTopButtonLastButtonDownTime = DateTime.Now;
    }

    /// <summary>
    /// 滚动回顶部
    /// </summary>
    private void GoTop()
    {
        if (_currentView != null)
        {
            _currentView.leftverScroll.ScrollToTop();
            // After scrolling, selects the first loaded record; with an empty list this becomes
            // null.
            RecordsSelectedItem = Records?.FirstOrDefault();
        }
    }


    /// <summary>
    /// 按钮按下逻辑
    /// </summary>
    private void ButtonDownMethod(MemberListView view)
    {
        goTopButtonLastButtonDownTime = DateTime.Now;
    }

    /// <summary>
    /// 显示会员充值UI
    /// </summary>
    private void OnShowMemberRechargeMethod(Record record)
    {
        if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.memberRecharge))
        {
            return;
        }
        // Disabled members are stopped here with a warning toast before the recharge view opens.
        // The view finds the member by phone number.
        if (record.MemberStatus == (int)Member.Share.Enums.MemberStatus.Disabled)
        {
            Toast.Show(LocalizationHelper.GetString("UserDeactivatedUnableToRecharge"), MessageBoxImage.Warning);
            return;
        }

        var param = new NavigationParameters();
        param.Add("MemberPhone", record.Phone);
        _regionManager.RequestNavigate("MaskHost_NoClose", "MemberRechargeView", param);
    }

    /// <summary>
    /// 显示会员资料UI
    /// </summary>
    private void OnShowMemberBasicInfoViewMethod(Record record)
    {
        if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.memberDetail))
        {
            return;
        }
        // The detail view calls this after a successful edit, so the list reloads from page 1 with
        // filters reset.
        Action successAction = () =>
        {
            OnResetSearchMethod();
        };
        var param = new NavigationParameters();
        param.Add("Id", record.Id);
        param.Add("MemberNo", record.MemberNo);
        param.Add("LevelEnumDto", levelEnumDtos);
        param.Add("Action", successAction);
        // Opens in OverlayRegion rather than the mask host used by the other actions.
        _regionManager.RequestNavigate("OverlayRegion", "MemberBasicInfoView", param);
    }

    /// <summary>
    /// 新增会员
    /// 跳转到会员注册页面
    /// </summary>
    private void OnInsertMemberMethod()
    {
        if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.memberAdd))
        {
            return;
        }
        var param = new NavigationParameters();
        param.Add("Type", "InsertMember");
        _navRegionManager.NavProductRegion("MaskHost", "", "RegisterMemberTabView", "", "", param);
    }

    /// <summary>
    /// 拉滚动条加载更多
    /// </summary>
    private void OnloadMoreMemberMethod()
    {
        // Ignored during setup or while a load runs, once the final page has arrived, and while
        // the semaphore is held. Each of these cases prevents duplicate page requests from
        // repeated scroll events.
        if (_isInit)
        {
            return;
        }
        if (dataGone) return;
        if (_queryLock.CurrentCount == 0) return;

        LoadData();

    }

    private void ComboxSelectionChanged()
    {
        // Skipped during setup and during a reset so that changing several filters causes only one
        // query.
        if (_isInit || _isReset) return;
        _pageNum = 1;
        _localCachePageNum.Clear();
        Records.Clear();
        LoadData();
    }

    /// <summary>
    /// 重置查询方法
    /// </summary>
    private void OnResetSearchMethod()
    {
        // Does nothing before the first navigation has finished setup.
        if (_isInit)
        {
            return;
        }
        // Keeps the SearchText, SelectedLevel and SelectedStatus setters from each starting their
        // own reload; LoadData clears the flag in its finally block.
        _isReset = true;
        this.SearchText = "";
        if (MemberAllLevelList.IsNotNullAndEmpty())
        {
            this.SelectedLevel = MemberAllLevelList.First();
        }
        // Resets to the first status item, "all statuses" (9999). This differs from navigation
        // setup, which preselects the active status (1).
        this.SelectedStatus = MemberAllStatusList.First();
        _pageNum = 1;
        _localCachePageNum.Clear();
        Records.Clear();
        LoadData();
    }
    //查询
    private void OnSearchTextBoxEnterMethod()
    {
        if (_isInit)
        {
            return;
        }
        // Enter always restarts at page 1 with an empty list, even if the text is unchanged.
        _pageNum = 1;
        _localCachePageNum.Clear();
        Records.Clear();
        LoadData();
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    /// <returns></returns>
    private async Task LoadData()
    {
        // Returns at once if setup or another load is running. Otherwise it raises _isInit before
        // the first await, so calls arriving while this one is pending return early too.
        if (_isInit)
            return;

        _isInit = true;

        await _queryLock.WaitAsync();

        try
        {

            // 先去获取页码
            if (!_localCachePageNum.Any())
            {
                _pageNum = 1;
            }
            else
            {
                _pageNum = _localCachePageNum.Max() + 1;
            }

            MemberManageReq req = new MemberManageReq();
            req.Page_Number = _pageNum;
            req.Page_Size = _pageSize;
            req.PhoneOrNameOrNo = SearchText;

            // Index 0 is the "all levels" item, and 9999 is "all statuses"; either one leaves its
            // filter unset in the request.
            if (SelectedLevel != null && SelectedLevel.Index != 0)
            {
                req.Level = SelectedLevel.Index.ToString();
            }
            if (SelectedStatus != null && SelectedStatus.Index != 9999)
            {
                req.Status = SelectedStatus.Index.ToString();
            }
            var dtoResponse = await _memberService.GetMemberManageList(req, false);

            if (dtoResponse == null || !dtoResponse.Success || dtoResponse.Data == null)
            {
                _logger.Warn("获取会员列表异常：" + dtoResponse?.Message);
                // Only a failed first page switches to the empty state; a failed later page keeps
                // the rows already shown.
                if (_pageNum < 2)
                {
                    HasRecordData = false;
                    HasNoRecordData = true;
                }
            }
            else
            {
                var dto = JsonConvert.DeserializeObject<MemberManageDto>(dtoResponse.Data);
                // Null Records counts as non-empty here because null == 0 is false, so it reaches
                // AddRange.
                if (dto == null || dto.Records?.Count == 0)
                {
                    if (_pageNum < 2)
                    {
                        HasRecordData = false;
                        HasNoRecordData = true;
                    }
                }
                else
                {
                    Records.AddRange(dto.Records);
                    HasRecordData = true;
                    HasNoRecordData = false;
                }
                // A short page ends paging. For example, 7 records with page size 10 gives true.
                // When dto or its Records is null, the lifted comparison yields false, so paging
                // continues.
                dataGone = dto?.Records?.Count < _pageSize;

            }
            // The page is recorded even when the request failed, so the next scroll asks for the
            // following page number.
            _localCachePageNum.Add(_pageNum);
        }
        catch (Exception e)
        {
            _logger.Error(e, "会员查询数据报错:" + e.Message);
        }
        finally
        {
            // The lock is released first. _isInit stays raised for another 100 ms, which absorbs
            // scroll events fired while the new rows are being laid out.
            _queryLock.Release();
            await Task.Delay(100);
            _isInit = false;
            _isReset = false;
        }
    }
    private void MemberRegisterSuccess()
    {
        OnResetSearchMethod();
    }
    private void MemberRechargeSuccess()
    {
        OnResetSearchMethod();
        SetMemberStatisticalAsync();
    }

    /// <summary>
    /// 是否可以被导航到，被导航，重复导航
    /// </summary>
    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        // Returning false makes the Prism region create a new view and view-model instance on
        // every navigation instead of reusing this one.
        return false;
    }

    /// <summary>
    /// 当前页面从哪个页面跳转过来的，导航到之前，离开当前页面
    /// </summary>
    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        // Raises _isInit before clearing SearchText, so that setter does not start a reload while
        // the page is being left.
        this._pageNum = 1;
        this._isInit = true;
        _localCachePageNum.Clear();
        Records.Clear();
        this.SearchText = "";
        _eventAggregator.GetEvent<OnMemberRegisterSuccessEvent>().Unsubscribe(MemberRegisterSuccess);
        _eventAggregator.GetEvent<OnMemberRechargeSuccessEvent>().Unsubscribe(MemberRechargeSuccess);
    }

    /// <summary>
    /// 导航到的页面，导航之后加载页面
    /// </summary>
    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        // Steps run while _isInit is still raised, so the filter setters do nothing here.
        // SetMemberStatisticalAsync and InitEnumData are started without awaiting and may finish
        // after the first LoadData.
        this._pageNum = 1;

        UpdateCurrentMonthRange();

        SetMemberStatisticalAsync();
        InitMemberAllStatus();
        InitEnumData();
        // Lowering _isInit just before LoadData makes this the first query allowed to run.
        this.SearchText = "";
        _isInit = false;
        LoadData();
        IsShowRecharge = true;
    }
    private void InitMemberAllStatus()
    {
        // 初始化会员状态
        MemberAllStatusList = new ObservableCollection<CyEnumItem>()
        {
            new ()
            {
                // 9999 is the marker LoadData uses for "no status filter"; 1 and 2 are the status
                // codes MemberStatusOperator writes.
                Index = 9999,
                Name = LocalizationHelper.GetString("Member_List_AllStatus")
            },
            new ()
            {
                Index = 1,
                Name = LocalizationHelper.GetString("MemberActivate")
            },
            new ()
            {
                Index = 2,
                Name = LocalizationHelper.GetString("Member_List_Status_Disabled")
            },
        };
        // Preselects the active status, so the first page shows only enabled members.
        this.SelectedStatus = MemberAllStatusList.FirstOrDefault(a => a.Index == 1);
    }
    private void UpdateCurrentMonthRange()
    {
        var currentDate = DateTime.Now;
        int currentMonth = currentDate.Month;
        DateTime firstDayOfMonth = new DateTime(currentDate.Year, currentMonth, 1);
        // The last day is the first of the next month minus one day; for example, a 30-day month
        // gives 30. The range always starts on day 1, with localized month and day suffixes around
        // each number.
        DateTime lastDayOfMonth = new DateTime(currentDate.Year, currentMonth, 1).AddMonths(1).AddDays(-1);
        string monthRange = $"{currentMonth}{LocalizationHelper.GetString("Member_Month")}{firstDayOfMonth.Day}{LocalizationHelper.GetString("Member_Day")}-{currentMonth}{LocalizationHelper.GetString("Member_Month")}{lastDayOfMonth.Day}{LocalizationHelper.GetString("Member_Day")}";
        CurrentMonthRange = monthRange;
    }


    /// <summary>
    /// 会员统计
    /// </summary>
    private async Task SetMemberStatisticalAsync()
    {
        try
        {
            var response = await _memberService.MemberStatistical(false);
            if (response.Success && !string.IsNullOrEmpty(response.Data))
            {
                // The data may arrive as a quoted JSON string, so surrounding double quotes are
                // trimmed before deserializing. A null result is replaced by an empty statistics
                // object.
                string cleanedJson = response.Data.Trim('"');
                memberStatistical = JsonConvert.DeserializeObject<MemberStatisticalDto>(cleanedJson) ?? new MemberStatisticalDto();
            }

        }
        catch (Exception ex)
        {
            // Failures are only logged, and the previous statistics stay on screen.
            _logger.Error(ex, "会员统计数据异常");
            return;
        }

    }
}
