/*
 * Backs a Prism dialog for picking products. It loads a two-level category tree and a paged
 * product list from the product services, lets the user tick products into SelectedProducts, and
 * on OK returns a copy of that selection as the "result" dialog parameter. OnDialogOpened reads
 * the query type, master spec id, weigh mode, preselected spec ids and selection limit, then loads
 * the categories and the first page. Each query (text search, all products or a category) sets
 * PageIndex to 1, loads one page, records in _categoryLevel and _categoryId which query ran, then
 * advances PageIndex, so LoadMore can append more pages of the same query. Check marks on newly
 * loaded pages are restored by matching Ids against SelectedProducts, and SafeAdd enforces both
 * the fixed 500 cap and the caller's MaxSelectCount.
 */
using Mapster;
using System.Collections.ObjectModel;
using Prism.Regions;
using Infrastructure.Product;
using Cashier.Common.PagingBase;
using Product.Model.SelectProduct;
using Cashier.Common.Util;
using Infrastructure.Interfaces;
using Cashier.Main.Models;
using Product.Stock.Views;
using Prism.Commands;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Cashier.Common.Toast;

namespace Product.Stock.ViewModels
{
    /// <summary>
    /// Paging state (PageIndex, PageSize, HasMoreItems) and DispatcherService are inherited from
    /// PaginationBase, and IDialogAware lets the Prism dialog service open and close this view
    /// model.
    /// </summary>
    public class SelectProductViewModel : PaginationBase, IDialogAware
    {
        //分类层级 1级
        private const int FirstCategoryLevel = 1;
        //分类层级 2级
        private const int SecondCategoryLevel = 2;

        //最大采选数量
        private const int MaxProductCount = 500;

        /// <summary>
        /// Guards the _isLoading check-and-set in LoadMore, so two overlapping scroll requests
        /// cannot both start a page fetch.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Taken from the MasterProductType dialog parameter and passed unchanged to every paged
        /// product query.
        /// </summary>
        private string _queryType = string.Empty;
        /// <summary>
        /// True while LoadMore is fetching, and read and written only under _lock.
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// Taken from the weightWay dialog parameter and forwarded to GetProductInfosByPaging.
        /// </summary>
        private string _weightWay = string.Empty;
        /// <summary>
        /// 0 means the current list came from a text or all-products query. 1 or 2 means it came
        /// from a category of that level, and LoadMore uses this value to choose which service call
        /// fetches the next page.
        /// </summary>
        private int _categoryLevel;
        /// <summary>
        /// Id of the category behind the current list. It is used only when _categoryLevel is above
        /// 0.
        /// </summary>
        private long _categoryId;
        /// <summary>
        /// Set by Loaded so the view model can move focus to the search box of this view.
        /// </summary>
        public SelectProductView? _currentView;

        /// <summary>
        /// 全部分类列表(一次全部查出)
        /// </summary>
        private List<ProductCategory> _allCategoryList = new List<ProductCategory>();

        /// <summary>
        /// 依赖容器
        /// </summary>
        private readonly IContainerProvider _containerProvider;

        /// <summary>
        /// 取消命令
        /// </summary>
        public DelegateCommand CancelCommand
        {
            get
            {
                return cancelCommand;
            }
            set
            {
                // Reference equality check, so assigning the same command instance raises no
                // PropertyChanged.
                if (Equals(cancelCommand, value)) return;

                cancelCommand = value;
                OnPropertyChanged(nameof(CancelCommand));
            }
        }

        /// <summary>
        /// 确定命令
        /// </summary>
        public DelegateCommand OkCommand
        {
            get
            {
                return okCommand;
            }
            set
            {
                if (Equals(okCommand, value)) return;

                okCommand = value;
                OnPropertyChanged(nameof(OkCommand));
            }
        }
        /// <summary>
        /// 全选命令
        /// </summary>
        public DelegateCommand AllCheckedCommand
        {
            get
            {
                return allCheckedCommand;
            }
            set
            {
                if (Equals(allCheckedCommand, value)) return;

                allCheckedCommand = value;
                OnPropertyChanged(nameof(AllCheckedCommand));
            }
        }

        /// <summary>
        /// 加载更多
        /// </summary>
        public ICommand LoadMoreCommand => new DelegateCommand(LoadMore);

        /// <summary>
        /// 搜索
        /// </summary>
        public ICommand SearchCommand => new DelegateCommand(Search);
        /// <summary>
        /// 回车
        /// </summary>
        public ICommand EnterCmd => new DelegateCommand(Enter);
        /// <summary>
        /// 清空文本
        /// </summary>
        public ICommand ClearTextCommand => new DelegateCommand(() => {SearchText = string.Empty; });

        /// <summary>
        /// 选中/取消选中当前商品命令
        /// </summary>
        public DelegateCommand<object> CheckCommand => new DelegateCommand<object>(CheckSingleProduct);

        /// <summary>
        /// 行点击选中当前商品命令
        /// </summary>
        /// 
        public DelegateCommand<object> CheckRollCommand => new DelegateCommand<object>(CheckRollProduct);
        /// <summary>
        ///  点击商品分类，展示所有的二级子节点
        /// </summary>
        /// 
        public DelegateCommand<object> ShowChildCommand => new DelegateCommand<object>(DisplaySecondCategory);

        /// <summary>
        /// Bound to the view's load event, and passes the view itself so Loaded can focus its text
        /// box.
        /// </summary>
        public DelegateCommand<SelectProductView> LoadedCommand => new DelegateCommand<SelectProductView>(Loaded);


        /// <summary>
        /// 搜索文本
        /// </summary>
        public string SearchText
        {
            get
            {
                return searchText;
            }
            set
            {
                if (string.Equals(searchText, value, StringComparison.Ordinal)) return;

                searchText = value;
                // These command properties build a new DelegateCommand on every read, so these
                // notifications make bindings fetch fresh instances along with the new text.
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(EnterCmd));
                OnPropertyChanged(nameof(SearchText));
            }
        }

        /// <summary>
        /// 选择大小类限制数量
        /// </summary>
        public string MaxSelectCount
        {
            get
            {
                return maxSelectCount;
            }
            set
            {
                if (string.Equals(maxSelectCount, value, StringComparison.Ordinal)) return;

                maxSelectCount = value;
                // Only the change notification for MaxSelectCount matters to its own binding. The
                // limit is read as text and parsed with ToInt by SafeAdd and Ok each time they
                // check it.
                OnPropertyChanged(nameof(CheckCommand));
                OnPropertyChanged(nameof(CheckRollCommand));
                OnPropertyChanged(nameof(MaxSelectCount));
            }
        }

        /// <summary>
        /// 是否展示超量限制
        /// </summary>
        public bool IsShowMaxSelectCount
        {
            get
            {
                return isShowMaxSelectCount;
            }
            set
            {
                if (isShowMaxSelectCount == value) return;

                isShowMaxSelectCount = value;
                OnPropertyChanged(nameof(IsShowMaxSelectCount));
            }
        }

        /// <summary>
        /// 是否过滤母规格
        /// </summary>
        public bool IsFilterMasterProduct
        {
            get
            {
                return isFilterMasterProduct;
            }
            set
            {
                if (isFilterMasterProduct == value) return;

                isFilterMasterProduct = value;

                // The master-spec filter is read by Search, LoadMore and InitProduct at call time,
                // so changing it affects only queries issued afterwards.
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(EnterCmd));
                OnPropertyChanged(nameof(QueryAllProductCommand));
                OnPropertyChanged(nameof(IsFilterMasterProduct));
            }
        }

        /// <summary>
        /// 当前采选商品的母规格 
        /// </summary>
        public string MasterSpecId
        {
            get
            {
                return masterSpecId;
            }
            set
            {
                if (string.Equals(masterSpecId, value, StringComparison.Ordinal)) return;

                masterSpecId = value;
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(EnterCmd));
                OnPropertyChanged(nameof(QueryAllProductCommand));
                OnPropertyChanged(nameof(MasterSpecId));
            }
        }


        private DelegateCommand? queryAllProductCommand;

        /// <summary>
        /// 显示全部商品命令
        /// </summary>
        public ICommand QueryAllProductCommand
        {
            get
            {
                // Created once and then reused, unlike the expression-bodied commands above, which
                // create a new instance on every read.
                queryAllProductCommand ??= new DelegateCommand(QueryAllProduct);
                return queryAllProductCommand;
            }
        }

        /// <summary>
        /// 是否全选标志
        /// </summary>
        public bool IsAllChecked
        {
            get
            {
                return isAllChecked;
            }
            set
            {
                if (isAllChecked == value) return;

                // Bound to the select-all checkbox. AllChecked reads this value after the binding
                // has set it, to decide whether to select or clear the page.
                isAllChecked = value;
                OnPropertyChanged(nameof(IsAllChecked));
            }
        }

        /// <summary>
        /// 是否查询全部商品
        /// </summary>
        public bool IsQueryAllProduct
        {
            get
            {
                return isQueryAllProduct;
            }
            set
            {
                if (isQueryAllProduct == value) return;

                // Set true after the dialog opens and false by any category query, so the view can
                // tell whether the list shows all products.
                isQueryAllProduct = value;
                OnPropertyChanged(nameof(IsQueryAllProduct));
            }
        }

        /// <summary>
        /// 一级商品分类，列表
        /// </summary>
        public ObservableCollection<ProductCategory> ProductCategoryList
        {
            get
            {
                return productCategoryList;
            }
            set
            {
                if (Equals(productCategoryList, value)) return;

                productCategoryList = value;

                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(EnterCmd));
                OnPropertyChanged(nameof(ShowChildCommand));
                OnPropertyChanged(nameof(QueryAllProductCommand));
                OnPropertyChanged(nameof(ProductCategoryList));
            }
        }

        private ObservableCollection<SelectProductModel> selectedProducts = new ObservableCollection<SelectProductModel>();

        /// <summary>
        /// 已选中的商品
        /// </summary>
        public ObservableCollection<SelectProductModel> SelectedProducts
        {
            get
            {
                return selectedProducts;
            }
            set
            {
                if (Equals(selectedProducts, value)) return;

                selectedProducts = value;
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(EnterCmd));
                OnPropertyChanged(nameof(CheckCommand));
                OnPropertyChanged(nameof(CheckRollCommand));
                OnPropertyChanged(nameof(ShowChildCommand));
                OnPropertyChanged(nameof(QueryAllProductCommand));
                OnPropertyChanged(nameof(SelectedProducts));
            }
        }


        /// <summary>
        /// 二级商品分类，列表
        /// </summary>
        public ObservableCollection<ProductCategory> SecondLevelCategoryList
        {
            get
            {
                return secondLevelCategoryList;
            }
            set
            {
                if (Equals(secondLevelCategoryList, value)) return;

                secondLevelCategoryList = value;
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(EnterCmd));
                OnPropertyChanged(nameof(ShowChildCommand));
                OnPropertyChanged(nameof(QueryAllProductCommand));
                OnPropertyChanged(nameof(SecondLevelCategoryList));
            }
        }

        /// <summary>
        /// 点击选中的商品分类
        /// </summary>
        public ProductCategory SelectedCategory
        {
            get 
            { 
                return selectedCategory; 
            }
            set 
            {
                if (Equals(selectedCategory, value)) return;
                // SetProperty stores the new value before the query runs, so
                // QueryProductByCategory sees this category in SelectedCategory. Assigning null
                // also calls the query, which returns at once on its null guard.
                SetProperty(ref selectedCategory, value);
                // Choosing a first-level category immediately replaces ProductDatas with page 1 of
                // that category.
                QueryProductByCategory(FirstCategoryLevel, value);
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(EnterCmd));
                OnPropertyChanged(nameof(ShowChildCommand));
                OnPropertyChanged(nameof(QueryAllProductCommand));
            }
        }

       


        /// <summary>
        /// 点击选中的商品分类
        /// </summary>
        public ProductCategory SelectSecondLevelCategory
        {
            get 
            { 
                return selectSecondLevelCategory;
            }
            set 
            {
                if (Equals(selectSecondLevelCategory, value)) return;

                // Same order as the first-level setter: store first, then query level 2.
                // ShowCategory relies on this to load the first child category automatically.
                SetProperty(ref selectSecondLevelCategory, value);
                QueryProductByCategory(SecondCategoryLevel, value);
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(EnterCmd));
                OnPropertyChanged(nameof(ShowChildCommand));
                OnPropertyChanged(nameof(QueryAllProductCommand));
            }
        }

        /// <summary>
        /// 商品集合
        /// </summary>
        public ObservableCollection<SelectProductModel> ProductDatas
        {
            get { return productDatas; }
            set
            {
                if (Equals(productDatas, value)) return;

                productDatas = value;
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(EnterCmd));
                OnPropertyChanged(nameof(ShowChildCommand));
                OnPropertyChanged(nameof(QueryAllProductCommand));
                OnPropertyChanged(nameof(ProductDatas));
            }
        }

        public IRegionManager TRegionManager => _regionManager;

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public SelectProductViewModel(IContainerProvider containerProvider,IProductCategoryService productCategoryService, ILsLogger logger ,IProductService productService,
             IRegionManager regionManager)
        {
            // Dependencies are stored before the commands are created, and none of the data is
            // loaded here. Loading waits for OnDialogOpened.
            _regionManager = regionManager;
            _containerProvider = containerProvider;
            _productCategoryService = productCategoryService;
            _productService = productService;
            _logger = logger;
            CancelCommand = new DelegateCommand(Cancel);
            OkCommand = new DelegateCommand(Ok);
            AllCheckedCommand = new DelegateCommand(AllChecked);
            // Every query and LoadMore fetch 20 rows per page. With totalCount 45, the first page
            // sets HasMoreItems true and PageIndex 2, the second page keeps it, and the third page
            // returns 5 rows, which clears it.
            PageSize = 20;
        }

        public void Loaded(SelectProductView currentView)
        {
            _currentView=currentView;
           // Puts the cursor in the search box as soon as the view loads.
           _currentView.txt.Focus();
        }
        /// <summary>
        /// The Enter key behaves exactly like the search button.
        /// </summary>
        private void Enter()
        {
            Search();
        }

        /// <summary>
        /// 搜索
        /// </summary>
        private void Search()
        {
            try
            {
                var searchQuery = SearchText;
                // The loading overlay is closed in finally, which also covers the early return
                // through QueryAllProduct.
                LoadingWindowHelper.ShowLoading();
                if (string.IsNullOrWhiteSpace(searchQuery))
                {
                    // Blank text means the full list. QueryAllProduct also clears the category
                    // highlights and reloads page 1.
                    QueryAllProduct();
                    return;
                }
                PageIndex = 1;
                // Sets level 0 so that LoadMore continues this text search instead of a category
                // that was shown earlier.
                _categoryLevel = 0;
                var result = _productService.GetProductInfosByPaging(out var totalCount, PageSize, PageIndex, _queryType,
                    _weightWay, IsFilterMasterProduct, MasterSpecId, SearchText).Adapt<List<SelectProductModel>>();
                // totalCount comes back through the out parameter. Example: 20 rows per page and
                // 21 matches gives true.
                HasMoreItems = totalCount > PageSize;
                if (SelectedProducts.Any())
                {
                    // Removes the row whose SpecId equals MasterSpecId. This runs only inside this
                    // branch, that is, only when something is already selected.
                    if (IsFilterMasterProduct&&!string.IsNullOrEmpty(MasterSpecId))
                    {
                        var masterData = result.Find(f => f.SpecId == MasterSpecId.ToLong());
                        if (masterData != null)
                        {
                            result.Remove(masterData);
                        }
                    }
                    // A HashSet makes each Id lookup constant-time while marking already-selected
                    // rows on the new page.
                    var selectedIds = new HashSet<long>(SelectedProducts.Select(p => p.Id));
                    foreach (var product in result)
                    {
                        if (selectedIds.Contains(product.Id))
                        {
                            product.IsChecked = true;
                        }
                    }
                }
                ProductDatas = new ObservableCollection<SelectProductModel>(result);
                // The next LoadMore call fetches page 2 of this search.
                PageIndex++;
            }
            catch (Exception e)
            {
                return;
            }
            finally
            {
                GCUtil.BigDataGC();
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// 点击显示二级分类
        /// </summary>
        public void DisplaySecondCategory(object parameter)
        {
            // Ignores null. Any non-null parameter is used as a ProductCategory.
            if (parameter == null) return;
            // Clears every highlight in both lists before the clicked item's expand state decides
            // what happens.
            ResetCheckedState(ProductCategoryList);
            ResetCheckedState(SecondLevelCategoryList);
            var clickItem = parameter as ProductCategory;
            // A collapsed item is expanded: every first-level item is collapsed first, so only one
            // shows children, and ShowCategory then loads its children and selects the first one.
            if (!clickItem.IsDisplayChild)
            {
                // 点击的是一级分类
                foreach (var cItem in ProductCategoryList)
                {
                    cItem.IsDisplayChild = false;
                }
                clickItem.IsDisplayChild = true;
                ShowCategory(clickItem);

            }
            else
            {
                // 点击的是二级分类
                clickItem.IsDisplayChild = false;
                //更改列表 更换列表为商品列表
                QueryProductByCategory(clickItem.PcLevel.ToInt(), clickItem);
            }

        }
        /// <summary>
        /// 加载更多方法
        /// </summary>
        private async void LoadMore()
        {
            // Quick exit without taking the lock, which is then taken to re-check and set the flag
            // atomically.
            if (!HasMoreItems || _isLoading) return;
            lock (_lock)
            {
                if (_isLoading) return;
                _isLoading = true;
            }

            try
            {
                var totalCount = 0;
                // The service call runs on a worker thread. totalCount is captured as an out
                // variable from inside the lambda and is used only for the log line.
                var allProduct = await Task.Run(() => _categoryLevel > 0
                    ? _productService.QueryProductByCategory(out totalCount, PageSize, PageIndex, _categoryLevel, _categoryId).Adapt<List<SelectProductModel>>()
                    : _productService.GetProductInfosByPaging(out totalCount, PageSize, PageIndex, _queryType, _weightWay, IsFilterMasterProduct, MasterSpecId, SearchText).Adapt<List<SelectProductModel>>().Adapt<List<SelectProductModel>>());
                _logger.Info($"选择商品加载更多数据，PageIndex={PageIndex}，PageSize={PageSize}，totalCount={totalCount}");
                if (!allProduct.Any())
                {
                    // An empty page ends paging even if totalCount suggested more rows.
                    HasMoreItems = false;
                    return;
                }
                // A short page means it was the last one. With PageSize 20, a page of 12 rows
                // clears HasMoreItems.
                HasMoreItems = allProduct.Count >= PageSize;
                // Runs after the await. When LoadMore is started from the UI thread, this
                // continuation resumes there, so the bound collection is changed on that thread.
                ProductDatas.AddRange(allProduct);
                // Marks rows on the appended page that are already in SelectedProducts.
                ResetCheckProduct();
                PageIndex++;
            }
            catch (Exception ex)
            {
                _logger.Info("加载失败: " + ex.Message);
                // PageIndex was not advanced, so the next scroll retries the same page.
                HasMoreItems = true;
            }
            finally
            {
                // Released in finally, so a failed fetch never leaves paging blocked.
                lock (_lock)
                {
                    _isLoading = false;
                }
                GCUtil.ManualGC();
            }
        }

        /// <summary>
        /// 全选商品
        /// </summary>
        private void AllChecked()
        {
            // The Ids are captured before the loop, so products that were already selected are
            // checked but not added a second time.
            if (ProductDatas == null || SelectedProducts == null) return;

            var selectedIds = new HashSet<long>(SelectedProducts.Select(p => p.Id));
            if (IsAllChecked)
            {
                // 全选逻辑
                foreach (var product in ProductDatas)
                {
                    // Each row is checked first. SafeAdd unchecks it again if a limit refuses it,
                    // so rows past the limit end up unchecked.
                    product.IsChecked = true;
                    if (!selectedIds.Contains(product.Id)) SafeAdd(product);
                }
            }
            else
            {
                // 全不选逻辑
                var currentIds = new HashSet<long>(ProductDatas.Select(p => p.Id));

                // 反向遍历删除匹配项
                for (int i = SelectedProducts.Count - 1; i >= 0; i--)
                {
                    if (currentIds.Contains(SelectedProducts[i].Id))
                    {
                        SelectedProducts.RemoveAt(i);
                    }
                }

                // 重置所有选中状态
                foreach (var product in ProductDatas)
                {
                    product.IsChecked = false;
                }
            }
        }


        /// <summary>
        /// 确认按钮方法
        /// </summary>
        private void Ok()
        {
            // Checks the fixed cap of 500 first, then the optional limit passed in by the caller.
            if (SelectedProducts.Count > MaxProductCount)
            {
                Toast.ShowTwo($"选择的商品不能超过500个", MessageBoxImage.None);
                return;
            }
            if (!string.IsNullOrEmpty(MaxSelectCount) && SelectedProducts.Count > MaxSelectCount.ToInt())
            {
                Toast.Show(string.Format(Shared.Language.Strings.Strings.SelectProductFormat3, MaxSelectCount), MessageBoxImage.None);
                return;
            }
            // The caller receives a new list mapped from SelectedProducts under the key "result".
            var list = SelectedProducts.Adapt<List<SelectProductModel>>();
            var parameters = new DialogParameters();
            parameters.Add("result", list);

            RequestClose?.Invoke(new DialogResult(ButtonResult.OK, parameters));
        }

        /// <summary>
        /// 取消按钮方法
        /// </summary>
        private void Cancel()
        {
            // Closes with Cancel and no parameters, so the caller gets no selection.
            RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
        }

        /// <summary>
        /// The Prism dialog service subscribes to this event and closes the window with the given
        /// result.
        /// </summary>
        public event Action<IDialogResult>? RequestClose;
        private DelegateCommand? cancelCommand;
        private DelegateCommand? okCommand;
        private DelegateCommand? allCheckedCommand;
        private string? searchText;
        private string? maxSelectCount;

        public bool CanCloseDialog()
        {
            // The dialog never blocks closing.
            return true;
        }

        public void OnDialogClosed()
        {
            // Resets the master-spec filter flag and the limit indicator when the dialog closes.
            IsShowMaxSelectCount = false;
            IsFilterMasterProduct = false;
            GCUtil.ManualGC();
        }
        bool isShowMaxSelectCount;

        bool isFilterMasterProduct;
        string? masterSpecId;
        private bool isAllChecked;
        private bool isQueryAllProduct;
        private ObservableCollection<ProductCategory>? productCategoryList;
        private ObservableCollection<ProductCategory>? secondLevelCategoryList;
        private ProductCategory? selectedCategory;
        private ProductCategory? selectSecondLevelCategory;
        private ObservableCollection<SelectProductModel>? productDatas;
        private readonly IProductCategoryService _productCategoryService;
        private readonly IProductService _productService;
        private readonly ILsLogger _logger;

        private IRegionManager? _regionManager;
        private string? title;

        public void OnDialogOpened(IDialogParameters parameters)
        {
            // A non-empty MasterProductType turns on the limit indicator and becomes the query
            // type for every paged query.
            string param = parameters?.GetValue<string>("MasterProductType");
            if (!string.IsNullOrEmpty(param))
            {
                IsShowMaxSelectCount = true;
            }
            _queryType = param;

            string masterSpecId = parameters?.GetValue<string>("MasterSpecId");
            // The master-spec filter is turned on only when both the spec id and the query type
            // are present.
            if (!string.IsNullOrEmpty(masterSpecId) && !string.IsNullOrEmpty(param))
            {
                IsFilterMasterProduct = true;
                MasterSpecId = masterSpecId;
            }

            //计价方式
            string weightWay = parameters?.GetValue<string>("weightWay");
            _weightWay = weightWay;
            // Categories load before products, and the filter fields above are set first so that
            // the first page already applies them.
            InitCategroy();
            InitProduct();

            //入参已选中的商品
            List<long> specIds = parameters.GetValue<List<long>>("SpecIds");
            // Preselected spec ids are loaded after the first page, at most the first 500, and
            // added directly without going through SafeAdd's limits.
            if (specIds != null && specIds.Any())
            {
                var limitedSpecIds = specIds.Take(MaxProductCount).ToList();   // List<long>
                var result = _productService.QueryProductByIds(limitedSpecIds).Adapt<List<SelectProductModel>>();
                SelectedProducts.AddRange(result);
            }

            // 最大采选数量
            MaxSelectCount = parameters.GetValue<string>("MaxSelectCount");
            // Marks preselected products that appear on the first page.
            ResetCheckProduct();
            IsQueryAllProduct = true;
        }

        private void InitProduct()
        {
            //初始化地查询
            PageIndex = 1;
            // Level 0 makes LoadMore continue with the paged text query. The first page is fetched
            // with a null search text.
            _categoryLevel = 0;

            var productBasicList = _productService.GetProductInfosByPaging(out var totalCount, PageSize, PageIndex, _queryType, _weightWay, IsFilterMasterProduct, MasterSpecId, null);
            HasMoreItems = totalCount > PageSize;
            ProductDatas = new ObservableCollection<SelectProductModel>(productBasicList.Adapt<List<SelectProductModel>>());
            GCUtil.BigDataGC();
            PageIndex++;
        }

        /// <summary>
        /// 选中/反选 当前商品
        /// </summary>
        /// <param name="parameter">商品模型</param>
        public void CheckSingleProduct(object parameter)
        {
            var model = parameter as SelectProductModel;
            // Reads IsChecked as the checkbox has already set it. CheckRollProduct, by contrast,
            // toggles the flag itself.
            if (model.IsChecked)
            {
                SafeAdd(model);
            }
            else
            {
                RemoveProducts(model);
            }
        }

        private void CheckRollProduct(object parameter)
        {
            var model = parameter as SelectProductModel;
            if (model == null) return;
            // A row click flips the check mark first, then adds or removes according to the new
            // state.
            model.IsChecked = !model.IsChecked;

            if (model.IsChecked)
            {
                SafeAdd(model);
            }
            else
            {
                RemoveProducts(model);
            }
        }

        private void SafeAdd(SelectProductModel item)
        {
            // At the 500 cap the item is unchecked without a message. The MaxSelectCount limit
            // below shows a toast instead.
            if (SelectedProducts.Count >= MaxProductCount)
            {
                item.IsChecked = false;
                return;
            }

            // Example: with MaxSelectCount "3" and 3 products already selected, a fourth is
            // unchecked and the toast shows the limit.
            if (!string.IsNullOrEmpty(MaxSelectCount) && SelectedProducts.Count >= MaxSelectCount.ToInt())
            {
                item.IsChecked = false;
                Toast.Show(string.Format(Shared.Language.Strings.Strings.SelectProductFormat3, MaxSelectCount), MessageBoxImage.None);
                return;
            }

            SelectedProducts.Add(item);
        }

        /// <summary>
        /// 移除商品
        /// </summary>
        /// <param name="model">商品</param>
        private void RemoveProducts(SelectProductModel model)
        {
            // Matched by Id rather than by reference, because rows from a reload are different
            // objects with the same Ids as the entries stored earlier.
            var selectProduct = SelectedProducts?.ToList()?.Find(r => r.Id == model.Id);
            if (selectProduct != null)
            {
                SelectedProducts.Remove(selectProduct);
            }
        }

        /// <summary>
        /// 初始化左侧栏 一级、二级分类
        /// </summary>
        public void InitCategroy()
        {
            // Every category is loaded once, and second-level lists are then built from this copy
            // without calling the service again.
            _allCategoryList = _productCategoryService.GetAllSortedCategoryItems().Adapt<List<ProductCategory>>();
            // Drops the first item returned before any filtering by level.
            _allCategoryList.RemoveAt(0);
            var firstLevelCategoryList = _allCategoryList.FindAll((f) => f.PcLevel == FirstCategoryLevel);
            ProductCategoryList = new ObservableCollection<ProductCategory>(firstLevelCategoryList);
        }

        /// <summary>
        /// 展示二级分类
        /// </summary>
        /// <param name="model"></param>
        private void ShowCategory(ProductCategory model)
        {
            // ParentId is converted to a string to compare it with the category's string Id.
            var secondLevelCategoryList = _allCategoryList.FindAll((f) => f.PcLevel == SecondCategoryLevel && f.ParentId.ToString() == model.Id);
            model.ChildNodes = secondLevelCategoryList;
            // When the category has no children, SecondLevelCategoryList keeps its previous
            // contents and no query runs.
            if (secondLevelCategoryList.Any())
            {
                SecondLevelCategoryList = new ObservableCollection<ProductCategory>(secondLevelCategoryList);
                SecondLevelCategoryList.FirstOrDefault().IsChecked = true;
                // Assigning this property triggers its setter, which loads page 1 of the first
                // child. If the same item is already selected, the setter returns early and
                // nothing is queried.
                SelectSecondLevelCategory = SecondLevelCategoryList.FirstOrDefault();
            }
        }

        /// <summary>
        /// 查询全部商品
        /// </summary>
        private void QueryAllProduct()
        {
            // Clears IsAllChecked and the highlights in both category lists.
            UpdateCategoryIsChecked();
            //清空分类选中标识
            ClearSelected(FirstCategoryLevel);
            ClearSelected(SecondCategoryLevel);
            InitProduct();
            //重置选中状态
            ResetCheckProduct();
        }

        /// <summary>
        /// 根据分类查询商品列表
        /// </summary>
        /// <param name="level"></param>
        /// <param name="productCategoryDto"></param>
        public void QueryProductByCategory(int level, ProductCategory productCategoryDto)
        {
            if (productCategoryDto == null) return;
            // Any category query means the list no longer shows all products.
            IsQueryAllProduct = false;
            // The page is advanced after the query, as in Search and InitProduct, so LoadMore continues this category.
            PageIndex = 1;
            var productList = _productService.QueryProductByCategory(out var totalCount, PageSize, PageIndex, level, productCategoryDto.Id.ToLong()).Adapt<List<SelectProductModel>>();
            // Records which query ran so that LoadMore fetches the next page of this category.
            _categoryLevel = level;
            _categoryId = productCategoryDto.Id.ToLong();
            HasMoreItems = totalCount > PageSize;
            ProductDatas = new ObservableCollection<SelectProductModel>(productList);
            GCUtil.BigDataGC();
            PageIndex++;
            // 点击分类查询商品
            if (level == FirstCategoryLevel && SelectedCategory is not null)
            {
                _logger.Info($"一级分类查询【{SelectedCategory.PcName}】【{SelectedCategory.Id}】");
#pragma warning disable CS0618 // 类型或成员已过时
                // The highlight and check-mark updates go through the inherited dispatcher so they
                // run on the UI thread.
                base.DispatcherService.Invoke(() =>
#pragma warning restore CS0618 // 类型或成员已过时
                {
                    ResetCheckProduct();
                    UpdateCategoryIsChecked();
                    SelectedCategory.IsChecked = true;
                    // Setting the second-level selection to null re-enters QueryProductByCategory
                    // with null, which returns without a query, so only the highlight is cleared.
                    ClearSelected(SecondCategoryLevel);
                });
            }
            if (level == SecondCategoryLevel && SelectSecondLevelCategory is not null)
            {
                _logger.Info($"二级分类查询【{SelectSecondLevelCategory.PcName}】【{SelectSecondLevelCategory.Id}】");
                // With no second-level list there is nothing to highlight, so the UI update is
                // skipped.
                if (!SecondLevelCategoryList.Any())
                {
                    return;
                }
#pragma warning disable CS0618 // 类型或成员已过时
                base.DispatcherService.Invoke(() =>
#pragma warning restore CS0618 // 类型或成员已过时
                {
                    ResetCheckProduct();
                    UpdateCategoryIsChecked();
                    SelectSecondLevelCategory.IsChecked = true;
                    // Clears the first-level highlight so that only the chosen child is marked.
                    ClearSelected(FirstCategoryLevel);
                });
            }
        }

        /// <summary>
        /// 清空一级、二级分类选中标识
        /// </summary>
        /// <param name="level">一级：1 二级：2</param>
        private void ClearSelected(int level)
        {
            if (level == FirstCategoryLevel && SelectedCategory is not null)
            {
                SelectedCategory.IsChecked = false;
                // Sets the property, not the field, so the view is notified. The setter's call to
                // the query returns immediately for null.
                SelectedCategory = null;
            }
            if (level == SecondCategoryLevel && SelectSecondLevelCategory is not null)
            {
                SelectSecondLevelCategory.IsChecked = false;
                SelectSecondLevelCategory = null;
            }
        }

        public void ResetCheckProduct()
        {
            // Only sets check marks and never clears them. Returns early when either collection is
            // empty.
            if (SelectedProducts == null || !SelectedProducts.Any()) return;
            if (ProductDatas == null || !ProductDatas.Any()) return;
            foreach (var product in ProductDatas)
            {
                // Linear scan of the selection for each row. Example: 20 rows and 500 selections
                // means up to 10,000 comparisons.
                if (SelectedProducts.Any(o => o.Id == product.Id))
                {
                    product.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// 重置左侧分类选中标志
        /// </summary>
        private void UpdateCategoryIsChecked()
        {
            IsAllChecked = false;
            ResetCheckedState(ProductCategoryList);
            ResetCheckedState(SecondLevelCategoryList);
        }

        /// <summary>
        /// 重置分类集合的选中状态
        /// </summary>
        /// <param name="categories"></param>
        private void ResetCheckedState(IEnumerable<ProductCategory> categories)
        {
            // Accepts a null list and null items, because the second-level list may not exist yet.
            if (categories == null) return;
            foreach (var category in categories)
            {
                if (category?.IsChecked == true)
                {
                    category.IsChecked = false;
                }
            }
        }

        public string? Title
        {
            get { return title; }
            set
            {
                // Ordinal comparison, so only an exact text change raises PropertyChanged.
                if (string.Equals(title, value, StringComparison.Ordinal))
                {
                    return;
                }

                title = value;
                OnPropertyChanged(nameof(Title));
            }
        }
    }
}
