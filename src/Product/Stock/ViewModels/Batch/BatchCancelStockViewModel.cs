/*
 * Backs a screen where products are written off from stock in one batch. Rows come from a
 * product-picker dialog, barcode or scale-barcode scans, or a fast-add view, and each row holds a
 * quantity and an inventory batch. Confirming posts the selected rows to the stock service as
 * waste. ComputeTotal, ChangeAllChecked and CaleType recompute the totals, the select-all box and
 * the park/retrieve state after list changes, partly through per-row PropertyChanged hooks
 * attached in the collection's CollectionChanged handler. The current list can be parked as a JSON
 * order under OrderEnum.StockWaste and later restored with refreshed product data. OnNavigatedTo
 * sets up each visit: it builds and hooks a fresh collection, loads waste types and parked orders,
 * subscribes to scans and takes over the static callbacks on ProductGetOrderViewModel.
 */
using Cashier.Common;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Interface;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using HandyControl.Controls;
using HardwareDevice.Model;
using Mapster;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Printer.Core.Interface;
using Printer.Core.Models;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Core.Interfaces.Stock;
using Product.Infrastructure.Enums;
using Product.Infrastructure.Utils;
using Product.Main.Behavior;
using Product.Main.ViewModel;
using Product.Model;
using Product.Model.Response;
using Product.Model.SelectProduct;
using Product.Model.Stock;
using Product.Stock.Business;
using Product.Stock.Model;
using Product.Stock.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Infrastructure.Interfaces;
using Infrastructure.Product;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Product.Infrastructure;

namespace Product.Stock.ViewModels.Batch
{
    /// <summary>
    /// Besides navigation, implements IHangOrder: NeedHangOrder reports whether rows exist, and
    /// HangOrder parks them through OrderMethod.
    /// </summary>
    public class BatchCancelStockViewModel : ProductBaseViewModel, INavigationAware, IHangOrder
    {
        private readonly IProductStockService _productStockService;
        private readonly IProductStockList _productStockList;
        private readonly IDialogService _dialogService;
        private readonly INavRegionManager _navRegionManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly IProductOrderService _productOrderService;
        private readonly IProductService _productService;
        private readonly IProductAdd _productAddService;
        private readonly ILeftNavigation _leftNavigation;
        private readonly ILsLogger _logger;
        private readonly IPrinterModulsService _printerModulsService;
        /// <summary>
        /// Free-text reason typed for the "other" waste type. TypeSelectCallBack sets it, Init
        /// clears it, and it is sent as wasteMemo only when that type is chosen. While it is empty,
        /// choosing the other type reverts the combo box until a reason comes back.
        /// </summary>
        private string ortherReson;

        /// <summary>
        /// Starts as an empty collection but is replaced on each OnNavigatedTo, and the
        /// row-tracking hook is attached to the new instance there. A reference taken before
        /// navigation therefore points to a collection that no longer backs the view.
        /// </summary>
        private ObservableCollection<BatchCancelStockInfo> _batchCancelStockInfos = new ObservableCollection<BatchCancelStockInfo>();

        public ObservableCollection<BatchCancelStockInfo> BatchCancelStockInfos
        {
            get => _batchCancelStockInfos;
            set
            {
                if (Equals(_batchCancelStockInfos, value))
                    return;
                _batchCancelStockInfos = value;
                OnPropertyChanged(nameof(BatchCancelStockInfos));
            }
        }
        private ObservableCollection<ComboxItemModel> _cancelTypeList;
        private ComboxItemModel _selectedCancelStockType;
        private bool _isAllChecked;

        public ObservableCollection<ComboxItemModel> CancelTypeList
        {
            get => _cancelTypeList;
            set
            {
                if (Equals(_cancelTypeList, value))
                    return;
                _cancelTypeList = value;
                OnPropertyChanged(nameof(CancelTypeList));
            }
        }

        public ComboxItemModel SelectedCancelStockType
        {
            get => _selectedCancelStockType;
            set
            {
                if (Equals(_selectedCancelStockType, value))
                    return;

                //调用到其他类型，需要获取废弃原因
                TypeSelectChanged(value, _selectedCancelStockType);

                // The field is written only after TypeSelectChanged has run with the incoming and
                // previous items. A revert scheduled there later calls this setter again with the
                // previous item.
                SetProperty(ref _selectedCancelStockType, value);
            }
        }

        /// <summary>
        /// Item_PropertyChanged ignores row changes while this is true. OnSelectedProductCallback
        /// sets it for the duration of a picker load and clears it in its completion handler, after
        /// one recomputation of the totals.
        /// </summary>
        private bool isLoadListData;

        /// <summary>
        /// Bound to the select-all box. A set coming from the view copies the new value onto every
        /// row. A set coming from ChangeAllChecked is flagged by notChangeDetailChecked, so the
        /// rows are left as they are.
        /// </summary>
        public bool IsAllChecked
        {
            get
            {
                return _isAllChecked;
            }
            set
            {
                if (_isAllChecked == value)
                    return;

                SetProperty(ref _isAllChecked, value);

                // The flag is consumed by exactly one real change. The early return above skips
                // equal values, and ChangeAllChecked sets the flag only when the value differs, so
                // the flag is never left set across an ignored assignment.
                if (notChangeDetailChecked)
                {
                    notChangeDetailChecked = false;
                }
                else
                {
                    // Each row's IsSelected change reaches Item_PropertyChanged, which recomputes
                    // the totals and calls ChangeAllChecked. That call sets IsAllChecked through
                    // the flagged path, so the round trip does not rewrite the rows a second time.
                    if (BatchCancelStockInfos.IsNotNullAndEmpty())
                        BatchCancelStockInfos.ToList()
                            .ForEach(x => { x.IsSelected = value; });
                }
            }
        }
        private bool notChangeDetailChecked; //全选的时候，不去改变子项选中状态
        private int _totalKind;
        private string _totalNum;
        public int TotalKind
        {
            get
            {
                return _totalKind;
            }
            set
            {
                if (_totalKind == value)
                {
                    return;
                }

                _totalKind = value;
                OnPropertyChanged(nameof(TotalKind));
            }
        }

        public string TotalNum
        {
            get
            {
                return _totalNum;
            }
            set
            {
                if (string.Equals(_totalNum, value, StringComparison.Ordinal))
                {
                    return;
                }

                _totalNum = value;
                OnPropertyChanged(nameof(TotalNum));
            }
        }

        /// <summary>
        /// 0 makes OrderMethod park the current list, and 1 makes it retrieve a parked order.
        /// CaleType and Init set it from whether rows exist, and it starts at 1 for an empty list.
        /// </summary>
        private int _orderName = 1;


        public int OrderName
        {
            get
            {
                return _orderName;
            }
            set
            {
                if (_orderName == value)
                {
                    return;
                }

                _orderName = value;
                OnPropertyChanged(nameof(OrderName));
            }
        }
        private bool _isShowNumb;
        public bool IsShowNumb
        {
            get
            {
                return _isShowNumb;
            }
            set
            {
                if (_isShowNumb == value)
                {
                    return;
                }

                _isShowNumb = value;
                OnPropertyChanged(nameof(IsShowNumb));
            }
        }
        private string _orderNumb;

        public string OrderNumb
        {
            get
            {
                return _orderNumb;
            }
            set
            {
                if (string.Equals(_orderNumb, value, StringComparison.Ordinal))
                {
                    return;
                }

                _orderNumb = value;
                OnPropertyChanged(nameof(OrderNumb));
            }
        }
        /// <summary>
        /// Parked StockWaste orders deserialized by InitOrder. Each entry's Id comes from the
        /// stored record, and OnGetOrder looks orders up by that Id.
        /// </summary>
        private List<BatchOrderBase<List<BatchCancelStockInfo>>> _allOrder = new List<BatchOrderBase<List<BatchCancelStockInfo>>>();

        public List<BatchOrderBase<List<BatchCancelStockInfo>>> AllOrder
        {
            get => _allOrder;
            set
            {
                if (Equals(_allOrder, value))
                    return;
                _allOrder = value;
                OnPropertyChanged(nameof(AllOrder));
            }
        }

        private string _totalMoney;

        public string TotalMoney
        {
            get
            {
                return _totalMoney;
            }
            set
            {
                if (string.Equals(_totalMoney, value, StringComparison.Ordinal))
                {
                    return;
                }

                _totalMoney = value;
                OnPropertyChanged(nameof(TotalMoney));
            }
        }

        private ICommand _selectedProductCommand;
        private ICommand _batchSelectedClickCmd;
        private ICommand _deleteCommand;
        private ICommand _confirmCommand;
        private ICommand _orderCommand;
        private ICommand _cancelStockRecordCommand;
        private ICommand _keyBoradCommand;

        public ICommand SelectedProductCommand
        {
            get => _selectedProductCommand;
            set
            {
                if (Equals(_selectedProductCommand, value))
                    return;
                _selectedProductCommand = value;
                OnPropertyChanged(nameof(SelectedProductCommand));
            }
        }

        public ICommand BatchSelectedClickCmd
        {
            get => _batchSelectedClickCmd;
            set
            {
                if (Equals(_batchSelectedClickCmd, value))
                    return;
                _batchSelectedClickCmd = value;
                OnPropertyChanged(nameof(BatchSelectedClickCmd));
            }
        }

        public ICommand DeleteCommand
        {
            get => _deleteCommand;
            set
            {
                if (Equals(_deleteCommand, value))
                    return;
                _deleteCommand = value;
                OnPropertyChanged(nameof(DeleteCommand));
            }
        }

        public ICommand ConfirmCommand
        {
            get => _confirmCommand;
            set
            {
                if (Equals(_confirmCommand, value))
                    return;
                _confirmCommand = value;
                OnPropertyChanged(nameof(ConfirmCommand));
            }
        }

        public ICommand OrderCommand
        {
            get => _orderCommand;
            set
            {
                if (Equals(_orderCommand, value))
                    return;
                _orderCommand = value;
                OnPropertyChanged(nameof(OrderCommand));
            }
        }

        public ICommand CancelStockRecordCommand
        {
            get => _cancelStockRecordCommand;
            set
            {
                if (Equals(_cancelStockRecordCommand, value))
                    return;
                _cancelStockRecordCommand = value;
                OnPropertyChanged(nameof(CancelStockRecordCommand));
            }
        }
        /// <summary>
        /// Built anew on every read, unlike the commands created once in InitCommand. It toggles
        /// one row's IsSelected, which then flows through Item_PropertyChanged.
        /// </summary>
        public DelegateCommand<object> CheckRollCommand => new DelegateCommand<object>(CheckRollProduct);
        public ICommand KeyBoradCommand
        {
            get => _keyBoradCommand;
            set
            {
                if (Equals(_keyBoradCommand, value))
                    return;
                _keyBoradCommand = value;
                OnPropertyChanged(nameof(KeyBoradCommand));
            }
        }

        /// <summary>
        /// Stores the services, creates the commands and subscribes to logout and inventory-update
        /// events. These two subscriptions are not part of the per-visit setup and teardown done in
        /// OnNavigatedTo and OnNavigatedFrom.
        /// </summary>
        public BatchCancelStockViewModel(IProductStockService productStockService, IProductOrderService productOrderService,
            IProductStockList productStockList,
            IEventAggregator eventAggregator, IProductService productService,
            ILeftNavigation leftNavigation,
            IDialogService dialogService,
            IProductAdd productAddService, ILsLogger logger, INavRegionManager navRegionManager, IPrinterModulsService printerModulsService)
        {
            _printerModulsService = printerModulsService;
            _productStockService = productStockService;
            _dialogService = dialogService;
            _navRegionManager = navRegionManager;
            _eventAggregator = eventAggregator;
            _logger = logger;
            _leftNavigation = leftNavigation;
            _productAddService = productAddService;
            _productService = productService;
            _productStockList = productStockList;
            _productOrderService = productOrderService;
            InitCommand();
            _eventAggregator.GetEvent<LoginOutEvent>().Subscribe(OnLoginOut);
            _eventAggregator.GetEvent<UpdataInventoryInfoEvent>().Subscribe(OnUpdataInventoryInfo);
        }

        private void OnLoginOut()
        {
            BatchCancelStockInfos.Clear();
        }

        /// <summary>
        /// Refreshes stock quantity and both purchase prices on rows whose SpcId matches an
        /// update's ProductSpecId. Updates for products not in the list are ignored, as are
        /// payloads that are not a List&lt;InventoryInfoReq&gt;. PurchasePrice is not recomputed
        /// here, so a row keeps the price it got when added or when its batch was chosen.
        /// </summary>
        private void OnUpdataInventoryInfo(object infoReqs)
        {
            if (infoReqs is List<InventoryInfoReq> lst)
            {
                if (lst.IsNullOrEmpty() || BatchCancelStockInfos.IsNullOrEmpty())
                    return;

                System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() =>
                {
                    foreach (var item in lst)
                    {
                        var model =
                            BatchCancelStockInfos.Where(x => x.SpcId == item.ProductSpecId)
                                .FirstOrDefault();

                        if (model != null)
                        {
                            model.invQuantity = item.InvQuantity.ToDecimal();
                            model.AvgPurchasePrice = item.AvgPurchasePrice.ToDecimal();
                            model.LastPurchasePrice = item.LastPurchasePrice.ToDecimal();
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Resets the totals and the waste reason and reloads the waste types. OrderName follows
        /// whether rows exist: after a submit that left unselected rows it becomes 0, so the order
        /// button parks them. The totals reading zero is then correct, because those remaining rows
        /// are unselected.
        /// </summary>
        private void Init()
        {
            TotalKind = 0;
            TotalNum = "0";
            TotalMoney = "0.00".FormatCurrency();
            if (BatchCancelStockInfos.Count > 0)
            {
                OrderName = 0;
            }
            else
            {
                OrderName = 1;
            }
            GetStockType();

            ortherReson = "";
        }

        /// <summary>
        /// 检查是否是 其他类型， 是就弹出其他类型弹窗
        /// </summary>
        public bool OrtherViewCheck()
        {
            // Returns true when no type is selected, or when the other type is selected (after
            // opening the reason view). It returns false only for an ordinary type.
            if (SelectedCancelStockType is null)
            {
                return true;
            }
            if (BusinessHelper.OrtherType(SelectedCancelStockType.Id))
            {
                ShowOrtherView();
                return true;
            }

            return false;
        }

        /// <summary>
        /// 弹窗手工录入
        /// </summary>
        private void ShowOrtherView()
        {
            // Opens TypeSelectedView in the MaskHost region with the full type list and any reason
            // already typed, so reopening it shows the earlier text.
            var parameters = new NavigationParameters();
            var para = new TypeSelectedPara();

            para.Items = CancelTypeList.ToList();
            para.Reason = ortherReson;
            para.Placeholder = Strings.TypeSelectTip3;
            para.Title = Strings.TypeSelectTip4;
            parameters.Add("para", para);
            // The result comes back through a static callback on TypeSelectedViewModel, so
            // whichever caller set it last receives the choice.
            TypeSelectedViewModel.CallBack = TypeSelectCallBack;
            _navRegionManager.NavProductRegion("MaskHost", "", "TypeSelectedView", "", "", parameters);
        }

        /// <summary>
        /// Runs from the SelectedCancelStockType setter before the field changes. An ordinary type
        /// does nothing here. The other type always opens the reason view, and when no reason has
        /// been given yet it also schedules a revert to the previous item.
        /// </summary>
        private void TypeSelectChanged(ComboxItemModel newComboxItem, ComboxItemModel oldComboxItem)
        {
            if (newComboxItem == null)
            {
                return;
            }

            if (BusinessHelper.OrtherType(newComboxItem.Id))
            {
                if (string.IsNullOrEmpty(ortherReson))
                {
                    //不知道为什么，取消的时候，combox已经改变，调头需要先设置回来
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() =>
                    {
                        // The revert is queued at ContextIdle priority, then blocks the UI thread
                        // for 30 ms before going back through the setter. When the previous item
                        // is ordinary, that second pass does not reopen the view.
                        Task.Delay(30).Wait();
                        SelectedCancelStockType = oldComboxItem;
                    }));
                }

                ShowOrtherView();
            }
        }

        /// <summary>
        /// Receives the choice from TypeSelectedView. For the other type, it stores the reason and
        /// puts the matching instance from CancelTypeList into the field with a change
        /// notification.
        /// </summary>
        private void TypeSelectCallBack(ComboxItemModel comboxItem, string reason)
        {
            if (BusinessHelper.OrtherType(comboxItem.Id))
            {
                // The item is stored on the field directly, so TypeSelectChanged does not open
                // the reason dialog again.
                ortherReson = reason;
                SetProperty(ref _selectedCancelStockType, CancelTypeList.Where(x => x.Id == comboxItem.Id).FirstOrDefault(), nameof(SelectedCancelStockType));
            }
            else
            {
                // An ordinary type goes through the setter. TypeSelectChanged ignores ordinary
                // types, so no dialog opens.
                SelectedCancelStockType = comboxItem;
            }
        }

        /// <summary>
        /// Loads the batch-waste types asynchronously and rebuilds CancelTypeList. Each Id is the
        /// OperateType when set, otherwise the BusinessType text, and each name is localized. When
        /// the service returns nothing, the list stays empty and the selection is not changed.
        /// </summary>
        private async void GetStockType()
        {
            var lst = await _productStockService.GetStockType(WarehouseBussnissType.BatchCancleType);
            CancelTypeList = new ObservableCollection<ComboxItemModel>();
            if (lst.IsNotNullAndEmpty())
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    foreach (var item in lst)
                    {
                        CancelTypeList.Add(new ComboxItemModel
                        {
                            Id = !string.IsNullOrEmpty(item.OperateType) ? item.OperateType : item.BusinessType?.ToString(),
                            Name = LocalizationHelper.GetString(item.OperateName)
                        });
                    }

                    // Selecting the first entry goes through the setter, so if that entry is the
                    // other type the reason view opens.
                    SelectedCancelStockType = CancelTypeList[0];
                });
            }
        }

        /// <summary>
        /// Wires each bound command to its handler once per instance. The handlers act on whatever
        /// collection BatchCancelStockInfos currently holds.
        /// </summary>
        private void InitCommand()
        {
            SelectedProductCommand = new DelegateCommand(SelectedProductMethod);
            BatchSelectedClickCmd = new DelegateCommand<BatchCancelStockInfo>(BatchSelectedClickMethod);
            DeleteCommand = new DelegateCommand<BatchCancelStockInfo>(DeleteMethod);
            ConfirmCommand = new DelegateCommand(ConfirmMethod);
            OrderCommand = new DelegateCommand(OrderMethod);
            CancelStockRecordCommand = new DelegateCommand(CancelStockRecord);
            KeyBoradCommand = new DelegateCommand<object>(KeyBoradMethod);
        }

        private void CheckRollProduct(object item)
        {
            if (item is BatchCancelStockInfo info)
                info.IsSelected = !info.IsSelected;
        }

        private void KeyBoradMethod(object sender)
        {
            NumberKeyBoardBehavior.ShowNumKeyBoardWithOutFocus(sender);
        }

        /// <summary>
        /// Removing a row raises CollectionChanged, which unhooks its PropertyChanged handler. The
        /// select-all state, totals and park/retrieve state are then recomputed here, because a
        /// removal fires no row property change.
        /// </summary>
        private void DeleteMethod(BatchCancelStockInfo info)
        {
            if (info == null || BatchCancelStockInfos == null)
                return;

            BatchCancelStockInfos?.Remove(info);

            ChangeAllChecked();
            ComputeTotal();
            CaleType();
        }

        /// <summary>
        /// Opens BatchSelectedView with the row's spec id, current batch, entered quantity and
        /// current stock. The spec id comes back in the result, and OnBatchCallback uses it to find
        /// the row again.
        /// </summary>
        private void BatchSelectedClickMethod(BatchCancelStockInfo info)
        {
            if (info == null)
                return;

            var dialogParameters = new DialogParameters();
            dialogParameters.Add("SpecId", info.SpcId);
            dialogParameters.Add("Batch", info.Batch);
            dialogParameters.Add("Num", info.InStockNumber);
            dialogParameters.Add("Total", info.CurrentStock);

            _dialogService.ShowDialog("BatchSelectedView", dialogParameters, OnBatchCallback);
        }

        /// <summary>
        /// Applies a chosen batch to the row with the returned spec id. A cancel, a missing batch,
        /// or a row deleted in the meantime leaves everything unchanged.
        /// </summary>
        private void OnBatchCallback(IDialogResult result)
        {
            if (result is null)
                return;

            var button = result.Result;
            if (button == ButtonResult.OK)
            {
                var batch = result.Parameters.GetValue<QueryBatchList_InventoryBatch>("Batch");
                if (batch == null)
                    return;

                var specId = result.Parameters.GetValue<long>("SpecId");
                var info = BatchCancelStockInfos.Where(x => x.SpcId == specId).FirstOrDefault();
                if (info == null)
                    return;

                info.Batch = batch;
                // For the default batch marker, the available quantity is the whole stock and the
                // price follows SalePriceMode: 1 uses the last purchase price, and any other value
                // (or no cache) uses the average. A real batch uses its own purchase price, so
                // 12.5 becomes "12.5000".
                if (info.Batch.batchNo == Consts.BatchSelectedDefult)
                {
                    info.Batch.residualNum = info.invQuantity;
                    if (Global.InventoryCache != null && Global.InventoryCache.SalePriceMode == 1)
                        info.PurchasePrice = info.LastPurchasePrice.ToString("0.0000");
                    else
                        info.PurchasePrice = info.AvgPurchasePrice.ToString("0.0000");
                }
                else
                {
                    info.PurchasePrice = (batch.productPurchasePrice).ToDecimal().ToString("0.0000");
                }
            }
        }

        /// <summary>
        /// Passes the spec ids already listed so the picker can show them as chosen. The picker's
        /// result is then treated as the complete new selection.
        /// </summary>
        private void SelectedProductMethod()
        {
            var dialogParameters = new DialogParameters();
            var ids = new List<long>();
            if (BatchCancelStockInfos.IsNotNullAndEmpty())
            {
                foreach (var info in BatchCancelStockInfos)
                {
                    ids.Add(info.SpcId);
                }
            }
            dialogParameters.Add("SpecIds", ids);
            _dialogService.ShowDialog("SelectProductView", dialogParameters, OnSelectedProductCallback);
        }

        /// <summary>
        /// Reconciles the list with the picker's full selection: rows missing from it are removed,
        /// new specs are appended, and existing rows keep their quantity and batch.
        /// </summary>
        private void OnSelectedProductCallback(IDialogResult result)
        {
            if (result.Result != ButtonResult.OK)
                return;
            var product = result.Parameters.GetValue<List<SelectProductModel>>("result");

            //如果废弃列表有，而返回没有，则删除
            if (product is null || !product.Any())
            {
                // An empty selection clears every row. The totals are recomputed immediately,
                // since no rows remain to raise changes.
                BatchCancelStockInfos.Clear();
                ChangeAllChecked();
                CaleType();
                ComputeTotal();
                return;
            }

            isLoadListData = true;
            // Example: rows for specs 1, 2 and 3 with a result of specs 2 and 4 remove rows 1 and
            // 3 here. Spec 4 is added in the deferred step below, and row 2 is left untouched.
            BatchCancelStockInfos.RemoveAll(t => product.All(z => z.SpecId != t.SpcId));

            LoadingWindowHelper.ShowLoading("");

            // Additions are deferred to ContextIdle priority so the loading mask can render first.
            // The operation's Completed event then recomputes the totals, clears isLoadListData
            // and closes the mask. An exception stops the remaining additions and is logged, but
            // because it is caught inside the action, Completed still runs.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() =>
            {
                try
                {
                    foreach (var item in product)
                    {
                        var info = BatchCancelStockInfos.FirstOrDefault(t => t.SpcId == item.SpecId);
                        if (info == null)
                        {
                            BatchCancelStockInfos.Add(TransDto2Info(item));
                        }
                    }
                }
                catch (Exception e)
                {
                    LoadingWindowHelper.CloseLoading();
                    _logger.Error("批量废弃异常:" + e);
                }
            })).Completed += (sender, e) =>
            {
                ChangeAllChecked();
                CaleType();
                ComputeTotal();
                isLoadListData = false;
                LoadingWindowHelper.CloseLoading();
            };
        }

        /// <summary>
        /// Builds a new, selected row for a picked or scanned product. It gets quantity "1",
        /// subtotal "0", the default batch marker as both FirstInOut and batch number, and the
        /// whole stock as the batch's residual quantity.
        /// </summary>
        private BatchCancelStockInfo TransDto2Info(SelectProductModel item)
        {
            var info = new BatchCancelStockInfo
            {
                IsSelected = true,
                ProductName = item.pName,
                IsCommon = item.pType == 0,
                BarCode = item.BarCode,
                SpcId = item.SpecId,
                ProductId = item.Id,
                InStockNumber = "1",
                LastPurchasePrice = item.LastPurchasePrice,
                AvgPurchasePrice = item.AvgPurchasePrice,

                PurPriceSubtotal = "0",
                DateOfManufacture = null,
                UnitName = item.puName,
                CurrentStock = item.invQuantity,
                WeightWay = (int)item.WeightWay,
                CoverImageAddress = item.CoverImageAddress,
                invQuantity = item.invQuantity,
                FirstInOut = Consts.BatchSelectedDefult
            };

            // A scale barcode sets ScaleWeight, which replaces the default quantity; for example,
            // 0.35 gives "0.35".
            if (item.ScaleWeight > 0)
            {
                info.InStockNumber = item.ScaleWeight.ToString();
            }

            info.Batch = new QueryBatchList_InventoryBatch
            {
                batchNo = Consts.BatchSelectedDefult,
                residualNum = info.invQuantity
            };

            // Uses the same price rule as OnBatchCallback: SalePriceMode 1 takes the last purchase
            // price, otherwise the average, formatted to four decimals.
            if (Global.InventoryCache != null && Global.InventoryCache.SalePriceMode == 1)
                info.PurchasePrice = item.LastPurchasePrice.ToString("0.0000");
            else
                info.PurchasePrice = item.AvgPurchasePrice.ToString("0.0000");
            return info;
        }

        /// <summary>
        /// Attaches Item_PropertyChanged to each row reported as added and detaches it from each
        /// row reported as removed.
        /// </summary>
        private void BatchCancelStockInfos_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (BatchCancelStockInfo item in e.NewItems)
                {
                    item.PropertyChanged += Item_PropertyChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (BatchCancelStockInfo item in e.OldItems)
                {
                    item.PropertyChanged -= Item_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Only selection and subtotal changes matter here. Both recompute the totals, and a
        /// selection change also updates the park/retrieve state and the select-all box.
        /// </summary>
        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (isLoadListData)
                return;

            if (e.PropertyName == "IsSelected" || e.PropertyName == "PurPriceSubtotal")
            {
                ComputeTotal();
                if (e.PropertyName == "IsSelected")
                {
                    CaleType();
                    ChangeAllChecked();
                }
            }
        }

        /// <summary>
        /// Derives select-all from the rows: it is true when no row is unselected, which includes
        /// an empty list. When the current value differs, notChangeDetailChecked is set so the
        /// setter keeps the rows as they are. Example: with three rows all selected, unticking one
        /// gives false against true, so only the box clears.
        /// </summary>
        private void ChangeAllChecked()
        {
            var allSelected = BatchCancelStockInfos?.Where(x => !x.IsSelected).Count() == 0;
            if (_isAllChecked ^ allSelected)
                notChangeDetailChecked = true;
            IsAllChecked = allSelected;
        }

        /// <summary>
        /// 统计已选择的项
        /// </summary>
        private void ComputeTotal()
        {
            // Totals cover selected rows only. With none selected, the kind count, quantity and
            // money reset to their zero values.
            var selectedList = BatchCancelStockInfos.Where(x => x.IsSelected).ToList();
            if (selectedList.IsNotNullAndEmpty())
            {
                TotalKind = selectedList.Count();
                // Quantities that are empty or not numbers count as 0. For example, "2", "1.5" and
                // "abc" sum to 3.5, shown as "3.5"; the format keeps at most three decimals.
                TotalNum = selectedList.Sum(x =>
                {
                    if (!string.IsNullOrEmpty(x.InStockNumber))
                    {
                        if (decimal.TryParse(x.InStockNumber, out var quantity))
                        {
                            return quantity;
                        }
                    }

                    return 0;
                }).ToString("0.###");
                // The money total sums each selected row's PurPriceSubtotal text. It relies on
                // that subtotal being current on the row, rather than multiplying quantity by
                // price here.
                TotalMoney = BatchCancelStockInfos.Where(x => x.IsSelected).Sum(x =>
                {
                    if (string.IsNullOrEmpty(x.PurPriceSubtotal))
                        return 0;
                    // With a null provider the current culture applies, and NumberStyles.Currency
                    // accepts its symbol and grouping. A failed parse leaves subtotal at 0.
                    decimal.TryParse(x.PurPriceSubtotal, NumberStyles.Currency, null, out var subtotal);
                    return subtotal;
                }).FormatCurrency();
            }
            else
            {
                TotalKind = 0;
                TotalNum = "0";
                TotalMoney = "0.00".FormatCurrency();
            }
        }

        /// <summary>
        /// Requires at least one selected row. An empty list also fails, because All is true when
        /// there are no rows, so the toast is shown.
        /// </summary>
        private bool VerifyPara()
        {
            if (BatchCancelStockInfos.All(t => !(t.IsSelected)))
            {
                Toast.Show(Strings.PrePackT1);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs after the user confirms in BatchInfoView. Builds the waste request from the
        /// selected rows and posts it. On success it lowers local inventory, optionally prints and
        /// drops the submitted rows; otherwise it shows the service message and keeps the list.
        /// </summary>
        private async void OnBatchInfoViewCallback(IDialogResult dialogResult)
        {
            if (dialogResult.Result != ButtonResult.OK)
                return;

            var isPrint = dialogResult.Parameters.GetValue<bool>("IsPrint");
            var para = new BatchWarehouseCancelPara();
            // The type Id is sent as wasteType. The memo is attached only for the other type and
            // carries the reason gathered by TypeSelectCallBack.
            para.wasteType = SelectedCancelStockType.Id;
            if (BusinessHelper.OrtherType(SelectedCancelStockType.Id))
            {
                para.wasteMemo = ortherReson;
            }
            para.wasteList = new List<WasteVo>();
            // Each selected row becomes one WasteVo. The default batch marker is sent as an empty
            // batch number, and the quantity text is converted with ToDecimal.
            foreach (var item in BatchCancelStockInfos)
            {
                if (item.IsSelected)
                {
                    para.wasteList.Add(new WasteVo
                    {
                        productId = item.ProductId,
                        productSpecId = item.SpcId,
                        invBatchNo = item.Batch.batchNo == Consts.BatchSelectedDefult ? "" : item.Batch.batchNo,
                        breakageQuantity = item.InStockNumber.ToDecimal()
                    });
                }
            }

            LoadingWindowHelper.ShowLoading(""); //显示蒙版
            try
            {
                // A result without Success set to true falls to the else branch and leaves the
                // rows in place.
                var result = await _productStockList.BatchWarehouseCancel(para);
                if (result is { Success: true })
                {
                    // Local stock for each submitted spec is reduced by its quantity; for example,
                    // "3" becomes an AddInventory delta of -3.
                    foreach (var item in BatchCancelStockInfos)
                    {
                        if (item.IsSelected)
                            _productStockList.AddInventory(item.SpcId, item.ProductId, -item.InStockNumber.ToDecimal());
                    }
                    LoadingWindowHelper.CloseLoading();
                    GCUtil.BigDataGC();

                    // Printing happens before the rows are removed, because PrintTicket reads the
                    // still-selected rows for its lines. A printing error is only logged, so the
                    // rest of the success path still runs.
                    if (isPrint)
                    {
                        try
                        {
                            PrintTicket(result.InvWasteListResp);
                        }
                        catch (Exception ex)
                        {
                            _logger.Error("批量废弃打印异常：" + ex);
                        }
                    }
                    // Only submitted rows are removed. Unselected rows stay, and Init then resets
                    // the totals and reloads the types.
                    BatchCancelStockInfos.RemoveAll(item => item.IsSelected);
                    Toast.Success(Strings.BatchCancelTip2);
                    InventorySingleton.Instance.IsChangeInventory = true;
                    Init();
                }
                else
                {
                    Toast.Show(Strings.BatchCancelTip3 + ":" + result.Message);
                }

                LoadingWindowHelper.CloseLoading();
            }
            catch (Exception e)
            {
                _logger.Error("批量废弃异常：" + e);
                Toast.Show(Strings.BatchCancelTip3 + ":" + e.Message);
            }
            finally
            {
                LoadingWindowHelper.CloseLoading(); //关闭蒙版
            }
        }

        /// <summary>
        /// Prints a waste ticket. With no detailModel and an empty or null wasteList in the
        /// response, the header comes from the response and the lines from the rows still selected.
        /// A caller-supplied detailModel is printed as is. With a null response and no model,
        /// nothing prints.
        /// </summary>
        public void PrintTicket(InvWasteListResp response, InvWasteDetailModel detailModel = null)
        {
            if (response != null && response.wasteList.IsNullOrEmpty() && detailModel is null)
            {
                if (null == detailModel)
                {

                    detailModel = new InvWasteDetailModel();
                    detailModel.Total = response.total.ToDecimal();
                    detailModel.TotalPrice = response.totalPrice.ToDecimal();
                    detailModel.WasteReason = response.wasteReason;
                    detailModel.CreateUser = response.createUser;
                    detailModel.WasteTime = response.wasteTime;
                    detailModel.WasteNo = response.wasteNo;
                    detailModel.WasteTypeConvert = response.wasteTypeConvert;
                    detailModel.WasteSpecies = response.wasteSpecies;
                    // Purchase prices are hidden unless the current business permission for
                    // purchase price inquiry is "1".
                    detailModel.HidPurchasePrice = Global.CurBusinessPermission.PurchasePriceInquiry != "1";
                    foreach (var item in BatchCancelStockInfos)
                    {
                        if (item.IsSelected)
                        {
                            var info = new InvWasteDetailInfo();
                            info.ProductName = item.ProductName;
                            info.WasteQuantity = item.InStockNumber;
                            info.UnitName = item.UnitName;
                            info.WasteTotalPrice = item.PurPriceSubtotal.ToDecimal();
                            detailModel.WasteList.Add(info);
                        }

                    }
                }
            }

            // The model is mapped to the printer module's type with Mapster before printing.
            if (detailModel is not null)
                _printerModulsService.PrintWasteStock(detailModel.Adapt<PrintWasteDetailModel>());
        }

        private void ConfirmMethod()
        {
            // Returns silently without the waste-inventory permission, and requires at least one
            // selected row. It then shows BatchInfoView with the type, kind count and money total;
            // an OK result there drives OnBatchInfoViewCallback.
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.wasteInventory))
            {
                return;
            }
            if (!VerifyPara())
            {
                return;
            }
            var dialogParameters = new DialogParameters();
            dialogParameters.Add("StoreOpType", FenverelStoreOpType.Obsolete);
            dialogParameters.Add("Type", SelectedCancelStockType);
            dialogParameters.Add("InInventory", TotalKind);
            dialogParameters.Add("TotalPrice", TotalMoney);

            _dialogService.ShowDialog("BatchInfoView", dialogParameters, OnBatchInfoViewCallback);
        }

        /// <summary>
        /// Returning true lets the region reuse this instance on every visit, which is why
        /// OnNavigatedTo rebuilds the list rather than relying on the constructor.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Drops the scan subscription and the collection hook added in OnNavigatedTo, so scans
        /// made elsewhere no longer reach this list.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<ScanBarCodeEvent>().Unsubscribe(OnScanBarCode);
            BatchCancelStockInfos.CollectionChanged -= BatchCancelStockInfos_CollectionChanged;
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // When offline, none of the setup below runs, so that visit has no scan subscription
            // and no fresh list.
            if (!OnlineValidUtil.RequireOnline())
            {
                return;
            }

            _eventAggregator.GetEvent<ScanBarCodeEvent>().Subscribe(OnScanBarCode);
            // A new collection discards the rows from an earlier visit. It is hooked before Init,
            // so Init sees zero rows and sets OrderName to 1.
            BatchCancelStockInfos = new ObservableCollection<BatchCancelStockInfo>();
            BatchCancelStockInfos.CollectionChanged += BatchCancelStockInfos_CollectionChanged;
            GCUtil.BigDataGC();
            Init();
            InitOrder();
            // ProductGetOrderViewModel exposes static callbacks, so each time this screen is shown
            // it takes over retrieve and delete handling for parked orders.
            ProductGetOrderViewModel.ResultCallback = OnGetOrder;
            ProductGetOrderViewModel.DelectCallback = OnDelectOrder;
            ProductGetOrderViewModel.DelectAll = OnDelectAllOrder;

            // Fast-add results come back through this action, which AddProduct hands to
            // FastAddProductView.
            FastAction = FastCallBack;
        }



        /// <summary>
        /// Adds the product returned by the fast-add view unless its spec is already listed. Unlike
        /// AddProductToList, a duplicate here does not raise the quantity.
        /// </summary>
        private void FastCallBack(SelectProductModel item)
        {
            var info = BatchCancelStockInfos.FirstOrDefault(t => t.SpcId == item.SpecId);
            if (info != null)
            {
                return;
            }
            BatchCancelStockInfos.Add(TransDto2Info(item));
            ComputeTotal();
            CaleType();

        }
        private void OnScanBarCode(string barcode)
        {
            // Handles a scan only when the left menu is on BatchInvGive. The text is tried first
            // as a known product barcode, then as a scale barcode. Finally, when fast recording is
            // on and the text has 13 characters, it is offered to the fast-add view.
            if (_leftNavigation.GetSelectMenu() != MenuType.BatchInvGive)
            {
                return;
            }
            try
            {
                if (string.IsNullOrEmpty(barcode))
                    return;
                if (_productAddService.ExistBarCode(barcode))
                {
                    AddFastProduct(barcode);
                    return;
                }
                var balance = ProductBarCodeHelper.GetBarCodeScaleProduct(barcode);
                if (balance != null)
                {
                    AddBarCodeScaleProduct(balance);
                    return;
                }
                if (ProductSetting.IsFastRecord)
                {
                    if (barcode.Length == 13)
                    {
                        AddProduct(barcode);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("商品废弃扫描", e);
            }

            // Logged only when the scan matched neither a known nor a scale barcode, or when
            // handling threw; the returns above skip it.
            _logger.Info("商品废弃收到条码：" + barcode);
        }
        /// <summary>
        /// Turns a decoded scale barcode into a product. The scale code is rebuilt and products are
        /// searched by that text, then matched on ScaleBarCode. The weight read from the barcode
        /// becomes ScaleWeight before the row is added or its quantity increased.
        /// </summary>
        public void AddBarCodeScaleProduct(BarCodeProductItem barCodeProductItem)
        {
            if (barCodeProductItem == null)
                return;
            var barCode = ProductBarCodeHelper.GetScaleBarCode(barCodeProductItem);
            var thisProduct = _productService.QueryProductByName(barCode).Adapt<List<SelectProductModel>>()
                .FirstOrDefault(t => t.ScaleBarCode == barCode);
            if (thisProduct == null)
                return;

            var weight = ProductBarCodeHelper.GetScaleBarCodeProduct(thisProduct, barCodeProductItem);

            thisProduct.ScaleWeight = weight;
            AddProductToList(thisProduct);
        }
        private void AddFastProduct(string barcode, bool first = false)
        {
            // Searches by the scanned text and keeps only an exact BarCode match. A miss passes
            // null on, which AddProductToList ignores. The first flag inserts the row at the top
            // instead of appending it.
            var thisProduct = _productService.QueryProductByName(barcode).Adapt<List<SelectProductModel>>()
                .FirstOrDefault(t => t.BarCode == barcode);

            AddProductToList(thisProduct, first);
        }

        /// <summary>
        /// A repeat scan of a listed spec raises that row's quantity instead of adding a second
        /// row.
        /// </summary>
        void AddProductToList(SelectProductModel item, bool first = false)
        {
            if (item == null)
                return;
            var existingRow = BatchCancelStockInfos.FirstOrDefault(t => t.SpcId == item.SpecId);
            if (existingRow != null)
            {
                // For WeightWay 0 or 2 the quantity is an integer count, so "3" becomes "4". Text
                // that is not an integer, such as "2.5", parses as 0 and becomes "1".
                if (existingRow.WeightWay == 0 || existingRow.WeightWay == 2)
                {
                    int.TryParse(existingRow.InStockNumber, out var count);
                    existingRow.InStockNumber = (count + 1).ToString();
                }
                else
                {
                    // Other weigh modes add the scanned weight; for example, "0.5" plus 0.25 gives
                    // "0.75".
                    existingRow.InStockNumber = (existingRow.InStockNumber.ToDecimal() + item.ScaleWeight).ToString();
                }
                return;
            }
            //需要重新计算是否全选按钮状态
            ChangeAllChecked();

            //否则新加一条
            if (first)
            {
                // The new row starts selected, so computing select-all before inserting gives the
                // same answer as computing it after.
                BatchCancelStockInfos.Insert(0, TransDto2Info(item));
            }
            else
            {
                BatchCancelStockInfos.Add(TransDto2Info(item));
            }
            CaleType();
            ComputeTotal();
        }

        /// <summary>
        /// Opens FastAddProductView in MaskHost with the barcode and FastAction. The product
        /// created there comes back through FastCallBack.
        /// </summary>
        public void AddProduct(string barCode)
        {
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add(Consts.ProductBarCode, barCode);
            parameters.Add("Action", FastAction);
            _navRegionManager.NavProductRegion("MaskHost", Strings.AddProductTip, "FastAddProductView", "", "", parameters);
        }

        Action<SelectProductModel> _action;
        /// <summary>
        /// Holds the callback set in OnNavigatedTo. It raises a change notification like the bound
        /// properties, although it is private.
        /// </summary>
        Action<SelectProductModel> FastAction
        {
            get => _action;
            set
            {
                if (Equals(_action, value))
                    return;
                _action = value;
                OnPropertyChanged(nameof(FastAction));
            }
        }
        /// <summary>
        /// Keeps the park/retrieve button and the parked-count badge in sync. OrderName is 0 when
        /// rows exist (park) and 1 when none do (retrieve), and the badge shows when OrderNumb
        /// parses above zero.
        /// </summary>
        private void CaleType()
        {
            if (BatchCancelStockInfos.Count == 0)
            {
                OrderName = 1;
            }
            else
            {
                OrderName = 0;
            }

            if (OrderNumb.ToInt() > 0)
            {
                IsShowNumb = true;
            }
            else
            {
                IsShowNumb = false;
            }
        }

        /// <summary>
        /// Either parks the current rows or retrieves a parked order, depending on OrderName.
        /// </summary>
        private void OrderMethod()
        {
            if (OrderName == 0)
            {
                var order = new BatchOrderBase<List<BatchCancelStockInfo>>();
                order.CreateUserName = Global.UserInfo.merchantName;
                order.Numb = TotalNum.ToDecimal();
                order.TotalPrice = TotalMoney;
                order.Data = BatchCancelStockInfos.ToList();
                order.CreateDateTime = DateTime.Now;
                // Stores the whole list as JSON under StockWaste, selected and unselected rows
                // with their batches, together with the total quantity, money text, merchant name
                // and time. The list is then cleared and the parked count reloaded.
                _productOrderService.Registration(OrderEnum.StockWaste, JsonConvert.SerializeObject(order));
                BatchCancelStockInfos.Clear();
                CaleType();
                ComputeTotal();
                InitOrder();
            }
            else
            {
                // With nothing parked, a toast is shown. With exactly one order, it is restored
                // directly without the chooser.
                if (AllOrder.Count <= 0)
                {
                    Toast.Show(Strings.PickUpTip1);
                    return;
                }
                if (AllOrder.Count == 1)
                {
                    OnGetOrder(AllOrder[0].Id);
                    return;
                }
                List<ShowPosOrderItem> lst = new List<ShowPosOrderItem>();
                foreach (var item in AllOrder)
                {
                    var posOrderItem = new ShowPosOrderItem();
                    posOrderItem.Id = item.Id;
                    posOrderItem.Date = item.CreateDateTime.ToString();
                    posOrderItem.Person = item.CreateUserName;
                    posOrderItem.TotalCount = item.Numb;
                    posOrderItem.TotalPrice = item.TotalPrice;
                    posOrderItem.OrderItems = new List<OrderItem>();
                    // Select does not filter, so count is the number of parked rows, capped at 4.
                    // With six rows, rows 0 to 2 show their name and quantity, and a fourth entry
                    // shows an ellipsis.
                    int count = item.Data.Select(t => t.IsSelected).Count();
                    count = Math.Min(count, 4);
                    for (var i = 0; i < count; i++)
                    {
                        BatchCancelStockInfo batchInfo = item.Data[i];
                        if (i < 3)
                        {
                            posOrderItem.OrderItems.Add(new OrderItem()
                            {
                                Name = batchInfo.ProductName,
                                Count = batchInfo.InStockNumber,
                                EllipsisVisibility = Visibility.Collapsed
                            });
                        }
                        else
                        {
                            posOrderItem.OrderItems.Add(new OrderItem()
                            {
                                Name = "...",
                                EllipsisVisibility = Visibility.Visible
                            });
                        }
                    }

                    // A one-row order hides the total line in the chooser.
                    if (posOrderItem.OrderItems.Count == 1)
                    {
                        posOrderItem.TotalVisibility = Visibility.Collapsed;
                    }
                    lst.Add(posOrderItem);
                }
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("Orders", lst);
                // Opens the chooser. Picking or deleting there calls OnGetOrder, OnDelectOrder or
                // OnDelectAllOrder through the static callbacks set in OnNavigatedTo.
                _navRegionManager.NavProductRegion("MaskHost", Strings.取单, "ProductGetOrderView", "", "", parameters);
            }
        }

        /// <summary>
        /// Rebuilds AllOrder and the parked-count badge from the order service. Each stored
        /// record's Id overrides any Id in its JSON, so retrieval and deletion use the service's
        /// key.
        /// </summary>
        private void InitOrder()
        {
            AllOrder.Clear();
            var orders = _productOrderService.GetAllOrder(OrderEnum.StockWaste);
            if (orders is not null && orders.Count > 0)
            {
                OrderNumb = orders.Count().ToString();
                IsShowNumb = true;
                foreach (var item in orders)
                {
                    var parkedOrder = JsonConvert.DeserializeObject<BatchOrderBase<List<BatchCancelStockInfo>>>(item.Value);
                    parkedOrder.Id = item.Id;
                    AllOrder.Add(parkedOrder);
                }
            }
            else
            {
                IsShowNumb = false;
                OrderNumb = "";
            }
        }

        /// <summary>
        /// Clears every StockWaste parked order, then refreshes the badge and AllOrder.
        /// </summary>
        private void OnDelectAllOrder()
        {
            _productOrderService.ClearUpOrder(OrderEnum.StockWaste);
            InitOrder();
        }

        /// <summary>
        /// Deleting one parked order uses PickUpOrder, the same call that removes an order once it
        /// has been retrieved.
        /// </summary>
        private void OnDelectOrder(long orderId)
        {
            _productOrderService.PickUpOrder(orderId);
            InitOrder();
        }

        /// <summary>
        /// Restores a parked order. Current product data is fetched for its spec ids, and each row
        /// is rebuilt with fresh stock and prices while keeping the parked selection, quantity and
        /// batch. Rows are rebuilt only for products the query returns.
        /// </summary>
        private void OnGetOrder(long orderId)
        {
            OrderName = 0;
            var order = AllOrder.FirstOrDefault(t => t.Id == orderId);
            var products =
                _productService.QueryProductByIds(order.Data.Select(t => t.SpcId));
            LoadingWindowHelper.ShowLoading("");
            try
            {
                // Rows are appended at ContextIdle priority so the loading mask shows first.
                // Totals and the button state are recomputed in Completed once all rows are in.
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ContextIdle, new Action(() =>
                {
                    foreach (var item in products)
                    {
                        var parkedItem = order.Data.FirstOrDefault(t => t.SpcId == item.SpecId);
                        var info = new BatchCancelStockInfo
                        {
                            ProductId = item.Id,
                            ProductName = item.pName,
                            SpcId = item.SpecId,
                            CurrentStock = item.invQuantity,
                            invQuantity = item.invQuantity,
                            WeightWay = (int)item.WeightWay,
                            Price = item.SalePrice,
                            AvgPurchasePrice = item.AvgPurchasePrice,
                            LastPurchasePrice = item.LastPurchasePrice,
                            UnitName = item.puName,
                            CoverImageAddress = item.CoverImageAddress,
                            BarCode = item.BarCode
                        };
                        if (Global.InventoryCache != null && Global.InventoryCache.SalePriceMode == 1)
                            info.PurchasePrice = info.LastPurchasePrice.ToString("0.0000");
                        else
                            info.PurchasePrice = info.AvgPurchasePrice.ToString("0.0000");
                        // Selection, quantity and batch are set before the row is added and
                        // hooked, so these assignments do not reach Item_PropertyChanged.
                        info.IsSelected = parkedItem.IsSelected;
                        info.InStockNumber = parkedItem.InStockNumber;
                        info.Batch = parkedItem.Batch;
                        BatchCancelStockInfos.Add(info);
                    }
                })).Completed += (sender, e) =>
                {
                    CaleType();
                    ComputeTotal();
                    LoadingWindowHelper.CloseLoading();
                };

                // The stored order is removed and the list reloaded right after scheduling, before
                // the deferred rows are built. The rebuild uses the order object already taken
                // from AllOrder.
                _productOrderService.PickUpOrder(orderId);
                InitOrder();
            }
            catch (Exception e)
            {
                LoadingWindowHelper.CloseLoading();
                _logger.Error("批量废弃异常：" + e);
            }
        }

        /// <summary>
        /// Opens the waste records page in MainSecondRegion, filtered by the Discard operation
        /// type.
        /// </summary>
        public void CancelStockRecord()
        {
            var parameters = new NavigationParameters();
            parameters.Add("opType", BusinessTypeEnum.Discard);
            _navRegionManager.NavProductRegion("MainSecondRegion", Strings.ObsoleteRecords, "RecordsView", "", "", parameters);
        }

        /// <summary>
        /// Tells the host that rows exist. HangOrder then parks them through OrderMethod, which
        /// parks while OrderName is 0; CaleType and Init set it to 0 whenever rows exist.
        /// </summary>
        public bool NeedHangOrder()
        {
            return BatchCancelStockInfos.Count > 0;
        }

        public void HangOrder()
        {
            OrderMethod();
        }
    }
}
