/*
 * Lists inventory receipts for a chosen date range, ten per page, lets the user select one, and
 * hands the products on that receipt back to whoever opened the view. OnNavigatedTo takes the
 * opener's callback from the "Action" parameter and loads page one. The date dialog, the load-more
 * command and GetInStockList share _listPageNum, the _init flag and _queryLock, so only one list
 * request runs at a time. Checking rows updates the selection counters. Confirming fetches the
 * chosen receipt's detail lines, looks up the matching normal-status products by bar code, and
 * converts them to ProductInfo. It then passes that list to the callback and closes the
 * "ProductInStockView" mask view.
 */
using Cashier.Common.Toast;
using Cashier.Dtos.Param;
using NLog;
using Prism.Commands;
using Prism.Common;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Core.Interfaces;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;
using Product.Service;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Input;
using Shared.Language.Helper;
using Product.Main.CommonHelper;

namespace Product.Main.ViewModel
{
    public class ProductInStockViewModel : ProductBaseViewModel, INavigationAware
    {
        readonly static Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly SemaphoreSlim _queryLock;
        private readonly INavRegionManager _navRegionManager;
        private readonly IDialogService _dialogService;
        private readonly IProductStockService _productStockService;
        private readonly IProductMainService _productMainService;

        /// <summary>
        /// Callback supplied by the opener, receiving the products of the confirmed receipt;
        /// closing through CloseMethod does not call it.
        /// </summary>
        private Action<List<ProductInfo>> _closeAction;
        private Action<List<ProductInfo>> CloseAction
        {
            get { return _closeAction; }
            set { Set(ref _closeAction, value); }
        }
        /// <summary>
        /// Page requested next; page 1 reloads the list from scratch, while later pages append to
        /// it.
        /// </summary>
        private int _listPageNum = 1;
        private int _pageSize = 10;
        /// <summary>
        /// True while a GetInStockList request is in flight; it blocks load-more and overlapping
        /// reloads.
        /// </summary>
        private bool _init;

        /// <summary>
        /// Dates held as yyyy-MM-dd text; GetInStockList appends the start and end of day when
        /// building the request.
        /// </summary>
        private string _startTimes;
        public string StartTimes
        {
            get { return _startTimes; }
            set { Set(ref _startTimes, value); }
        }
        private string _endTimes;
        public string EndTimes
        {
            get { return _endTimes; }
            set { Set(ref _endTimes, value); }
        }

        /// <summary>
        /// Number of receipts currently checked.
        /// </summary>
        private int _selectCount;
        public int SelectCount
        {
            get { return _selectCount; }
            set { Set(ref _selectCount, value); }
        }
        /// <summary>
        /// Sum of ProductCategoryNum over the checked receipts.
        /// </summary>
        private int _productCount;
        public int ProductCount
        {
            get { return _productCount; }
            set { Set(ref _productCount, value); }
        }
        /// <summary>
        /// Tracks whether any receipt is listed; it is refreshed after every load attempt.
        /// </summary>
        private bool _isShowListData;
        public bool IsShowListData
        {
            get { return _isShowListData; }
            set { Set(ref _isShowListData, value); }
        }

        private ObservableCollection<InStockRecord> _inStockRecords;
        public ObservableCollection<InStockRecord> InStockRecords
        {
            get { return _inStockRecords; }
            set { Set(ref _inStockRecords, value); }
        }
        /// <summary>
        /// Null is an indeterminate state: it is stored and raised but leaves every row's IsCheck
        /// alone. True or false is pushed to all rows, and the counters are recomputed.
        /// </summary>
        private bool? _isAllChecked;
        public bool? IsAllChecked
        {
            get { return _isAllChecked; }
            set
            {
                if (Equals(_isAllChecked, value)) return;
                var old = _isAllChecked;
                if (!Equals(old, value))
                {
                    _isAllChecked = value;
                    RaisePropertyChanged();
                    if (value != null)
                    {
                        foreach (var item in InStockRecords)
                        {
                            item.IsCheck = value.GetValueOrDefault();
                        }

                        CountPrint();
                    }
                }
            }
        }
        public ICommand StartTimeCommand
        {
            get { return _startTimeCommand; }
            set { Set(ref _startTimeCommand, value); }
        }
        private ICommand _startTimeCommand;
        public ICommand EndTimeCommand
        {
            get { return _endTimeCommand; }
            set { Set(ref _endTimeCommand, value); }
        }
        private ICommand _endTimeCommand;
        public ICommand CloseCmd
        {
            get { return _closeCmd; }
            set { Set(ref _closeCmd, value); }
        }
        private ICommand _closeCmd;
        public ICommand ConfirmCmd
        {
            get { return _confirmCmd; }
            set { Set(ref _confirmCmd, value); }
        }
        private ICommand _confirmCmd;
        public ICommand CheckCmd
        {
            get { return _checkCmd; }
            set { Set(ref _checkCmd, value); }
        }
        private ICommand _checkCmd;
        public ICommand LoadMoreMemberCommand
        {
            get { return _loadMoreMemberCommand; }
            set { Set(ref _loadMoreMemberCommand, value); }
        }
        private ICommand _loadMoreMemberCommand;


        public ProductInStockViewModel(INavRegionManager navRegionManager
            , IDialogService dialogService
            , IProductStockService productStockService
            , IProductMainService productMainService)
        {
            // Allows a single holder, so list requests are serialised.
            _queryLock = new SemaphoreSlim(1, 1);

            // The default range runs from one month before today through today. It is written
            // straight to the backing fields, so no change notifications fire during construction.
            var date = DateTime.Now;
            date = date.AddMonths(-1);
            _startTimes = date.ToString("yyyy-MM-dd");
            date = DateTime.Now;
            _endTimes = date.ToString("yyyy-MM-dd");
            _inStockRecords = new ObservableCollection<InStockRecord>();
            _isAllChecked = false;

            _navRegionManager = navRegionManager;
            _dialogService = dialogService;

            InitCommand();
            _productStockService = productStockService;
            _productMainService = productMainService;
        }

        public void InitCommand()
        {
            CloseCmd = new DelegateCommand(CloseMethod);
            ConfirmCmd = new DelegateCommand(ConfirmMethod);
            StartTimeCommand = new DelegateCommand(StartTimeMethod);
            EndTimeCommand = new DelegateCommand(EndTimeMethod);
            CheckCmd = new DelegateCommand<object>(CheckMethod);
            LoadMoreMemberCommand = new DelegateCommand(LoadMoreMemberMethod);
        }
        /// <summary>
        /// Ignored while a load is running, so the page number only advances when a request can
        /// actually start.
        /// </summary>
        private void LoadMoreMemberMethod()
        {
            if (!_init)
            {
                _listPageNum++;
                GetInStockList();
            }
        }

        /// <summary>
        /// Enforces single selection: every row is unchecked before the clicked one is checked, so
        /// SelectCount is 1 afterwards. Expects an InStockRecord as parameter.
        /// </summary>
        private void CheckMethod(object parameter)
        {
            var data = parameter as InStockRecord;
            foreach (var item in InStockRecords)
            {
                item.IsCheck = false;
            }
            data.IsCheck = true;
            CountPrint();
        }
        /// <summary>
        /// Worked example: checked rows with ProductCategoryNum "3" and "5" give SelectCount 2 and
        /// ProductCount 8.
        /// </summary>
        private void CountPrint()
        {
            SelectCount = InStockRecords.Count(a => { return a.IsCheck; });
            ProductCount = InStockRecords.Where(a => { return a.IsCheck; })
                .Sum(a => { return a.ProductCategoryNum.ToInt(); });
        }

        private void EndTimeMethod()
        {
            SetDateTime(false);
        }
        private void StartTimeMethod()
        {
            SetDateTime();
        }
        /// <summary>
        /// Passes the current range, and which field was clicked, to the "SelectDateTimeView"
        /// dialog. The flag is true for the start field and false for the end field.
        /// </summary>
        private void SetDateTime(bool isFristTextBlock = true) 
        {
            IDialogParameters parameters = new DialogParameters();
            parameters.Add("start", StartTimes);
            parameters.Add("end", EndTimes);
            parameters.Add("isFristTextBlock", isFristTextBlock);
            _dialogService.ShowDialog("SelectDateTimeView", parameters, OnCallback);
        }
        /// <summary>
        /// The dialog returns both dates as a Tuple of start and end. Any new range restarts paging
        /// at page 1 and reloads.
        /// </summary>
        private void OnCallback(IDialogResult result)
        {
            if (result.Result != ButtonResult.OK) { return; }

            var dateTime = result.Parameters.GetValue<Tuple<string, string>>("result");
            StartTimes = dateTime.Item1;
            EndTimes = dateTime.Item2;

            _listPageNum = 1;
            GetInStockList();
        }
        /// <summary>
        /// Closes without invoking CloseAction, so the opener receives no products.
        /// </summary>
        private void CloseMethod()
        {
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "ProductInStockView", false);
        }
        /// <summary>
        /// Uses the first checked receipt. With CheckMethod only one row is checked, but
        /// IsAllChecked can leave several checked, and only the first is used.
        /// </summary>
        private async void ConfirmMethod()
        {
            var data = InStockRecords.FirstOrDefault(a => { return a.IsCheck; });
            if (data == null)
            {
                Toast.Show("请选择入库单");
                return;
            }
            InvDetailReq req = new InvDetailReq();
            req.id = data.Id.ToString();
            // The page is sized to the receipt's product kind count, so all detail lines come back at once.
            req.pageSize = Math.Max(_pageSize, data.ProductCategoryNum.ToInt());
            ReceiptListDetailResultModel result = await _productStockService.GetInventoryReceiptDetail(req);
            
            var productList = new List<ProductInfo>();

            // The search is limited to normal-status products with CategoryLevel 1 and the bar
            // codes collected from the receipt's detail lines.
            ProductMainSearchParam ProductMainSearchParam = new ProductMainSearchParam();
            ProductMainSearchParam.ProductStatus = global::Infrastructure.Enums.ProductStatus.Normal;
            ProductMainSearchParam.CategoryLevel = 1;
            ProductMainSearchParam.ProductBarCodes = new List<string>();
            // With no detail result or no lines, the bar-code list stays empty and the search
            // still runs.
            if (result != null && result.ReceiptList.Count > 0)
            {
                foreach (var item in result.ReceiptList)
                {
                    ProductMainSearchParam.ProductBarCodes.Add(item.ProductBarCode);
                }
            }
            int TotalRecords = 0;
            var Products = _productMainService.SearchProductsPageing(-1, 0, ProductMainSearchParam, out TotalRecords);
            foreach (var item in Products)
            {
                productList.Add(EntityConvertHelper.ProductListInfoToProductInfo(item));
            }
            // The callback runs before the view closes, receiving an empty list if the search
            // returned no products.
            CloseAction?.Invoke(productList);
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "ProductInStockView", false);
        }
        /// <summary>
        /// Both _init and _queryLock guard the request. A call made while one is in flight returns
        /// at once instead of queuing, so a date change or load-more during a load does nothing.
        /// </summary>
        private async void GetInStockList()
        {
            if (!_init)
            {
                _init = true;
                await _queryLock.WaitAsync();
                try
                {
                    ReceiptListReq req = new ReceiptListReq();
                    req.PageNum = _listPageNum;
                    req.PageSize = _pageSize;
                    req.StartTime = $"{StartTimes} 00:00:00";
                    req.EndTime = $"{EndTimes} 23:59:59";
                    req.InvType = 2;

                    // Page 1 clears the list; later pages also send the Id of the last loaded
                    // receipt as LastId alongside PageNum.
                    if (_listPageNum <= 1)
                    {
                        InStockRecords.Clear();
                    }
                    else if (InStockRecords.Any())
                    {
                        req.LastId = InStockRecords.LastOrDefault()?.Id?.ToString();
                    }

                    var result = await _productStockService.GetInventoryReceiptList(req);
                    // A null result, or one whose Success is false, falls through to the toast,
                    // which shows the returned message or a fixed fallback text.
                    if (result != null && ((ProductResBase)result).Success)
                    {
                        if (result.ListDatas != null && result.ListDatas.Any())
                        {
                            foreach (var item in result.ListDatas)
                            {
                                var inStockData = new InStockRecord();
                                inStockData.Id = item.Id;
                                inStockData.CheckNo = item.ReceiptNo;
                                inStockData.CheckTypeConvert = LocalizationHelper.GetString(item.BusinessTypeConvert);
                                inStockData.CreateUser = item.CreateUser;
                                inStockData.OperateTime = item.CreateTime;
                                inStockData.Total = item.Total;
                                // The price is rounded to four places away from zero, so 1.23455
                                // becomes "1.2346".
                                inStockData.TotalPrice = Math.Round(item.TotalPrice.ToDecimal(), 4, MidpointRounding.AwayFromZero).ToString();
                                inStockData.ProductCategoryNum = item.ProductCategoryNum;
                                inStockData.SumTotal = item.ProductCategoryNum;
                                // Builds a preview of at most four rows. Five kinds with five
                                // lines adds three products, then at count 3 with more than three
                                // kinds appends an "…" row and stops, giving four rows. Two kinds
                                // with two lines gives two rows.
                                if (item.ReceiptList != null && item.ReceiptList.Any())
                                {
                                    inStockData.InStockRecordItemList.Clear();
                                    foreach (var subdata in item.ReceiptList)
                                    {
                                        if (inStockData.InStockRecordItemList.Count < 4)
                                        {
                                            // Quantity is shown with an "x" prefix and up to four
                                            // decimals, so 2.5000 shows as "x2.5".
                                            inStockData.InStockRecordItemList.Add(new InStockRecordItem
                                            {
                                                ProductName = subdata.ProductName,
                                                CheckAfterQuantity = $"x{subdata.ActualInvNum.ToDecimal().ToString("0.####")}"
                                            });
                                        }
                                        if (inStockData.InStockRecordItemList.Count == 3
                                            && item.ProductCategoryNum.ToInt() > 3)
                                        {
                                            inStockData.InStockRecordItemList.Add(new InStockRecordItem
                                            {
                                                ProductName = "…",
                                                CheckAfterQuantity = ""
                                            });
                                            break;
                                        }
                                    }
                                }

                                // The total is shown only when the preview holds more than one
                                // row.
                                inStockData.IsShowTotalNum = inStockData.InStockRecordItemList.Count > 1;
                                InStockRecords.Add(inStockData);
                            }
                        }
                    }
                    else
                    {
                        Toast.ShowTwo(string.IsNullOrEmpty(result?.Message) ? "盘点列表查询超时" : result.Message);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $@"查询入库列表异常：{ex.Message}");
                }
                finally
                {
                    // Runs after success, failure and exception alike, so the next load or
                    // load-more is never left blocked.
                    _init = false;
                    _queryLock.Release();
                    IsShowListData = InStockRecords.Count > 0;
                }
            }
        }

        /// <summary>
        /// Returning false makes Prism create a new instance for each navigation, so selection and
        /// list state start fresh.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// _init is cleared so this first load is not skipped, and paging restarts at page 1 before
        /// the opener's callback is taken from "Action".
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _listPageNum = 1;

            _init = false;
            CloseAction = navigationContext.Parameters.GetValue<Action<List<ProductInfo>>>("Action");

            GetInStockList();
        }
    }
}
