/*
 * Holds the shared header of the data detail screens: title, date range, category level and report
 * type. It navigates the "DataDetailList" region to the matching report view, passing DataModel
 * serialized as JSON under "jsonstr". OnNavigatedTo reads the parameters while _isInit is true.
 * LoadDataMethod then fills the date menu and selects an entry, which computes the range through
 * UpdateDateTimeFromDateMenu, and ChangeViewMethod navigates once. After setup, choosing another
 * date entry recomputes the range and navigates again, and custom ranges come from the
 * "SelectedDateTimeView" dialog. The two DateTime fields carry the current range between the
 * dialog callbacks and the date calculation.
 */
using Cashier.Common.Enums;
using Cashier.Common.Helper;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Main.Views.DataView;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Cashier.Main.ViewModels.DataView
{
    /// <summary>
    /// 数据详情
    /// </summary>
    public class DataListCommanTopViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IDialogService _dialogService;
        private readonly NavManager _navManager;
        /// <summary>
        /// Current range as DateTime values; they seed the dialog and supply the Custom range.
        /// </summary>
        private DateTime _endDateTime;
        private DateTime _startDateTime;

        /// <summary>
        /// Serialized whole into "jsonstr", so the report views receive every value set here.
        /// </summary>
        private DataListCommanTopModel _dataModel;

        public DataListCommanTopModel DataModel
        {
            get { return _dataModel; }
            set { if (object.Equals(_dataModel, value)) return; _dataModel = value; OnPropertyChanged(nameof(DataModel)); }
        }

        /// <summary>
        /// True only while OnCallback runs, so that selecting the Custom entry there does not open
        /// the dialog a second time.
        /// </summary>
        private bool _isShowSelectDateTime = false;

        private ComboxInfo _selectDateItem;
        public ComboxInfo SelectDateItem
        {
            get { return _selectDateItem; }
            set
            {
                if (_selectDateItem != value)
                {
                    _selectDateItem = value;
                    OnPropertyChanged(nameof(this.SelectDateItem));
                    // The range is recomputed before navigating, so the serialized model carries
                    // the new dates.
                    UpdateDateTimeFromDateMenu(value);
                    // Skipped during setup because OnNavigatedTo navigates once by itself after
                    // the selection is made.
                    if (!_isInit)
                    {
                        ChangeViewMethod(DataModel.CurrentType);
                    }
                }
            }
        }

        private bool _isShowCaregoryBtn = false;
        public bool IsShowCaregoryBtn
        {
            get { return _isShowCaregoryBtn; }
            set
            {
                if (_isShowCaregoryBtn == value) return;
                SetProperty(ref _isShowCaregoryBtn, value);
            }
        }


        #region
        private DelegateCommand _closeCommand;

        public DelegateCommand CloseCommand
        {
            get { return _closeCommand; }
            set { if (object.Equals(_closeCommand, value)) return; _closeCommand = value; OnPropertyChanged(nameof(CloseCommand)); }
        }

        private DelegateCommand _loadCommand;

        public DelegateCommand LoadCommand
        {
            get { return _loadCommand; }
            set { if (object.Equals(_loadCommand, value)) return; _loadCommand = value; OnPropertyChanged(nameof(LoadCommand)); }
        }

        private DelegateCommand _selectedDateTimeCommand;

        public DelegateCommand SelectedDateTimeCommand
        {
            get { return _selectedDateTimeCommand; }
            set { if (object.Equals(_selectedDateTimeCommand, value)) return; _selectedDateTimeCommand = value; OnPropertyChanged(nameof(SelectedDateTimeCommand)); }
        }

        private DelegateCommand<string> _categpryVolumnCommand;

        public DelegateCommand<string> CategoryVolumnCommand
        {
            get { return _categpryVolumnCommand; }
            set { if (object.Equals(_categpryVolumnCommand, value)) return; _categpryVolumnCommand = value; OnPropertyChanged(nameof(CategoryVolumnCommand)); }
        }
        #endregion

        /// <summary>
        /// True while OnNavigatedTo runs; it stops the SelectDateItem setter from navigating and
        /// UpdateDateTimeFromDateMenu from opening the dialog.
        /// </summary>
        private bool _isInit = true;
        public DataListCommanTopViewModel(IContainerProvider containerProvider, NavManager navManager, IDialogService dialogService) : base(null)
        {
            this._containerProvider = containerProvider;
            this._navManager = navManager;
            this._dialogService = dialogService;
            DataModel = new();
            InitCommands();
        }

        private void InitCommands()
        {
            CloseCommand = new DelegateCommand(Close);
            LoadCommand = new DelegateCommand(LoadDataMethod);
            SelectedDateTimeCommand = new DelegateCommand(SelectedDateTimeMethod);
            CategoryVolumnCommand = new DelegateCommand<string>(CategoryVolumnQuery);
        }

        private void InitDatas()
        {
            // Custom must stay the last entry, because OnCallback selects it with LastOrDefault.
            DataModel.Dates = new List<ComboxInfo>
            {
                new(){ Name = Strings.Today, DateType = DateType.Today},
                new(){ Name= Strings.Yesterday, DateType = DateType.Yesterday },
                new(){ Name= Strings.Week, DateType = DateType.Week },
                new(){ Name= Strings.Month, DateType = DateType.Month },
                new(){ Name= Strings.自定义, DateType = DateType.Custom},
            };
        }
        private void Close()
        {
            _navManager.CloseNavMaskHostRegion("MaskHost", "DataListCommanTopView", true);
        }

        private void LoadDataMethod()
        {
            InitDatas();
            if (DataModel.Dates is not null && DataModel.Dates.Any())
            {
                // Picks the entry matching the requested DateType; e.g. a "dateType" of Week
                // selects the third entry. The assignment runs the setter, which computes the
                // range.
                var selectItem = DataModel.Dates.FirstOrDefault(f => f.DateType == DataModel.DateType || f.DateType == DateType.None);
                if (selectItem is not null)
                {
                    SelectDateItem = selectItem;
                    return;
                }

                // When no entry matches, the first entry (Today) is chosen, but only if nothing is
                // selected yet.
                if (SelectDateItem == null)
                {
                    SelectDateItem = DataModel.Dates.FirstOrDefault();
                }
            }
        }
        private void SelectedDateTimeMethod()
        {
            // The dialog opens with the current range filled in.
            var diaPar = new DialogParameters();
            diaPar.Add("start", _startDateTime);
            diaPar.Add("end", _endDateTime);
            this._dialogService.ShowDialog("SelectedDateTimeView", diaPar, OnCallback);
        }

        private void OnCallback(IDialogResult result)
        {
            // Cancelling leaves the range and the view unchanged.
            if (result.Result != ButtonResult.OK) return;
            _startDateTime = result.Parameters.GetValue<DateTime>("start");
            _endDateTime = result.Parameters.GetValue<DateTime>("end");
            _isShowSelectDateTime = true;
            // If Custom is not yet selected, selecting it runs the setter, which recomputes and
            // navigates. If it is already selected, the setter would not fire, so the same two
            // steps run directly.
            if (SelectDateItem != DataModel.Dates.LastOrDefault())
            {
                SelectDateItem = DataModel.Dates.LastOrDefault();
            }
            else
            {
                UpdateDateTimeFromDateMenu(SelectDateItem);
                ChangeViewMethod(DataModel.CurrentType);
            }
            _isShowSelectDateTime = false;
        }

        /// <summary>
        /// The command argument is the category level; "2" marks the second level. The category
        /// view is then shown with that level.
        /// </summary>
        private void CategoryVolumnQuery(string obj)
        {
            DataModel.Categorylevel = obj;
            DataModel.IsSecodeCategory = obj == "2";
            this.ChangeViewMethod(DataViewEnumType.CategoryVolumeReport);
        }
        private void ChangeViewMethod(DataViewEnumType dataView)
        {
            // The category button is hidden for every view except the category volume report,
            // which turns it back on below.
            IsShowCaregoryBtn = false;
            var jsonstr = JsonConvert.SerializeObject(DataModel);
            var param = new NavigationParameters();
            param.Add("jsonstr", jsonstr);
            switch (dataView)
            {
                case DataViewEnumType.OrderSourceReport:
                    _navManager.RequestNavigate<OrderSourceDataListView>("DataDetailList", param, true);
                    break;
                case DataViewEnumType.CashierDataReport:
                    this._navManager.NavProductRegion("DataDetailList", "", "CashierDataReportView", "", "", param);
                    break;
                case DataViewEnumType.DiscountComReport:
                    this._navManager.NavProductRegion("DataDetailList", "", "DiscountComReportView", "", "", param);
                    break;
                case DataViewEnumType.PaySourceDataReport:
                // Both report types share one view, which tells them apart by the extra
                // "dataViewEnumType" parameter.
                case DataViewEnumType.VipRechargeGroupReport:
                    {
                        param.Add("dataViewEnumType", dataView);
                        _navManager.RequestNavigate<PaySourceDataReportView>("DataDetailList", param, true);
                    }
                    break;
                case DataViewEnumType.ProductVolumeReport:
                    this._navManager.NavProductRegion("DataDetailList", "", "ProductAllVolumeView", "", "", param);
                    break;
                case DataViewEnumType.CategoryVolumeReport:
                    IsShowCaregoryBtn = true;
                    this._navManager.NavProductRegion("DataDetailList", "", "CategoryAllVolumeView", "", "", param);
                    break;
                default:
                    break;
            }
        }
        private void UpdateDateTimeFromDateMenu(ComboxInfo info)
        {
            if (info == null) return;
            DateTime startTime, endTime;
            startTime = endTime = default(DateTime);
            // After setup, choosing Custom from the menu opens the dialog, unless OnCallback is
            // already handling a dialog result. The callback only stores the chosen range in the
            // fields that the Custom branch below reads.
            if (!_isInit)
            {
                if (info.DateType == DateType.Custom || info.DateType == DateType.None)
                {
                    if (!_isShowSelectDateTime)
                    {
                        var diaPar = new DialogParameters();
                        diaPar.Add("start", _startDateTime);
                        diaPar.Add("end", _endDateTime);
                        this._dialogService.ShowDialog("SelectedDateTimeView", diaPar, dr =>
                        {
                            if (dr.Result == ButtonResult.OK)
                            {
                                _startDateTime = dr.Parameters.GetValue<DateTime>("start");
                                _endDateTime = dr.Parameters.GetValue<DateTime>("end");
                            }
                        });
                    }
                }
            }
            switch (info.DateType)
            {
                case DateType.Today:
                    // Whole current day, e.g. 00:00:00 to 23:59:59 of today.
                    startTime = DateTime.Now.Date;
                    endTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                    break;
                case DateType.Yesterday:
                    // Whole previous day, ending one second before today's midnight.
                    startTime = DateTime.Now.Date.AddDays(-1);
                    endTime = DateTime.Now.Date.AddSeconds(-1);
                    break;
                case DateType.Week:
                    // The helper returns the week's start and end as a pair.
                    var weektimeModel = DateTimeUtilsHelper.GetStartToEndTimeByDateTime(info.DateType);
                    startTime = weektimeModel.Item1;
                    endTime = weektimeModel.Item2;
                    break;
                case DateType.Month:
                    // From the first of the month to one second before the next month; e.g. in
                    // March, 03-01 00:00:00 to 03-31 23:59:59.
                    startTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                    endTime = startTime.AddMonths(1).AddSeconds(-1);
                    break;
                case DateType.None:
                case DateType.Custom:
                default:
                    {
                        // Custom keeps whatever range the dialog or the navigation parameters
                        // stored.
                        startTime = _startDateTime;
                        endTime = _endDateTime;
                        break;
                    }
            }
            DataModel.DateType = info.DateType;
            // The report views rely on this format when they cut the first ten characters as the
            // date.
            DataModel.StartTime = startTime.ToString("yyyy-MM-dd HH:mm:ss");
            DataModel.EndTime = endTime.ToString("yyyy-MM-dd HH:mm:ss");
            DataModel.DateRange = DataModel.StartTime + " - " + DataModel.EndTime;
            // Stored back so that the next dialog opens with the range now shown.
            _startDateTime = startTime; _endDateTime = endTime;
        }
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            DataModel = new();
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _isInit = true;
            // "opType" selects which report view ChangeViewMethod opens.
            DataModel.CurrentType = navigationContext.Parameters.GetValue<DataViewEnumType>("opType");
            var title = navigationContext.Parameters?.GetValue<string>("title");
            if (!string.IsNullOrEmpty(title))
            {
                DataModel.Title = title;
            }
            var startTime = navigationContext.Parameters?.GetValue<string>("startTime");
            if (!string.IsNullOrEmpty(startTime))
            {
                DataModel.StartTime = startTime;
                // Convert.ToDateTime throws if the passed string cannot be parsed as a date.
                _startDateTime = Convert.ToDateTime(startTime);
            }
            var endTime = navigationContext.Parameters.GetValue<string>("endTime");
            if (!string.IsNullOrEmpty(endTime))
            {
                DataModel.EndTime = endTime;
                _endDateTime = Convert.ToDateTime(DataModel.EndTime);
            }
            // Decides which date entry LoadDataMethod selects. Except for Custom, that selection
            // overwrites the start and end times read above.
            var dateType = navigationContext.Parameters.GetValue<DateType>("dateType");
            DataModel.DateType = dateType;
            var included = navigationContext.Parameters.GetValue<string>("included");
            if (!string.IsNullOrEmpty(included))
            {
                DataModel.Included = included;
            }
            var productVolumnName = navigationContext.Parameters.GetValue<string>("productVolumnName");
            if (!string.IsNullOrEmpty(productVolumnName))
            {
                DataModel.ProductVolumeName = productVolumnName;
            }
            var categoryLevel = navigationContext.Parameters.GetValue<string>("categoryLevel");
            if (!string.IsNullOrEmpty(categoryLevel))
            {
                DataModel.Categorylevel = categoryLevel;
                DataModel.IsSecodeCategory = categoryLevel == "2";
            }
            // Selecting the date entry here computes the range, but it does not navigate because
            // _isInit is still true.
            LoadDataMethod();
            // The single navigation for this visit, made with the fully prepared model.
            ChangeViewMethod(DataModel.CurrentType);
            _isInit = false;
        }
    }
}
