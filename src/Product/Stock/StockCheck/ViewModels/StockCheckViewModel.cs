/*
 * Runs a stock-check screen. The user builds a list of product rows by picking products in a
 * dialog, scanning barcodes, or loading a server-side batch condition page by page, then edits
 * each row's counted quantity and purchase price and submits the checked rows. Each row carries
 * DataChanged as its Changed delegate, so an edit recomputes that row's profit/loss and then
 * RefreshTotal re-sums the totals, while RefshSelectState keeps IsAllChecked in step with the row
 * check boxes. OnNavigatedTo loads the check-type list and subscribes to scans, and
 * OnNavigatedFrom clears the rows and unsubscribes. Submitting runs a permission check, Check, and
 * a BatchInfoView confirmation, and then OnConfirmCallback sends the batch, optionally prints, and
 * drops the submitted rows.
 */
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Interface;
using Cashier.Common.Model;
using Cashier.Common.PagingBase;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Infrastructure;
using Infrastructure.Interfaces;
using Infrastructure.Product;
using Mapster;
using NLog;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Printer.Core;
using Printer.Core.Enums;
using Printer.Core.Interface;
using Printer.Core.Models;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Core.Interfaces.Stock;
using Product.Infrastructure;
using Product.Infrastructure.Enums;
using Product.Infrastructure.Utils;
using Product.Main.Behavior;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;
using Product.Model.SelectProduct;
using Product.Model.Stock;
using Product.Stock.Business;
using Product.Stock.ViewModels.Common;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Product.Stock.StockCheck.ViewModels
{
    public class StockCheckViewModel : PaginationBase, INavigationAware
    {
        /// <summary>
        /// Guards LoadMore against running twice at once. It is set and cleared only inside a lock
        /// on _lock.
        /// </summary>
        private bool _isLoading;

        /// <summary>
        /// Lock object for the check-and-set of _isLoading in LoadMore.
        /// </summary>
        readonly object _lock = new object();

        private readonly INavRegionManager _navRegionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILsLogger _logger;
        private readonly ILeftNavigation _leftNavigation;
        protected readonly IProductStockService _productStockService;
        private readonly IDialogService _dialogService;
        protected readonly IProductStockList _productStockList;
        private readonly IPrinterModulsService _printerModulsService;

        /// <summary>
        /// Reason text returned by TypeSelectedView. It pre-fills that view and is sent as
        /// invCheckMemo when the selected type passes BusinessHelper.OrtherType. While it is null
        /// or empty, InTypeSelectChanged restores the previous selection.
        /// </summary>
        private string _ortherReson;
        public ObservableCollection<ComboxItemModel> InTypeList
        {
            get => _inTypeList;
            set
            {
                if (Equals(_inTypeList, value)) return;
                _inTypeList = value;
                OnPropertyChanged();
            }
        }
        private ObservableCollection<ComboxItemModel> _inTypeList;

        /// <summary>
        /// Currency-formatted sum of ProfitLossAmount over all rows, written by RefreshTotal. It is
        /// passed as "TotalPrice" to BatchInfoView.
        /// </summary>
        public string TotalProfitLossAmount
        {
            get => _totalProfitLossAmount;
            set
            {
                if (string.Equals(_totalProfitLossAmount, value, StringComparison.Ordinal)) return;
                _totalProfitLossAmount = value;
                OnPropertyChanged();
            }
        }
        private string _totalProfitLossAmount;

        public string PruPriceName
        {
            get => _pruPriceName;
            set
            {
                if (string.Equals(_pruPriceName, value, StringComparison.Ordinal)) return;
                _pruPriceName = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Price column caption. OnNavigatedTo switches it to the latest-purchase-price caption
        /// when InventoryCache.SalePriceMode is 1, and back to this default otherwise.
        /// </summary>
        private string _pruPriceName = Strings.平均进货单价;

        /// <summary>
        /// Sum of ProfitLossCount over all rows, written only by RefreshTotal.
        /// </summary>
        public decimal TotalProfitLossCount
        {
            get => _totalProfitLossCount;
            set
            {
                if (decimal.Equals(_totalProfitLossCount, value)) return;
                _totalProfitLossCount = value;
                OnPropertyChanged();
            }
        }
        private decimal _totalProfitLossCount;

        /// <summary>
        /// True only when the current business permission PurchasePriceInquiry is "1". It is set in
        /// OnNavigatedTo.
        /// </summary>
        public bool ShowPurchasePriceInquiry
        {
            get => _showPurchasePriceInquiry;
            set
            {
                if (_showPurchasePriceInquiry == value)
                {
                    return;
                }

                SetProperty(ref _showPurchasePriceInquiry, value);
            }
        }
        private bool _showPurchasePriceInquiry;

        /// <summary>
        /// InTypeSelectChanged runs before the field is updated, so it still receives the previous
        /// item and can restore it.
        /// </summary>
        public ComboxItemModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(_selectedItem, value)) return;
                InTypeSelectChanged(value, _selectedItem);
                base.SetProperty(ref _selectedItem, value);
            }
        }
        private ComboxItemModel _selectedItem;

        /// <summary>
        /// 选择
        /// </summary>
        public DelegateCommand<object> CheckCommand => new DelegateCommand<object>(CheckSingleProduct);

        /// <summary>
        /// Like CheckCommand, this is expression-bodied, so every read builds a new command. The
        /// StockCheckInfoList setter raises change notifications for both names so bindings pick up
        /// fresh instances. CheckRollCommand flips the row itself before recomputing the header
        /// state, whereas CheckCommand only recomputes it.
        /// </summary>
        public DelegateCommand<object> CheckRollCommand => new DelegateCommand<object>(CheckRollProduct);

        public DelegateCommand AllCheckedCommand
        {

            get => _checkedCommand;
            set
            {
                if (Equals(_checkedCommand, value)) return;
                _checkedCommand = value;
                OnPropertyChanged();
            }
        }
        private DelegateCommand _checkedCommand;

        /// <summary>
        /// State of the header check box. AllChecked pushes it down to every row, and
        /// RefshSelectState derives it back from the rows.
        /// </summary>
        public bool IsAllChecked
        {
            get => _isAllChecked;
            set
            {
                if (_isAllChecked == value)
                {
                    return;
                }

                _isAllChecked = value;
                OnPropertyChanged();
            }
        }
        private bool _isAllChecked;

        public DelegateCommand SelectedProductCommand
        {
            get => _selectedProductCommand;
            set
            {
                if (Equals(_selectedProductCommand, value)) return;
                _selectedProductCommand = value;
                OnPropertyChanged();
            }
        }
        private DelegateCommand _selectedProductCommand;

        public DelegateCommandAsync ConfirmCommand
        {
            get => _confirmCommand;
            set
            {
                if (Equals(_confirmCommand, value)) return;
                _confirmCommand = value;
                OnPropertyChanged();
            }
        }
        private DelegateCommandAsync _confirmCommand;

        /// <summary>
        /// 删除按钮
        /// </summary>
        public ICommand DelectedCommand
        {
            get => _delectedCommand;
            private set
            {
                if (Equals(_delectedCommand, value)) return;
                _delectedCommand = value;
                OnPropertyChanged();
            }
        }
        private ICommand _delectedCommand;

        public DelegateCommand StockCheckRecordCommand
        {
            get => _stockCheckRecordCommand;
            private set
            {
                if (Equals(_stockCheckRecordCommand, value)) return;
                _stockCheckRecordCommand = value;
                OnPropertyChanged();
            }
        }
        private DelegateCommand _stockCheckRecordCommand;

        public DelegateCommand ConditionAddCommand
        {
            get => _conditionAddCommand;
            private set
            {
                if (Equals(_conditionAddCommand, value)) return;
                _conditionAddCommand = value;
                OnPropertyChanged();

            }
        }
        private DelegateCommand _conditionAddCommand;

        /// <summary>
        /// A new async command is built on every read.
        /// </summary>
        public ICommand LoadMoreCommand => new DelegateCommandAsync(LoadMore);

        /// <summary>
        /// Batch condition chosen in ConditionAddView. GetData sends it with every page request.
        /// </summary>
        private ConditionType _conditionType;

        /// <summary>
        /// Row total reported by ConditionAddView. LoadMore divides it by PageSize to find the last
        /// page index.
        /// </summary>
        private int _totalCount;

        private readonly IProductService _productService;

        /// <summary>
        /// 弹出数字键盘
        /// </summary>
        public ICommand KeyBoradCommand
        {
            get => _keyBoradCommand;
            set
            {
                if (Equals(_keyBoradCommand, value)) return;
                _keyBoradCommand = value;
                OnPropertyChanged();
            }
        }
        private ICommand _keyBoradCommand;

        public ObservableCollection<ProductInventoryDto> StockCheckInfoList
        {
            get => _stockCheckInfoList;
            set
            {
                if (Equals(_stockCheckInfoList, value)) return;
                _stockCheckInfoList = value;
                OnPropertyChanged(nameof(CheckCommand));
                OnPropertyChanged(nameof(CheckRollCommand));
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Starts as an empty collection, so OnNavigatedTo's null branch only runs if a binding
        /// sets it to null.
        /// </summary>
        private ObservableCollection<ProductInventoryDto> _stockCheckInfoList=new ObservableCollection<ProductInventoryDto>();

        /// <summary>
        /// Builds the commands once. StockCheckPrintEvent is subscribed here for the object's
        /// lifetime and is not tied to navigation, unlike ScanBarCodeEvent, which OnNavigatedTo and
        /// OnNavigatedFrom add and remove.
        /// </summary>
        public StockCheckViewModel(INavRegionManager navRegionManager, IEventAggregator eventAggregator
            , ILsLogger logger, ILeftNavigation leftNavigation, IDialogService dialogService, IProductStockList productStockList, IProductStockService productStockService
            , IProductService productService, IPrinterModulsService printerModulsService)
        {
            _printerModulsService = printerModulsService;
            _navRegionManager = navRegionManager;
            _eventAggregator = eventAggregator;
            _logger = logger;
            _leftNavigation = leftNavigation;
            _dialogService = dialogService;
            _productStockService = productStockService;
            _productStockList = productStockList;
            _productService = productService;
            DelectedCommand = new DelegateCommand<ProductInventoryDto>(DelectedMethod);
            SelectedProductCommand = new DelegateCommand(SelectedProductMethod);
            ConfirmCommand = new DelegateCommandAsync(ConfirmAsync);
            StockCheckRecordCommand = new DelegateCommand(StockCheckRecord);
            ConditionAddCommand = new DelegateCommand(ConditionAdd);
            AllCheckedCommand = new DelegateCommand(AllChecked);
            KeyBoradCommand = new DelegateCommand<object>(KeyBoradMethod);

            //监听打印
            _eventAggregator.GetEvent<StockCheckPrintEvent>().Subscribe(OnPrintEvent);
        }

        /// <summary>
        /// Returns true when no type is selected, or when the selected type passes OrtherType, in
        /// which case it also opens the reason view first. It returns false only for a selected
        /// type that does not pass OrtherType.
        /// </summary>
        public bool OrtherViewCheck()
        {
            if (SelectedItem is null)
            {
                return true;
            }

            if (BusinessHelper.OrtherType(SelectedItem.Id))
            {
                ShowOrtherView();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends the whole type list and the current reason to TypeSelectedView in the MaskHost
        /// region. CallBack is a static member of TypeSelectedViewModel and is assigned before
        /// navigating, so the most recent assignment is the one that view reports to.
        /// </summary>
        private void ShowOrtherView()
        {
            NavigationParameters parameters = new NavigationParameters();
            TypeSelectedPara para = new TypeSelectedPara()
            {
                Items = InTypeList.ToList(),
                Reason = _ortherReson,
                Placeholder = Strings.TypeSelectTip9,
                Title = Strings.TypeSelectTip2
            };
            parameters.Add("para", para);
            TypeSelectedViewModel.CallBack = TypeSelectCallBack;
            _navRegionManager.NavProductRegion("MaskHost", "", "TypeSelectedView", "", "", parameters);
        }

        /// <summary>
        /// Called from the SelectedItem setter before the new value is stored. Null values and
        /// types that fail OrtherType pass straight through. For a qualifying type, the reason view
        /// always opens so an existing reason can be edited. If no reason exists yet, the old item
        /// is restored afterwards, so the type only sticks once TypeSelectCallBack supplies a
        /// reason.
        /// </summary>
        private void InTypeSelectChanged(ComboxItemModel newComboxItem, ComboxItemModel oldComboxItem)
        {
            if (newComboxItem is null)
            {
                return;
            }
            if (!BusinessHelper.OrtherType(newComboxItem.Id))
            {
                return;
            }

            if (string.IsNullOrEmpty(_ortherReson))
            {
                // Queued at ContextIdle rather than assigned now. The setter's SetProperty runs
                // after this method returns, so a direct assignment here would be overwritten by
                // the new value.
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle,
                    new Action(() =>
                    {
                        // Blocks the UI thread for 5 ms before restoring the old item.
                        Task.Delay(5).Wait();
                        SelectedItem = oldComboxItem;
                    }));
            }
            ShowOrtherView();
        }

        /// <summary>
        /// Receives the user's choice from TypeSelectedView. Types that fail OrtherType go through
        /// the normal setter and so reach InTypeSelectChanged, which ignores them. Qualifying types
        /// store the reason first.
        /// </summary>
        private void TypeSelectCallBack(ComboxItemModel comboxItem, string reason)
        {
            if (BusinessHelper.OrtherType(comboxItem.Id))
            {
                _ortherReson = reason;
                // Looked up again in InTypeList so SelectedItem is the instance the combo box
                // holds, not the object passed back by the reason view. It is stored on the field
                // directly, so InTypeSelectChanged does not open the reason view again.
                base.SetProperty(ref _selectedItem, InTypeList.Where(x => x.Id == comboxItem.Id).FirstOrDefault(), nameof(SelectedItem));
            }
            else
            {
                SelectedItem = comboxItem;
            }
        }

        /// <summary>
        /// Runs after the binding has already written IsAllChecked, and copies that value onto
        /// every row. Does nothing on an empty list.
        /// </summary>
        private void AllChecked()
        {
            if (!StockCheckInfoList.Any())
            {
                return;
            }
            foreach (var item in StockCheckInfoList)
            {
                item.IsChecked = IsAllChecked;
            }
        }

        /// <summary>
        /// Opens the on-screen number keyboard for the control passed as the command parameter,
        /// without moving focus.
        /// </summary>
        private void KeyBoradMethod(object sender)
        {
            NumberKeyBoardBehavior.ShowNumKeyBoardWithOutFocus(sender);
        }

        /// <summary>
        /// 条件添加
        /// </summary>
        private void ConditionAdd()
        {
            // The dialog is opened with no parameters. Its result is handled by
            // OnConditionAddCallback.
            var param = new DialogParameters()
            {
            };
            _dialogService.ShowDialog("ConditionAddView", param, OnConditionAddCallback);
        }

        /// <summary>
        /// The argument is not used. It only recomputes IsAllChecked from the current rows.
        /// </summary>
        private void CheckSingleProduct(object item)
        {
            RefshSelectState();
        }

        /// <summary>
        /// Parameters that are not ProductInventoryDto are ignored.
        /// </summary>
        private void CheckRollProduct(object item)
        {
            if (item is not ProductInventoryDto product)
            {
                return;
            }

            product.IsChecked = !product.IsChecked;
            RefshSelectState();
        }

        /// <summary>
        /// IsAllChecked becomes true only when the list is non-empty and every row is checked. For
        /// example, 3 rows with 2 checked gives false, and an empty list also gives false.
        /// </summary>
        private void RefshSelectState()
        {
            if (StockCheckInfoList.Any())
            {
                if (StockCheckInfoList.All(o => o.IsChecked))
                {
                    IsAllChecked = true;
                    return;
                }
            }

            IsAllChecked = false;
        }

        /// <summary>
        /// Dialog callback, so it is async void. Anything but OK leaves the list untouched. On OK
        /// it resets paging to page 1, re-enables HasMoreItems, and reloads with isFirst true,
        /// which replaces the current rows.
        /// </summary>
        private async void OnConditionAddCallback(IDialogResult result)
        {
            if (result.Result != ButtonResult.OK)
            {
                return;
            }
            _conditionType = result.Parameters.GetValue<ConditionType>("ConditionType");
            _totalCount = result.Parameters.GetValue<int>("TotalCount");
            _logger.Info($"选择批量条件ConditionType={_conditionType.GetDescription()},count ={_totalCount}");
            PageIndex = 1;
            HasMoreItems = true;
            await GetData(true);
        }

        /// <summary>
        /// The loading overlay covers only the request. The finally block closes it even when the
        /// request throws, and the exception then propagates to the caller. On a failed response or
        /// a null list, a toast is shown and the existing rows stay.
        /// </summary>
        private async Task GetData(bool isFirst)
        {
            Product.Model.Response.ProductInventoryListResp res;
            LoadingWindowHelper.ShowLoading("");
            try
            {
                res = await _productStockService.QueryInventoryList(_conditionType, PageIndex, PageSize);
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }

            if (!res.Success)
            {
                Toast.ShowTwo(res.Message, MessageBoxImage.None);
                return;
            }

            // A null list counts as "no matching records". An empty list is not toasted and simply
            // adds nothing.
            if (res.ActualData.ProductInventoryDtoList == null)
            {
                Toast.ShowTwo("没有符合条件的记录", MessageBoxImage.None);
                return;
            }

            // Only the first page clears the list and the header check box. Later pages are
            // appended.
            if (isFirst)
            {
                //第一次请求清空
                ClearData();
            }

            // For a ProductInventoryDto, ToStockCheckInfo edits the passed object in place: it
            // checks the row, sets defaults and attaches DataChanged. That in-place work is what
            // this loop relies on.
            res.ActualData.ProductInventoryDtoList.ForEach((o) =>
            {
                ToStockCheckInfo(o);
            });
            StockCheckInfoList.AddRange(res.ActualData.ProductInventoryDtoList);
            RefreshTotal();
            RefshSelectState();
        }

        private void ClearData()
        {
            StockCheckInfoList.Clear();
            IsAllChecked = false;
        }

        /// <summary>
        /// Two-step guard: a cheap unlocked check of HasMoreItems and _isLoading, then a locked
        /// re-check that claims _isLoading.
        /// </summary>
        private async Task LoadMore()
        {
            if (!HasMoreItems || _isLoading)
            {
                return;
            }

            lock (_lock)
            {
                if (_isLoading)
                {
                    return;
                }
                _isLoading = true;
            }

            try
            {
                // Integer division. For example, _totalCount 45 with PageSize 20 gives 2, so
                // loading continues while PageIndex is 2 or less.
                int maxIndex = _totalCount / PageSize;

                if (PageIndex <= maxIndex)
                {
                    HasMoreItems = true;
                    GetData(false);
                    PageIndex++;
                }
                else
                {
                    HasMoreItems = false;
                }
            }
            catch (Exception ex)
            {
                // HasMoreItems is set back to true after a failure so a later scroll can try
                // again.
                _logger.Info("加载失败: " + ex.Message);
                HasMoreItems = true;
            }
            finally
            {
                // Releases the flag under the same lock that set it.
                lock (_lock)
                {
                    _isLoading = false;
                }
            }
        }

        /// <summary>
        /// Returns silently when the user lacks checkInventory. selectList is a deferred query, so
        /// Check and Count() re-enumerate the rows each time. The dialog receives the operation
        /// type, the selected type, the number of checked rows and the formatted total.
        /// </summary>
        private async Task ConfirmAsync()
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.checkInventory))
            {
                return;
            }
            var selectList = StockCheckInfoList.Where(o => o.IsChecked);
            if (!Check(selectList))
            {
                return;
            }
            var param = new DialogParameters()
            {
                { "StoreOpType", FenverelStoreOpType.BatchStockCheck }
                , { "Type", SelectedItem }
                , { "InInventory", selectList.Count() }
                , { "TotalPrice", TotalProfitLossAmount }
            };
            _dialogService.ShowDialog("BatchInfoView", param, OnConfirmCallback);
        }

        /// <summary>
        /// Dialog callback, so it is async void. Check passed before the dialog opened, so
        /// SelectedItem is set here. It builds two parallel lists from the checked rows: InvCheckVo
        /// entries for BatchWarehouseCheck, and InventoryInfoReq entries, stamped with the current
        /// store and tenant, for UpdateCoverBatchSync.
        /// </summary>
        private async void OnConfirmCallback(IDialogResult result)
        {
            if (result.Result != ButtonResult.OK)
            {
                return;
            }
            IEnumerable<ProductInventoryDto> dr = StockCheckInfoList.Where(o => o.IsChecked);
            BatchWarehouseCheckPara para = new BatchWarehouseCheckPara();
            para.checkType = SelectedItem.Id;
            // The memo is sent only for types that pass OrtherType.
            if (BusinessHelper.OrtherType(SelectedItem.Id))
            {
                para.invCheckMemo = _ortherReson;
            }
            para.invCheckList = new List<InvCheckVo>();
            var inventoryInfo = new List<InventoryInfoReq>();
            foreach (var item in dr)
            {
                InvCheckVo vo = new InvCheckVo
                {
                    productId = item.ProductId,
                    productSpecId = item.SpecId,
                    checkAmount = item.AfterPurchasePrice,
                    checkQuantity = item.AfterInventory.ToString(),
                    lossAmount = item.ProfitLossAmount,
                    lossNumber = item.ProfitLossCount
                };
                para.invCheckList.Add(vo);
                inventoryInfo.Add(new InventoryInfoReq
                {
                    AvgPurchasePrice = item.AvgPurchasePrice.ToString(),
                    InvQuantity = item.AfterInventory.ToString(),
                    LastPurchasePrice = item.LastPurchasePrice.ToString(),
                    ProductId = item.ProductId,
                    ProductSpecId = item.SpecId,
                    StoreId = Global.UserInfo.user_info.storeId,
                    TenantId = Global.UserInfo.user_info.tenantId
                });
            }

            StockCheckResponse res;
            LoadingWindowHelper.ShowLoading("");
            {
                res=await _productStockList.BatchWarehouseCheck(para);
            }
            LoadingWindowHelper.CloseLoading();

            // On failure the checked rows stay in place, so the user can retry.
            if (!res.Success)
            {
                Toast.ShowTwo(res.Message, MessageBoxImage.None);
                return;
            }
            // Not awaited. The success toast and printing go ahead without waiting for this
            // update.
            _ = _productStockService.UpdateCoverBatchSync(inventoryInfo);

            Toast.Success($"商品盘点成功");
            // Sets IsChangeInventory on the shared InventorySingleton after a successful check.
            InventorySingleton.Instance.IsChangeInventory = true;
            // "IsPrint" comes back from BatchInfoView's result parameters.
            if (result.Parameters.GetValue<bool>("IsPrint"))
            {
                if (res.ActualData.CheckList == null)
                {
                    res.ActualData.CheckList = new List<InvCheckListVo>();
                }

                // When the server returns no lines, print lines are built from the rows still
                // checked. This relies on the rows being removed only further down.
                if (!res.ActualData.CheckList.Any())
                {
                    foreach (var item in StockCheckInfoList.Where(o => o.IsChecked).ToList())
                    {
                        res.ActualData.CheckList.Add(new InvCheckListVo
                        {
                            AvgPurchasePrice = item.AvgPurchasePrice.ToString(),
                            AvgPurchasePriceAfter = item.AfterPurchasePrice,
                            CheckAfterQuantity = item.AfterInventory.ToString(),
                            CheckQuantity = item.InvNum.ToString(),
                            CheckUpAmount = item.ProfitLossAmount.ToString(),
                            CheckUpNum = item.ProfitLossCount.ToString(),
                            ProductBarCode = item.BarCode,
                            ProductName = item.PName,
                            UnitName = item.PuName,
                        });
                    }
                }
                // Purchase prices are hidden on the printout unless PurchasePriceInquiry is "1".
                res.ActualData.HidPurchasePrice = Global.CurBusinessPermission.PurchasePriceInquiry != "1";
                Print(res.ActualData);
            }
            // Runs after printing, because the print fallback above reads the checked rows.
            StockCheckInfoList.RemoveAll(item => item.IsChecked);
            RefreshTotal();
        }

        /// <summary>
        /// Prints any InvCheckListResp published through StockCheckPrintEvent and ignores other
        /// payloads.
        /// </summary>
        private void OnPrintEvent(object parameter)
        {
            if (parameter is not InvCheckListResp record)
            {
                return;
            }
            Print(record);
        }


        /// <summary>
        /// Maps the response to PrintCheckDeatilModel with Mapster's Adapt and hands it to the
        /// printer service.
        /// </summary>
        private void Print(InvCheckListResp response)
        {
            _printerModulsService.PrintCheckStock(response.Adapt<PrintCheckDeatilModel>());
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, which shows its own toast. The rules
        /// are: at least one row, a selected type, at most 500 rows, and then for each row the
        /// quantity and price checks.
        /// </summary>
        private bool Check(IEnumerable<ProductInventoryDto> selectList)
        {
            if (selectList.Count() <= 0)
            {
                Toast.ShowTwo("请选择盘点商品", MessageBoxImage.None);
                return false;
            }

            if (SelectedItem is null)
            {
                Toast.ShowTwo("请选择盘点原因", MessageBoxImage.None);
                return false;
            }
            if (selectList.Count() > 500)
            {
                Toast.ShowTwo("盘点商品数量不能超过500个", MessageBoxImage.None);
                return false;
            }
            foreach (var item in selectList)
            {
                // Negative counted stock is rejected only when InventoryCache exists and Negative
                // is false. For example, with Negative false, AfterInventory "-2" fails.
                if (Global.InventoryCache != null && !Global.InventoryCache.Negative && item.AfterInventory.TrimTrailingDot() < 0)
                {
                    Toast.ShowTwo("请输入盘点后的库存", MessageBoxImage.None);
                    return false;
                }
                // Rejects a negative counted purchase price.
                if ((item.AfterPurchasePrice).ToDecimal() < 0)
                {
                    Toast.ShowTwo("盘点后的进货价不能小于或等于0", MessageBoxImage.None);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 选择商品
        /// </summary>
        private void SelectedProductMethod()
        {
            // Gives the selection dialog the SpecIds of the rows that are currently checked.
            var param = new DialogParameters()
            {
                { "SpecIds",StockCheckInfoList.Where(o=>o.IsChecked).Select(o=>o.SpecId).ToList()}
            };
            _dialogService.ShowDialog("SelectProductView", param, OnCallback);
        }

        /// <summary>
        /// The dialog result is treated as the full wanted set. A null or empty result clears the
        /// list. Rows whose SpecId is not in the result are removed whether checked or not. Rows
        /// already present keep their edits, and only new SpecIds are added.
        /// </summary>
        private void OnCallback(IDialogResult result)
        {
            if (result.Result != ButtonResult.OK)
            {
                return;
            }
            var product = result.Parameters.GetValue<List<SelectProductModel>>("result");
            if (product == null || !product.Any())
            {
                ClearData();
                return;
            }
            //除去之前选中的 ，除去重复的
            StockCheckInfoList.RemoveAll(t => product.All(z => z.SpecId != t.SpecId));

            LoadingWindowHelper.ShowLoading("");
            // The additions run later on the dispatcher at ContextIdle priority, after ShowLoading
            // has returned. The Completed handler then re-sums the totals, recomputes IsAllChecked
            // and closes the overlay.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() =>
            {
                try
                {
                    foreach (var item in product)
                    {
                        // Skips SpecIds that are already listed, so their edited values survive.
                        if (StockCheckInfoList.FirstOrDefault(t => t.SpecId == item.SpecId) == null)
                        {
                            var pp = ToStockCheckInfo(item);
                            if (pp != null)
                            {
                                StockCheckInfoList.Add(pp);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LoadingWindowHelper.CloseLoading();
                    _logger.Error("批量盘点异常：" + ex, null);
                }
            })).Completed += (sender, e) =>
            {
                RefshSelectState();
                RefreshTotal();
                LoadingWindowHelper.CloseLoading();
            };
        }

        /// <summary>
        /// Prepares a row for checking. A SelectProductModel becomes a new ProductInventoryDto,
        /// while a ProductInventoryDto from the server is edited in place. In both cases the row is
        /// checked, the counted quantity starts at the current stock, profit/loss starts at zero,
        /// PurchasePrice keeps the starting price, and Changed is DataChanged. Null or any other
        /// type gives null.
        /// </summary>
        private ProductInventoryDto ToStockCheckInfo(object source)
        {
            if (source is null)
            {
                return null;
            }
            if (source is SelectProductModel productModel)
            {
                var info = new ProductInventoryDto
                {
                    ProductId = productModel.Id,
                    PName = productModel.pName,
                    SpecId = productModel.SpecId,
                    InvNum = productModel.invQuantity,
                    AvgPurchasePrice = productModel.AvgPurchasePrice,
                    LastPurchasePrice = productModel.LastPurchasePrice,
                    AfterInventory = productModel.invQuantity.ToString(),
                    WeightWay = (int)productModel.WeightWay,
                    PuName = productModel.puName,
                    CoverImageAddress = productModel.CoverImageAddress,
                    BarCode = productModel.BarCode,
                    IsChecked = true,
                    ProfitLossCount = 0,
                    ProfitLossAmount = 0.0000M,
                    Changed = DataChanged,
                };
                // The last purchase price is used only when SalePriceMode is 1 and
                // PurchasePriceInquiry is "1"; otherwise the average is used. For example,
                // LastPurchasePrice 3.5 gives "3.5000".
                if (Global.InventoryCache != null && Global.InventoryCache.SalePriceMode == 1 && Global.CurBusinessPermission.PurchasePriceInquiry == "1")
                {
                    info.AfterPurchasePrice = productModel.LastPurchasePrice.ToString("0.0000");
                }
                else
                {
                    info.AfterPurchasePrice = productModel.AvgPurchasePrice.ToString("0.0000");
                }
                info.PurchasePrice = info.AfterPurchasePrice;
                // Negative stock is clamped. For example, invQuantity -3 gives AfterInventory "0",
                // and DataChanged then computes profit/loss from -3 to 0.
                if (info.AfterInventory.TrimTrailingDot() < 0)
                {
                    info.AfterInventory = "0";
                    DataChanged(info);
                }
                return info;
            }
            else if (source is ProductInventoryDto dto)
            {
                // Unlike the other branch, the server row's ProductId comes from its Id.
                dto.AfterInventory = dto.InvNum.ToString();
                dto.IsChecked = true;
                dto.ProductId = dto.Id;
                // The stored cover image address is rebuilt into a full URL by ResourceUtil.
                dto.CoverImageAddress = ResourceUtil.BuildOssmapImageUrl(dto.CoverImageAddress);
                // This branch checks only SalePriceMode, not PurchasePriceInquiry.
                if (Global.InventoryCache != null && Global.InventoryCache.SalePriceMode == 1)
                {
                    dto.AfterPurchasePrice = dto.LastPurchasePrice.ToString("0.0000");
                }
                else
                {
                    dto.AfterPurchasePrice = dto.AvgPurchasePrice.ToString("0.0000");
                }
                dto.PurchasePrice = dto.AfterPurchasePrice;
                dto.ProfitLossCount = 0;
                dto.ProfitLossAmount = 0.0000M;
                dto.Changed = DataChanged;
                if (dto.AfterInventory.TrimTrailingDot() < 0)
                {
                    dto.AfterInventory = "0";
                    DataChanged(dto);
                }
            }
            return null;
        }

        /// <summary>
        /// Runs whenever a row reports a change through its Changed delegate. StockCalculateUtil
        /// derives the count from InvNum and the counted quantity, and the amount from the counted
        /// price and quantity against the before-price. The before-price is last or average per
        /// SalePriceMode, rounded to four places via "0.0000", so 2.123456 becomes 2.1235. The
        /// totals are then re-summed.
        /// </summary>
        private void DataChanged(ProductInventoryDto info)
        {
            info.ProfitLossCount = StockCalculateUtil.ProfitLossCount(info.InvNum.ToDecimal(), info.AfterInventory.TrimTrailingDot());
            decimal beforePrice;
            if (Global.InventoryCache != null && Global.InventoryCache.SalePriceMode == 1)
            {
                beforePrice = info.LastPurchasePrice;
            }
            else
            {
                beforePrice = info.AvgPurchasePrice;
            }
            info.ProfitLossAmount = StockCalculateUtil.ProfitLossAmount(info.AfterPurchasePrice.ToDecimal(), info.AfterInventory.TrimTrailingDot(), beforePrice.ToString("0.0000").ToDecimal(), info.InvNum);
            RefreshTotal();
        }

        /// <summary>
        /// Sums every row, checked or not. For example, amounts 5.5 and -2 give 3.5, passed through
        /// FormatCurrency. An empty list shows "0.00" and a count of 0.
        /// </summary>
        private void RefreshTotal()
        {
            if (StockCheckInfoList.Any())
            {
                TotalProfitLossAmount = StockCheckInfoList.Sum(o => o.ProfitLossAmount).FormatCurrency();
                TotalProfitLossCount = StockCheckInfoList.Sum(o => o.ProfitLossCount);
            }
            else
            {
                TotalProfitLossAmount = "0.00".FormatCurrency();
                TotalProfitLossCount = 0;
            }
        }

        /// <summary>
        /// 删除item
        /// </summary>
        /// <param name="item"></param>
        private void DelectedMethod(ProductInventoryDto item)
        {
            // Removes the row and re-sums the totals.
            StockCheckInfoList.Remove(item);
            RefreshTotal();
        }

        private void StockCheckRecord()
        {
            // Opens the check-record view in the MaskHost region.
            _navRegionManager.NavProductRegion("MaskHost", "盘点记录", "InvCheckRecordView");
        }

        /// <summary>
        /// Always true, so Prism reuses this instance when navigating back instead of creating a
        /// new one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// The rows are cleared so a return visit starts empty. The barcode subscription is removed
        /// here to pair with OnNavigatedTo.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            StockCheckInfoList.Clear();
            RefreshTotal();
            RefshSelectState();
            _eventAggregator.GetEvent<ScanBarCodeEvent>().Unsubscribe(OnScanBarCode);
        }

        /// <summary>
        /// Navigation callback, so it is async void. When offline it stops before subscribing to
        /// scans or loading types. InTypeList is replaced on every visit. If the dictionary is
        /// empty it shows "网络异常" and leaves the type list empty.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {

            //离线检查
            if (!OnlineValidUtil.RequireOnline())
            {
                return;
            }
            _eventAggregator.GetEvent<ScanBarCodeEvent>().Subscribe(OnScanBarCode);
            InTypeList = new ObservableCollection<ComboxItemModel>();
            if (StockCheckInfoList == null)
            {
                StockCheckInfoList = new ObservableCollection<ProductInventoryDto>();
                GCUtil.BigDataGC();
            }
            var list = await GetStockTypeAsync();
            if (list is null || !list.Any())
            {
                _logger.Info("获取库存操作字典为空");
                Toast.ShowTwo("网络异常", MessageBoxImage.None);
                return;
            }

            // Id takes OperateType and falls back to BusinessType when OperateType is empty. The
            // name is localised through LocalizationHelper.
            list.ForEach(o => InTypeList.Add(new ComboxItemModel
            {
                Id = string.IsNullOrEmpty(o.OperateType) ? o.BusinessType?.ToString() : o.OperateType,
                Name = LocalizationHelper.GetString(o.OperateName)
            }));

            // Goes through the setter, so if the first type passes OrtherType and no reason is
            // held yet, the reason view opens and the selection reverts.
            SelectedItem = InTypeList[0];


            if (Global.InventoryCache != null && Global.InventoryCache.SalePriceMode == 1)
            {
                PruPriceName = Strings.LatestPurchasePriceYuan;
            }
            else
            {
                PruPriceName = Strings.平均进货单价;
            }

            ShowPurchasePriceInquiry = Global.CurBusinessPermission.PurchasePriceInquiry == "1";
        }
        /// <summary>
        /// Requests the operation dictionary for the inventory-order business type. A null response
        /// or a null DataList becomes an empty list, which OnNavigatedTo treats as a failure.
        /// </summary>
        private async Task<List<InvOperateDictResultModel>> GetStockTypeAsync()
        {
            InvOperateDictReq request = new InvOperateDictReq
            {
                BusinessType = (int)StockCheckEnum.InventoryOrder
            };
            var response = await _productStockService.GetOperateDict(request);
            return response?.DataList ?? new List<InvOperateDictResultModel>();
        }

        /// <summary>
        /// Scans are ignored unless the left menu is on Inventory. Blank codes are dropped after
        /// being logged. A miss either opens fast product creation when ProductSetting.IsFastRecord
        /// is set, or shows a toast. A hit goes to the top of the list.
        /// </summary>
        private void OnScanBarCode(string barcode)
        {
            if (_leftNavigation.GetSelectMenu() != MenuType.Inventory)
            {
                return;
            }
            _logger.Info("商品盘点收到条码：" + barcode);
            if (string.IsNullOrWhiteSpace(barcode))
            {
                return;
            }
            var product = _productService.QueryProductByBarCode(barcode: barcode);
            // A null model here means no product was found for the barcode.
            var model = product.Adapt<SelectProductModel>();
            if (model is null)
            {
                //先判断有没有开启快速建档
                if (ProductSetting.IsFastRecord)
                {
                    AddProduct(barcode);
                    return;
                }
                else
                {
                    _logger.Info("没有开启快速建档，提示商品条码不存在");
                    Toast.ShowTwo("当前商品条码不存在", MessageBoxImage.None);
                    return;
                }

            }
            SafeAdd(model, true);
        }

        /// <summary>
        /// Replaces any row with the same SpecId, discarding that row's edits, with a freshly
        /// prepared one. Scans (first true) insert at the top, and fast-record results append at
        /// the end.
        /// </summary>
        private void SafeAdd(SelectProductModel product, bool first = false)
        {
            var model = ToStockCheckInfo(product);

            var match = StockCheckInfoList.FirstOrDefault(o => o.SpecId == model.SpecId);
            if (match != null)
            {
                StockCheckInfoList.Remove(match);
            }
            if (first)
            {
                StockCheckInfoList.Insert(0, model);
            }
            else
            {
                StockCheckInfoList.Add(model);
            }
            RefreshTotal();
            RefshSelectState();
        }

        /// <summary>
        /// Passes FastCallBack to FastAddProductView as the "Action" parameter, along with the
        /// scanned barcode. When that callback is invoked with a model, the row is added through
        /// SafeAdd.
        /// </summary>
        public void AddProduct(string barCode)
        {
            FastAction = FastCallBack;
            NavigationParameters paras = new NavigationParameters();
            paras.Add(Consts.ProductBarCode, barCode);
            paras.Add("Action", FastAction);
            _navRegionManager.NavProductRegion("MaskHost", "快速建档", "FastAddProductView", Params: paras);
        }

        /// <summary>
        /// Holds the callback most recently handed to FastAddProductView.
        /// </summary>
        private Action<SelectProductModel> FastAction
        {
            get => _fastAction;
            set
            {
                if (Equals(_fastAction, value)) return;
                _fastAction = value;
                OnPropertyChanged();
            }
        }
        private Action<SelectProductModel> _fastAction;


        private void FastCallBack(SelectProductModel item)
        {
            SafeAdd(item);
        }
    }
}
