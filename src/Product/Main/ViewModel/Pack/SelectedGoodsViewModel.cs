/*
 * Runs a Prism dialog that shows a paged product list, filtered by a first- or second-level
 * category or by search text, and returns the picked product as JSON. OnDialogOpened reads the
 * dialog parameters, loads the category tree and shows the first page. Picking a category goes
 * through the SelectedCategory and SelectSecondLevelCategory setters into QueryProductByCategory.
 * Search, clear and Enter go through Search or QueryAllProduct. Each of these resets the shared
 * paging state: PageIndex, HasMoreItems, _categoryLevel and _categoryId. LoadMore then reads that
 * state to append the next page, and CheckSingle closes the dialog with the chosen item.
 */
using Cashier.Common;
using Cashier.Common.PagingBase;
using Cashier.Common.Util;
using Infrastructure.DTO.Product;
using Infrastructure.Interfaces;
using Infrastructure.Product;
using Mapster;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Core.Interfaces;
using Cashier.Main.Models;
using Product.Main.Views.Pack;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Product.Main.ViewModel.Pack
{
    /// <summary>
    /// 商品选择
    /// </summary>
    public class SelectedGoodsViewModel : PaginationBase, IDialogAware
    {
        #region 字段
        private readonly IRegionManager _regionManager;
        private readonly IContainerProvider _containerProvider;
        private readonly INavRegionManager _navManager;
        private readonly IProductCategoryService _productCategoryService;
        private readonly IProductService _productService;
        private readonly ILsLogger _logger;
        private const int FirstCategoryLevel = 1;
        private const int SecondCategoryLevel = 2;
        /// <summary>
        /// Set while LoadMore runs so overlapping calls return at once; it is claimed and released
        /// under _lock.
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// Product type filter from the "pType" dialog parameter, passed to every unfiltered paging
        /// query in InitProduct, Search and LoadMore.
        /// </summary>
        private string _pType;
        // Level and id of the category the list shows; level 0 means no category, so LoadMore
        // pages through all products.
        private int _categoryLevel;
        private long _categoryId;
        /// <summary>
        /// Comes from the "dialogType" parameter. GetDialogTitle maps "box" and "single" to their
        /// own titles, and any other value, null included, to the default title.
        /// </summary>
        private string _dialogType = null;
        private readonly object _lock = new();
        /// <summary>
        /// Set by Loaded when the view fires LoadedCommand.
        /// </summary>
        public SelectedGoodsView _currentView;
        #endregion

        #region 构造函数
        /// <summary>
        /// 商品选择
        /// </summary>
        /// <param name="containerProvider"></param>
        /// <param name="regionManager"></param>
        /// <param name="navManager"></param>
        public SelectedGoodsViewModel(IContainerProvider containerProvider,
                                       IRegionManager regionManager,
                                       INavRegionManager navManager,
                                       IProductCategoryService productCategoryService,
                                       IProductService productService,
                                       ILsLogger logger)
        {
            // Every page query in this class asks for 20 items at a time.
            this.PageSize = 20;
            _containerProvider = containerProvider;
            _regionManager = regionManager;
            _navManager = navManager;
            _productCategoryService = productCategoryService;
            _productService = productService;
            _logger = logger;
        }

        /// <summary>
        /// Keeps the view and moves keyboard focus to its txt element, so typing goes straight into
        /// that box after the dialog loads.
        /// </summary>
        public void Loaded(SelectedGoodsView currentView)
        {
            _currentView = currentView;
            _currentView.txt.Focus();
        }
        #endregion

        #region 属性

        /// <summary>
        /// Recomputed from _dialogType on every read, while DialogTitle holds the copy assigned in
        /// OnDialogOpened.
        /// </summary>
        public string Title => GetDialogTitle();

        public IRegionManager TRegionManager => _regionManager;

        #endregion

        #region IDialogAware
        public event Action<IDialogResult> RequestClose;

        private string _dialogTitle = Strings.SelectGoods;
        public string DialogTitle
        {
            get { return _dialogTitle; }
            set
            {
                // An ordinal comparison, so only a real text change raises PropertyChanged.
                if (string.Equals(_dialogTitle, value, StringComparison.Ordinal))
                {
                    return;
                }
                _dialogTitle = value;
                OnPropertyChanged(nameof(DialogTitle));
            }
        }
        #endregion

        #region 分类
        private List<ProductCategory> _allCategoryList = new();
        /// <summary>
        /// 全部分类
        /// </summary>
        public List<ProductCategory> AllCategoryList
        {
            get => _allCategoryList;
            set
            {
                // Equals on two lists compares references, so a new list with the same items still
                // counts as a change.
                if (Equals(_allCategoryList, value))
                {
                    return;
                }
                _allCategoryList = value;
                // ShowChildCommand builds a new DelegateCommand on each read, so this notification
                // makes bindings fetch a fresh instance.
                OnPropertyChanged(nameof(ShowChildCommand));
                OnPropertyChanged(nameof(AllCategoryList));
            }
        }

        private ObservableCollection<SelectProductModelDto> _productDatas;

        /// <summary>
        /// 商品数据
        /// </summary>
        public ObservableCollection<SelectProductModelDto> ProductDatas
        {
            get => _productDatas;
            set
            {
                if (Equals(_productDatas, value))
                {
                    return;
                }
                // A first-page query replaces the whole collection here. LoadMore only adds to the
                // current instance and never sets this property.
                _productDatas = value;
                OnPropertyChanged(nameof(QueryAllProductCommand));
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(ClearTextCommand));
                OnPropertyChanged(nameof(LoadMoreCommand));
                OnPropertyChanged(nameof(EnterCmd));
                OnPropertyChanged(nameof(ProductDatas));
            }
        }

        private ObservableCollection<ProductCategory> _productCategoryList;
        /// <summary>
        /// 商品分类
        /// </summary>
        public ObservableCollection<ProductCategory> ProductCategoryList
        {
            get => _productCategoryList;
            set
            {
                if (Equals(_productCategoryList, value))
                {
                    return;
                }
                _productCategoryList = value;
                OnPropertyChanged(nameof(QueryAllProductCommand));
                OnPropertyChanged(nameof(ShowChildCommand));
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(ClearTextCommand));
                OnPropertyChanged(nameof(EnterCmd));
                OnPropertyChanged(nameof(ProductCategoryList));
            }
        }

        private ProductCategory _selectedCategory;
        public ProductCategory SelectedCategory
        {
            get => _selectedCategory;
            set
            {
                if (Equals(_selectedCategory, value))
                {
                    return;
                }

                // After storing, this loads page 1 of the category at level 1.
                // QueryProductByCategory then calls ClearSelected(2), which nulls the second-level
                // selection, and that setter's query with null returns at once.
                SetProperty(ref _selectedCategory, value);
                QueryProductByCategory(1, value);
                OnPropertyChanged(nameof(QueryAllProductCommand));
                OnPropertyChanged(nameof(ShowChildCommand));
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(ClearTextCommand));
                OnPropertyChanged(nameof(EnterCmd));

            }
        }

        private ObservableCollection<ProductCategory> _secondLevelCategoryList;
        /// <summary>
        /// 二级分类
        /// </summary>
        public ObservableCollection<ProductCategory> SecondLevelCategoryList
        {
            get => _secondLevelCategoryList;
            set
            {
                if (Equals(_secondLevelCategoryList, value))
                {
                    return;
                }

                _secondLevelCategoryList = value;
                OnPropertyChanged(nameof(QueryAllProductCommand));
                OnPropertyChanged(nameof(ShowChildCommand));
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(ClearTextCommand));
                OnPropertyChanged(nameof(EnterCmd));
                OnPropertyChanged(nameof(SecondLevelCategoryList));
            }
        }

        private ProductCategory _selectSecondLevelCategory;
        /// <summary>
        /// 选中的二级分类
        /// </summary>
        public ProductCategory SelectSecondLevelCategory
        {
            get => _selectSecondLevelCategory;
            set
            {
                if (Equals(_selectSecondLevelCategory, value))
                {
                    return;
                }
                // Mirrors SelectedCategory at level 2. Its query calls ClearSelected(1) when the
                // second-level list is not empty, so only one level stays selected.
                SetProperty(ref _selectSecondLevelCategory, value);
                QueryProductByCategory(2, value);
                OnPropertyChanged(nameof(QueryAllProductCommand));
                OnPropertyChanged(nameof(ShowChildCommand));
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(ClearTextCommand));
                OnPropertyChanged(nameof(EnterCmd));
            }
        }

        #region 商品选择

        /// <summary>
        /// Set true only in OnDialogOpened. UpdateCategoryIsChecked turns it false on any category
        /// query or QueryAllProduct.
        /// </summary>
        private bool _isQueryAllProduct = false;
        /// <summary>
        /// 是否查询所有商品
        /// </summary>
        public bool IsQueryAllProduct
        {
            get { return _isQueryAllProduct; }
            set
            {
                if (_isQueryAllProduct == value) { return; }
                _isQueryAllProduct = value;
                OnPropertyChanged(nameof(IsQueryAllProduct));
            }
        }

        /// <summary>
        /// 加载分类的方法
        /// </summary>
        public void InitCategroy()
        {
            // Maps the service's sorted category items with Mapster. The next line drops the first
            // entry, so the service must return at least one item or RemoveAt throws.
            AllCategoryList = _productCategoryService.GetAllSortedCategoryItems()
            .Adapt<List<ProductCategory>>();
            AllCategoryList.RemoveAt(0);
            // Only level-1 entries form the top list. Their level-2 children are picked out later,
            // per parent, by ShowCategory.
            var firstLevel = AllCategoryList.FindAll(f => f.PcLevel == (long)1);
            ProductCategoryList = new ObservableCollection<ProductCategory>(firstLevel);
        }

        /// <summary>
        /// 商品分页加载
        /// </summary>
        private void InitProduct()
        {
            // Starts over at page 1, and _categoryLevel 0 makes later LoadMore calls page through
            // all products of _pType.
            PageIndex = 1;
            HasMoreItems = true;
            _categoryLevel = 0;
            var productDatas = _productService.GetProductInfosByPaging(out var totalCount, PageSize, PageIndex, _pType);
            ProductDatas = new ObservableCollection<SelectProductModelDto>(productDatas);
            if (ProductDatas != null && ProductDatas.Any())
            {
                IsShowMessage = false;
            }
            else
            {
                IsShowMessage = true;
                // An empty first page shows this hint in place of the list.
                NoMessageText = "您还可扫商品条码选择商品";
            }
            // IsSearchVis is cleared here; only Search sets it, and only when a search finds
            // nothing.
            IsSearchVis = false;
            GCUtil.BigDataGC();
            // Leaves PageIndex at 2, the next page LoadMore will fetch.
            PageIndex++;
        }

        /// <summary>
        /// 显示二级分类
        /// </summary>
        /// <param name="model"></param>
        private void ShowCategory(ProductCategory model)
        {
            // Children are matched by comparing the parent id's string form with the string Id of
            // the clicked category.
            var second = AllCategoryList.FindAll(f => f.PcLevel == (long)2 && f.ParentId.ToString() == model.Id);
            // The matched children are stored on the clicked category each time it is expanded.
            model.ChildNodes = second;
            // With no children, the second-level list, its selection and the product list all stay
            // as they were.
            if (second.Any())
            {
                SecondLevelCategoryList = new ObservableCollection<ProductCategory>(second);
                SecondLevelCategoryList.FirstOrDefault().IsChecked = true;
                // Assigning through the property runs its setter, which loads products for this
                // first subcategory.
                SelectSecondLevelCategory = SecondLevelCategoryList.FirstOrDefault();
            }
        }

        /// <summary>
        /// 展示二级菜单
        /// </summary>
        /// <param name="parameter"></param>
        public void DisplaySecondCategory(object parameter)
        {
            if (parameter == null) return;
            // Every check mark in both lists is cleared before the clicked category changes state.
            ResetCheckedState(ProductCategoryList);
            ResetCheckedState(SecondLevelCategoryList);
            // parameter is expected to be a ProductCategory. The first click on a category expands it,
            // collapses every sibling and loads its first subcategory. A second click collapses it
            // and queries products by the category's own level.
            var model = parameter as ProductCategory;
            if (!model.IsDisplayChild)
            {
                // Collapses every first-level category so only the clicked one is expanded.
                foreach (var childT in ProductCategoryList)
                {
                    childT.IsDisplayChild = false;
                }
                model.IsDisplayChild = true;
                ShowCategory(model);
            }
            else
            {
                model.IsDisplayChild = false;
                // The category's own PcLevel picks the level for the query, so a collapsed
                // first-level category lists its products at level 1.
                var data = model.PcLevel.ToInt();
                QueryProductByCategory(data, model);
            }
        }

        /// <summary>
        /// Turns IsQueryAllProduct off and clears all check marks; callers then check the one
        /// category they want shown as selected.
        /// </summary>
        private void UpdateCategoryIsChecked()
        {
            IsQueryAllProduct = false;
            ResetCheckedState(ProductCategoryList);
            ResetCheckedState(SecondLevelCategoryList);
        }

        /// <summary>
        /// A null list is ignored and null entries are skipped. Only items that are checked get
        /// written.
        /// </summary>
        private void ResetCheckedState(IEnumerable<ProductCategory> categories)
        {
            if (categories == null)
            {
                return;
            }

            foreach (var category in categories)
            {
                if (category?.IsChecked == true)
                {
                    category.IsChecked = false;
                }
            }
        }
        #endregion

        #region 商品搜索输入
        private string _searchText;

        /// <summary>
        /// 商品搜索
        /// </summary>
        public string SearchText
        {
            get => _searchText;
            set
            {
                if (object.Equals(_searchText, value))
                {
                    return;
                }

                // Only stores the text and notifies; no query runs until SearchCommand or EnterCmd
                // fires.
                SetProperty(ref _searchText, value);
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(LoadMoreCommand));
                OnPropertyChanged(nameof(EnterCmd));
            }
        }

        /// <summary>
        /// 搜索
        /// </summary>
        private void Search()
        {
            // Blank or whitespace-only text falls back to the full list, which also clears any
            // category selection.
            if (String.IsNullOrWhiteSpace(SearchText))
            {
                QueryAllProduct();
                return;
            }
            PageIndex = 1;
            HasMoreItems = true;
            // _categoryLevel 0 makes LoadMore keep paging the search results with SearchText, not
            // a category.
            _categoryLevel = 0;
            var productDatas = _productService.GetProductInfosByPaging(out var totalCount, PageSize, PageIndex, _pType, searchText: SearchText);
            ProductDatas = new ObservableCollection<SelectProductModelDto>(productDatas);
            if (ProductDatas != null && ProductDatas.Any())
            {
                IsShowMessage = false;
                IsSearchVis = false;
            }
            else
            {
                IsShowMessage = true;
                // IsSearchVis becomes true only when a search returns no items.
                IsSearchVis = true;
                NoMessageText = "没有搜索到相关商品信息";
            }
            PageIndex++;
            GCUtil.BigDataGC();
        }

        /// <summary>
        /// 清除文本信息
        /// </summary>
        private void ClearText()
        {
            // The text is cleared before QueryAllProduct, so later LoadMore calls page without a
            // text filter.
            SearchText = string.Empty;
            QueryAllProduct();
        }

        /// <summary>
        /// Enter搜索
        /// </summary>
        private void Enter()
        {
            Search();
        }
        #endregion

        #region 选择商品
        /// <summary>
        /// 选择单个商品
        /// </summary>
        /// <param name="info"></param>
        private void CheckSingle(SelectProductModelDto info)
        {
            if (info == null) return;
            // The product is serialized with Newtonsoft.Json and handed back under the "jsondata"
            // key with ButtonResult.OK. A null item leaves the dialog open.
            var data = JsonConvert.SerializeObject(info);
            var result = new DialogParameters()
            {
                { "jsondata", data }
            };
            RequestClose?.Invoke(new DialogResult(ButtonResult.OK, result));
        }
        #endregion

        #region 商品查询
        private bool _isShowMessage;
        public bool IsShowMessage
        {
            get { return _isShowMessage; }
            set
            {
                if (_isShowMessage == value) { return; }
                _isShowMessage = value;
                OnPropertyChanged(nameof(IsShowMessage));
            }
        }

        private bool _isSearchVis;
        public bool IsSearchVis
        {
            get { return _isSearchVis; }
            set
            {
                if (_isSearchVis == value) { return; }
                _isSearchVis = value;
                OnPropertyChanged(nameof(IsSearchVis));
            }
        }

        private string _noMessageText;
        public string NoMessageText
        {
            get { return _noMessageText; }
            set
            {
                if (string.Equals(_noMessageText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _noMessageText = value;
                OnPropertyChanged(nameof(NoMessageText));
            }
        }


        /// <summary>
        /// 查询所有商品
        /// </summary>
        private DelegateCommand _queryAllProductCommand;
        /// <summary>
        /// Created once and cached. The commands below build a new instance on each property read.
        /// </summary>
        public ICommand QueryAllProductCommand => _queryAllProductCommand ?? (_queryAllProductCommand = new DelegateCommand(QueryAllProduct));

        public DelegateCommand<object> ShowChildCommand => new DelegateCommand<object>(DisplaySecondCategory);

        public DelegateCommand SearchCommand => new DelegateCommand(Search);

        public DelegateCommand ClearTextCommand => new DelegateCommand(ClearText);

        public DelegateCommand<SelectProductModelDto> CheckCommand => new DelegateCommand<SelectProductModelDto>(CheckSingle);

        private DelegateCommand _returnBackCommand;
        public ICommand ReturnBackCommand => _returnBackCommand ?? (_returnBackCommand = new DelegateCommand(ReturnBack));

        public ICommand LoadMoreCommand => new DelegateCommand(LoadMore);

        public ICommand EnterCmd => new DelegateCommand(Enter);

        public DelegateCommand<SelectedGoodsView> LoadedCommand => new DelegateCommand<SelectedGoodsView>(Loaded);

        /// <summary>
        /// 查询所有
        /// </summary>
        private void QueryAllProduct()
        {
            // Order matters: checks are cleared, then both selections are nulled, and only then
            // does InitProduct reload. Nulling a selection runs its setter, whose query with null
            // returns at once, so no category query runs in between.
            UpdateCategoryIsChecked();
            ClearSelected(1);
            ClearSelected(2);
            InitProduct();
        }

        /// <summary>
        /// Level 1 clears the first-level selection and level 2 the second-level one; any other
        /// value does nothing.
        /// </summary>
        private void ClearSelected(int level)
        {
            if (level == 1 && SelectedCategory != null)
            {
                SelectedCategory.IsChecked = false;
                SelectedCategory = null;
            }
            if (level == 2 && SelectSecondLevelCategory != null)
            {
                SelectSecondLevelCategory.IsChecked = false;
                SelectSecondLevelCategory = null;
            }
        }

        /// <summary>
        ///  返回操作
        /// </summary>
        private void ReturnBack()
        {
            // Closes the dialog with a null result instead of a DialogResult.
            RequestClose?.Invoke(null);
        }

        /// <summary>
        /// 加载更多数据
        /// </summary>
        private void LoadMore()
        {
            // A cheap unlocked check first, then a second check under the lock, so only one caller
            // claims _isLoading.
            if (!HasMoreItems) return;
            if (_isLoading) return;
            lock (_lock)
            {
                if (_isLoading) return;
                _isLoading = true;
            }

            try
            {
                // PageIndex always holds the next page to fetch. After InitProduct, Search or
                // QueryProductByCategory it is 2, so with PageSize 20 the first call here asks for
                // items 21 to 40. Paging continues with the chosen category, or else with the
                // current SearchText and _pType.
                int totalCount;
                var data = _categoryLevel > 0
                    ? _productService.QueryProductByCategory(out totalCount, PageSize, PageIndex, _categoryLevel, _categoryId)
                    : _productService.GetProductInfosByPaging(out totalCount, PageSize, PageIndex, _pType, searchText: SearchText);
                _logger.Info($"选择商品加载更多数据，PageIndex={PageIndex}，PageSize={PageSize}，totalCount={totalCount}");
                // An empty page ends paging; HasMoreItems stays false until InitProduct, Search or
                // QueryProductByCategory resets it.
                if (!data.Any())
                {
                    HasMoreItems = false;
                    return;
                }
                HasMoreItems = true;
                foreach (var item in data)
                {
                    ProductDatas.Add(item);
                }
                // Raised only after a page has been added, so each page is requested once.
                PageIndex++;
            }
            catch (Exception e)
            {
                // On failure PageIndex is left as it was and HasMoreItems stays true, so the next
                // call asks for the same page again.
                _logger.Info($"加载失败: " + e.Message);
                HasMoreItems = true;
            }
            finally
            {
                lock (_lock) { _isLoading = false; }
            }
        }

        /// <summary>
        /// 根据分类查询商品
        /// </summary>
        /// <param name="level"></param>
        /// <param name="productCategoryDto"></param>
        public void QueryProductByCategory(int level, ProductCategory productCategoryDto)
        {
            // Returning early on null is what lets ClearSelected null the selections without
            // starting a query.
            if (productCategoryDto == null)
                return;
            IsQueryAllProduct = false;
            PageIndex = 1;
            HasMoreItems = true;
            // The category id is converted with ToLong for the service call.
            var productDatas = _productService.QueryProductByCategory(out var totalCount, PageSize, PageIndex, level, productCategoryDto.Id.ToLong());
            // Level and id are stored only after the first page comes back, and LoadMore uses them
            // for later pages.
            _categoryLevel = level;
            _categoryId = productCategoryDto.Id.ToLong();
            ProductDatas = new ObservableCollection<SelectProductModelDto>(productDatas);
            GCUtil.BigDataGC();
            // The first page has been shown, so LoadMore goes on with page 2 of this category.
            PageIndex++;
            // This checks the SelectedCategory property, not the category passed in. A collapse
            // click from DisplaySecondCategory is marked checked here only when it matches the
            // current selection.
            if (level == 1 && SelectedCategory != null)
            {
                _logger.Info($"一级分类查询【{SelectedCategory.PcName}】【{SelectedCategory.Id}】");
                UpdateCategoryIsChecked();
                SelectedCategory.IsChecked = true;
                ClearSelected(2);
            }
            if (level == 2 && SelectSecondLevelCategory != null)
            {
                _logger.Info($"二级分类查询【{SelectSecondLevelCategory.PcName}】【{SelectSecondLevelCategory.Id}】");
                // Only when the second-level list has items are the other marks cleared and the
                // first-level selection dropped.
                if (SecondLevelCategoryList.Any())
                {
                    UpdateCategoryIsChecked();
                    SelectSecondLevelCategory.IsChecked = true;
                    ClearSelected(1);
                }
            }
        }

        #endregion


        #endregion

        public bool CanCloseDialog()
        {
            // The dialog may always be closed.
            return true;
        }

        public void OnDialogClosed()
        {
            // Clears the text so LoadMore after the next opening does not page with an old search
            // filter.
            SearchText = string.Empty;
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            // With a null parameters object both values stay null, giving the default title and no
            // product type filter.
            _dialogType = parameters?.GetValue<string>("dialogType");
            _pType = parameters?.GetValue<string>("pType");
            // The title is set first, then categories, then the first product page, and
            // IsQueryAllProduct is set last, after InitProduct.
            DialogTitle = GetDialogTitle();
            InitCategroy();
            InitProduct();
            IsQueryAllProduct = true;
        }

        /// <summary>
        /// Shares the mapping described at _dialogType and is read by both Title and
        /// OnDialogOpened.
        /// </summary>
        private string GetDialogTitle()
        {
            if (_dialogType == "box")
            {
                return Strings.选择箱品;
            }
            if (_dialogType == "single")
            {
                return Strings.选择单品;
            }
            return Strings.SelectGoods;
        }
    }
}
