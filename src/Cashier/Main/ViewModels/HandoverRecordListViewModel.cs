/*
 * Lists shift handover records for a chosen date range, a page at a time, and reprints the
 * handover slip of any record. Picking a range in OnSelectDateRange, either a preset or the custom
 * dialog, fills _startTime and _endTime, updates the displayed range text and calls QueryMethod.
 * QueryMethod reloads page one through LoadData, and OnLoadMoreData then appends later pages while
 * HasMoreItems is true. The two print flags arrive as navigation parameters, and OnNavigatedTo
 * runs the Yesterday preset, so _timeRange is set before the custom dialog reads it. All reprints
 * go through RePrintHandover, which passes the record ID to a PrintShift built over the injected
 * printer service.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Extens;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces;
using Cashier.Main.Business.Shift;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.NFC;
using Cashier.Main.Views.NavigationBar;
using Cashier.Service.Shift;
using Cashier.Service.Sys;
using Cashier.Service.Sys.Setting;
using Cashier.UI.Controls;
using Cashier.UI.Manage;
using Infrastructure;
using Infrastructure.Enums;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Printer.Core;
using Printer.Core.Interface;
using Product.Core.Events;
using Shared.Language;
using Shared.Language.Helper;
using Shared.Model;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows.Input;

namespace Cashier.Main.ViewModels
{
    public class HandoverRecordListViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly IRegionManager _regionManager;
        private readonly IDialogService _dialogService;
        private readonly IPrinterModulsService _printerModulsService;
        private readonly PrintShift _printShift;
        /// <summary>
        /// Created directly rather than injected; it is LoadData's only source of records.
        /// </summary>
        private readonly ShiftService _shiftService = new ShiftService();
        
        // 添加防抖动相关的字段
        private DateTime _lastLoadTime = DateTime.MinValue;
        /// <summary>
        /// Minimum gap between two load-more requests: a second request 300 ms after the first is
        /// ignored, while one at 600 ms is served.
        /// </summary>
        private readonly TimeSpan _loadThrottleTime = TimeSpan.FromMilliseconds(500);

        private string _startTime;
        private string _endTime;
        /// <summary>
        /// Last applied range as a pair of start and end strings; the custom dialog receives it so
        /// it opens on the current range.
        /// </summary>
        private Tuple<string, string> _timeRange;
        
        #region 交班配置参数

        /// <summary>
        /// 【交班接班设置-班次交接】中配置的交班打印信息的参数标记
        /// </summary>
        public bool IsPrintGoodsDetail;

        /// <summary>
        /// 【交班接班设置-班次交接】中配置的交班打印信息的参数标记
        /// </summary>
        public bool IsPrintCategoryDetail;

        #endregion

        /// <summary>
        /// 返回查询页面
        /// </summary>
        private ICommand _backCommand;
        public ICommand BackCommand
        {
            get => _backCommand;
            set
            {
                if (Equals(_backCommand, value))
                    return;
                _backCommand = value;
                OnPropertyChanged(nameof(BackCommand));
            }
        }

        /// <summary>
        /// 重打小票命令
        /// </summary>
        private DelegateCommand<PosShiftLog> _recordPrintCommand;
        public DelegateCommand<PosShiftLog> RecordPrintCommand
        {
            get => _recordPrintCommand;
            set
            {
                if (Equals(_recordPrintCommand, value))
                    return;
                _recordPrintCommand = value;
                OnPropertyChanged(nameof(RecordPrintCommand));
            }
        }

        /// <summary>
        /// 加载更多命令
        /// </summary>
        private DelegateCommand _loadMoreDataCommand;
        
        /// <summary>
        /// 加载更多命令
        /// </summary>
        public DelegateCommand LoadMoreDataCommand => _loadMoreDataCommand ??= new DelegateCommand(OnLoadMoreData);

        /// <summary>
        /// 时间范围查询条件描述
        /// </summary>
        private string _searchTimeStr;
        public string SearchTimeStr
        {
            get => _searchTimeStr;
            set
            {
                if (string.Equals(_searchTimeStr, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _searchTimeStr, value);
            }
        }

        /// <summary>
        /// 获取交班记录数据
        /// </summary>
        private ObservableCollection<PosShiftLog> _handoverRecordItems;
        public ObservableCollection<PosShiftLog> HandoverRecordItems
        {
            get
            {
                // Created on first read, so the getter never returns null and LoadData can append
                // to it even before a fresh query has replaced it.
                if (_handoverRecordItems == null)
                {
                    _handoverRecordItems = new ObservableCollection<PosShiftLog>();
                }
                return _handoverRecordItems;
            }
            set
            {
                if (Equals(_handoverRecordItems, value))
                    return;
                SetProperty(ref _handoverRecordItems, value);
                // Notifying LoadMoreDataCommand as well makes bindings that use the command
                // re-read it whenever the list instance changes.
                OnPropertyChanged(nameof(LoadMoreDataCommand));
            }
        }

        /// <summary>
        /// 是否还有更多数据
        /// </summary>
        private bool _hasMoreItems;
        public bool HasMoreItems
        {
            get => _hasMoreItems;
            set 
            {
                if (_hasMoreItems == value)
                    return;
                SetProperty(ref _hasMoreItems, value);
                OnPropertyChanged(nameof(LoadMoreDataCommand));
            }
        }

        /// <summary>
        /// 选择日期范围命令
        /// </summary>
        private ICommand selectDateRangeCommand;

        public ICommand SelectDateRangeCommand
        {
            get
            {
                return selectDateRangeCommand ??= new DelegateCommand<DateType?>(OnSelectDateRange);
            }
        }

        /// <summary>
        /// A null selection is ignored. For Custom, Prism's ShowDialog is modal, so by the time
        /// drResult is checked the callback has already stored the result and, on OK, the new
        /// times. Presets are resolved by DateTimeUtilsHelper. In both cases the display text and
        /// _timeRange are updated before the list reloads from page one.
        /// </summary>
        private async void OnSelectDateRange(DateType? dateType)
        {
            if (dateType == null)
                return;

            if (dateType == DateType.Custom)
            {
                DialogParameters parameters = new DialogParameters();
                parameters.Add("start", _timeRange.Item1);
                parameters.Add("end", _timeRange.Item2);
                var drResult = ButtonResult.None;
                _dialogService.ShowDialog("SelectedDateTimeView", parameters, dr =>
                {
                    drResult = dr.Result;
                    if (dr.Result == ButtonResult.OK)
                    {
                        _startTime = dr.Parameters.GetValue<DateTime>("start").ToFormattedDateTimeString();
                        _endTime = dr.Parameters.GetValue<DateTime>("end").ToFormattedDateTimeString();
                    }
                });
                // Cancelling or closing the dialog leaves drResult other than OK, so no query runs
                // and the previous range stays in force.
                if (drResult != ButtonResult.OK)
                    return;
            }
            else
            {
                var (start, end) = DateTimeUtilsHelper.GetStartToEndTime(dateType);
                _startTime = start.ToFormattedDateTimeString();
                _endTime = end.ToFormattedDateTimeString();
            }

            SearchTimeStr = $"{CommonBusinessMethods.ConvertStringToLocalizeDate(_startTime)} {LocalizationHelper.GetString("To")} {CommonBusinessMethods.ConvertStringToLocalizeDate(_endTime)}";
            // Saved so that the next custom dialog opens on this range.
            _timeRange = new Tuple<string, string>(_startTime, _endTime);
            
            QueryMethod();
        }

        /// <summary>
        /// 只打印交班明细命令
        /// </summary>
        private ICommand onlyPrintShiftCmd;
        public ICommand OnlyPrintShiftCmd => onlyPrintShiftCmd ??= new DelegateCommand<PosShiftLog>(OnOnlyPrintShift);

        /// <summary>
        /// Reprints with both detail switches off.
        /// </summary>
        private void OnOnlyPrintShift(PosShiftLog item)
        {
            RePrintHandover(item, false, false);
        }

        /// <summary>
        /// 打印交班明细报表命令
        /// </summary>
        private ICommand printFoodDetailCmd;
        public ICommand PrintFoodDetailCmd => printFoodDetailCmd ??= new DelegateCommand<PosShiftLog>(OnPrintFoodDetail);

        /// <summary>
        /// Reprints with goods detail on and category detail off.
        /// </summary>
        private void OnPrintFoodDetail(PosShiftLog item)
        {
            RePrintHandover(item, true, false);
        }

        /// <summary>
        /// printType and printCategoty go straight to PrintShift.Print as the goods-detail and
        /// category-detail switches, with isReprint set. Any mouse capture held by a control is
        /// released before printing starts.
        /// </summary>
        private void RePrintHandover(PosShiftLog item, bool printType, bool printCategoty)
        {
            System.Windows.Input.Mouse.Capture(null);
            _printShift.Print(item.ID, printType, printCategoty, isReprint: true);
        }

        public HandoverRecordListViewModel(IRegionManager regionManager,
                                                IDialogService dialogService,
                                                IPrinterModulsService printerModulsService) : base(regionManager)
        {
            _regionManager = regionManager;
            _dialogService = dialogService;
            _printerModulsService= printerModulsService;
            // Shares the injected printer service, so reprints use the same printer modules as the
            // rest of the app.
            _printShift = new PrintShift(_printerModulsService);
            BackCommand = new DelegateCommand(Back);
            RecordPrintCommand = new DelegateCommand<PosShiftLog>(RecordPrint);
        }

        private void Back()
        {
            // Empties MainSecondRegion, which closes this page together with anything else shown
            // in that region.
            _regionManager.Regions["MainSecondRegion"].RemoveAll();
        }

        /// <summary>
        /// Uses the flags received in OnNavigatedTo, so the reprint follows the handover settings
        /// page; both flags stay false if they were never passed.
        /// </summary>
        private void RecordPrint(PosShiftLog item)
        {
            RePrintHandover(item, this.IsPrintGoodsDetail, this.IsPrintCategoryDetail);
        }

        /// <summary>
        /// 加载更多数据
        /// </summary>
        public void OnLoadMoreData()
        {
            // 防抖动处理
            if (DateTime.Now - _lastLoadTime < _loadThrottleTime)
            {
                return;
            }
            // The timestamp is updated before HasMoreItems is checked, so even a request that
            // loads nothing restarts the 500 ms window.
            _lastLoadTime = DateTime.Now;
            
            if (HasMoreItems)
            {
                // The page number is advanced before loading because LoadData reads pageNum to
                // choose which block to fetch.
                pageNum++;
                LoadData(isLoadMore: true);
            }
        }

        /// <summary>
        /// 1-based page index shared by QueryMethod, OnLoadMoreData and LoadData; it is reset to 1
        /// on every fresh query.
        /// </summary>
        private int pageNum = 1;
        /// <summary>
        /// Rows per request, and also the threshold that decides HasMoreItems.
        /// </summary>
        private int pageSize = 10;
        private void QueryMethod()
        {
            pageNum = 1;
            LoadData(isLoadMore: false);
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="isLoadMore">是否是加载更多</param>
        private void LoadData(bool isLoadMore = false)
        {
            // A fresh query replaces the collection and a load-more appends to it. HasMoreItems is
            // true only when a full page came back: with pageSize 10, 10 rows keep it true and 7
            // rows turn it false. If the last page held exactly 10 rows, the next request returns
            // 0, adds nothing and turns it false. A null result changes nothing, and an exception
            // is logged and swallowed, so the list keeps its previous content.
            try
            {
                if (!isLoadMore)
                {
                    pageNum = 1;
                }

                var result = _shiftService.GetShiftLogs(_startTime, _endTime, pageNum, pageSize);
                if (result != null)
                {
                    HasMoreItems = result.Count == pageSize;
                    if (isLoadMore)
                    {
                        HandoverRecordItems.AddRange(result);
                    }
                    else
                    {
                        // A new instance is assigned instead of clearing the old one, so the
                        // setter raises change notifications for both the list and
                        // LoadMoreDataCommand.
                        HandoverRecordItems = new ObservableCollection<PosShiftLog>(result);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "获取【交班记录】数据失败");
            }
        }

        private bool isFristTextBlock;

        public bool IsFristTextBlock
        {
            get => isFristTextBlock;
            set
            {
                if (isFristTextBlock == value)
                    return;
                SetProperty(ref isFristTextBlock, value);
            }
        }

        /// <summary>
        /// 自定义选择的开始时间
        /// </summary>
        private DateTime customSelectStartTime;

        public DateTime CustomSelectStartTime
        {
            get => customSelectStartTime;
            set
            {
                if (DateTime.Equals(customSelectStartTime, value))
                    return;
                SetProperty(ref customSelectStartTime, value);
            }
        }

        /// <summary>
        /// 自定义选择的结束时间
        /// </summary>
        private DateTime customSelectEndTime;

        public DateTime CustomSelectEndTime
        {
            get => customSelectEndTime;
            set
            {
                if (DateTime.Equals(customSelectEndTime, value))
                    return;
                SetProperty(ref customSelectEndTime, value);
            }
        }

        /// <summary>
        /// Each print flag is read only when the caller supplied it; a missing key keeps the
        /// current value. The Yesterday preset then runs through the command, which sets the range,
        /// the text and the first page every time the page is navigated to.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // 获取从【交接班设置】页面跳转传来的参数
            if (navigationContext.Parameters.ContainsKey(nameof(IsPrintGoodsDetail)))
            {
                IsPrintGoodsDetail = navigationContext.Parameters.GetValue<bool>(nameof(IsPrintGoodsDetail));
            }
            if (navigationContext.Parameters.ContainsKey(nameof(IsPrintCategoryDetail)))
            {
                IsPrintCategoryDetail = navigationContext.Parameters.GetValue<bool>(nameof(IsPrintCategoryDetail));
            }

            SelectDateRangeCommand.Execute(DateType.Yesterday);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance for every navigation to the view, so
            // OnNavigatedTo runs again on the same object and reloads from Yesterday.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
    }
}
