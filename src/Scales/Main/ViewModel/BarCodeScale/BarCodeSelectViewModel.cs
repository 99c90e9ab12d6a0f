/*
 * Lets the user pick non-standard-weight products to send to a barcode scale. On each visit it
 * loads all such products and their weight-way categories in the background, drops categories with
 * no products, and shows every product. Picking a level-1 or level-2 category, or searching,
 * rebuilds _currentDisplaySource, moves selected items to the front and pages the list into
 * AllProductList 50 at a time through LoadBatchDataAsync. Selection is kept as a set of SpecIds in
 * _selectedProductIds, so it survives category switches and searches, and each row's IsChecked is
 * set from that set when the row is loaded. Save passes the selected products and the scale item
 * received in navigation to SendProductView in BarCodeLayerRegion.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using HardwareDevice.Model;
using Mapster;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Scales.Main.Common;
using Scales.Main.Enums;
using Scales.Main.Model;
using Scales.Main.View.BarCodeScale;
using Scales.Share.Share;
using Cashier.Common.Toast;
using Infrastructure.Product;
using Scales.Share.Enums;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Linq;

namespace Scales.Main.ViewModel.BarCodeScale
{
    /// <summary>
    /// View model for the product picker page; Return overrides the ScaleBase back action.
    /// </summary>
    public class BarCodeSelectViewModel : ScaleBase, INavigationAware, IDisposable
    {
        private BarCodeSelectView _currentView;
        /// <summary>
        /// Full filtered and sorted list for the current category or search; AllProductList holds
        /// only its first _loadedCount items. Each rebuild assigns a new list, and
        /// LoadBatchDataAsync compares references against it to drop batches from an older list.
        /// </summary>
        private List<ScaleSelectProductModel> _currentDisplaySource = new List<ScaleSelectProductModel>();
        /// <summary>
        /// Selected products by SpecId across all categories and searches; this set, not the row
        /// flags, decides what is checked, and it is seeded from the SelectProductIds navigation
        /// parameter.
        /// </summary>
        private HashSet<long> _selectedProductIds = new HashSet<long>();
        private const int BatchSize = 50;
        /// <summary>
        /// Level selectors for InitProduct; any other value, such as "all", falls through to
        /// showing every product.
        /// </summary>
        private const string OneLevelCategory = "1";
        private const string SecondLevelCategory = "2";
        /// <summary>
        /// Number of items of _currentDisplaySource already added to AllProductList; every caller
        /// that clears that list resets this to 0 with it.
        /// </summary>
        private int _loadedCount;
        /// <summary>
        /// True while a batch is being prepared, so overlapping LoadBatchDataAsync calls return at
        /// once.
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// Each get builds a new DelegateCommand, so raising PropertyChanged with a command's name
        /// makes bindings read a fresh instance.
        /// </summary>
        public DelegateCommand<BarCodeSelectView> LoadedCommand => new DelegateCommand<BarCodeSelectView>(LoadedMethod);
        public DelegateCommand ClearTextCommand => new DelegateCommand(ClearText);

        public DelegateCommand AllProductCommand => new DelegateCommand(SelectAllProduct);

        public DelegateCommand<object> ShowChildCommand => new DelegateCommand<object>(DisplaySecondCategory);
        public DelegateCommand<object> CheckCommand => new DelegateCommand<object>(CheckSingleProduct);
        public DelegateCommand SearchCommand => new DelegateCommand(Search);
        public DelegateCommand SaveCommand => new DelegateCommand(Save);



        private HardwareDevice.Model.BarcodeScaleItem _scaleItem;
        /// <summary>
        /// While true, the category selection setters only store the value and skip InitProduct; it
        /// starts true so nothing loads before OnNavigatedTo has built the data.
        /// </summary>
        private bool _isInit = true;

        private ObservableCollection<PosProductCategory> productCategoryList;
        public ObservableCollection<PosProductCategory> ProductCategoryList
        {
            get { return productCategoryList; }
            set
            {
                if (Equals(productCategoryList, value))
                {
                    return;
                }
                SetProperty(ref productCategoryList, value);
                // 必要的 OnPropertyChanged 调用
                OnPropertyChanged(nameof(AllProductCommand));
                OnPropertyChanged(nameof(ShowChildCommand));


            }
        }

        /// <summary>
        /// 已选择的一级分类数量
        /// </summary>
        private int selectdCategoryCount;

        /// <summary>
        /// UpdateSelectedCount sets this to the size of _selectedProductIds, the number of selected
        /// products in every category, including ids passed in navigation.
        /// </summary>
        public int SelectdCategoryCount
        {
            get { return selectdCategoryCount; }
            set
            {
                if (selectdCategoryCount == value)
                {
                    return;
                }

                SetProperty(ref selectdCategoryCount, value);


            }
        }



        /// <summary>
        /// 选择全部商品(一级分类全选)
        /// </summary>
        private bool isCheckedAllProduct;

        public bool IsCheckedAllProduct
        {
            get { return isCheckedAllProduct; }
            set
            {
                if (isCheckedAllProduct == value)
                {
                    return;
                }

                SetProperty(ref isCheckedAllProduct, value);
            }
        }

        /// <summary>
        /// 搜索关键字
        /// </summary>
        private string searchText;

        public string SearchText
        {
            get { return searchText; }
            set
            {
                // Ordinal comparison, so a change in letter case alone still counts as a new
                // value.
                if (string.Equals(searchText, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref searchText, value);
                // 清空搜索框，也触发搜索
                OnPropertyChanged(nameof(SearchCommand));
            }

        }

        /// <summary>
        /// 商品列表
        /// </summary>
        private ObservableCollection<ScaleSelectProductModel> allProductList = new ObservableCollection<ScaleSelectProductModel>();

        public ObservableCollection<ScaleSelectProductModel> AllProductList
        {
            get { return allProductList; }
            set
            {
                if (Equals(allProductList, value))
                {
                    return;
                }
                SetProperty(ref allProductList, value);

                // 通知依赖命令状态更新
                OnPropertyChanged(nameof(ClearTextCommand));
                OnPropertyChanged(nameof(AllProductCommand));
                OnPropertyChanged(nameof(SearchCommand));
            }

        }

        /// <summary>
        /// 选择的商品分类（一级分类）
        /// </summary>
        private PosProductCategory selectOneLevelCategory;


        public PosProductCategory SelectOneLevelCategory
        {
            get { return selectOneLevelCategory; }
            set
            {
                if (Equals(selectOneLevelCategory, value))
                {
                    return;
                }

                // SetProperty returns true only when the value changed; after initialization a new
                // choice clears the all-products flag and reloads the list. Setting it to null
                // also runs InitProduct, which then finds no selection and shows all products.
                if (SetProperty(ref selectOneLevelCategory, value))
                {
                    if (!_isInit)
                    {
                        IsCheckedAllProduct = false;
                        InitProduct(OneLevelCategory);
                    }

                }
                // 通知依赖命令状态更新
                OnPropertyChanged(nameof(ClearTextCommand));
                OnPropertyChanged(nameof(AllProductCommand));
                OnPropertyChanged(nameof(SearchCommand));

            }

        }

        /// <summary>
        /// 选择的商品分类（二级分类）
        /// </summary>
        private PosProductCategory selectSecondLevelCategory;

        public PosProductCategory SelectSecondLevelCategory
        {
            get { return selectSecondLevelCategory; }
            set
            {
                if (Equals(selectSecondLevelCategory, value))
                {
                    return;
                }

                //当是数据初始化的时候，不需要重复调用
                if (SetProperty(ref selectSecondLevelCategory, value))
                {
                    // Same reload as the level-1 setter, but InitProduct filters to products
                    // directly in this category.
                    if (!_isInit)
                    {
                        IsCheckedAllProduct = false;
                        InitProduct(SecondLevelCategory);
                    }

                }

                // 通知依赖命令状态更新
                OnPropertyChanged(nameof(ClearTextCommand));
                OnPropertyChanged(nameof(AllProductCommand));
                OnPropertyChanged(nameof(SearchCommand));
            }

        }

        /// <summary>
        /// 二级分类列表
        /// </summary>
        private ObservableCollection<PosProductCategory> secondLevelCategroy;

        public ObservableCollection<PosProductCategory> SecondLevelCategroy
        {
            get { return secondLevelCategroy; }
            set
            {

                if (Equals(secondLevelCategroy, value))
                {
                    return;
                }

                SetProperty(ref secondLevelCategroy, value);
                // 通知依赖命令状态更新
                OnPropertyChanged(nameof(AllProductCommand));
                OnPropertyChanged(nameof(ShowChildCommand));
            }
        }

        private readonly IRegionManager _regionManager;
        private readonly IProductCategoryService _productCategoryService;
        private readonly IProductService _productService;
        private readonly IEventAggregator _ea;

        #region 属性

        private List<ScaleSelectProductModel> _productDatas = new List<ScaleSelectProductModel>();

        //所有符合条件的商品
        public List<ScaleSelectProductModel> ProductDatas
        {
            get { return _productDatas; }
            // Replaced only by the background task in OnNavigatedTo; Dispose clears the list in
            // place.
            private set
            {
                if (Equals(_productDatas, value))
                {
                    return;
                }

                _productDatas = value;

                // 必要的 OnPropertyChanged 调用
                OnPropertyChanged(nameof(ClearTextCommand));
                OnPropertyChanged(nameof(AllProductCommand));
                OnPropertyChanged(nameof(SearchCommand));
                OnPropertyChanged(nameof(SaveCommand));
                OnPropertyChanged(nameof(ProductDatas));
            }

        }

        private List<PosProductCategory> _allWeightWayProductCategoryList = new List<PosProductCategory>();

        //所有称重商品的分类列表
        public List<PosProductCategory> AllWeightWayProductCategoryList
        {
            get { return _allWeightWayProductCategoryList; }
            private set
            {
                if (Equals(_allWeightWayProductCategoryList, value))
                {
                    return;
                }

                _allWeightWayProductCategoryList = value;

                // 必要的 OnPropertyChanged 调用
                OnPropertyChanged(nameof(AllProductCommand));
                OnPropertyChanged(nameof(AllWeightWayProductCategoryList));
            }

        }

        #endregion


        public BarCodeSelectViewModel(IRegionManager regionManager,
            IProductCategoryService productCategoryService,
            IProductService productService,
            IEventAggregator ea)
        {
            _regionManager = regionManager;
            _productCategoryService = productCategoryService;
            _productService = productService;
            _ea = ea;
        }

        /// <summary>
        /// Keeps the view so InitProduct can scroll it back to the top.
        /// </summary>
        private void LoadedMethod(BarCodeSelectView currentView)
        {
            _currentView = currentView;

        }

        //页面生命周期
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Drops the selection so the next visit starts only from the ids passed in its
            // navigation parameters.
            _selectedProductIds.Clear();
            _loadedCount = 0;

            // 清除搜索框文本
            SearchText = string.Empty;

            // 清除选中数量统计
            SelectdCategoryCount = 0;

            // 清除UI选中状态
            ResetUISelection();
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Always reuses this instance, so OnNavigatedTo runs again on each visit and reloads
            // all data.
            return true;
        }

        /// <summary>
        /// 每次进入时重新查询数据
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {

            // 从导航参数中获取已选商品ID列表和商品下发信息列表
            var selectProductIds = navigationContext.Parameters.GetValue<List<long>>("SelectProductIds");
            // Not read here except to be passed on unchanged by Save.
            _scaleItem = navigationContext.Parameters.GetValue<BarcodeScaleItem>("BarCodeScaleModel");

            // 初始化选中ID集合
            _selectedProductIds.Clear();
            // A missing or empty parameter leaves the selection empty.
            if (selectProductIds != null && selectProductIds.Any())
            {
                _selectedProductIds.UnionWith(selectProductIds);
            }


            LoadingWindowHelper.ShowLoading("正在加载...");

            try
            {
                // 在后台线程执行其他数据加载
                await Task.Run(() =>
                {
                    // Blocks the category setters again while the data is rebuilt on a later
                    // visit.
                    _isInit = true;

                    // 加载所有符合条件的商品
                    ProductDatas = _productService.GetAllNonStandarWeightProducts().Adapt<List<ScaleSelectProductModel>>();


                    // 加载所有符合条件的商品分类
                    AllWeightWayProductCategoryList =
                        _productCategoryService.GetCategoryListByWeightWay().Adapt<List<PosProductCategory>>();

                    List<long> emptyCategory = new List<long>();

                    // Builds the two-level tree and collects empty categories in one pass; removal
                    // waits until after the loop because changing a List inside its foreach
                    // throws.
                    foreach (var item in AllWeightWayProductCategoryList)
                    {
                        // Children are the level-2 entries whose ParentId is this item's Id; a
                        // fresh list is stored in ChildNodes.
                        var level2List =
                            AllWeightWayProductCategoryList.FindAll(f => f.PcLevel == 2 && f.ParentId == item.Id);

                        item.ChildNodes = level2List;
                        item.IsShowSubCategory = level2List?.Any() ?? false;

                        // Example: level-1 A with child B and a product only in B is kept, since
                        // the level-1 check also counts products in any child.
                        if (item.PcLevel == 1)
                        {
                            //一级分类 或者 对应的二级分类都不包含商品，则为空分类
                            if (!ProductDatas.Any(p =>
                                    p.CategoryId == item.Id || level2List.Any(l => l.Id == p.CategoryId)))
                            {
                                //添加一级分类Id
                                emptyCategory.Add(item.Id);
                            }
                        }
                        else
                        {
                            //二级分类不包含商品，则为空分类
                            if (!ProductDatas.Any(p => p.CategoryId == item.Id))
                            {
                                //添加二级分类
                                emptyCategory.Add(item.Id);
                            }
                        }
                    }

                    if (emptyCategory.Any())
                    {
                        var emptyCategoryNames = AllWeightWayProductCategoryList
                            .Where(c => emptyCategory.Contains(c.Id))
                            .Select(c => c.PcName);

                        // Logs the names of the removed categories before they are taken out of
                        // the list.
                        _logger.Info("以下分类没有商品数据，将从列表中移除：" +
                                     string.Join(", ", emptyCategoryNames));

                        AllWeightWayProductCategoryList.RemoveAll(c => emptyCategory.Contains(c.Id));
                    }

                    // Reached only when loading succeeds; after an exception _isInit stays true
                    // and the category setters do not reload.
                    _isInit = false;
                });

                // UI线程更新ObservableCollection
                ProductCategoryList =
                    new ObservableCollection<PosProductCategory>(
                        AllWeightWayProductCategoryList.FindAll(f => f.PcLevel == 1));

                // 显示分类及其商品(展示其第一条数据项的详情)               
                InitProduct();
            }
            catch (Exception e)
            {
                // Any failure while loading or building the first view is shown as an error toast
                // with the exception message; the loading overlay still closes in finally.
                ScaleToast.Show($"数据加载失败{e.Message}", ToastImageType.Error);
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// 加载商品数据
        /// </summary>
        /// <param name="clevel"></param>
        private void InitProduct(string clevel = OneLevelCategory)
        {

            // Writes the backing field, not IsAllChecked, so HandleSelectAllChanged does not run
            // and no ids leave the selection; only the checkbox display is reset.
            isAllChecked = false;
            RaisePropertyChanged($"IsAllChecked");
            AllProductList.Clear();
            // Must go with the Clear above so the next batch starts at index 0.
            _loadedCount = 0; // 重置加载计数

            List<ScaleSelectProductModel> filteredData;

            // 根据选择的分类级别过滤数据
            if (clevel == OneLevelCategory && SelectOneLevelCategory != null) // 一级分类
            {
                // 收集当前一级分类及其所有子分类ID
                var allRelatedCategoryIds = new List<long>();
                // The level-1 category's own Id plus those of its direct children, e.g. A(1) with
                // children 5 and 7 gives [1, 5, 7].
                allRelatedCategoryIds.Add(SelectOneLevelCategory.Id);

                // 从预加载数据中查找子分类
                foreach (var category in AllWeightWayProductCategoryList)
                {
                    // Matches direct children by ParentId only; at this point the list holds only
                    // categories that were kept as non-empty.
                    if (category.ParentId == SelectOneLevelCategory.Id)
                    {
                        allRelatedCategoryIds.Add(category.Id);
                    }
                }

                // 根据一级分类和子分类ID列表过滤
                filteredData = ProductDatas.FindAll(a => allRelatedCategoryIds.Contains(a.CategoryId));
                // Clears every checked flag first so only this category shows as checked, then
                // collapses any expanded level-1 entry.
                UpdateCategoryIsChecked();
                SelectOneLevelCategory.IsChecked = true;
                UpdateSecondCategoryDisplayStatue();
            }
            else if (clevel == SecondLevelCategory && SelectSecondLevelCategory != null) // 二级分类
            {
                filteredData = ProductDatas.FindAll(f => f.CategoryId == SelectSecondLevelCategory.Id);
                UpdateCategoryIsChecked();
                SelectSecondLevelCategory.IsChecked = true;
            }
            else // 全部商品
            {
                // Uses the ProductDatas list itself; when it is not empty SortSelectedToTop
                // replaces it with a sorted copy, so ProductDatas keeps its order.
                filteredData = ProductDatas;
                UpdateCategoryIsChecked();
                IsCheckedAllProduct = true;
            }

            // 更新当前显示源并排序
            _currentDisplaySource = filteredData;
            SortSelectedToTop();

            // 加载第一批数据
            LoadBatchDataAsync(_currentDisplaySource);

            // 滚动到顶部
            _currentView?.SetScrollViewToTop();

            // 更新选中数量统计等
            UpdateSelectedCount();
        }

        /// <summary>
        /// 将已选中项按原列表顺序排在前面
        /// </summary>
        private void SortSelectedToTop()
        {
            // OrderBy is a stable sort, so selected and unselected items each keep their original
            // order, e.g. [a, b*, c, d*] becomes [b*, d*, a, c]. The result is a new list, which
            // changes the reference LoadBatchDataAsync checks.
            if (_currentDisplaySource == null || _currentDisplaySource.Count == 0)
                return;

            // 按是否选中排序：选中的排前面，未选中的排后面
            _currentDisplaySource = _currentDisplaySource
                .OrderBy(p => _selectedProductIds.Contains(p.SpecId) ? 0 : 1)
                .ToList();
        }

        /// <summary>                
        /// 加载更多数据
        /// </summary>
        public void LoadMoreData()
        {
            // 加载更多数据
            LoadBatchDataAsync(_currentDisplaySource);
        }

        /// <summary>
        /// Appends the next slice of up to BatchSize items from sourceData to AllProductList;
        /// callers do not await it. Example with 120 items: successive calls add 0–49, 50–99, then
        /// 100–119 (Math.Min(50, 20)), and a fourth call returns at once since _loadedCount equals
        /// the count.
        /// </summary>
        private async Task LoadBatchDataAsync(List<ScaleSelectProductModel> sourceData)
        {
            // A call made while another batch is running is dropped here; the finally block below
            // starts loading again only if the source was replaced meanwhile.
            if (_isLoading || sourceData == null || _loadedCount >= sourceData.Count)
                return;

            _isLoading = true;

            try
            {
                // 在后台线程准备批次数据
                await Task.Run(() =>
                {
                    // _loadedCount grows only inside the Dispatcher.Invoke below, and _isLoading
                    // keeps other calls out until then, so start does not move under this batch.
                    int start = _loadedCount;
                    int count = Math.Min(BatchSize, sourceData.Count - start);

                    if (count <= 0)
                        return;

                    // 获取数据批次
                    var batch = sourceData.GetRange(start, count);

                    if (!batch.Any())
                        return;

                    // 预处理数据
                    foreach (var item in batch)
                    {
                        // 确保设置正确的选中状态
                        item.IsChecked = _selectedProductIds.Contains(item.SpecId);
                    }

                    // UI线程更新
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // A batch from a source that has since been replaced is dropped.
                        if (!ReferenceEquals(sourceData, _currentDisplaySource))
                            return;

                        foreach (var item in batch)
                        {
                            AllProductList.Add(item);
                        }

                        // The rows are in AllProductList before the count grows.
                        _loadedCount += batch.Count;

                        // Runs once per batch so the select-all checkbox follows the rows now
                        // shown.
                        UpdateSelectedCount();
                    });
                });
            }
            finally
            {
                // Cleared before the restart check, otherwise the call below would return at once
                // on the _isLoading guard.
                _isLoading = false;
                // A load skipped while this batch ran is started for the current source.
                if (!ReferenceEquals(sourceData, _currentDisplaySource))
                    _ = LoadBatchDataAsync(_currentDisplaySource);
            }
        }

        /// <summary>
        /// 本页全选标识
        /// </summary>
        private bool isAllChecked;

        /// <summary>
        /// Setting this from the UI applies select-all to the whole current source; internal code
        /// writes isAllChecked directly when it must change only the display.
        /// </summary>
        public bool IsAllChecked
        {
            get { return isAllChecked; }
            set
            {
                if (isAllChecked != value)
                {
                    isAllChecked = value;
                    OnPropertyChanged(nameof(ClearTextCommand));
                    OnPropertyChanged(nameof(AllProductCommand));
                    OnPropertyChanged(nameof(CheckCommand));
                    OnPropertyChanged(nameof(SearchCommand));
                    RaisePropertyChanged(nameof(IsAllChecked));

                    // 实际处理全选逻辑
                    HandleSelectAllChanged();
                }
            }
        }

        /// <summary>
        /// Acts on every item of _currentDisplaySource, including rows not loaded yet, which pick
        /// up the state when loaded. Unchecking removes only this source's ids, so selections in
        /// other categories remain.
        /// </summary>
        private void HandleSelectAllChanged()
        {
            if (_currentDisplaySource == null || !_currentDisplaySource.Any())
                return;

            // 获取所有当前显示源的ID
            var allIds = new HashSet<long>(_currentDisplaySource.Select(p => p.SpecId));

            if (isAllChecked)
            {
                // 全选：将所有ID加入选中集合
                _selectedProductIds.UnionWith(allIds);

                // 只更新当前已加载的项目的选中状态(性能优化)
                foreach (var item in AllProductList)
                {
                    item.IsChecked = true;
                }
            }
            else
            {
                // 取消全选：从选中集合中移除这些ID
                _selectedProductIds.ExceptWith(allIds);

                // 只更新当前已加载的项目的选中状态(性能优化)
                foreach (var item in AllProductList)
                {
                    item.IsChecked = false;
                }
            }

            // 更新选中数量
            UpdateSelectedCount();
        }

        /// <summary>
        /// 单项选中事件处理
        /// </summary>
        /// <param name="obj"></param>
        public void CheckSingleProduct(object obj)
        {

            // 获取并更新选中ID集合
            if (obj is ScaleSelectProductModel model)
            {
                // Reads IsChecked as it already stands on the row when the command runs; an
                // argument that is not a product changes nothing.
                if (model.IsChecked)
                {
                    _selectedProductIds.Add(model.SpecId);
                }
                else
                {
                    _selectedProductIds.Remove(model.SpecId);
                }
            }
            else
            {
                return;
            }

            // 更新统计
            UpdateSelectedCount();
        }

        /// <summary>
        /// 更新选中数量
        /// </summary>
        private void UpdateSelectedCount()
        {
            // 根据选中ID直接更新商品数 - 简化统计逻辑
            SelectdCategoryCount = _selectedProductIds.Count;

            // 根据显示源更新全选状态
            SyncIsAllCheckedState();
        }

        /// <summary>
        /// 同步IsAllChecked状态
        /// </summary>
        private void SyncIsAllCheckedState()
        {
            // 判断显示源中所有项目是否都被选中
            bool allSelected = _currentDisplaySource?.Any() == true &&
                               _currentDisplaySource.All(p => _selectedProductIds.Contains(p.SpecId));

            // 只有状态改变时才更新
            if (isAllChecked != allSelected)
            {
                // Writes the field and raises the change directly so HandleSelectAllChanged is not
                // triggered; an empty source always gives false.
                isAllChecked = allSelected;
                RaisePropertyChanged(nameof(IsAllChecked));
            }
        }

        /// <summary>
        /// 清空搜索框的状态
        /// </summary>
        private void ClearText()
        {
            // Setting SearchText alone does not search; RefreshCurrentViewList rebuilds the list
            // for the current category.
            SearchText = string.Empty;
            RefreshCurrentViewList();
        }

        #region 搜索
        /// <summary>
        /// 商品查询 
        /// 搜索逻辑：所有商品 > 一级分类 > 二级分类
        /// </summary>
        private void Search()
        {
            //清空
            if (string.IsNullOrWhiteSpace(SearchText))
            {
                RefreshCurrentViewList();//刷新当前列表数据（全部商品or二级or二级分类的）
                return;
            }

            //全部商品搜索
            var filteredProductDatas = ProductDatas.FindAll(f =>
                f.pName.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0
                ||
                (!string.IsNullOrEmpty(f.mnemonicCode) &&
                 f.mnemonicCode.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0)
                ||
                (!string.IsNullOrEmpty(f.BarCode) &&
                 f.BarCode.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0)
                ||
                f.PinYinCode.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0);


            //搜索结果赋值
            _currentDisplaySource = filteredProductDatas;

            //排序
            SortSelectedToTop();

            // Results come from all of ProductDatas whatever category is selected, matching name,
            // mnemonic code, barcode or pinyin code as case-insensitive substrings; the category
            // selection stays as it was, so clearing the text returns to it.
            AllProductList.Clear();
            _loadedCount = 0;
            LoadBatchDataAsync(_currentDisplaySource);
        }

        /// <summary>
        /// 刷新当前显示的商品列表数据 
        /// 根据当前选择的分类刷新商品列表
        /// </summary>
        private void RefreshCurrentViewList()
        {
            // 根据当前选择状态确定要显示的数据源
            _currentDisplaySource = SelectOneLevelCategory != null
                ? ProductDatas.FindAll(f => f.CategoryId == SelectOneLevelCategory.Id
                    || AllWeightWayProductCategoryList.Any(c => c.Id == f.CategoryId && c.ParentId == SelectOneLevelCategory.Id))
                : SelectSecondLevelCategory != null
                    ? ProductDatas.FindAll(f => f.CategoryId == SelectSecondLevelCategory.Id)
                    : ProductDatas;

            // 将已选中的项目排到前面
            SortSelectedToTop();

            // 清空当前显示并加载第一批
            AllProductList.Clear();
            // Level-1 is checked before level-2 and neither means all products; unlike InitProduct
            // this leaves category flags and the scroll position alone.
            _loadedCount = 0;
            LoadBatchDataAsync(_currentDisplaySource);

            // 更新选中统计和全选状态
            UpdateSelectedCount();
        }
        #endregion

        /// <summary>
        /// Clearing each selection after initialization also makes its setter call InitProduct,
        /// which with no selection shows all products; the final call gives the same list and sets
        /// the all-products flag.
        /// </summary>
        public void SelectAllProduct()
        {

            SelectOneLevelCategory = null;
            SelectSecondLevelCategory = null;

            IsCheckedAllProduct = true;
            InitProduct("all");

        }


        /// <summary>
        /// 处理商品分类选择状态
        /// </summary>
        private void UpdateCategoryIsChecked()
        {
            // Only the level-1 entries in ProductCategoryList and the level-2 list currently shown
            // are cleared.
            IsCheckedAllProduct = false;
            //1.清空商品分类选择状态
            foreach (var i in ProductCategoryList.Where(i => i.IsChecked))
            {
                i.IsChecked = false;
            }

            //2.清空后置展开分类选择状态
            if (SecondLevelCategroy != null)
                foreach (var i in SecondLevelCategroy.Where(i => i.IsChecked))
                {
                    i.IsChecked = false;
                }
        }

        /// <summary>
        /// 刷新后置展开分类状态
        /// </summary>
        private void UpdateSecondCategoryDisplayStatue()
        {
            // Collapses every expanded level-1 entry, so none shows its children after a level-1
            // choice.
            foreach (var i in ProductCategoryList.Where(i => i.IsDisplayChild))
            {
                i.IsDisplayChild = false;
            }
        }

        /// <summary>
        /// 显示二级分类
        /// </summary>
        /// <param name="obj"></param>
        private void DisplaySecondCategory(object obj)
        {
            //1.转换属性
            if (obj is not (PosProductCategory model)) return;

            //添加选中分类状态
            UpdateCategoryIsChecked();

            //2.后置显示,并修改状态
            if (!model.IsDisplayChild)
            {
                // Only one level-1 entry is expanded at a time; clicking an expanded one collapses
                // it and keeps the current product list.
                foreach (var i in ProductCategoryList)
                {
                    i.IsDisplayChild = false;
                }

                model.IsDisplayChild = true;
                ShowCategory(model);
            }
            else
            {
                //二级分类关闭，不做处理
                model.IsDisplayChild = false;
            }
        }

        /// <summary>
        /// 展示子级分类
        /// </summary>
        /// <param name="model"></param>
        private void ShowCategory(PosProductCategory model)
        {
            // A category without children only has its flags changed; the product list is not
            // reloaded.
            if (model.ChildNodes?.Any() ?? false)
            {
                //通用实体类对二级分类的赋值
                SelectOneLevelCategory = null;
                // Clearing the level-1 selection matters because RefreshCurrentViewList prefers it
                // over the level-2 one.
                SecondLevelCategroy = new ObservableCollection<PosProductCategory>(model.ChildNodes);

                //打开默认选第一个二级分类
                selectSecondLevelCategory = null;
                // Clearing the backing field first makes the setter see a change even when the
                // first child was already selected, so InitProduct for that child always runs.
                SelectSecondLevelCategory = SecondLevelCategroy.FirstOrDefault();
            }
        }

        #region 下发商品
        /// <summary>
        /// 保存
        /// </summary>

        private void Save()
        {
            // 获取所有已选中的商品ID
            var selectedProducts = ProductDatas
                .Where(p => _selectedProductIds.Contains(p.SpecId))
                .ToList();
            // 下发商品列表
            NavigationParameters req = new();
            // The list follows ProductDatas order, not selection order, and selected ids with no
            // matching product are left out.
            req.Add("Title", "商品下发");
            req.Add("ProductList", selectedProducts);
            req.Add("BarCodeScaleModel", _scaleItem);
            req.Add("ReqSourceType", ReqSourceType.SelectProduct);

            // 导航到商品下发页面
            _regionManager.RequestNavigate("BarCodeLayerRegion", "SendProductView", req);
        }
        #endregion

        /// <summary>
        /// 清除列表选中状态
        /// </summary>
        private void ResetUISelection()
        {
            // 清除当前显示列表的UI选中状态
            foreach (var item in AllProductList)
            {
                // Only loaded rows are touched; the id set itself is cleared in OnNavigatedFrom.
                item.IsChecked = false;
            }
        }

        #region 释放资源
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            //清空选中记录
            ProductDatas?.Clear();
            // Clears the shared lists in place; the null checks cover collections never assigned
            // because navigation did not complete.
            AllProductList?.Clear();
            ProductCategoryList?.Clear();
            SecondLevelCategroy?.Clear();
            _selectedProductIds.Clear();
        }



        #endregion

        //返回
        protected override void Return()
        {
            // Going back removes this view from BarCodeLayerRegion rather than navigating to
            // another view.
            NavigationTools.RemoveView("BarCodeLayerRegion", "BarCodeSelectView", _regionManager);
        }

        /// <summary>
        /// Used by OnNavigatedTo to log the categories removed for having no products.
        /// </summary>
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
    }
}
