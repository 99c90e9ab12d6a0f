/*
 * Backs a coupon redemption statistics page as a Prism view model. It keeps one shared query
 * request built from a date range, channel and status pickers and a search box, and fills a paged
 * list of redemption records plus per-channel redeem, revoke and share figures. Navigating in
 * subscribes to order notifications and resets the filters, which starts a query; navigating away
 * clears the list and unsubscribes. Queries go through QueryMethod, which bumps a version counter
 * and reloads page one through LoadDataAsync, so answers to an older query are dropped. The
 * load-more command appends further pages, and row commands either revoke a redemption through
 * CouponService or publish an event that opens its order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Cashier.ApplicationLayer.Models.Coupon;
using Cashier.ApplicationLayer.Models.Coupon.Response;
using Cashier.Common.Base;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Http;
using Cashier.Common.Models.Member;
using Cashier.Common.Toast;
using Cashier.Infrastructure.Helper;
using Cashier.Main.Views.Statistics;
using Cashier.Model.Pay.Coupon;
using Cashier.Service.Pay.Coupon;
using Cashier.UI;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using HardwareDevice;
using Member.Share.Helper;
using Order.Core.Event;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using Toast = Cashier.UIPro.Prompt.Toast;

namespace Cashier.Main.ViewModels.Statistics;

/// <summary>
/// Prism calls OnNavigatedTo and OnNavigatedFrom around each visit through INavigationAware; all
/// page state lives in the fields below.
/// </summary>
public class CouponStatisticsViewModel : MiveDorViewModelBase, INavigationAware
{
    private readonly IRegionManager _regionManager;
    private readonly CouponService _couponService;
    private readonly IEventAggregator _ea;
    private readonly IDialogService _dialogService;
    /// <summary>
    /// True only while ResetSearchMethod assigns the three pickers, so their setters neither write
    /// filters nor query; the reset then issues a single query instead of three.
    /// </summary>
    private bool _isSilentUpdate;
    private DateType _datetime = DateType.Today;
    private DelegateCommandAsync<CouponStatisticsPageItem> _cancelcouponCommand;
    private DelegateCommandAsync<CouponStatisticsPageItem> _jumpToOrderCommand;
    private DelegateCommandAsync _loadMoreMemberCommand;
    private DelegateCommand<DateType?> _queryDetailCommand;
    private DelegateCommandAsync _queryCommand;
    private DelegateCommand _resetSearchCommand;
    /// <summary>
    /// Rows shown on the page; cleared by every new query and on leaving the page, and grown page
    /// by page by LoadDataAsync.
    /// </summary>
    private ObservableCollection<CouponStatisticsPageItem> _couponList = new();
    private string _searchText;
    /// <summary>
    /// Shared request object: picker setters write its channel and status filters,
    /// QueryDetailMethod writes its time range, and LoadDataAsync fills paging and search fields
    /// just before each call. ResetSearchMethod replaces it outright.
    /// </summary>
    private ClientGroupByStstsReq queryParm = new ClientGroupByStstsReq();

    public DelegateCommandAsync<CouponStatisticsPageItem> CancelCouponCommand
    {
        get => _cancelcouponCommand;
        set
        {
            // Skipping an equal value avoids a redundant PropertyChanged; the other setters below
            // follow the same pattern.
            if (Equals(_cancelcouponCommand, value))
            {
                return;
            }

            _cancelcouponCommand = value;
            RaisePropertyChanged();
        }
    }

    public DelegateCommandAsync<CouponStatisticsPageItem> JumpToOrderCommand
    {
        get => _jumpToOrderCommand;
        set
        {
            if (Equals(_jumpToOrderCommand, value))
            {
                return;
            }

            _jumpToOrderCommand = value;
            RaisePropertyChanged();
        }
    }

    public DelegateCommandAsync LoadMoreMemberCommand
    {
        get => _loadMoreMemberCommand;
        set
        {
            if (Equals(_loadMoreMemberCommand, value))
            {
                return;
            }

            _loadMoreMemberCommand = value;
            RaisePropertyChanged();
        }
    }

    public DelegateCommand<DateType?> QueryDetailCommand
    {
        get => _queryDetailCommand;
        set
        {
            if (Equals(_queryDetailCommand, value))
            {
                return;
            }

            _queryDetailCommand = value;
            RaisePropertyChanged();
        }
    }

    public DelegateCommandAsync QueryCommand
    {
        get => _queryCommand;
        set
        {
            if (Equals(_queryCommand, value))
            {
                return;
            }

            _queryCommand = value;
            RaisePropertyChanged();
        }
    }

    public DelegateCommand ResetSearchCommand
    {
        get => _resetSearchCommand;
        set
        {
            if (Equals(_resetSearchCommand, value))
            {
                return;
            }

            _resetSearchCommand = value;
            RaisePropertyChanged();
        }
    }

    public ObservableCollection<CouponStatisticsPageItem> CouponList
    {
        get => _couponList;
        set
        {
            if (Equals(_couponList, value))
            {
                return;
            }

            _couponList = value;
            RaisePropertyChanged();
        }
    }

    public string SearchText
    {
        get => _searchText;
        set
        {
            if (string.Equals(_searchText, value, StringComparison.Ordinal))
            {
                return;
            }

            _searchText = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Index values are sent as the verify status filter; the first entry is a placeholder label
    /// whose Index 0 means no status filter.
    /// </summary>
    private ObservableCollection<CyEnumItem> _verifyStatusList = new ObservableCollection<CyEnumItem>
    {
        new()
        {
            Index = 0,
            Name = "操作类型"
        },
        new()
        {
            Index = 1,
            Name = "核销"
        },
        new()
        {
            Index = 3,
            Name = "撤销"
        }
    };

    public ObservableCollection<CyEnumItem> VerifyStatusList
    {
        get => _verifyStatusList;
        set
        {
            if (Equals(_verifyStatusList, value))
            {
                return;
            }

            _verifyStatusList = value;
            RaisePropertyChanged();
        }
    }

    private CyEnumItem selectedVerifyStatus;

    public CyEnumItem SelectedVerifyStatus
    {
        get => selectedVerifyStatus;
        set
        {
            if (Equals(selectedVerifyStatus, value))
            {
                return;
            }

            selectedVerifyStatus = value;
            RaisePropertyChanged();
            if (!_isSilentUpdate)
            {
                // Index 0 clears the filter, 1 and 3 are sent as they are, and any other index
                // leaves the previous filter in place; the query then reloads page one with the
                // result.
                switch (value.Index)
                {
                    case 0:
                        queryParm.VerifyStatus = null;
                        break;
                    case 1:
                        queryParm.VerifyStatus = value.Index;
                        break;
                    case 3:
                        queryParm.VerifyStatus = value.Index;
                        break;
                }

                QueryMethod();
            }
        }
    }

    /// <summary>
    /// Index values are the channel codes used by the filter, by UpdateStatistics and by each row's
    /// display text; Index 0 is a placeholder meaning every channel.
    /// </summary>
    private ObservableCollection<CyEnumItem> _couponChannelList = new ObservableCollection<CyEnumItem>
    {
        new()
        {
            Index = 0,
            Name = "券来源"
        },
        new()
        {
            Index = 2,
            Name = "抖音"
        },
        new()
        {
            Index = 7,
            Name = "淘宝闪购"
        },
        new()
        {
            Index = 8,
            Name = "美团"
        }
    };

    public ObservableCollection<CyEnumItem> CouponChannelList
    {
        get => _couponChannelList;
        set
        {
            if (Equals(_couponChannelList, value))
            {
                return;
            }

            _couponChannelList = value;
            RaisePropertyChanged();
        }
    }

    private CyEnumItem selectedCouponChannel;

    public CyEnumItem SelectedCouponChannel
    {
        get => selectedCouponChannel;
        set
        {
            if (Equals(selectedCouponChannel, value))
            {
                return;
            }

            selectedCouponChannel = value;
            RaisePropertyChanged();
            if (!_isSilentUpdate)
            {
                // Same mapping as the status picker: 0 clears the channel filter, 2, 7 and 8 pass
                // through, and any other index keeps the old value.
                switch (value.Index)
                {
                    case 0:
                        queryParm.CouponChannel = null;
                        break;
                    case 2:
                        queryParm.CouponChannel = value.Index;
                        break;
                    case 7:
                        queryParm.CouponChannel = value.Index;
                        break;
                    case 8:
                        queryParm.CouponChannel = value.Index;
                        break;
                }

                QueryMethod();
            }
        }
    }

    /// <summary>
    /// Index picks which request field receives SearchText in LoadDataAsync: 0 the coupon name, 1
    /// the coupon code, 2 the order number.
    /// </summary>
    private ObservableCollection<CyEnumItem> _queryTypeList = new ObservableCollection<CyEnumItem>
    {
        new()
        {
            Index = 0,
            Name = "团购券名称"
        },
        new()
        {
            Index = 1,
            Name = "团购券码"
        },
        new()
        {
            Index = 2,
            Name = "订单号"
        }
    };

    public ObservableCollection<CyEnumItem> QueryTypeList
    {
        get => _queryTypeList;
        set
        {
            if (Equals(_queryTypeList, value))
            {
                return;
            }

            _queryTypeList = value;
            RaisePropertyChanged();
        }
    }

    private CyEnumItem selectedQueryType;

    public CyEnumItem SelectedQueryType
    {
        get => selectedQueryType;
        set
        {
            if (Equals(selectedQueryType, value))
            {
                return;
            }

            selectedQueryType = value;
            RaisePropertyChanged();
            // The query type only matters when there is text to search, so with an empty box
            // changing it does not reload.
            if (!_isSilentUpdate && !string.IsNullOrEmpty(SearchText))
            {
                QueryMethod();
            }
        }
    }

    // 页大小
    private const int PageSize = 20;

    #region 私有字段

    /// <summary>
    /// Next page number to request; QueryMethod resets it to 1 and LoadDataAsync increments it
    /// after each non-empty page.
    /// </summary>
    private int _currentPage = 1;

    private bool _isLoading;

    private bool _hasMoreData = true;

    /// <summary>
    /// Incremented by each QueryMethod call. A load captures it at the start and abandons its work
    /// if it has changed after an await, so a slow earlier query cannot add stale rows or clear
    /// IsLoading for a newer one.
    /// </summary>
    private int _loadVersion;

    #endregion

    #region 属性

    /// <summary>
    /// Busy flag for the view; LoadMoreMemberMethod refuses to start while it is set.
    /// </summary>
    public bool IsLoading
    {
        get => _isLoading;
        private set
        {
            if (_isLoading == value)
            {
                return;
            }

            SetProperty(ref _isLoading, value);
        }
    }

    /// <summary>
    /// Whether another page may exist; it becomes false after a short or empty page, a failed
    /// response or an exception.
    /// </summary>
    public bool HasMoreData
    {
        get => _hasMoreData;
        private set
        {
            if (_hasMoreData == value)
            {
                return;
            }

            SetProperty(ref _hasMoreData, value);
        }
    }

    private string _useCount_MeiTuan;

    /// <summary>
    /// Redemption count of channel 8 as text, filled by UpdateStatistics; the _MeiTuan, _DouYin and
    /// _Taobao triples hold channels 8, 2 and 7 respectively.
    /// </summary>
    public string UseCount_MeiTuan
    {
        get => _useCount_MeiTuan;
        set
        {
            if (string.Equals(_useCount_MeiTuan, value, StringComparison.Ordinal))
            {
                return;
            }

            _useCount_MeiTuan = value;
            RaisePropertyChanged();
        }
    }

    private string _cancelUseCount_MeiTuan;

    public string CancelUseCount_MeiTuan
    {
        get => _cancelUseCount_MeiTuan;
        set
        {
            if (string.Equals(_cancelUseCount_MeiTuan, value, StringComparison.Ordinal))
            {
                return;
            }

            _cancelUseCount_MeiTuan = value;
            RaisePropertyChanged();
        }
    }

    private string _proportion_MeiTuan;

    /// <summary>
    /// Percentage share of channel 8 among the three channels' redemption counts, with up to two
    /// decimals.
    /// </summary>
    public string Proportion_MeiTuan
    {
        get => _proportion_MeiTuan;
        set
        {
            if (string.Equals(_proportion_MeiTuan, value, StringComparison.Ordinal))
            {
                return;
            }

            _proportion_MeiTuan = value;
            RaisePropertyChanged();
        }
    }

    private string _useCount_DouYin;

    public string UseCount_DouYin
    {
        get => _useCount_DouYin;
        set
        {
            if (string.Equals(_useCount_DouYin, value, StringComparison.Ordinal))
            {
                return;
            }

            _useCount_DouYin = value;
            RaisePropertyChanged();
        }
    }

    private string _cancelUseCount_DouYin;

    public string CancelUseCount_DouYin
    {
        get => _cancelUseCount_DouYin;
        set
        {
            if (string.Equals(_cancelUseCount_DouYin, value, StringComparison.Ordinal))
            {
                return;
            }

            _cancelUseCount_DouYin = value;
            RaisePropertyChanged();
        }
    }

    private string _proportion_DouYin;

    public string Proportion_DouYin
    {
        get => _proportion_DouYin;
        set
        {
            if (string.Equals(_proportion_DouYin, value, StringComparison.Ordinal))
            {
                return;
            }

            _proportion_DouYin = value;
            RaisePropertyChanged();
        }
    }

    private string _useCount_Taobao;

    public string UseCount_Taobao
    {
        get => _useCount_Taobao;
        set
        {
            if (string.Equals(_useCount_Taobao, value, StringComparison.Ordinal))
            {
                return;
            }

            _useCount_Taobao = value;
            RaisePropertyChanged();
        }
    }

    private string _cancelUseCount_Taobao;

    public string CancelUseCount_Taobao
    {
        get => _cancelUseCount_Taobao;
        set
        {
            if (string.Equals(_cancelUseCount_Taobao, value, StringComparison.Ordinal))
            {
                return;
            }

            _cancelUseCount_Taobao = value;
            RaisePropertyChanged();
        }
    }

    private string _proportion_Taobao;

    public string Proportion_Taobao
    {
        get => _proportion_Taobao;
        set
        {
            if (string.Equals(_proportion_Taobao, value, StringComparison.Ordinal))
            {
                return;
            }

            _proportion_Taobao = value;
            RaisePropertyChanged();
        }
    }

    private string _dateTitle;

    /// <summary>
    /// Text for the selected range, built by QueryDetailMethod from the request's begin and end
    /// times.
    /// </summary>
    public string DateTitle
    {
        get => _dateTitle;
        set
        {
            if (string.Equals(_dateTitle, value, StringComparison.Ordinal))
            {
                return;
            }

            _dateTitle = value;
            RaisePropertyChanged();
        }
    }

    #endregion

    public CouponStatisticsViewModel(IRegionManager regionManager,
        CouponService couponService,
        IEventAggregator ea,
        IDialogService dialogService) : base(null)
    {
        _regionManager = regionManager;
        _couponService = couponService;
        _dialogService = dialogService;
        _ea = ea;
        // Commands are created before the view binds, so the bindings see them; row items later
        // reuse the same command instances.
        InitCommand();
    }

    #region 初始化

    /// <summary>
    ///     初始化Command命令
    /// </summary>
    private void InitCommand()
    {
        QueryDetailCommand = new DelegateCommand<DateType?>(QueryDetailMethod);
        QueryCommand = new DelegateCommandAsync(QueryMethod);
        ResetSearchCommand = new DelegateCommand(ResetSearchMethod);
        LoadMoreMemberCommand = new DelegateCommandAsync(LoadMoreMemberMethod);
        // LoadDataAsync hands these two instances to every row, so a row button runs the method
        // here with its own row as the parameter.
        CancelCouponCommand = new DelegateCommandAsync<CouponStatisticsPageItem>(CancelCouponMethod);
        JumpToOrderCommand = new DelegateCommandAsync<CouponStatisticsPageItem>(JumpToOrderMethod);
    }

    #endregion

    #region 实现接口

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        // Subscribed on each visit and removed in OnNavigatedFrom, so handlers do not pile up
        // across visits; the reset then loads today's data.
        _ea.GetEvent<AfterOrderNotifyEvent>().Subscribe(AfterOrderNotifyMethod);
        ResetSearchMethod();
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        // A return visit starts empty until the reset's query fills the list again.
        CouponList.Clear();
        _ea.GetEvent<AfterOrderNotifyEvent>().Unsubscribe(AfterOrderNotifyMethod);
    }

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        // Returning false makes Prism create a new view and view model for each navigation instead
        // of reusing this one.
        return false;
    }

    private void AfterOrderNotifyMethod(string obj)
    {
        // Any order notification reloads from page one with the current filters; the payload is
        // ignored.
        QueryMethod();
    }

    #endregion

    #region 方法

    /// <summary>
    ///     外部调用，查询团购券核销列表
    /// </summary>
    private async Task QueryMethod()
    {
        // Bumping the version first invalidates any load still in flight, before the list is
        // cleared and page one requested.
        _loadVersion++;
        _currentPage = 1;
        _hasMoreData = true;
        // 查询前清空数据
        CouponList.Clear();
        // 加载第一页
        await LoadDataAsync(false);
    }

    private async Task LoadMoreMemberMethod()
    {
        // 如果正在加载或已加载所有数据，则不再触发加载
        if (IsLoading || !HasMoreData)
        {
            return;
        }

        // Appends the page at _currentPage; the guard above keeps a second scroll trigger from
        // requesting the same page twice.
        await LoadDataAsync(true);
    }

    private async Task LoadDataAsync(bool isLoadMore)
    {
        // Captured so that each await below can tell whether a newer query started in the
        // meantime.
        var version = _loadVersion;
        IsLoading = true;
        try
        {
            // Paging and all three search fields are reset on each call, then only the field
            // chosen by SelectedQueryType gets SearchText, so switching from name to code leaves
            // no old name in the request. With no query type selected, none is set.
            queryParm.PageNum = _currentPage;
            queryParm.PageSize = PageSize;
            queryParm.CouponName = "";
            queryParm.CouponNo = "";
            queryParm.OrderNo = "";
            switch (SelectedQueryType?.Index)
            {
                case 0:
                    queryParm.CouponName = SearchText;
                    break;
                case 1:
                    queryParm.CouponNo = SearchText;
                    break;
                case 2:
                    queryParm.OrderNo = SearchText;
                    break;
            }

            // The statistics request carries only the time range, so the per-channel figures cover
            // every redemption in the range whatever the channel, status and text filters are.
            var queryGroupByChannelparm = new ClientGroupByStstsReq
            {
                BeginTime = queryParm.BeginTime,
                EndTime = queryParm.EndTime
            };
            var response = await _couponService.QueryGroupStatistic(queryGroupByChannelparm);
            // Stale answer: a newer query owns the list and counters now, so nothing is written.
            if (version != _loadVersion)
            {
                return;
            }
            // If the statistics call fails, the previous figures stay and the record list is still
            // requested.
            if (response.Success && response.ActualData != null)
            {
                var data = response.ActualData;
                ChannelStatBean[] channelStatList = data.ChannelStatList;
                UpdateStatistics(channelStatList);
            }

            var result = await _couponService.QueryGroupByList(queryParm);
            if (version != _loadVersion)
            {
                return;
            }
            // A null or failed result, missing records or an empty page each end paging by marking
            // no more data.
            if (result?.Success == true)
            {
                if (result.ActualData?.Records != null)
                {
                    CouponVerifyInfoBean[]? resultData = result.ActualData.Records;
                    if (resultData.Any())
                    {
                        foreach (var info in resultData)
                        {
                            var newItem = new CouponStatisticsPageItem
                            {
                                ActAmt = info.ActAmt,
                                CancelStatus = info.CancelStatus,
                                CouponChannel = info.CouponChannel,
                                CouponName = info.CouponName,
                                CouponNo = info.CouponNo,
                                CouponType = info.CouponType,
                                OrderNo = info.OrderNo,
                                OrgAmt = info.OrgAmt,
                                RevokeTime = info.RevokeTime,
                                VerifyNo = info.VerifyNo,
                                VerifyStatus = info.VerifyStatus,
                                VerifyTime = info.VerifyTime,
                                CancelCouponCommand = CancelCouponCommand,
                                JumpToOrderCommand = JumpToOrderCommand
                            };
                            // The display text is channel name, then " - ", then coupon type; for
                            // example CouponChannel 5 with CouponType 3 gives "未知 - 次卡", since 5
                            // has no case.
                            var _couponChannel = "未知";
                            switch (info.CouponChannel)
                            {
                                case 2:
                                    _couponChannel = "抖音";
                                    break;
                                case 7:
                                    _couponChannel = "淘宝";
                                    break;
                                case 8:
                                    _couponChannel = "美团";
                                    break;
                            }

                            var _couponType = info.CouponType switch
                            {
                                1 => "团购券",
                                2 => "代金券",
                                3 => "次卡",
                                _ => "未知"
                            };

                            newItem.CouponType_Display = _couponChannel + " - " + _couponType;

                            CouponList.Add(newItem);
                        }

                        // A full page suggests more may follow. With PageSize 20, a page of 20
                        // advances the counter and keeps loading enabled, while a page of 13
                        // advances it but stops further loads.
                        _currentPage++;
                        _hasMoreData = resultData.Count() >= PageSize;
                    }
                    else
                    {
                        _hasMoreData = false;
                    }
                }
                else
                {
                    _hasMoreData = false;
                }
            }
            else
            {
                _hasMoreData = false;
            }
        }
        catch (Exception ex)
        {
            // An exception from a superseded query is swallowed silently; only the current query
            // shows the toast and stops paging.
            if (version != _loadVersion)
            {
                return;
            }

            Toast.Show("加载数据时发生网络错误");
            _hasMoreData = false;
        }
        finally
        {
            // Only the current load clears the busy flag, since a newer load has already set it
            // and is still running.
            if (version == _loadVersion)
            {
                IsLoading = false;
            }
        }
    }

    /// <summary>
    /// Fills the three channel triples from the statistics response, then computes each channel's
    /// share of the summed redemption counts. For example, counts of 3 for channel 2, 5 for channel
    /// 8 and 2 for channel 7 give a total of 10 and shares "30", "50" and "20"; counts of 1, 2 and
    /// 0 give "33.33", "66.67" and "0".
    /// </summary>
    private void UpdateStatistics(ChannelStatBean[] data)
    {
        var count_DouYin = 0;
        // A channel missing from the response shows zeros and adds 0 to the total.
        var _DouYin = data.FirstOrDefault(q => q.ChannelType == 2);
        if (_DouYin != null)
        {
            UseCount_DouYin = _DouYin.VerifyNum.ToString();
            CancelUseCount_DouYin = _DouYin.RevokeNum.ToString();
            // The count is parsed back from the text just set, with 0 when it does not parse.
            count_DouYin = UseCount_DouYin.ToInt(0);
        }
        else
        {
            UseCount_DouYin = "0";
            CancelUseCount_DouYin = "0";
            Proportion_DouYin = "0";
        }

        var count_Meituan = 0;
        var _Meituan = data.FirstOrDefault(q => q.ChannelType == 8);
        if (_Meituan != null)
        {
            UseCount_MeiTuan = _Meituan.VerifyNum.ToString();
            CancelUseCount_MeiTuan = _Meituan.RevokeNum.ToString();
            count_Meituan = UseCount_MeiTuan.ToInt(0);
        }
        else
        {
            UseCount_MeiTuan = "0";
            CancelUseCount_MeiTuan = "0";
            Proportion_MeiTuan = "0";
        }

        var count_Taobao = 0;
        var _Taobao = data.FirstOrDefault(q => q.ChannelType == 7);
        if (_Taobao != null)
        {
            UseCount_Taobao = _Taobao.VerifyNum.ToString();
            CancelUseCount_Taobao = _Taobao.RevokeNum.ToString();
            count_Taobao = UseCount_Taobao.ToInt(0);
        }
        else
        {
            UseCount_Taobao = "0";
            CancelUseCount_Taobao = "0";
            Proportion_Taobao = "0";
        }

        // Shares cover only these three channels; each division runs only when that channel's
        // count is positive, which also makes total positive.
        var total = count_DouYin + count_Meituan + count_Taobao;
        if (count_DouYin > 0)
        {
            var ratio = count_DouYin.ToDecimal() / total.ToDecimal() * 100;
            Proportion_DouYin = ratio.ToString("0.##");
        }
        else
        {
            Proportion_DouYin = "0";
        }

        if (count_Meituan > 0)
        {
            var ratio = count_Meituan.ToDecimal() / total.ToDecimal() * 100;
            Proportion_MeiTuan = ratio.ToString("0.##");
        }
        else
        {
            Proportion_MeiTuan = "0";
        }

        if (count_Taobao > 0)
        {
            var ratio = count_Taobao.ToDecimal() / total.ToDecimal() * 100;
            Proportion_Taobao = ratio.ToString("0.##");
        }
        else
        {
            Proportion_Taobao = "0";
        }
    }

    /// <summary>
    ///     外部调用，撤销
    /// </summary>
    private async Task CancelCouponMethod(CouponStatisticsPageItem item)
    {
        // Only redemptions without an order number are revoked here; ones attached to a paid order
        // send the user to the order page instead.
        if (string.IsNullOrEmpty(item.OrderNo))
        {
            // Anything but a true result from the dialog ends here with no request sent.
            var result = CyMessageBox.Show($"确认撤销{item.CouponName}？", $"撤销后，顾客将收到{1}张新的券码", "确认撤销");
            if (result == true)
            {
                LoadingWindowHelper.ShowLoading("");
                // A single cancel entry, keyed by the row's VerifyNo.
                var request = new CouponCancelRequest
                {
                    CancelList = new List<CouponCancelItem>
                    {
                        new()
                        {
                            VerifyNo = item.VerifyNo
                        }
                    }
                };
                var response = await _couponService.CouponCancelUse(request);
                // A call counts as answered only when its result list is non-empty; otherwise the
                // loading window closes and the service message, if any, follows the failure text.
                if (response != null && response.Success && response.ActualData != null &&
                    response.ActualData.CancelUseReBeanList.IsNotNullAndEmpty())
                {
                    // The list reloads before the outcome toast, while the loading window is still
                    // shown.
                    await QueryMethod();
                    // Wrapping the publish means an exception from a subscriber cannot stop the
                    // loading window from closing or the toast from showing.
                    try
                    {
                        _ea.GetEvent<OrderFlowChangeEvent>().Publish();
                    }
                    catch (Exception)
                    {
                    }

                    // An entry with result code "01" shows the success toast; otherwise the
                    // message of the first entry with code "02" is shown.
                    var resultItem = response.ActualData.CancelUseReBeanList.FirstOrDefault(q => q.ResultCode == "01");
                    LoadingWindowHelper.CloseLoading();
                    if (resultItem != null)
                    {
                        Toast.Show("撤销成功", IconTypeEnum.Success);
                    }
                    else
                    {
                        Toast.Show(
                            response.ActualData.CancelUseReBeanList.FirstOrDefault(q => q.ResultCode == "02")
                                .ResultMsg);
                    }
                }
                else
                {
                    LoadingWindowHelper.CloseLoading();
                    Toast.Show("撤销失败." + response?.Message);
                }
            }
        }
        else
        {
            var result = CyMessageBox.Show_WarningModel("订单已支付，无法直接撤销", $"请前往【订单】中，撤销对应的支付明细", "前往处理");
            if (result)
            {
                // Same path as the row's own order button.
                JumpToOrderMethod(item);
            }
        }
    }

    /// <summary>
    ///     外部调用，查看订单
    /// </summary>
    private async Task JumpToOrderMethod(CouponStatisticsPageItem item)
    {
        // Publishes the row's order number for the order page; the first two tuple values are
        // passed as shown.
        _ea.GetEvent<SwitchOrderEvent>().Publish((0, null, item.OrderNo));
    }

    /// <summary>
    ///     外部调用，重置查询条件
    /// </summary>
    private void ResetSearchMethod()
    {
        // Restores today's range, an empty search and the first, placeholder entry of each picker,
        // then runs one query. The new request is created before the pickers are set, and because
        // the setters run silently they write no filters into it.
        CouponList.Clear();
        queryParm = new ClientGroupByStstsReq();
        queryParm.PageNum = 1;
        queryParm.PageSize = PageSize;
        SearchText = "";
        // Begin and end are today's date with fixed start-of-day and end-of-day times.
        queryParm.BeginTime = DateTime.Now.ToString("yyyy-MM-dd 00:00:00");
        queryParm.EndTime = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");
        // Cleared in finally, so an exception from a setter cannot leave the pickers permanently
        // silent.
        _isSilentUpdate = true;
        try
        {
            SelectedQueryType = QueryTypeList.First();
            SelectedCouponChannel = CouponChannelList.First();
            SelectedVerifyStatus = VerifyStatusList.First();
        }
        finally
        {
            _isSilentUpdate = false;
        }

        QueryMethod();
    }

    /// <summary>
    ///     外部调用，选择自定义查询时间
    /// </summary>
    private void QueryDetailMethod(DateType? dateType)
    {
        // Presets set both ends of the range; a null dateType changes nothing but still refreshes
        // the title and reloads.
        ButtonResult drResult = 0;
        if (dateType != null)
        {
            switch (dateType.Value)
            {
                case DateType.Today:
                    queryParm.BeginTime = DateTime.Now.ToString("yyyy-MM-dd 00:00:00");
                    queryParm.EndTime = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");
                    break;
                case DateType.Yesterday:
                    queryParm.BeginTime = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd 00:00:00");
                    queryParm.EndTime = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd 23:59:59");
                    break;
                case DateType.InThePastSevenDays:
                    // Seven days back at midnight through the end of today: on the 10th this
                    // covers the 3rd 00:00:00 to the 10th 23:59:59.
                    queryParm.BeginTime = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd 00:00:00");
                    queryParm.EndTime = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");
                    break;
                case DateType.InThePastThirtyDays:
                    queryParm.BeginTime = DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd 00:00:00");
                    queryParm.EndTime = DateTime.Now.ToString("yyyy-MM-dd 23:59:59");
                    break;
                case DateType.Custom:
                {
                    // The dialog is seeded with the current range; the callback writes the chosen
                    // range only on OK, so cancelling keeps the previous one.
                    var dialogParameters = new DialogParameters
                    {
                        { "start", queryParm.BeginTime },
                        { "end", queryParm.EndTime },
                        { "IsFristTextBlock", true }
                    };

                    drResult = ButtonResult.None;
                    _dialogService.ShowDialog("SelectedDateTimeView",
#pragma warning disable CS0618
                        (IDialogParameters)dialogParameters,
#pragma warning restore CS0618
                        dr =>
                        {
                            drResult = dr.Result;
                            if (dr.Result == ButtonResult.OK)
                            {
                                var resultStart = dr.Parameters.GetValue<DateTime>("start");
                                var resultEnd = dr.Parameters.GetValue<DateTime>("end");
                                // Unlike the presets, a custom range keeps the hour, minute and
                                // second picked in the dialog.
                                queryParm.BeginTime = resultStart.ToString("yyyy-MM-dd HH:mm:ss");
                                queryParm.EndTime = resultEnd.ToString("yyyy-MM-dd HH:mm:ss");
                            }
                        });
                    break;
                }
            }
        }

        // The title update and reload run on every call, including a cancelled custom dialog.
        DateTitle = queryParm.BeginTime.ConvertStringToData() + " 至 " + queryParm.EndTime.ConvertStringToData();
        QueryMethod();
    }

    #endregion
}
