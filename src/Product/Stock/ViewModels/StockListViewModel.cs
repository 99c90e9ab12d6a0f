/*
 * Backs the paged stock list screen: it loads stock rows from IProductStockList using the current
 * search text, category, goods type and sort column, and keeps a detail panel
 * (SingleMainViewModel) in step with the selected row. Every filter or sort change goes through
 * QueryFirst, which clears the list and delays the load by 100 ms on a cancellable background task
 * before QueryDb fills the bound collection on the UI dispatcher; NextPage appends further pages
 * of 20 rows to the same collection. Inventory update events patch rows in place when every
 * updated spec is already listed and trigger a fresh query otherwise, while scanned barcodes
 * either show an existing product or open quick product creation. OnNavigatedTo must run before
 * the list is usable, since it resolves the detail view model, fills the category combo and
 * performs the first Reset; OnNavigatedFrom drops the barcode subscription.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Cashier.Common;
using Cashier.Common.Event;
using Cashier.Common.Enums.Permissions;
using Cashier.Common.Global;
using Cashier.Common.Share;
using Cashier.Common.Util;
using Infrastructure.DTO.Category;
using Infrastructure.DTO.Product;
using Infrastructure.Product;
using NLog;
using Shared.Language.Strings;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Product.Controls.Controls;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Core.Interfaces.Stock;
using Product.Infrastructure.Enums;
using Product.Infrastructure.Utils;
using Product.Model;
using Product.Model.Response;
using Product.Model.Stock;
using Product.Stock.ViewModels.Single;
using Product.Stock.Views;
using Product.Detail.Views;
using Newtonsoft.Json;

namespace Product.Stock.ViewModels
{
    /// <summary>
    /// StockListViewModel
    /// </summary>
    public class StockListViewModel : ProductBaseViewModel, INavigationAware
    {
        /// <summary>
        /// Stock store used only by AddStockMockMethod to insert sample records.
        /// </summary>
        private readonly IProductStockService _productStockService;

        /// <summary>
        /// IProductCategoryService
        /// </summary>
        private readonly IProductCategoryService _productCategoryService;

        /// <summary>
        /// IContainerProvider
        /// </summary>
        private readonly IContainerProvider _containerProvider;

        /// <summary>
        /// Kept so TRegionManager can hand it out; this class navigates through _navRegionManager.
        /// </summary>
        private readonly IRegionManager _regionManager;

        /// <summary>
        /// IEventAggregator
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// INavRegionManager
        /// </summary>
        private readonly INavRegionManager _navRegionManager;

        /// <summary>
        /// Paged stock search used by QueryDb for the list and by ScanBarCode_AddProduct for
        /// barcode lookups.
        /// </summary>
        private readonly IProductStockList _productStockList;

        /// <summary>
        /// Tells whether a scanned barcode already belongs to a product, which decides between
        /// showing that product and opening quick creation.
        /// </summary>
        private readonly IProductAdd _productAddService;

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Page size for QueryDb and also the basis of its last-page test, so changing it changes
        /// both how many rows arrive per fetch and when HasNextPage turns false.
        /// </summary>
        private const int P_Size = 20;

        /// <summary>
        /// Held by OnNavigatedTo during setup; QueryDb and NextPage return early while it is set,
        /// and a second idle setup callback returns without repeating the work.
        /// </summary>
        private bool isloading = false;

        /// <summary>
        /// Sort column passed to the search: 0 means no sort, 1 sorts by inventory (InvNum) and 2
        /// by purchase price (PurPrice). Set by SortMethod and put back to 0 by Reset.
        /// </summary>
        private int sortName = 0;

        /// <summary>
        /// Set by QueryDb when the page just fetched reaches the total count; NextPage stops once
        /// it is true.
        /// </summary>
        private bool isLastPage = false;

        private bool hasNextPage = true;

        /// <summary>
        /// Guards NextPage against re-entry while a page is being fetched.
        /// </summary>
        private bool isQuarying = false;

        /// <summary>
        /// Zero-based page index; QueryFirst and Reset put it back to 0 and NextPage increments it
        /// before each fetch.
        /// </summary>
        int page = 0;

       /// <summary>
       /// Callback handed to the quick-create view by AddProduct. It is assigned FastCallBack at
       /// the end of OnNavigatedTo's idle work, so it is null until the first navigation has
       /// finished setting up.
       /// </summary>
       private Action< SelectProductModelDto> fastAction;

        private Action<SelectProductModelDto> FastAction
        {
            get => fastAction;
            set
            {
                if (Equals(fastAction, value))
                {
                    return;
                }

                fastAction = value;
                OnPropertyChanged(nameof(FastAction));
            }
        }

        /// <summary>
        /// Chooses which purchase price fills each row's Price: true shows LastPurchasePrice, false
        /// AvgPurchasePrice. Reset sets it from the price mode and permission, and every row
        /// conversion and in-place update reads it.
        /// </summary>
        public bool isLastPrice = false;

        /// <summary>
        /// While true, setting StockSelectedItem does not push the row into SingleMainMV.
        /// OnUpdataInventoryInfo sets it before a requery when the shown item is unchanged, and
        /// QueryDb clears it after the next load.
        /// </summary>
        private bool _isIotSend = false;
       

        /// <summary>
        /// Search box captured by TxtSearchMethod; OnScanBarCode ignores scans while it has focus.
        /// </summary>
        private TextBoxBase searchTextBox;

        private TextBoxBase SearchTextBox {
            get { return searchTextBox; }
            set {
                if (Equals(searchTextBox, value))
                {
                    return;
                }

                searchTextBox = value;
                OnPropertyChanged(nameof(SearchTextBox));
            }
        }

        private ComboxItemModel _selectedCategory;

        /// <summary>
        /// 分类类目
        /// </summary>
        public ComboxItemModel SelectedCategory
        {
            get { return _selectedCategory; }
            set
            {
                if (Equals(_selectedCategory, value))
                {
                    return;
                }

                // Each filter setter funnels into QueryFirst, so several changes in a row (as in
                // Reset or FillCombox) collapse into one load through its 100 ms cancellable
                // delay.
                SetProperty(ref _selectedCategory, value);
                QueryFirst();
                // Raising a change for LoadMoreCommand makes bound controls re-read the command
                // after the list restarts.
                OnPropertyChanged(nameof(LoadMoreCommand));
            }
        }

        #region 分类下拉框

        /// <summary>
        /// Categorys
        /// </summary>
        private List<ComboxItemModel> _categorys;

        /// <summary>
        /// Categorys
        /// </summary>
        public List<ComboxItemModel> Categorys
        {
            get { return _categorys; }
            set
            {
                if (Equals(_categorys, value))
                {
                    return;
                }

                SetProperty(ref _categorys, value);
            }
        }

        #endregion 分类下拉框

        /// <summary>
        /// 商品类型
        /// </summary>
        private ComboxItemModel _selectedGoodType;

        /// <summary>
        /// 商品类型
        /// </summary>
        public ComboxItemModel SelectedGoodType
        {
            get { return _selectedGoodType; }
            set
            {
                if (Equals(_selectedGoodType, value))
                {
                    return;
                }

                SetProperty(ref _selectedGoodType, value);
                QueryFirst();
                OnPropertyChanged(nameof(LoadMoreCommand));
            }
        }

        /// <summary>
        /// GoodTypes
        /// </summary>
        private List<ComboxItemModel> _goodTypes;

        /// <summary>
        /// GoodTypes
        /// </summary>
        public List<ComboxItemModel> GoodTypes
        {
            get { return _goodTypes; }
            set
            {
                if (Equals(_goodTypes, value))
                {
                    return;
                }

                SetProperty(ref _goodTypes, value);
            }
        }

        #region SearchText

        /// <summary>
        /// 搜索框
        /// </summary>
        private string _searchText;

        /// <summary>
        /// 搜索框
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                if (string.Equals(_searchText, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _searchText, value);
                // Each new search text, including the empty string set by ClearTextMethod,
                // restarts the list at page 0.
                QueryFirst();
                OnPropertyChanged(nameof(LoadMoreCommand));
            }
        }

        private StockListInfo _stockSelectedItem;

        public StockListInfo StockSelectedItem
        {
            get { return _stockSelectedItem; }
            set
            {
                if (Equals(_stockSelectedItem, value))
                {
                    return;
                }

                SetProperty(ref _stockSelectedItem, value);
                // Selecting a row also loads it into the detail panel with the current price mode
                // unless _isIotSend is set; setting null passes null to InitProduct as well.
                if (!_isIotSend)
                {
                    SingleMainMV.InitProduct(value, isLastPrice);
                }
                
            }
        }

        #endregion SearchText

        #region SaleStockDtos

        /// <summary>
        /// Rows on screen. QueryFirst replaces the whole collection and QueryDb then appends to or
        /// updates it, so bindings receive a new instance on each restart.
        /// </summary>
        private ObservableCollection<StockListInfo> _stockDtos;

        /// <summary>
        /// viewModels
        /// </summary>
        public ObservableCollection<StockListInfo> StockDtos
        {
            get { return _stockDtos; }
            set
            {
                if (Equals(_stockDtos, value))
                {
                    return;
                }

                SetProperty(ref _stockDtos, value);
                OnPropertyChanged(nameof(LoadMoreCommand));
            }
        }

        #endregion SaleStockDtos

        private string _priceTitleName;

        /// <summary>
        /// 进价
        /// </summary>
        public string PriceTitleName
        {
            get { return _priceTitleName; }
            set
            {
                if (string.Equals(_priceTitleName, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _priceTitleName, value);
            }
        }

        /// <summary>
        /// 库存排序
        /// </summary>
        private SortDirection _invNum;

        /// <summary>
        /// 库存排序
        /// </summary>
        public SortDirection InvNum
        {
            get { return _invNum; }
            set
            {
                // SortMethod reads this direction to decide whether inventory sorting is active,
                // and QueryDb turns Descending into a descending sort.
                if (_invNum == value)
                {
                    return;
                }

                SetProperty(ref _invNum, value);
                OnPropertyChanged(nameof(LoadMoreCommand));
            }
        }

        /// <summary>
        /// 进价排序
        /// </summary>
        private SortDirection _purPrice;

        /// <summary>
        /// 进价排序
        /// </summary>
        public SortDirection PurPrice
        {
            get { return _purPrice; }
            set
            {
                if (_purPrice == value)
                {
                    return;
                }

                // Read by SortMethod and QueryDb in the same way as InvNum, for the purchase price
                // column.
                SetProperty(ref _purPrice, value);
                OnPropertyChanged(nameof(LoadMoreCommand));
            }
        }

        /// <summary>
        /// 新增数据
        /// </summary>
        private DelegateCommand _addStockMockCommand;

        public DelegateCommand AddStockMockCommand
        {
            get { return _addStockMockCommand; }
            set
            {
                if (Equals(_addStockMockCommand, value))
                {
                    return;
                }

                _addStockMockCommand = value;
                OnPropertyChanged(nameof(AddStockMockCommand));
            }
        }

        /// <summary>
        /// ResetComboxSelectionCommand
        /// </summary>
        private ICommand _resetComboxSelectionCommand;

        /// <summary>
        /// ResetComboxSelectionCommand
        /// </summary>
        public ICommand ResetComboxSelectionCommand
        {
            get { return _resetComboxSelectionCommand; }
            set
            {
                if (Equals(_resetComboxSelectionCommand, value))
                {
                    return;
                }

                _resetComboxSelectionCommand = value;
                OnPropertyChanged(nameof(ResetComboxSelectionCommand));
            }
        }

        /// <summary>
        /// 预警
        /// </summary>
        private DelegateCommand<object> _stockWarnCommand;

        /// <summary>
        /// 预警
        /// </summary>
        public DelegateCommand<object> StockWarnCommand
        {
            get { return _stockWarnCommand; }
            set
            {
                if (Equals(_stockWarnCommand, value))
                {
                    return;
                }

                _stockWarnCommand = value;
                OnPropertyChanged(nameof(StockWarnCommand));
            }
        }

        /// <summary>
        /// 详细
        /// </summary>
        private DelegateCommand<object> _detailCommand;

        /// <summary>
        /// 详细
        /// </summary>
        public DelegateCommand<object> DetailCommand
        {
            get { return _detailCommand; }
            set
            {
                if (Equals(_detailCommand, value))
                {
                    return;
                }

                _detailCommand = value;
                OnPropertyChanged(nameof(DetailCommand));
            }
        }

        /// <summary>
        /// 排序
        /// </summary>
        private ICommand _sortCommand;

        /// <summary>
        /// 排序
        /// </summary>
        public ICommand SortCommand
        {
            get { return _sortCommand; }
            private set
            {
                if (Equals(_sortCommand, value))
                {
                    return;
                }

                _sortCommand = value;
                OnPropertyChanged(nameof(SortCommand));
            }
        }

        /// <summary>
        /// 重置搜索内容
        /// </summary>
        private ICommand clearTextCommand;

        /// <summary>
        /// 重置搜索内容
        /// </summary>
        public ICommand ClearTextCommand
        {
            get { return clearTextCommand; }
            private set
            {
                if (Equals(clearTextCommand, value))
                {
                    return;
                }

                clearTextCommand = value;
                OnPropertyChanged(nameof(ClearTextCommand));
            }
        }

        /// <summary>
        /// 搜索textbox监听
        /// </summary>
        private ICommand _txtSearchLoadedCommand;

        /// <summary>
        /// 搜索textbox的一些事件监听
        /// </summary>
        public ICommand TxtSearchLoadedCommand
        {
            get { return _txtSearchLoadedCommand; }
            private set
            {
                if (Equals(_txtSearchLoadedCommand, value))
                {
                    return;
                }

                _txtSearchLoadedCommand = value;
                OnPropertyChanged(nameof(TxtSearchLoadedCommand));
            }
        }

        /// <summary>
        /// load more data
        /// </summary>
        private DelegateCommand _loadMoreCommand;

        public ICommand LoadMoreCommand
        {
            get
            {
                // Created on first read and reused; the change notifications raised elsewhere for
                // LoadMoreCommand return this same instance.
                return _loadMoreCommand ?? (_loadMoreCommand = new DelegateCommand(OnLoadMoreData));
            }
        }

        /// <summary>
        /// Mirrors !isLastPage after each QueryDb; OnLoadMoreData fetches only while it is true.
        /// </summary>
        public bool HasNextPage
        {
            get { return hasNextPage; }
            set
            {
                if (hasNextPage == value)
                {
                    return;
                }
                hasNextPage = value;
                OnPropertyChanged(nameof(LoadMoreCommand));
                OnPropertyChanged(nameof(HasNextPage));
            }
        }

        /// <summary>
        /// 再入界面取消任务
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();

        /// <summary>
        /// Exposes the injected region manager to the view.
        /// </summary>
        public IRegionManager TRegionManager => _regionManager;

        private SingleMainViewModel singleMainMV;
        /// <summary>
        /// Detail panel for the selected product. It is resolved from the container once in
        /// OnNavigatedTo and reused on later visits, so code that sets StockSelectedItem expects it
        /// to exist by then.
        /// </summary>
        public SingleMainViewModel SingleMainMV
        {
            get { return singleMainMV; }
            set
            {
                if (Equals(singleMainMV, value))
                {
                    return;
                }

                singleMainMV = value;
                OnPropertyChanged(nameof(SingleMainMV));
            }
        }

        /// <summary>
        /// Wires each command to its handler and subscribes to the list-refresh and
        /// inventory-update events; only the goods-type list is filled here, while categories and
        /// data wait for OnNavigatedTo.
        /// </summary>
        public StockListViewModel(IProductStockService productStockService, IContainerProvider containerProvider,
            IRegionManager regionManager, IEventAggregator eventAggregator,
            INavRegionManager navRegionManager, IProductStockList productStockList, IProductAdd productAddService,
            IProductCategoryService productCategoryService)
        {
            _productAddService = productAddService;
            this._productStockService = productStockService;
            _containerProvider = containerProvider;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _navRegionManager = navRegionManager;
            _productStockList = productStockList;
            _productCategoryService = productCategoryService;
            AddStockMockCommand = new DelegateCommand(AddStockMockMethod);
            ResetComboxSelectionCommand = new DelegateCommand<SelectProductModelDto>(Reset);
            StockWarnCommand = new DelegateCommand<object>(StockWarn);
            DetailCommand = new DelegateCommand<object>(Detail);
            SortCommand = new DelegateCommand<string>(SortMethod);
            ClearTextCommand = new DelegateCommand(ClearTextMethod);
            TxtSearchLoadedCommand = new DelegateCommand<object>(TxtSearchMethod);
            // OnNavigatedFrom does not remove these two subscriptions, unlike the barcode one, so
            // inventory events keep reaching the list while the view is away.
            _eventAggregator.GetEvent<InventoryListRefresh>().Subscribe(OnInventoryListRefresh);
            _eventAggregator.GetEvent<UpdataInventoryInfoEvent>().Subscribe(OnUpdataInventoryInfo);

            // GoodTypes must be filled before FillCombox selects its first entry.
            FillGoodTypes();
        }

        /// <summary>
        /// Keeps the search box passed as command parameter for the focus check in OnScanBarCode;
        /// other parameter types are ignored.
        /// </summary>
        private void TxtSearchMethod(object parameter)
        {
            if (parameter is TextBoxBase tb)
            {
                SearchTextBox = tb;
            }
        }

        /// <summary>
        /// OnUpdataInventoryInfo
        /// </summary>
        /// <param name="infoReqs"></param>
        private void OnUpdataInventoryInfo(object infoReqs)
        {
            // Handles inventory updates sent as a list of InventoryInfoReq; any other payload
            // type, an empty list or an empty grid is ignored.
            if (infoReqs is List<InventoryInfoReq> lstINfo)
            {

                if (lstINfo.IsNullOrEmpty() || StockDtos.IsNullOrEmpty())
                {
                    return;
                }

                // The detail panel's current item, not StockSelectedItem, is what gets compared
                // with the update below.
                StockListInfo selectedItem = SingleMainMV?.Current;


                // Deferred query, evaluated again each time it is used below.
                var lstSpecId = lstINfo.Select(x => x.ProductSpecId);

                // Counts listed rows whose SpecId appears in the update. When it equals the number
                // of updated specs, every spec is on screen and patched in place; otherwise the
                // list is requeried. Example: an update for specs A and B with only A listed gives
                // 1 against 2, so control falls through to QueryFirst.
                var listedCount = StockDtos.Where(x => lstSpecId.Contains(x.SpecId)).Count();

                InventoryInfoReq selectInfo = null;
                if (selectedItem != null)
                {
                    selectInfo = lstINfo.Where(x => x.ProductSpecId == selectedItem.SpecId).FirstOrDefault();
                }
                if (listedCount == lstSpecId.Count())
                {
                    foreach (var info in lstINfo)
                    {

                        var saleStockIx = StockDtos.Where(x => info.ProductSpecId == x.SpecId).FirstOrDefault();

                        // Copies the new prices onto the row and recomputes Price with the same
                        // four-decimal format as Convert2StockListInfo.
                        saleStockIx.AvgPurchasePrice = info.AvgPurchasePrice.ToDecimal();
                        saleStockIx.LastPurchasePrice = info.LastPurchasePrice.ToDecimal();
                        saleStockIx.Price = isLastPrice ? saleStockIx.LastPurchasePrice.ToString("0.0000") : saleStockIx.AvgPurchasePrice.ToString("0.0000");
                        _logger.Info($"【库存列表单项变更】商品{saleStockIx.pName}，变更前库存{saleStockIx.invQuantity},变更后库存{info.InvQuantity}");
                        // Quantity is stored as text with at most three decimals, e.g. 12.500
                        // becomes "12.5".
                        saleStockIx.invQuantity = info.InvQuantity.ToDecimal().ToString("0.###");
                        // The DTO kept in Tag is updated too, because StockWarn and Detail pass
                        // Tag on; a Tag of another type leaves only the row changed.
                        var stockTag = (saleStockIx.Tag as ProductStockExtendDto);
                        if (stockTag != null)
                        {
                            stockTag.AvgPurchasePrice = saleStockIx.AvgPurchasePrice;
                            stockTag.LastPurchasePrice = saleStockIx.LastPurchasePrice;
                            stockTag.invQuantity = saleStockIx.invQuantity.ToDecimal();
                            saleStockIx.Tag = stockTag;
                        }
                    }

                    // After patching, the detail panel is left alone when the shown item's
                    // quantity and both prices match the update; if any differs, the selection is
                    // cleared, which through the StockSelectedItem setter passes null to the
                    // detail panel unless _isIotSend is set.
                    if (selectedItem != null && selectInfo != null)
                    {
                        if (selectedItem.invQuantity.ToDecimal() == selectInfo.InvQuantity.ToDecimal()
                            && selectedItem.AvgPurchasePrice.ToDecimal() == selectInfo.AvgPurchasePrice.ToDecimal()
                            && selectedItem.LastPurchasePrice.ToDecimal() == selectInfo.LastPurchasePrice.ToDecimal())
                        {
                            return;
                        }
                        else 
                        {
                            this.StockSelectedItem = null;
                            return;
                        }
                    }
                    
                    
                    return;
                }
                
                //如果是扫描条码出来的,本地没数据
                if (selectedItem != null && selectInfo != null)
                {
                    // When the shown item's values match the update, _isIotSend keeps the coming
                    // requery from pushing a selection change into the detail panel; when they
                    // differ, the flag is cleared so a selection change reloads it.
                    if (selectedItem.invQuantity.ToDecimal() == selectInfo.InvQuantity.ToDecimal()
                    && selectedItem.AvgPurchasePrice.ToDecimal() == selectInfo.AvgPurchasePrice.ToDecimal()
                    && selectedItem.LastPurchasePrice.ToDecimal() == selectInfo.LastPurchasePrice.ToDecimal())
                    {
                        _isIotSend = true;
                    }
                    else
                    {
                        _isIotSend = false;
                    }
                }
                // Reloads from page 0; QueryDb clears _isIotSend once the new rows are in.
                this.QueryFirst();
            }
        }
        /// <summary>
        /// Looks a scanned barcode up with a five-row search and uses only the first hit. If that
        /// spec is listed, the row is refreshed and then reloaded into the detail panel when
        /// already selected, or selected so the setter loads it; if not listed, the detail panel
        /// shows the looked-up item directly. No hit does nothing.
        /// </summary>
        private void ScanBarCode_AddProduct(string str)
        {
            var param = new StockMainSearchParam();
            param.SearchText = str;
            var res = _productStockList.SearchProductStocksPaging(5, 0, param);
            if (res.Item1.IsNotNullAndEmpty())
            {
                StockListInfo info = Convert2StockListInfo(res.Item1[0]);
               
                var saleStockIx = StockDtos.Where(x => x.SpecId == info.SpecId).FirstOrDefault();
                if (saleStockIx != null)
                {
                    saleStockIx.AvgPurchasePrice = info.AvgPurchasePrice;
                    saleStockIx.LastPurchasePrice = info.LastPurchasePrice;
                    saleStockIx.Price = info.Price;
                    saleStockIx.invQuantity = info.invQuantity;
                    if (StockSelectedItem != null && StockSelectedItem.SpecId == saleStockIx.SpecId)
                    {
                        SingleMainMV.InitProduct(saleStockIx, isLastPrice);
                    }
                    else
                    {
                        StockSelectedItem = saleStockIx;
                    }
                }
                else 
                {
                    // Clearing first matters: the setter may call InitProduct(null), and running
                    // it after the next line would leave the panel empty.
                    StockSelectedItem = null;
                    SingleMainMV.InitProduct(info, isLastPrice);
                }
            }
        }

        /// <summary>
        /// Barcode handler, subscribed only while the view is active. Scans are ignored while the
        /// search box has focus or when empty; a known barcode is shown through
        /// ScanBarCode_AddProduct, and an unknown one opens quick creation only when
        /// ProductSetting.IsFastRecord is on and the code has 13 characters.
        /// </summary>
        private void OnScanBarCode(string barcode)
        {
            try
            {

                var isSearchFocused = SearchTextBox?.IsFocused;
                if (isSearchFocused == true)
                {
                    return;
                }

                if (string.IsNullOrEmpty(barcode))
                {
                    return;
                }
                if (_productAddService.ExistBarCode(barcode))
                {
                    ScanBarCode_AddProduct(barcode);
                    return;
                }
                if (ProductSetting.IsFastRecord)
                {
                    if (barcode.Length != 13)
                    {
                        return;
                    }
                    AddProduct(barcode);
                    return;
                }
            }
            catch(Exception ex)
            {
                _logger.Error("搜索商品列表", ex);
            }
            // Reached only when no branch returned: after a caught exception, or for an unknown
            // barcode while quick record is off.
            _logger.Info($"商品盘点收到条码：{barcode}");
        }
        /// <summary>
        /// Opens the quick-create view in the MaskHost region with the barcode and FastAction,
        /// which later reloads this list and selects the created product through Reset.
        /// </summary>
        public void AddProduct( string barCode)
        {
            var param = new NavigationParameters();
            param.Add(Consts.ProductBarCode, barCode);
            param.Add("Action", FastAction);
            _navRegionManager.NavProductRegion("MaskHost", "快速建档", "FastAddProductView", Params: param);
        }

        /// <summary>
        /// The list-refresh event only clears the selection; rows are not reloaded.
        /// </summary>
        private void OnInventoryListRefresh()
        {
            this.StockSelectedItem = null;
        }

        /// <summary>
        /// Builds the category combo: a first entry with Id "-1" labelled as all categories, then
        /// each category with PcLevel 1 or lower. The two default-category names are replaced with
        /// localized strings, and selecting the first category and goods type each goes through
        /// QueryFirst.
        /// </summary>
        private void FillCombox()
        {
            List<ComboxItemModel> CategoryComB = new List<ComboxItemModel>();

            CategoryComB.Add(new ComboxItemModel() { Id = "-1", Name = Strings.全部分类 });
            List<PosProductCategoryDto> productCategories = _productCategoryService.GetAllCategoryItemsByTenanId(0);
            if (productCategories.IsNotNullAndEmpty())
            {
                foreach (var item in productCategories)
                {
                    if (item.PcLevel <= 1)
                    {
                        CategoryComB.Add(new ComboxItemModel() { Id = item.Id, Name = item.PcName });
                    }
                }
            }
            foreach (var item in CategoryComB)
            {
                if (item.Name == "默认分类")
                {
                    item.Name = Strings.默认分类;
                }

                if (item.Name == "默认")
                {
                    item.Name = Strings.默认;
                }
            }
            this.Categorys = CategoryComB;
            SelectedCategory = Categorys.FirstOrDefault();
            SelectedGoodType = GoodTypes.FirstOrDefault();
        }

        /// <summary>
        /// Goods type options with Ids "-1" to "2"; the selected Id is sent as GoodType to the
        /// search, and the first entry is the one Reset and FillCombox select.
        /// </summary>
        private void FillGoodTypes()
        {
            List<ComboxItemModel> goodTypes = new List<ComboxItemModel>();

            goodTypes.Add(new ComboxItemModel() { Id = "-1", Name = "全部类型" });
            goodTypes.Add(new ComboxItemModel() { Id = "0", Name = "标准商品" });
            goodTypes.Add(new ComboxItemModel() { Id = "1", Name = "称重商品" });
            goodTypes.Add(new ComboxItemModel() { Id = "2", Name = "计数商品" });
            this.GoodTypes = goodTypes;
        }

        #region 清除搜索内容

        /// <summary>
        /// 清除搜索内容
        /// </summary>
        private void ClearTextMethod()
        {
            // Goes through the SearchText setter, so clearing a non-empty search restarts the
            // list, while clearing an already empty box does nothing.
            SearchText = "";
        }

        #endregion 清除搜索内容

        /// <summary>
        /// 排序列
        /// </summary>
        /// <param name="colName"></param>
        private void SortMethod(string colName)
        {
            // "invNum" selects inventory sorting and clears the price direction; any other name
            // selects price sorting and clears the inventory direction. If the chosen column's
            // direction is Default, sortName drops back to 0, e.g. InvNum Default gives no sort.
            // The new direction is only read here, so it must already be set when this runs.
            if (colName == "invNum")
            {
                sortName = 1;
                PurPrice = SortDirection.Default;
                if (InvNum == SortDirection.Default)
                {
                    sortName = 0;
                }
            }
            else
            {
                sortName = 2;
                InvNum = SortDirection.Default;
                if (PurPrice == SortDirection.Default)
                {
                    sortName = 0;
                }
            }
            QueryFirst();
        }

        #region AddStockMock

        /// <summary>
        /// 添加数据模式
        /// </summary>
        private void AddStockMockMethod()
        {
            // Inserts ten sample stock records with ProductId 0 to 9 through the stock service;
            // the list is not reloaded here.
            for (int i = 0; i < 10; i++)
            {
                ProductStockDto productStockInfo = new ProductStockDto();
                productStockInfo.ProductId = i;
                productStockInfo.ProductName = "本地插入商品" + i.ToString();
                _productStockService.AddStock(productStockInfo);
            }
        }

        #endregion AddStockMock

        /// <summary>
        /// Restores every filter and sort to its default, picks the price mode and reloads. The
        /// optional item is selected by SpecId once the reload finishes; FastCallBack and the reset
        /// command pass it.
        /// </summary>
        private void Reset(SelectProductModelDto item = null)
        {
            page = 0;
            sortName = 0;
            SearchText = "";
            StockDtos = new ObservableCollection<StockListInfo>();
            SelectedCategory = Categorys.FirstOrDefault();
            SelectedGoodType = GoodTypes.FirstOrDefault();
            PurPrice = SortDirection.Default;
            InvNum = SortDirection.Default;
            // The latest purchase price is shown only when the inventory cache has SalePriceMode 1
            // and the user's purchase-price inquiry permission is "1"; any other case, including a
            // null cache, uses the average.
            if (Global.InventoryCache != null && Global.InventoryCache.SalePriceMode == 1 && Global.CurBusinessPermission.PurchasePriceInquiry == "1")
            {
                PriceTitleName = "最新进货价(元)";
                isLastPrice = true;
            }
            else
            {
                PriceTitleName = "平均进货价(元)";
                isLastPrice = false;
            }
            // Loads queued by the setters above are cancelled by this call, which queues one load
            // carrying the item to select.
            this.QueryFirst(item);
        }

        /// <summary>
        /// Restarts the list at page 0 and schedules the load. Each call cancels the previous
        /// token, so calls within 100 ms of each other leave only the last one to run; the load is
        /// marshalled to the UI dispatcher because it fills the bound collection.
        /// </summary>
        private void QueryFirst(SelectProductModelDto item=null)
        {
            page = 0;
            StockDtos = new ObservableCollection<StockListInfo>();
            GCUtil.BigDataGC();
            _cts?.Cancel();
            _cts = new CancellationTokenSource();
            var token = _cts.Token;
            Task.Run(async () =>
            {
                await Task.Delay(100, token);
                token.ThrowIfCancellationRequested();
                Application.Current.Dispatcher.Invoke(() =>
                {
                    _eventAggregator.GetEvent<StockRefreshScorllerEvent>().Publish(StockTitleEmun.Statistics);
                    QueryDb();
                    // The item is matched by SpecId only within the first page; when it is not
                    // among those rows the selection becomes null.
                    if (item != null)
                    {
                        var p = StockDtos.Where(x => x.SpecId == item.SpecId).FirstOrDefault();
                        StockSelectedItem = p;
                    }
                });

            }, _cts.Token);
        }

        /// <summary>
        /// 从db获取商品列表
        /// </summary>
        private void QueryDb()
        {
            if (isloading)
            {
                return;
            }
            var da = new StockMainSearchParam()
            {
                SearchText = this.SearchText,
                GoodType = this.SelectedGoodType.Id,
                CategoryId = this.SelectedCategory.Id,
                SortName = sortName,
                IsLastPrice = isLastPrice
            };

            // Sort is true only for a Descending direction on the active column; no sort column,
            // or a Default or ascending direction, gives false.
            if (da.SortName > 0)
            {
                if (da.SortName == 2)
                {
                    da.Sort = PurPrice == SortDirection.Descending ? true : false;
                }
                else if (da.SortName == 1)
                {
                    da.Sort = InvNum == SortDirection.Descending ? true : false;
                }
                else
                {
                    da.Sort = false;
                }
            }
            else
            {
                da.Sort = false;
            }
            // Last-page test: the rows up to the end of this page are compared with the total in
            // Item2. With 45 matches, page 0 reaches 20 and page 1 reaches 40, both short of 45;
            // page 2 reaches 60, which is at least 45, so it is last. A total of 0 is last at
            // once.
            isLastPage = false;
            var res = _productStockList.SearchProductStocksPaging(P_Size, page, da);
            if (P_Size * (page + 1) >= res.Item2)
            {
                isLastPage = true;
            }
            HasNextPage = !isLastPage;
            // Rows are merged by SpecId: new specs are appended and a spec already present is
            // overwritten in place, so overlapping pages never add a duplicate row.
            foreach (var item in res.Item1)
            {
                StockListInfo info = Convert2StockListInfo(item);

                var saleStockIx = StockDtos.Where(x => x.SpecId == info.SpecId).FirstOrDefault();
                if (saleStockIx == null)
                {
                    StockDtos.Add(info);
                }
                else
                {
                    saleStockIx.Tag = item;
                    saleStockIx.pName = item.pName;
                    saleStockIx.SpecId = item.SpecId;
                    saleStockIx.puName = item.puName;
                    saleStockIx.BarCode = item.BarCode;
                    saleStockIx.AvgPurchasePrice = item.AvgPurchasePrice;
                    saleStockIx.LastPurchasePrice = item.LastPurchasePrice;
                    saleStockIx.Id = item.ProductId;
                    saleStockIx.invQuantity = item.invQuantity.ToString("0.###");
                    saleStockIx.UnitId = item.UnitId;
                    saleStockIx.Price = isLastPrice ? saleStockIx.LastPurchasePrice.ToString("0.0000") : saleStockIx.AvgPurchasePrice.ToString("0.0000");
                }
            }
            // Clears the flag set by OnUpdataInventoryInfo once this load is done.
            if (_isIotSend)
            {
                _isIotSend = false;
            }
        }

        /// <summary>
        /// Maps a search result to a list row, keeping the source DTO in Tag; Price holds the last
        /// or average purchase price per isLastPrice with four decimals, e.g. 3.5 becomes "3.5000".
        /// </summary>
        private StockListInfo Convert2StockListInfo(ProductStockExtendDto dto)
        { 
            StockListInfo info = new StockListInfo()
            {
                Tag = dto,
                pName = dto.pName,
                SpecId = dto.SpecId,
                puName = dto.puName,
                BarCode = dto.BarCode,
                AvgPurchasePrice = dto.AvgPurchasePrice,
                LastPurchasePrice = dto.LastPurchasePrice,
                Id = dto.ProductId,
                invQuantity = dto.invQuantity.ToString("0.###"),
                UnitId = dto.UnitId,
                Price = isLastPrice ? dto.LastPurchasePrice.ToString("0.0000") : dto.AvgPurchasePrice.ToString("0.0000")
        };
            return info;
        }

        /// <summary>
        /// Fetches the next page and appends it; reached through OnLoadMoreData. It does nothing
        /// during setup, after the last page, while another page is loading or while the list is
        /// empty, so the first page must come from QueryFirst.
        /// </summary>
        public void NextPage()
        {
            if (isloading || isLastPage || isQuarying || StockDtos == null || StockDtos.Count == 0)
            {
                return;
            }
            isQuarying = true;
            page++;
            QueryDb();
            isQuarying = false;
        }

        private void OnLoadMoreData()
        {
            if (HasNextPage)
            {
                NextPage();
            }
        }

        /// <summary>
        /// Opens the warning view for a row. It requires the inventory-warning permission, an
        /// online connection and a StockListInfo whose Tag is set; the Tag is sent as JSON under
        /// "jsondata".
        /// </summary>
        private void StockWarn(object parameter)
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.inventoryWarning, true))
            {
                return;
            }

            //离线检查
            if (!OnlineValidUtil.RequireOnline())
            {
                return;
            }

            if (parameter == null)
            {
                return;
            }
            var selectStockDto = parameter as StockListInfo;
            if (selectStockDto == null || selectStockDto.Tag == null)
            {
                return;
            }

            string key = Strings.EarlyWarning;

            var data = JsonConvert.SerializeObject(selectStockDto.Tag);

            var param = new NavigationParameters();
            param.Add("jsondata", data);

            _navRegionManager.NavProductRegion("MaskHost", key, nameof(StockSellByDateWarningView), Params: param);
        }

        /// <summary>
        /// Opens product details in MainSecondRegion for a row after the inventory-record
        /// permission check, passing the product Id, the DTO from Tag and an isStock flag.
        /// </summary>
        private void Detail(object parameter)
        {
            if (parameter == null)
            {
                return;
            }
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(ResourceAuthKey.inventoryRecord, true))
            {
                return;
            }
            var selectStockDto = parameter as StockListInfo;
            if (selectStockDto == null)
            {
                return;
            }

            string key = Strings.ProductDetails;
            var param = new NavigationParameters();
            param.Add("productId", selectStockDto.Id);
            param.Add("data", selectStockDto.Tag);
            param.Add("isStock", true);
            _navRegionManager.NavProductRegion("MainSecondRegion", key, nameof(ProductDetailView), Params: param);
        }

        #region INavigationAware

        /// <summary>
        /// Returning true lets Prism reuse this instance on each navigation, so state such as
        /// SingleMainMV and the price mode survives between visits.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Only the barcode subscription is removed here; OnNavigatedTo adds it again on the next
        /// visit.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<ScanBarCodeEvent>().Unsubscribe(OnScanBarCode);

            GCUtil.ManualGC();
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _logger.Info("进入库存列表首页");
            // Setup is queued at ContextIdle priority, so it runs once the dispatcher is otherwise
            // idle; the barcode subscription is added before the isloading check.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                this._eventAggregator.GetEvent<ScanBarCodeEvent>().Subscribe(OnScanBarCode);

                if (isloading)
                {
                    return;
                }
                isloading = true;
                if (singleMainMV == null)
                {
                    SingleMainMV = _containerProvider.Resolve<SingleMainViewModel>();
                }

                // Init runs on every visit, including when the detail view model is reused.
                SingleMainMV.Init();
                
                FillCombox();
                isloading = false;

                // Reset restores the filters and queues the load that supersedes any queued by
                // FillCombox.
                Reset();

                // AddProduct reads this when navigating to quick creation.
                FastAction = FastCallBack;
            }), DispatcherPriority.ContextIdle);
        }

        /// <summary>
        /// Invoked by the quick-create view with the new product; resets the filters and selects
        /// that product once the reload finishes.
        /// </summary>
        private void FastCallBack(SelectProductModelDto item)
        {
            this.Reset(item);
        }

        #endregion INavigationAware
    }
}
