/*
 * Lists order statistics per order source for a chosen date range, with totals for net sales and
 * order counts. Navigation passes in a date type and an optional JSON request, and InitDatas then
 * fills the date menu, selects an entry and runs one search. After that, selecting a menu entry
 * writes its range into the shared BusinessReq and searches again; the custom entry gets its range
 * from a dialog. SearchOrder sends the request to IPaymentReportService and rebuilds the source
 * rows and totals from the reply.
 */
using Cashier.Common.Enums;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Service.Interface;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Strings;
using Shared.Model.Request;
using Shared.Model.Response;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cashier.Main.ViewModels.DataView
{
    public class OrderSourceDataListViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly NavManager _navManager;
        private readonly IPaymentReportService _paymentReportService;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// The current range. UpdateDateTimeFromDateMenu and the dialog callback write it, and it
        /// is passed to the dialog as the starting values. The custom entry uses it unchanged.
        /// </summary>
        private DateTime _endDateTime;
        private DateTime _startDateTime;

        public OrderSourceDataListViewModel(IContainerProvider containerProvider, NavManager navManager, IPaymentReportService paymentReportService, IDialogService dialogService) : base(null)
        {
            _containerProvider = containerProvider;
            _navManager = navManager;
            _paymentReportService = paymentReportService;
            _dialogService = dialogService;
            DataModel = new OrderSourceListModel();
            InitCommands();
        }

        private void InitCommands()
        {
            CloseCommand = new DelegateCommand(Close);
            LoadCommand = new DelegateCommand(LoadDataMethod);
            SelectedDateTimeCommand = new DelegateCommand(SelectedDateTimeMethod);
            NetTurnoverCommand = new DelegateCommand(NetTurnoverMethod);
            OrderSumCountCommand = new DelegateCommand(OrderSumCountMethod);
        }
        #region 声明

        private OrderSourceListModel _DataModel;

        public OrderSourceListModel DataModel
        {
            get { return _DataModel; }
            set
            {
                if (object.Equals(_DataModel, value))
                {
                    return;
                }

                _DataModel = value;
                OnPropertyChanged(nameof(DataModel));
            }
        }


        private ComboxInfo _selectDateItem;

        public ComboxInfo SelectDateItem
        {
            get { return _selectDateItem; }
            // Order matters here: the range is written into the request before SearchOrder reads
            // it. While InitDatas runs, _isInit suppresses the search so that InitDatas can run
            // exactly one search itself.
            set
            {
                if (_selectDateItem != value)
                {
                    _selectDateItem = value;
                    OnPropertyChanged(nameof(SelectDateItem));
                    UpdateDateTimeFromDateMenu(value);
                    if (!_isInit)
                    {
                        SearchOrder();
                    }
                }
            }
        }

        #endregion



        #region 命令

        private DelegateCommand _CloseCommand;

        public DelegateCommand CloseCommand
        {
            get { return _CloseCommand; }
            set
            {
                if (object.Equals(_CloseCommand, value))
                {
                    return;
                }

                _CloseCommand = value;
                OnPropertyChanged(nameof(CloseCommand));
            }
        }

        private DelegateCommand _LoadCommand;

        public DelegateCommand LoadCommand
        {
            get { return _LoadCommand; }
            set
            {
                if (object.Equals(_LoadCommand, value))
                {
                    return;
                }

                _LoadCommand = value;
                OnPropertyChanged(nameof(LoadCommand));
            }
        }


         

        private DelegateCommand _SelectedDateTimeCommand;

        public DelegateCommand SelectedDateTimeCommand
        {
            get { return _SelectedDateTimeCommand; }
            set
            {
                if (object.Equals(_SelectedDateTimeCommand, value))
                {
                    return;
                }

                _SelectedDateTimeCommand = value;
                OnPropertyChanged(nameof(SelectedDateTimeCommand));
            }
        }

        private DelegateCommand _NetTurnoverCommand;

        public DelegateCommand NetTurnoverCommand
        {
            get { return _NetTurnoverCommand; }
            set
            {
                if (object.Equals(_NetTurnoverCommand, value))
                {
                    return;
                }

                _NetTurnoverCommand = value;
                OnPropertyChanged(nameof(NetTurnoverCommand));
            }
        }

        private DelegateCommand _OrderSumCountCommand;

        public DelegateCommand OrderSumCountCommand
        {
            get { return _OrderSumCountCommand; }
            set
            {
                if (object.Equals(_OrderSumCountCommand, value))
                {
                    return;
                }

                _OrderSumCountCommand = value;
                OnPropertyChanged(nameof(OrderSumCountCommand));
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// True while InitDatas runs. It starts as true so that no selection made before the first
        /// load triggers a search.
        /// </summary>
        private bool _isInit = true;

        /// <summary>
        /// Request shared by the menu, the dialog callback and SearchOrder. Only its two date
        /// strings are set in this class; its other fields come from the navigation JSON.
        /// </summary>
        private BusinessReq model  = new BusinessReq();

        /// <summary>
        /// 载入报表
        /// </summary>
        private void LoadDataMethod()
        {
            InitDatas();
        }


        /// <summary>
        /// Builds new menu entries on each call, and the Custom entry is always last, which
        /// OnCallback relies on.
        /// </summary>
        private void InitDatas()
        {
            _isInit = true;
            DataModel.Dates = new List<ComboxInfo>
            {
                new ComboxInfo(){Name = Strings.Today,DateType=DateType.Today},
                new ComboxInfo(){Name = Strings.Yesterday,DateType=DateType.Yesterday},
                new ComboxInfo(){Name = Strings.Week,DateType=DateType.Week},
                new ComboxInfo(){Name = Strings.Month,DateType=DateType.Month},
                new ComboxInfo(){Name = Strings.自定义,DateType=DateType.Custom}
            };
            if (DataModel.Dates != null && DataModel.Dates.Any())
            {
                // Takes the first entry that matches the passed date type or is Custom. Custom is
                // listed last, so a preset such as Week wins, and a type that matches no preset
                // lands on Custom and uses the stored start and end.
                var cbinfo = DataModel.Dates.FirstOrDefault(f => f.DateType == DataModel.DateType || f.DateType == DateType.Custom);
                if (cbinfo != null)
                {
                    SelectDateItem = cbinfo;
                }
                else if (SelectDateItem == null)
                {
                    SelectDateItem = DataModel.Dates.FirstOrDefault();
                }
            }
            // This is the one search for this load. _isInit is cleared only afterwards, so later
            // selections trigger their own searches.
            SearchOrder();
            _isInit = false;
        }


        /// <summary>
        /// Opens the range dialog on the current start and end; the chosen range comes back in
        /// OnCallback.
        /// </summary>
        private void SelectedDateTimeMethod()
        {
            DialogParameters param = new DialogParameters();
            param.Add("start", _startDateTime);
            param.Add("end", _endDateTime);
            _dialogService.ShowDialog("SelectedDateTimeView", param, OnCallback);
        }

        /// <summary>
        /// A cancelled dialog changes nothing. If Custom is not yet selected, selecting it makes
        /// the setter recompute the range from the new fields and search, and the return prevents a
        /// second search. If Custom is already selected, the setter would not fire, so both steps
        /// are called here.
        /// </summary>
        private void OnCallback(IDialogResult result)
        {
            if (result.Result == ButtonResult.OK)
            {
                _startDateTime=result.Parameters.GetValue<DateTime>("start");
                _endDateTime=result.Parameters.GetValue<DateTime>("end");
                if (SelectDateItem != DataModel.Dates.LastOrDefault())
                {
                    SelectDateItem=(DataModel.Dates.LastOrDefault());
                    return;
                }
                UpdateDateTimeFromDateMenu(SelectDateItem);
                SearchOrder();
            }
        }

        /// <summary>
        /// These two only switch which measure the view shows; no new query is made.
        /// </summary>
        private void NetTurnoverMethod()
        {
            DataModel.IsNetSaleAmt = true;
        }

        private void OrderSumCountMethod()
        {
            DataModel.IsNetSaleAmt = false;
        }

        private void Close()
        {
            _navManager.CloseMask("MaskHost");
        }

        /// <summary>
        /// 搜索订单
        /// </summary>
        private async void SearchOrder()
        {
            if (model==null)
            {
                return;
            }
            // The totals start at zero and the no-data message starts shown. The list is cleared,
            // and the totals zeroed again, only after a successful response, so an overlapping
            // search cannot add to them twice. The message hides only when rows arrive.
            DataModel.IsShowMessage= true;
            DataModel.SumNetSaleAmt= 0;
            DataModel.OrderSumCount= 0;
            try
            {
                // The request carries the date strings last written by UpdateDateTimeFromDateMenu
                // or by the navigation JSON.
                var result = await _paymentReportService.GetOrderSourceStatistics(model);

                if (result != null && result.Success && result.ActualData!=null)
                {
                    DataModel.OrderSourceInfosList.Clear();
                    DataModel.SumNetSaleAmt = 0;
                    DataModel.OrderSumCount = 0;
                    // An empty successful list leaves the message shown and the totals at zero.
                    if (result.ActualData.Any())
                    {
                        DataModel.IsShowMessage = false;
                        foreach (var item in result.ActualData)
                        {
                            OrderSourceInfo info = new OrderSourceInfo();
                            info.Sources = item.orderSource;
                            info.OrderSourceName = item.orderSourceName; 
                            info.OrderNumProportion=item.orderNumProportion;
                            info.OrderNum = item.orderNum;
                            info.NetSalesAmt = item.netSalesAmt;
                            info.Proportion = item.proportion;

                            DataModel.OrderSourceInfosList.Add(info);
                            // Totals are summed from the rows; for example, sources with 3 and 5
                            // orders give an OrderSumCount of 8.
                            DataModel.SumNetSaleAmt += info.NetSalesAmt;
                            DataModel.OrderSumCount += info.OrderNum;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The totals stay at zero and the no-data message stays shown.
            }
        }

        /// <summary>
        /// Turns a menu entry into a range and writes it to the request, the display text and both
        /// fields. A null entry leaves everything as it is.
        /// </summary>
        private void UpdateDateTimeFromDateMenu(ComboxInfo info)
        {
            if (info == null)
            {
                return;
            }

            DateTime begTime;
            DateTime endTime;
            switch (info.DateType)
            {
                case DateType.Today:
                    // Today runs from 00:00:00 to 23:59:59, one second before the next midnight;
                    // Yesterday likewise ends one second before today's midnight.
                    begTime = DateTime.Now.Date;
                    endTime = DateTime.Now.Date.AddDays(1).AddSeconds(-1);
                    break;
                case DateType.Yesterday:
                    begTime = DateTime.Now.Date.AddDays(-1);
                    endTime = DateTime.Now.Date.AddSeconds(-1);
                    break;
                case DateType.Week:
                    {
                        var (startTime, endOfWeek) = DateTimeUtilsHelper.GetStartToEndTimeByDateTime(info.DateType);
                        begTime = startTime;
                        endTime = endOfWeek;
                        break;
                    }
                case DateType.Month:
                    {
                        // Runs from the first of the current month at 00:00:00 to one second
                        // before the first of the next month, so a 30-day month ends on day 30 at
                        // 23:59:59.
                        begTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                        endTime = begTime.AddMonths(1).AddSeconds(-1);
                        break;
                    }
                // Custom and any other type reuse the stored fields, which the dialog or
                // navigation set.
                default:
                    begTime = _startDateTime;
                    endTime = _endDateTime;
                    break;
            }
            // The request gets only the dates, so the times above affect only the displayed range.
            model.startDateTime = begTime.ToString("yyyy-MM-dd");
            model.endDateTime = endTime.ToString("yyyy-MM-dd");
            DataModel.DateRange = $"{begTime:yyyy-MM-dd HH:mm:ss} - {endTime:yyyy-MM-dd HH:mm:ss}";
            // Stored back so that the dialog opens on the range now shown.
            _startDateTime = begTime;
            _endDateTime = endTime;

        }

        #endregion

        #region  导航
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        /// <summary>
        /// Hides the no-data message on leaving; the rows and totals stay until the next search.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            DataModel.IsShowMessage = false;
        }

        /// <summary>
        /// Each visit starts on the net sales view. Without a JSON request, the previous
        /// BusinessReq and range fields are kept. With one, its date strings are parsed into the
        /// fields, and then InitDatas selects an entry and searches.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            DataModel.IsNetSaleAmt = true;
            var type = navigationContext.Parameters.GetValue<DateType>("dataType");
            DataModel.DateType = type;

            var jsonstr = navigationContext.Parameters.GetValue<string>("jsonstr");
            if (!string.IsNullOrEmpty(jsonstr))
            {
                model = JsonConvert.DeserializeObject<BusinessReq>(jsonstr);
                if (!string.IsNullOrEmpty(model.startDateTime))
                {
                    _startDateTime = Convert.ToDateTime(model.startDateTime);
                }
                if (!string.IsNullOrEmpty(model.endDateTime))
                {
                    _endDateTime = Convert.ToDateTime(model.endDateTime);
                }
            }
            InitDatas();
        }


        #endregion
    }
}
