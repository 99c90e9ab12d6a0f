/*
 * Backs a selection dialog in which the user picks products either by category tree or by product
 * type, optionally limited to weighed goods, and hands the matching products back to the caller.
 * OnNavigatedTo reads "isWeight", builds the level-1 category tree with per-child counts through
 * Init, and stores the "Action" callback. QueryProduct switches between category and type mode,
 * and SearchMethod rebuilds the tree filtered by name. The check commands keep parent/child check
 * states, IsAllChecked and ProductCount in step. ConfirmMethod turns the checked entries into a
 * ProductMainSearchParam, passes the converted results to the callback and closes the "MaskHost"
 * region; CloseCmd closes it without calling back.
 */
using Cashier.Dtos.Param;
using Infrastructure;
using Infrastructure.Enums;
using Infrastructure.Product;
using Prism.Commands;
using Prism.Common;
using Prism.Regions;
using Product.Core.Interfaces;
using Product.Main.CommonHelper;
using Product.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Product.Main.ViewModel
{
    public class ProductCategoryTypeViewModel : ProductBaseViewModel, INavigationAware
    {
        private readonly INavRegionManager _navRegionManager;
        private readonly IProductService _productService;
        private readonly IProductMainService _productMainService;
        /// <summary>
        /// Receives the selected products. It is set from the "Action" parameter and invoked only
        /// by ConfirmMethod.
        /// </summary>
        private Action<List<ProductInfo>> _closeAction;
        private Action<List<ProductInfo>> CloseAction
        {
            get => _closeAction;
            set
            {
                if (Equals(_closeAction, value))
                {
                    return;
                }
                _closeAction = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Set on each navigation from "isWeight". It decides which categories and types the
        /// services return, adds the weight type filter in category mode, and picks the empty-state
        /// and count captions.
        /// </summary>
        private bool _isWeight;
        public bool IsWeight
        {
            get => _isWeight;
            set
            {
                if (_isWeight == value)
                {
                    return;
                }
                _isWeight = value;
                OnPropertyChanged();
            }
        }

        private string _seachText;
        /// <summary>
        /// 搜索内容
        /// </summary>
        public string SeachText
        {
            get { return _seachText; }
            set
            {
                if (_seachText == value)
                {
                    return;
                }
                _seachText = value;
                OnPropertyChanged();
            }
        }
        private ObservableCollection<ProductCategorySumModel> _classicalInfos;
        /// <summary>
        /// 商品分类信息
        /// </summary>
        public ObservableCollection<ProductCategorySumModel> ClassicalInfos
        {
            get => _classicalInfos;
            set
            {
                if (Equals(_classicalInfos, value))
                {
                    return;
                }
                _classicalInfos = value;
                OnPropertyChanged();
            }
        }
        private ObservableCollection<ProductTypeItem> _productTypeItems;
        public ObservableCollection<ProductTypeItem> ProductTypeItems
        {
            get => _productTypeItems;
            set
            {
                if (Equals(_productTypeItems, value))
                {
                    return;
                }
                _productTypeItems = value;
                OnPropertyChanged();
            }
        }
        private int _productCount;
        /// <summary>
        /// 商品数量
        /// </summary>
        public int ProductCount
        {
            get => _productCount;
            set
            {
                if (_productCount == value)
                {
                    return;
                }
                _productCount = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Chooses which collection the check, count and confirm logic reads: ClassicalInfos when
        /// true, ProductTypeItems when false. It starts true, so the dialog opens in category mode.
        /// </summary>
        private bool _isProductCategory = true;
        /// <summary>
        /// 根据商品分类:true 根据商品类型：false
        /// </summary>
        public bool IsProductCategory
        {
            get { return _isProductCategory; }
            set
            {
                if (_isProductCategory == value)
                {
                    return;
                }
                _isProductCategory = value;
                OnPropertyChanged();
            }
        }
        private bool _isAllChecked;
        public bool IsAllChecked
        {
            get { return _isAllChecked; }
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
        private bool _isEmpty;
        public bool IsEmpty
        {
            get => _isEmpty;
            set
            {
                if (_isEmpty == value)
                {
                    return;
                }
                _isEmpty = value;
                OnPropertyChanged();
            }
        }
        private string _emptyText;
        /// <summary>
        /// 数据为空
        /// </summary>
        public string EmptyText
        {
            get => _emptyText;
            set
            {
                if (_emptyText == value)
                {
                    return;
                }
                _emptyText = value;
                OnPropertyChanged();
            }
        }
        private string _countTitle = "商品数量";
        /// <summary>
        /// 商品数量(称重商品数量)
        /// </summary>
        public string CountTitle
        {
            get => _countTitle;
            set
            {
                if (_countTitle == value)
                {
                    return;
                }
                _countTitle = value;
                OnPropertyChanged();
            }
        }

        public ICommand SearchCmd { get; set; }
        public ICommand QueryProductCmd { get; set; }
        public ICommand CloseCmd { get; set; }
        public ICommand ConfirmCmd { get; set; }
        public ICommand CheckCmd { get; set; }
        public ICommand AllCheckCmd { get; set; }

        public ProductCategoryTypeViewModel(IProductService productService, IProductMainService productMainService, INavRegionManager navRegionManager)
        {
            _productService = productService;
            _productMainService = productMainService;
            _navRegionManager = navRegionManager;
            InitCommand();
        }

        /// <summary>
        /// CheckCmd receives the toggled ProductCategorySumModel as its parameter, and
        /// QueryProductCmd receives the mode value.
        /// </summary>
        public void InitCommand()
        {
            SearchCmd = new DelegateCommand(SearchMethod);
            QueryProductCmd = new DelegateCommand<object>(QueryProduct);
            CloseCmd = new DelegateCommand(CloseMethod);
            ConfirmCmd = new DelegateCommand(ConfirmMethod);
            CheckCmd = new DelegateCommand<object>(CheckMethod);
            AllCheckCmd = new DelegateCommand(AllCheckMethod);
        }

        /// <summary>
        /// Applies the current IsAllChecked value to every level-1 category and each of its
        /// children, or to every type item. It then calls CheckMethod without a parameter, so only
        /// the totals and IsAllChecked are recomputed.
        /// </summary>
        private void AllCheckMethod()
        {
            if (IsProductCategory)
            {
                foreach (ProductCategorySumModel item in ClassicalInfos)
                {
                    item.IsChecked = IsAllChecked;
                    foreach (ProductCategorySumModel child in item.Childrens)
                    {
                        child.IsChecked = IsAllChecked;
                    }
                }
            }
            else
            {
                if (ProductTypeItems != null)
                {
                    foreach (ProductTypeItem productTypeItem in ProductTypeItems)
                    {
                        productTypeItem.IsChecked = IsAllChecked;
                    }
                }

            }
            CheckMethod();
        }
        /// <summary>
        /// parameter is the toggled category. A null parameter, as from AllCheckMethod, skips propagation and
        /// only recounts.
        /// </summary>
        private void CheckMethod(object parameter = null)
        {
            if (IsProductCategory)
            {
                if (parameter != null)
                {
                    var model = parameter as ProductCategorySumModel;
                    if (model != null)
                    {
                        // Checking or unchecking a category cascades its state to all of its
                        // children.
                        if (model.Childrens != null && model.Childrens.Any())
                        {
                            foreach (ProductCategorySumModel item in model.Childrens)
                            {
                                item.IsChecked = model.IsChecked;
                            }
                        }

                        // For a child, the parent is looked up among the level-1 entries by
                        // ParentId and becomes checked only when every one of its listed children
                        // is checked. After a search, Childrens holds only the matching children,
                        // so the test covers just those.
                        if (model.Level != 1)
                        {
                            ProductCategorySumModel productCategory = ClassicalInfos.FirstOrDefault((ProductCategorySumModel a) => a.Id == model.ParentId);
                            if (productCategory != null)
                            {
                                productCategory.IsChecked = productCategory.Childrens.All((ProductCategorySumModel a) => a.IsChecked);
                            }
                        }
                    }
                }
                if (ClassicalInfos == null)
                {
                    ProductCount = 0;
                    return;
                }
                // A parent with children contributes the sum of its checked children's counts,
                // whatever its own state; a childless parent contributes its Count only if
                // checked. Example: parent A with children of 3 (checked) and 4 (unchecked), plus
                // a checked childless B of 5, gives 3 + 5 = 8.
                int productCount = ClassicalInfos.Sum((ProductCategorySumModel item) =>
                {
                    if (item == null)
                    {
                        return 0;

                    }
                    if (item.Childrens != null && item.Childrens.Count > 0)
                    {
                        return item.Childrens.Where((ProductCategorySumModel a) =>
                        {
                            if (a == null)
                            {
                                return false;
                            }
                            return a.IsChecked;
                        }).Sum((ProductCategorySumModel a) =>
                        {
                            return a.Count;

                        });
                    }
                    return item.IsChecked ? item.Count : 0;
                });
                ProductCount = productCount;
                // IsAllChecked mirrors whether every level-1 category is checked, so unchecking a
                // single child also clears select-all through its parent.
                IsAllChecked = ClassicalInfos.All((ProductCategorySumModel a) => a.IsChecked);
                return;
            }

            // Type mode: the total is the sum of ProductCount over the checked type items.
            if (ProductTypeItems != null)
            {
                ProductCount = ProductTypeItems.Where(a => a.IsChecked).Sum((ProductTypeItem a) => a.ProductCount);
            }
            IsAllChecked = ProductTypeItems.All(a => a.IsChecked);

        }

        private void ConfirmMethod()
        {
            List<ProductInfo> productInfo = new List<ProductInfo>();

            if (IsProductCategory)
            {
                // Category-mode query: normal-status products with CategoryLevel 1, limited to the
                // two weight types when IsWeight is set.
                ProductMainSearchParam productMainSearchParam = new ProductMainSearchParam();
                productMainSearchParam.ProductStatus = ProductStatus.Normal;
                productMainSearchParam.CategoryLevel = 1;
                if (IsWeight)
                {
                    productMainSearchParam.PrudouctDefultTypes = new List<PrudouctDefultType>();
                    productMainSearchParam.PrudouctDefultTypes.Add(PrudouctDefultType.Weight);//称重
                    productMainSearchParam.PrudouctDefultTypes.Add(PrudouctDefultType.WeightCount);//称重件
                }
                // The collected ids follow the same rule as the count in CheckMethod: checked
                // children of parents that have children, and a parent's own Id only when it has
                // no children.
                productMainSearchParam.CategoryIds = new List<long>();
                foreach (ProductCategorySumModel productCategorySumModel in ClassicalInfos)
                {
                    if (productCategorySumModel.Childrens != null && productCategorySumModel.Childrens.Count > 0)
                    {
                        foreach (ProductCategorySumModel child in productCategorySumModel.Childrens)
                        {
                            if (child.IsChecked)
                            {
                                productMainSearchParam.CategoryIds.Add(child.Id);
                            }
                        }
                    }
                    else if (productCategorySumModel.IsChecked)
                    {
                        productMainSearchParam.CategoryIds.Add(productCategorySumModel.Id);
                    }
                }
                int total;
                // Each returned item is converted by EntityConvertHelper into a ProductInfo; total
                // only satisfies the out parameter.
                foreach (var item in _productMainService.SearchProductsPageing(-1, 0, productMainSearchParam, out total))
                {
                    productInfo.Add(EntityConvertHelper.ProductListInfoToProductInfo(item));
                }


            }
            else
            {
                ProductMainSearchParam productMain = new ProductMainSearchParam();
                productMain.ProductStatus = ProductStatus.Normal;
                productMain.CategoryLevel = 1;
                if (IsWeight)
                {
                    productMain.PrudouctDefultTypes = new List<PrudouctDefultType>();
                    productMain.PrudouctDefultTypes.Add(PrudouctDefultType.Weight);//称重
                    productMain.PrudouctDefultTypes.Add(PrudouctDefultType.WeightCount);//称重件
                }
                // The type filter sent to the service is the list of checked type items, each Id
                // cast to PrudouctDefultType.
                productMain.PrudouctDefultTypes = new List<PrudouctDefultType>();
                foreach (var item in ProductTypeItems)
                {
                    if (item.IsChecked)
                    {
                        productMain.PrudouctDefultTypes.Add((PrudouctDefultType)item.Id);
                    }
                }
                int total;
                foreach (var item in _productMainService.SearchProductsPageing(-1, 0, productMain, out total))
                {
                    productInfo.Add(EntityConvertHelper.ProductListInfoToProductInfo(item));
                }
            }

            // The callback receives the list before the dialog region is closed.
            CloseAction?.Invoke(productInfo);
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "ProductCategoryTypeView", false);
        }
        /// <summary>
        /// Closes the same region as ConfirmMethod but never invokes CloseAction, so the caller
        /// receives no products.
        /// </summary>
        private void CloseMethod()
        {

            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "ProductCategoryTypeView", false);
        }
        private void QueryProduct(object type)
        {
            // A value of 1 selects category mode and any other value selects type mode. Select-all
            // is cleared on every switch.
            IsProductCategory = type.ToInt() == 1;
            IsAllChecked = false;
            if (IsProductCategory)
            {
                SearchMethod();
            }
            else
            {
                // Type mode reloads the type list from the service on each switch, so earlier
                // checks on type items are discarded.
                var list = _productMainService.GetProductTypeList(IsWeight);
                ProductTypeItems = new ObservableCollection<ProductTypeItem>(list);
            }
        }
        /// <summary>
        /// Each call rebuilds the tree from a fresh Init, so filtering never runs on already
        /// filtered data. An empty SeachText shows every category.
        /// </summary>
        private void SearchMethod()
        {
            if (string.IsNullOrEmpty(SeachText))
            {
                ClassicalInfos = new ObservableCollection<ProductCategorySumModel>(Init());
            }
            else
            {
                var data = Init();
                var list = new List<ProductCategorySumModel>();
                foreach (var item in data)
                {
                    // A level-1 name match keeps the category with all of its children. Otherwise
                    // the category is kept only if some child name matches, and its Childrens is
                    // narrowed to those matches. Contains here is case-sensitive.
                    if (item.Name.Contains(SeachText))
                    {
                        list.Add(item);
                    }
                    else if (item.Childrens != null && item.Childrens.Count > 0)
                    {
                        List<ProductCategorySumModel> datas = new List<ProductCategorySumModel>();
                        foreach (var child in item.Childrens)
                        {
                            if (child.Name.Contains(SeachText))
                            {
                                datas.Add(child);
                            }
                        }
                        // Narrowing Childrens is safe because Init returned new objects that
                        // nothing else holds.
                        item.Childrens = new ObservableCollection<ProductCategorySumModel>(datas);
                        if (datas.Count > 0)
                        {
                            list.Add(item);
                        }
                    }
                }
                ClassicalInfos = new ObservableCollection<ProductCategorySumModel>(list);

            }
            // Any search starts the selection over: IsAllChecked false and ProductCount 0, while
            // IsEmpty drives the empty-state text.
            IsEmpty = ClassicalInfos.Count == 0;
            EmptyText = IsWeight ? "暂无称重商品" : "暂无商品";
            IsAllChecked = false;
            ProductCount = 0;
        }
        /// <summary>
        /// Builds the category tree from the flat list the service returns. Only level-1 entries
        /// become roots, and children are attached by matching ParentId to the root's Id.
        /// </summary>
        private List<ProductCategorySumModel> Init()
        {
            List<ProductCategorySumModel> productCategory = new List<ProductCategorySumModel>();
            var dtos = _productService.GetProductCategorySumModel(IsWeight);
            if (dtos != null && dtos.Any())
            {
                foreach (var item in dtos)
                {
                    if (item.PcLevel == 1)
                    {
                        ProductCategorySumModel productCategorySumModel = new ProductCategorySumModel
                        {
                            Name = item.PcName,
                            Id = item.Id,
                            Count = item.Count,
                            Level = item.PcLevel,
                            ParentId = item.ParentId,
                            Childrens = new ObservableCollection<ProductCategorySumModel>(),
                        };
                        int childCountSum = 0;
                        // Children are searched in the whole flat list for each root, so their
                        // position relative to the root in dtos does not matter.
                        var result = dtos.Where(t => t.ParentId == item.Id);
                        if (result != null && result.Any())
                        {
                            foreach (var category in result)
                            {
                                // Children with a zero Count are left out of the tree.
                                if (category.Count != 0)
                                {
                                    productCategorySumModel.Childrens.Add(new ProductCategorySumModel
                                    {
                                        Name = category.PcName,
                                        Id = category.Id,
                                        Count = category.Count,
                                        Level = category.PcLevel,
                                        ParentId = category.ParentId,
                                    });
                                    childCountSum += category.Count;
                                }
                            }
                            // When a root has any children in the list, its own Count is replaced
                            // by the sum of the kept children's counts. A root with Count 10 and
                            // children of 3, 0 and 4 keeps two children and ends with Count 7.
                            productCategorySumModel.Count = childCountSum;
                            productCategorySumModel.IsExistsChildren = true;
                        }
                        // Roots whose final Count is zero are dropped, including a root whose
                        // children all have zero counts.
                        if (productCategorySumModel.Count != 0)
                        {
                            productCategory.Add(productCategorySumModel);
                        }


                    }
                }
            }
            return productCategory;
        }

        /// <summary>
        /// Returning false makes Prism create a new view model for each navigation to this view, so
        /// no selection carries over between openings.
        /// </summary>
        public bool IsNavigationTarget(Prism.Regions.NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(Prism.Regions.NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// IsWeight must be read before Init and the captions, since both depend on it. SeachText
        /// is cleared so the first list is unfiltered.
        /// </summary>
        public void OnNavigatedTo(Prism.Regions.NavigationContext navigationContext)
        {
            SeachText = string.Empty;
            IsWeight = navigationContext.Parameters.GetValue<bool>("isWeight");
            ClassicalInfos = new ObservableCollection<ProductCategorySumModel>(Init());
            IsEmpty = ClassicalInfos.Count == 0;
            EmptyText = IsWeight ? "暂无称重商品" : "暂无商品";
            CountTitle = IsWeight ? "称重商品数量" : "商品数量";
            CloseAction = navigationContext.Parameters.GetValue<Action<List<ProductInfo>>>("Action");
        }
    }
}
