/*
 * Shows a page where the user picks products and quantities to bind to a group-buy coupon, then
 * saves the binding through the coupon service. OnNavigatedTo resets the page, takes a result
 * callback and the coupon's configuration, preloads the products already bound into the selected
 * list, and builds the category tree. Category changes, keyword searches and scrolling go through
 * InitCProduct. InitCProduct waits briefly on a background thread, cancels any earlier pending
 * run, sizes the page to fit the item panel, and fills the search list. The search list and the
 * selected list are kept in step by SpecId. AddProductMethod sends the selected list to the
 * server, hands it to the callback and closes the page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prism.Commands;
using Prism.Common;
using Prism.Regions;
using Cashier.Common.Base;
using Cashier.Common.Http;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Cashier.Model.Pay.Coupon;
using Cashier.Model.Product.Category;
using Cashier.Model.Product.Item;
using Cashier.Service.Pay.Coupon;
using Member.Share.Servers;
using Shared.Language.Strings;
using Shared.Services;
using Infrastructure.DTO.Category;
using Infrastructure.DTO.Paramter;
using Infrastructure.DTO.Product;
using Infrastructure.Enums;
using Infrastructure.Product;
using Cashier.ApplicationLayer.Models.Coupon.Response;

namespace Cashier.Main.ViewModels.Pay.GroupBuy
{
    /// <summary>
    /// 商品选择页面
    /// </summary>
    public partial class CouponSelectProductViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly IProductCategoryService _productCategoryService;
        private readonly INavRegionManager _navRegionManager;
        private readonly IProductService _productService;
        private readonly IRegionManager _regionManager;
        /// <summary>
        /// Used only by AddProductMethod to send the product binding to the server.
        /// </summary>
        private readonly CouponService _couponService;

        /// <summary>
        /// Only stores the dependencies. No data is loaded here; all loading starts in
        /// OnNavigatedTo.
        /// </summary>
        public CouponSelectProductViewModel(
            IProductCategoryService productCategoryService,
            INavRegionManager navRegionManager,
            IProductService productService,
            IRegionManager regionManager,
            CouponService couponService) : base(null)
        {
            _productCategoryService = productCategoryService;
            _navRegionManager = navRegionManager;
            _productService = productService;
            _regionManager = regionManager;
            _couponService = couponService;
        }

        /// <summary>
        /// 区域导航服务
        /// </summary>
        public IRegionManager TRegionManager => _regionManager;

        /// <summary>
        /// 保存
        /// </summary>
        private Action<List<GroupBuyProduct>> _closeAction;
        /// <summary>
        /// 保存
        /// </summary>
        private Action<List<GroupBuyProduct>> CloseAction
        {
            // OnNavigatedTo sets this only when the navigation carries an "Action" parameter.
            // Because the instance is reused, a visit without that parameter keeps the callback
            // from an earlier visit. AddProductMethod invokes it after a successful bind.
            get => _closeAction;
            set
            {
                if (Equals(_closeAction, value))
                {
                    return;
                }

                _closeAction = value;
                OnPropertyChanged(nameof(CloseAction));
            }
        }

        #region 商品查询POS相关

        /// <summary>
        /// 当前总页数
        /// </summary>
        private int _totalPages;

        private Visibility _searchVisibility;

        /// <summary>
        /// 是否展示搜索空白提示
        /// </summary>
        public Visibility SearchVisibility
        {
            // Derived from ProductCode rather than set on its own: it is Visible whenever the
            // keyword box holds any text.
            get => _searchVisibility;
            set
            {
                if (_searchVisibility == value)
                {
                    return;
                }
                SetProperty(ref _searchVisibility, value);
            }
        }

        private string _productCode;
        /// <summary>
        /// 扫描条码输入框
        /// </summary>
        public string ProductCode
        {
            get => _productCode;
            set
            {
                if (string.Equals(_productCode, value))
                {
                    return;
                }
                base.SetProperty(ref _productCode, value);

                // For example, typing "a" shows the panel, and clearing the box
                // (ExitSelectProductMethod sets "") collapses it.
                SearchVisibility = !string.IsNullOrEmpty(ProductCode) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 一类目商品查询结果列表
        /// </summary>
        private ObservableCollection<GroupBuyProduct> _c_SearchPosProductItems;
        /// <summary>
        /// Holds one page or more of search results. Paging appends to the same collection, while a
        /// new search replaces it through this setter.
        /// </summary>
        public ObservableCollection<GroupBuyProduct> C_SearchPosProductItems
        {
            get => _c_SearchPosProductItems;
            set
            {
                if (object.Equals(_c_SearchPosProductItems, value))
                {
                    return;
                }

                _c_SearchPosProductItems = value;
                // Command properties are re-announced together with the list so that bindings
                // inside the item templates pick them up again after the collection is swapped.
                OnPropertyChanged(nameof(C_AddNumCommand));
                OnPropertyChanged(nameof(C_AddProductCommand));
                OnPropertyChanged(nameof(C_SubNumCommand));
                OnPropertyChanged(nameof(C_DeleCurrOrderItemCommand));
                OnPropertyChanged(nameof(SlaveNumTextChangedCommand));
                OnPropertyChanged(nameof(C_SearchPosProductItems));
            }
        }
        /// <summary>
        /// 商品详情结果列表
        /// </summary>
        private ObservableCollection<GroupBuyProduct> _c_DetailPosProductItems;
        /// <summary>
        /// The products chosen for the coupon, one entry per SpecId. It is the source for the
        /// totals in SetGoodsInfo and for the request built in AddProductMethod.
        /// </summary>
        public ObservableCollection<GroupBuyProduct> C_DetailPosProductItems
        {
            get => _c_DetailPosProductItems;
            set
            {
                if (object.Equals(_c_DetailPosProductItems, value))
                {
                    return;
                }

                _c_DetailPosProductItems = value;
                OnPropertyChanged(nameof(C_AddProductCommand));
                OnPropertyChanged(nameof(C_DeleCurrOrderItemCommand));
                OnPropertyChanged(nameof(SlaveNumTextChangedCommand));
                OnPropertyChanged(nameof(C_DetailPosProductItems));
            }
        }

        /// <summary>
        /// 添加商品Request
        /// </summary>
        private TgProductBindReqTgProductBindReq _tgProductBindReqTgProductBindReq;
        /// <summary>
        /// 添加商品Request
        /// </summary>
        public TgProductBindReqTgProductBindReq tgProductBindReqTgProductBindReq
        {
            // Created in OnNavigatedTo from the coupon configuration. Its ProductList is rebuilt
            // from the selected list on every save.
            get => _tgProductBindReqTgProductBindReq;
            set
            {
                if (object.Equals(_tgProductBindReqTgProductBindReq, value))
                {
                    return;
                }

                _tgProductBindReqTgProductBindReq = value;
                OnPropertyChanged(nameof(tgProductBindReqTgProductBindReq));
            }
        }

        /// <summary>
        /// 一级类目数据列表
        /// </summary>
        private List<CategoryNode> _oneLevelCategroyC;

        /// <summary>
        /// Entry 0 is always the "All" node with NodeId 0, as built by InitializeTheSimulatedData.
        /// </summary>
        public List<CategoryNode> OneLevelCategroyC
        {
            get => _oneLevelCategroyC;
            set
            {
                if (object.Equals(_oneLevelCategroyC, value))
                {
                    return;
                }

                base.SetProperty(ref _oneLevelCategroyC, value);
            }
        }

        private CategoryNode selectOneLevelCategoryC;

        /// <summary>
        /// 当前选择的一级类目
        /// </summary>
        public CategoryNode SelectOneLevelCategoryC
        {
            get => selectOneLevelCategoryC;
            set
            {
                if (object.Equals(selectOneLevelCategoryC, value))
                {
                    return;
                }

                // Picking a first-level category rebuilds the second level, which selects its
                // first child and starts a search. The direct InitCProduct call below starts
                // another search. Because each call cancels the previous one during its 30 ms
                // wait, only the last of them queries.
                base.SetProperty(ref selectOneLevelCategoryC, value);
                if (value != null)
                {
                    ShowCSecondCategory();
                    InitCProduct();
                }
            }
        }

        /// <summary>
        /// 二级类目数据列表
        /// </summary>
        private ObservableCollection<CategoryNode> _secondLevelCategroyC;

        public ObservableCollection<CategoryNode> SecondLevelCategroyC
        {
            get => _secondLevelCategroyC;
            set
            {
                if (object.Equals(_secondLevelCategroyC, value))
                {
                    return;
                }

                base.SetProperty(ref _secondLevelCategroyC, value);
            }
        }
        private CategoryNode selectSecondLevelCategoryC;

        /// <summary>
        /// 当前选择的二级类目
        /// </summary>
        public CategoryNode SelectSecondLevelCategoryC
        {
            get => selectSecondLevelCategoryC;
            set
            {
                if (object.Equals(selectSecondLevelCategoryC, value))
                {
                    return;
                }

                base.SetProperty(ref selectSecondLevelCategoryC, value);

                // Runs even when the value becomes null, for example when ShowCSecondCategory
                // clears it for a category without children. The search then falls back to the
                // first-level category.
                InitCProduct();
            }
        }

        private bool _c_OnlyCommon;
        /// <summary>
        /// 是否显示正品
        /// </summary>
        public bool C_OnlyCommon
        {
            get => _c_OnlyCommon;
            set
            {
                if (_c_OnlyCommon == value)
                {
                    return;
                }

                // Any change starts a new search from page 1.
                SetProperty(ref _c_OnlyCommon, value);

                InitCProduct();
            }
        }

        private bool _c_OnlyUnCommon;
        /// <summary>
        /// 是否显示复果
        /// </summary>
        public bool C_OnlyUnCommon
        {
            get => _c_OnlyUnCommon;
            set
            {
                if (_c_OnlyUnCommon == value)
                {
                    return;
                }

                SetProperty(ref _c_OnlyUnCommon, value);

                InitCProduct();
            }
        }

        private int _selectedItemIndex;
        /// <summary>
        /// 选中项索引
        /// </summary>
        public int SelectedItemIndex
        {
            get => _selectedItemIndex;
            set
            {
                if (_selectedItemIndex == value)
                {
                    return;
                }

                base.SetProperty(ref _selectedItemIndex, value);
            }
        }

        /// <summary>
        /// 当前页面是否可滚动加载下一页数据
        /// </summary>
        private bool _c_HasNextPage = false;

        /// <summary>
        /// Recomputed after every query as pagenumb &lt; _totalPages. C_LoadMoreDataMethod does
        /// nothing while it is false.
        /// </summary>
        public bool C_HasNextPage
        {
            get => _c_HasNextPage;
            set
            {
                if (_c_HasNextPage == value)
                {
                    return;
                }

                _c_HasNextPage = value;
                OnPropertyChanged(nameof(C_LoadMoreDataCommand));
                OnPropertyChanged(nameof(C_HasNextPage));
            }
        }

        /// <summary>
        /// 当前ScrollViewer
        /// </summary>
        private ScrollViewer _c_ScrollViewerOwn;

        public ScrollViewer C_ScrollViewerOwn
        {
            get => _c_ScrollViewerOwn;
            set
            {
                if (object.Equals(_c_ScrollViewerOwn, value))
                {
                    return;
                }

                _c_ScrollViewerOwn = value;
                OnPropertyChanged(nameof(C_ScrollViewerOwn));
            }
        }

        /// <summary>
        /// 当前商品高度
        /// </summary>
        private int C_ItemHeight
        {
            // Set by C_ConfigProductShowInfo for the current display style. It is the row height
            // used to work out how many rows fit, and so the page size.
            get => _C_ItemHeight;
            set
            {
                if (_C_ItemHeight == value)
                {
                    return;
                }

                _C_ItemHeight = value;
                OnPropertyChanged(nameof(C_GoodsItemsLoadedCmd));
                OnPropertyChanged(nameof(C_ItemHeight));
            }
        }

        /// <summary>
        /// 当前商品最大宽度
        /// </summary>
        private int C_ItemWidth
        {
            get => _C_ItemWidth;
            set
            {
                if (_C_ItemWidth == value)
                {
                    return;
                }

                _C_ItemWidth = value;
                OnPropertyChanged(nameof(C_GoodsItemsLoadedCmd));
                OnPropertyChanged(nameof(C_ItemWidth));
            }
        }

        /// <summary>
        /// 当前可用空间高度
        /// </summary>
        public Size C_Size
        {
            // The width and height each item may take, published for the item template after the
            // layout is configured.
            get => _C_Size;
            set
            {
                if (Size.Equals(_C_Size, value))
                {
                    return;
                }

                _C_Size = value;
                OnPropertyChanged(nameof(C_Size));
            }
        }

        /// <summary>
        /// 当前商品项数
        /// </summary>
        private int pageSize = 50;

        /// <summary>
        /// 当前页码字段
        /// </summary>
        private int pagenumb = 1;

        /// <summary>
        /// 总商品数量
        /// </summary>
        private decimal _c_GoodsCount;
        /// <summary>
        /// 总商品数量
        /// </summary>
        public decimal C_GoodsCount
        {
            get => _c_GoodsCount;
            set
            {
                if (decimal.Equals(_c_GoodsCount, value))
                {
                    return;
                }

                _c_GoodsCount = value;
                OnPropertyChanged(nameof(C_GoodsCount));
            }
        }

        /// <summary>
        /// 总商品金额
        /// </summary>
        private decimal _c_GoodsAmt;
        /// <summary>
        /// 总商品金额
        /// </summary>
        public decimal C_GoodsAmt
        {
            get => _c_GoodsAmt;
            set
            {
                if (decimal.Equals(_c_GoodsAmt, value))
                {
                    return;
                }

                _c_GoodsAmt = value;
                OnPropertyChanged(nameof(C_GoodsAmt));
            }
        }

        /// <summary>
        /// 当前商品高度
        /// </summary>
        private int _C_ItemHeight = 154;

        /// <summary>
        /// 当前商品最大宽度
        /// </summary>
        private int _C_ItemWidth = 130;

        /// <summary>
        /// 当前可用空间宽高
        /// </summary>
        private Size _C_Size = new Size(130.0, 154.0);

        /// <summary>
        /// 加载类目与商品的任务token
        /// </summary>
        private CancellationTokenSource _ccts = new CancellationTokenSource();

        #endregion

        #region 命令
        /// <summary>
        /// Each command is created on first access and cached in its field, so bindings get the
        /// same instance on later reads.
        /// </summary>
        private DelegateCommand<object> _C_GoodsItemsLoadedCmd;
        private DelegateCommand backCommand;
        private DelegateCommand<object> _C_AddNumCommand;
        private DelegateCommand<object> _C_SubNumCommand;
        private DelegateCommand<object> _C_AddProductCommand;
        private DelegateCommand<object> _C_DeleCurrOrderItemCommand;
        private DelegateCommand<object> _C_LoadMoreDataCommand;
        private DelegateCommand exitSelectProductCommand;
        private DelegateCommand selectProductCommand;
        private DelegateCommand<object> slaveNumTextChangedCommand;

        /// <summary>
        /// 监听加载商品项
        /// </summary>
        public ICommand C_GoodsItemsLoadedCmd => _C_GoodsItemsLoadedCmd ?? (_C_GoodsItemsLoadedCmd = new DelegateCommand<object>(new Action<object>(this.C_GoodsItemsLoadedMethod)));

        /// <summary>
        /// 退出当前页面命令
        /// </summary>
        public ICommand BackCommand => backCommand ?? (backCommand = new DelegateCommand(new Action(this.BackMethod)));

        public ICommand C_AddNumCommand => _C_AddNumCommand ?? (_C_AddNumCommand = new DelegateCommand<object>(new Action<object>(this.C_AddNumMethod)));

        /// <summary>
        /// Lowers the quantity by one but never below 1. Removing an item goes through
        /// C_DeleCurrOrderItemCommand instead.
        /// </summary>
        public ICommand C_SubNumCommand => _C_SubNumCommand ?? (_C_SubNumCommand = new DelegateCommand<object>(new Action<object>(this.C_SubNumMethod)));

        /// <summary>
        /// Adds a tapped search item to the selection, or raises its quantity if it is already
        /// selected.
        /// </summary>
        public ICommand C_AddProductCommand => _C_AddProductCommand ?? (_C_AddProductCommand = new DelegateCommand<object>(new Action<object>(this.C_AddProductMethod)));

        public ICommand C_DeleCurrOrderItemCommand => _C_DeleCurrOrderItemCommand ?? (_C_DeleCurrOrderItemCommand = new DelegateCommand<object>(new Action<object>(this.C_DeleCurrOrderItemMethod)));

        /// <summary>
        /// Bound to scrolling; it loads the next page only while C_HasNextPage is true.
        /// </summary>
        public ICommand C_LoadMoreDataCommand => _C_LoadMoreDataCommand ?? (_C_LoadMoreDataCommand = new DelegateCommand<object>(new Action<object>(this.C_LoadMoreDataMethod)));

        /// <summary>
        /// 退出商品搜索命令
        /// </summary>
        public ICommand ExitSelectProductCommand => exitSelectProductCommand ?? (exitSelectProductCommand = new DelegateCommand(ExitSelectProductMethod));

        /// <summary>
        /// 选择商品命令
        /// </summary>
        public ICommand SelectProductCommand => selectProductCommand ?? (selectProductCommand = new DelegateCommand(SelectProductMethod));

        /// <summary>
        /// 添加活动商品
        /// </summary>
        private ICommand addProductCmd;

        /// <summary>
        /// 保存活动商品命令
        /// </summary>
        public ICommand AddProductCmd => addProductCmd ?? (addProductCmd = new DelegateCommandAsync(AddProductMethod));

        /// <summary>
        /// 商品数量文本框onTextChanged事件
        /// </summary>
        public ICommand SlaveNumTextChangedCommand => slaveNumTextChangedCommand ?? (slaveNumTextChangedCommand = new DelegateCommand<object>(SlaveNumTextChangedMethod));

        /// <summary>
        /// Handles manual edits of the quantity text. The typed text becomes the quantity, the
        /// matching search item is marked selected only when that quantity is above zero, and the
        /// totals are recomputed.
        /// </summary>
        private void SlaveNumTextChangedMethod(object obj)
        {
            var product = obj as GroupBuyProduct;
            if (product is null)
            {
                return;
            }
            product.Quantity = product.QuantityStr.ToDecimal();
            // Matching is by SpecId, because the edited item may be a different instance from the
            // one in the search list.
            var target = C_SearchPosProductItems.Where(x => x.SpecId == product.SpecId).FirstOrDefault();
            if (target != null)
            {
                target.IsSelected = product.Quantity is > 0;
            }
            SetGoodsInfo();
        }
        private void SetGoodsInfo()
        {
            // A weighed product counts as one piece whatever its quantity. For example, 0.5 of a
            // weighed item at 20 plus 3 of a counted item at 2.5 gives a count of 4 and an amount
            // of 17.5.
            C_GoodsCount = C_DetailPosProductItems.Sum(x => x.IsWeight ? 1 : x.Quantity.ToDecimal());
            // Math.Round with two decimals uses banker's rounding by default, so 0.125 becomes
            // 0.12.
            C_GoodsAmt = Math.Round(C_DetailPosProductItems.Sum(x => x.SalePrice * x.Quantity.ToDecimal()), 2);
        }
        /// <summary>
        /// Saves the selection to the server. On a failed response the message is toasted and the
        /// page stays open. On success the callback receives the selection, the keyword is cleared
        /// and the page closes. The loading overlay is closed in finally on every path, including
        /// the early return.
        /// </summary>
        private async Task AddProductMethod()
        {
            try
            {
                LoadingWindowHelper.ShowLoading();
                if (tgProductBindReqTgProductBindReq == null)
                {
                    tgProductBindReqTgProductBindReq = new TgProductBindReqTgProductBindReq();
                }
                // A fresh list on each save, so saving twice does not send the earlier entries
                // again.
                tgProductBindReqTgProductBindReq.ProductList = new List<TgProductBean>();
                foreach (var item in C_DetailPosProductItems)
                {
                    tgProductBindReqTgProductBindReq.ProductList.Add(new TgProductBean()
                    {
                        ProductId = item.Id,
                        SpecId = item.SpecId,
                        ProdNum = item.Quantity.ToString()
                    });
                }
                ApiResponse bindResponse = await _couponService.BindTgProduct(tgProductBindReqTgProductBindReq);
                if (!bindResponse.Success)
                {
                    Toast.Show(bindResponse.Message);
                    return;
                }
                // ToList gives the callback a separate list. Later changes to the observable
                // collection do not alter it, though the product objects are shared.
                CloseAction.Invoke(C_DetailPosProductItems.ToList());
                ExitSelectProductMethod();
                BackMethod();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"绑定团购商品异常：{ex.Message}");
                Toast.Show($"{ex.Message}");
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }
        /// <summary>
        /// Runs a new search from page 1 with the current keyword or category.
        /// </summary>
        private void SelectProductMethod()
        {
            InitCProduct();
        }
        /// <summary>
        /// Clearing the keyword hides the search panel through the ProductCode setter. It does not
        /// run a new search.
        /// </summary>
        private void ExitSelectProductMethod()
        {
            ProductCode = "";
        }
        /// <summary>
        /// The control argument from the view is not used. Only the C_HasNextPage flag decides.
        /// </summary>
        private void C_LoadMoreDataMethod(object control)
        {
            if (C_HasNextPage)
            {
                InitCProduct(true);
            }
        }
        /// <summary>
        /// Removes the item from the selection and resets the matching search item to unselected
        /// with quantity 0, so the results grid no longer shows it as picked.
        /// </summary>
        private void C_DeleCurrOrderItemMethod(object obj)
        {
            if (obj is GroupBuyProduct product)
            {

                C_DetailPosProductItems.Remove(product);
                var target = C_SearchPosProductItems.Where(x => x.SpecId == product.SpecId).FirstOrDefault();
                if (target != null)
                {
                    target.IsSelected = false;
                    target.Quantity = 0;
                    target.QuantityStr = target.Quantity.ToString();
                }
                SetGoodsInfo();
            }
        }
        /// <summary>
        /// If no selected item has this SpecId, the tapped instance itself is added, so the search
        /// list and the selected list then share that object. In both cases the quantity is raised
        /// by one. For example, the first tap gives 1 and the second tap gives 2.
        /// </summary>
        private void C_AddProductMethod(object obj)
        {
            if (obj == null)
            {
                return;
            }

            if (obj is GroupBuyProduct product)
            {
                var detailItem = C_DetailPosProductItems.Where(x => x.SpecId == product.SpecId).FirstOrDefault();
                if (detailItem == null)
                {
                    C_DetailPosProductItems.Add(product);
                    // Looks the item up again so the same path below handles both the new and the
                    // existing entry. Here it returns the instance just added.
                    detailItem = C_DetailPosProductItems.Where(x => x.SpecId == product.SpecId).FirstOrDefault();
                }
                if (detailItem != null)
                {
                    C_AddNumCommand.Execute(detailItem);
                    SetGoodsInfo();
                }
            }
        }
        private void C_SubNumMethod(object obj)
        {
            // A quantity of 1 is left unchanged, because the check is strictly greater than the
            // unit.
            int unit = 1;
            if (obj is GroupBuyProduct product)
            {
                if (product.Quantity > unit)
                {
                    product.Quantity = product.Quantity - unit;
                    product.QuantityStr = product.Quantity.ToString();
                    var target = C_SearchPosProductItems.Where(x => x.SpecId == product.SpecId).FirstOrDefault();
                    if (target != null)
                    {
                        target.Quantity = product.Quantity;
                        target.QuantityStr = product.Quantity.ToString();
                    }
                }
            }
        }
        private void C_AddNumMethod(object obj)
        {
            if (obj is GroupBuyProduct product)
            {
                // QuantityStr is rewritten as well as Quantity, because the quantity text box
                // shows the string.
                product.Quantity = product.Quantity + 1;
                product.QuantityStr = product.Quantity.ToString();

                // Copies the new quantity to the search item with the same SpecId. When both lists
                // share the instance, this writes the same values again.
                var target = C_SearchPosProductItems.Where(x => x.SpecId == product.SpecId).FirstOrDefault();
                if (target != null)
                {
                    target.Quantity = product.Quantity;
                    target.QuantityStr = product.Quantity.ToString();
                }
            }
        }
        /// <summary>
        /// Called when the item panel has loaded. It keeps the control so later searches can
        /// re-measure it, then applies the layout at once.
        /// </summary>
        private void C_GoodsItemsLoadedMethod(object obj)
        {
            if (obj is ItemsControl itemsControl)
            {
                c_ItemsControl = itemsControl;
                C_ConfigProductShowInfo();
            }
        }
        private ItemsControl c_ItemsControl;
        /// <summary>
        /// 配置当前活动的类目配置
        /// </summary>
        private void C_ConfigProductShowInfo()
        {
            DataTemplate dataTemplate = null;
            int ItemWidth = 0;
            if (c_ItemsControl == null)
            {
                return;
            }
            // "0" is the text-only style at 106×140, "2" is the left-picture style at 80×220, and
            // any other value falls to the top-picture style at 154×140.
            switch (ProductSetting.GoodsShowType)
            {
                case "0":
                    dataTemplate = (DataTemplate)c_ItemsControl.FindResource("C_OnlyTextDataTemplate");
                    C_ItemHeight = 106;
                    ItemWidth = 140;
                    break;
                case "2":
                    dataTemplate = (DataTemplate)c_ItemsControl.FindResource("C_LeftPicDataTemplate");
                    C_ItemHeight = 80;
                    ItemWidth = 220;
                    break;
                default:
                    dataTemplate = (DataTemplate)c_ItemsControl.FindResource("C_TopPicDataTemplate");
                    C_ItemHeight = 154;
                    ItemWidth = 140;
                    break;
            }
            #region 动态计算每个Item显示时的最大宽度
            // Columns that fit with 4-pixel spacing. For example, a 600-wide panel with 140-wide
            // items gives floor(596/144) = 4. A panel narrower than one item, such as ActualWidth
            // 0, gives floor(-4/144) = -1.
            int ComNum = (int)Math.Floor((c_ItemsControl.ActualWidth - 4) / (ItemWidth + 4));
            if (ComNum > 0)
            {
                /* 因为目前商品是固定宽度,为了排版,需要动态设置Item的最大宽度 */
                /*
                 假设显示区域400个宽度,当前Item商品宽度150,Item的外边距2,那么最大显示2个商品
                 根据2个商品的列数, 反推到如何设置Item的最大宽度
                 2个:(W-4)/2=4
                 预留后面的边距以后
                 */
                C_ItemWidth = (int)Math.Floor((c_ItemsControl.ActualWidth - 4 * (ComNum - 1)) / ComNum);
            }
            #endregion
            c_ItemsControl.ItemTemplate = dataTemplate;

            // Ceiling counts a partly visible row, so a page fills the viewport. For example, a
            // 500-high panel with 154-high rows gives ceil(3.25) = 4 rows, and with 4 columns a
            // page size of 16.
            int height_num = (int)Math.Ceiling(c_ItemsControl.ActualHeight / C_ItemHeight);
            pageSize = height_num * ComNum;

            // 每个Item可用的空间
            C_Size = new Size(C_ItemWidth, C_ItemHeight);
        }

        /// <summary>
        /// 初始化商品
        /// </summary>
        private void InitCProduct(bool isChangePage = false)
        {
            // Each call cancels the pending run and starts a new one. A run that is cancelled
            // during the 30 ms delay ends with a cancellation exception before it queries. So a
            // burst of calls, such as a category change setting both levels, yields one search.
            _ccts?.Cancel();
            _ccts = new CancellationTokenSource();
            Task.Run(async () =>
            {
                var token = _ccts.Token;
                await Task.Delay(30, token);
                token.ThrowIfCancellationRequested();
                // Paging moves to the next page, while any other trigger restarts at page 1.
                if (isChangePage)
                {
                    pagenumb++;
                }
                else
                {
                    pagenumb = 1;
                }
                // Invoke blocks the background task until the layout is recomputed on the UI
                // thread, so the query uses the updated pageSize.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    C_ConfigProductShowInfo();
                });
                // Runs on the thread-pool thread. Only the final list update goes back to the UI
                // thread.
                ShowCFirstPage(isChangePage);
            }, _ccts.Token);
        }

        /// <summary>
        /// 按关键字或当前分类查询一页商品：翻页时追加到列表，否则替换列表
        /// </summary>
        private void ShowCFirstPage(bool isChangePage)
        {
            var param = new ProductSearchParamDto();
            // A keyword takes precedence, and the selected categories are ignored while the search
            // box has text.
            if (!string.IsNullOrEmpty(ProductCode))
            {
                param.Keyword = ProductCode;
            }
            else
            {
                // 二级分类优先；NodeId 为空或0的"全部"节点不限分类
                var category = SelectSecondLevelCategoryC?.NodeId > 0 ? SelectSecondLevelCategoryC : SelectOneLevelCategoryC;
                // The "All" nodes have NodeId 0, which becomes an empty CategoryId. For example,
                // "All" at the top with no second level gives "" with level 1.
                param.CategoryId = category?.NodeId > 0 ? category.NodeId.ToString() : "";
                // Level 2 applies only when the second-level node was chosen above. For example,
                // first level 12 with second level 35 gives "35" and 2. First level 12 with the
                // second-level "All" gives "12" and 1.
                param.PcLevel = category == SelectSecondLevelCategoryC && category != null ? 2 : 1;
            }
            var (data, totalPages) = _productService.SearchProductsTotalPage(pageSize, pagenumb, param,
                Pos.Instance.ProductConfig.SortType, EnumShowMode.Pay);
            _totalPages = totalPages;
            // A null result is treated as no products. Each result that is already selected is
            // marked and given its selected quantity, so reloading or paging keeps the picks
            // visible.
            var products = (data ?? new List<ProductInfoDto>()).Select(item =>
            {
                var product = TransProductInfo(item);
                // 已选商品按 SpecId 标记并带出数量
                var detail = C_DetailPosProductItems.FirstOrDefault(x => x.SpecId == product.SpecId);
                if (detail != null)
                {
                    product.IsSelected = true;
                    product.Quantity = detail.Quantity;
                    product.QuantityStr = detail.QuantityStr;
                }
                return product;
            }).ToList();
            // For example, pagenumb 2 of 3 pages leaves more to load, while pagenumb 3 of 3 stops
            // paging.
            C_HasNextPage = pagenumb < _totalPages;
            // The collection is bound to the view, so it is changed on the UI thread. A page
            // change appends; otherwise a new collection is assigned through the setter, which
            // notifies the view.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (isChangePage)
                {
                    products.ForEach(C_SearchPosProductItems.Add);
                }
                else
                {
                    C_SearchPosProductItems = new ObservableCollection<GroupBuyProduct>(products);
                }
            });
        }

        /// <summary>
        /// Converts a product DTO into an unselected item with quantity 0. Up to two tags are
        /// filled from its pricing and weighing settings: the first tag goes to TipDesc1 and a
        /// second to TipDesc2. IsWeight set here is what makes SetGoodsInfo count the item as one
        /// piece.
        /// </summary>
        private GroupBuyProduct TransProductInfo(ProductInfoDto item)
        {
            GroupBuyProduct product = new GroupBuyProduct()
            {
                Id = item.ProductId,
                SalePrice = item.SalePrice,
                GoodsBitmapImage = ResourceUtil.BuildOssmapImageUrl(item.CoverImageAddress, true),
                Name = item.pName,
                UnitName = item.puName,
                WeightWay = (int)item.WeightWay,
                QuantityStr = "0",
                Quantity = 0,
                SpecId = item.SpecId,
                SelectBarCode = item.BarCode,
                IsWeight = false
            };
            // A time-priced product takes the first tag slot, so any weighing tag set below moves
            // to TipDesc2.
            if (item.TimePriceFlag)
            {
                product.ShowWeightTip = Visibility.Visible;
                product.TipDesc1 = "时价";
            }
            // For pType 2 only slaveProductType "11" is checked, and WeightWay is not consulted in
            // this branch.
            if (item.pType == 2)
            {
                if (item.slaveProductType == "11")
                {
                    if (string.IsNullOrEmpty(product.TipDesc1))
                    {
                        product.TipDesc1 = "称重";
                    }
                    else
                    {
                        product.TipDesc2 = "称重";
                    }
                    product.IsWeight = true;
                    product.ShowWeightTip = Visibility.Visible;
                }
            }
            else
            {
                // Only weigh modes above Genaral get a tag. Weight marks the product as weighed,
                // while Count adds the counting tag but keeps IsWeight false.
                if (item.WeightWay > ProductWeightWay.Genaral)
                {
                    if (item.WeightWay == ProductWeightWay.Weight)
                    {
                        if (string.IsNullOrEmpty(product.TipDesc1))
                        {
                            product.TipDesc1 = "称重";
                        }
                        else
                        {
                            product.TipDesc2 = "称重";
                        }
                        product.IsWeight = true;
                    }

                    if (item.WeightWay == ProductWeightWay.Count)
                    {
                        if (string.IsNullOrEmpty(product.TipDesc1))
                        {
                            product.TipDesc1 = "计数";
                        }
                        else
                        {
                            product.TipDesc2 = "计数";
                        }
                    }
                    product.ShowWeightTip = Visibility.Visible;
                }
            }

            return product;
        }
        #endregion

        #region 二级类目相关
        /// <summary>
        /// 刷新二级类目
        /// </summary>

        private void ShowCSecondCategory()
        {
            if (SelectOneLevelCategoryC?.ShowChildNode ?? false)
            {
                SecondLevelCategroyC = new ObservableCollection<CategoryNode>(SelectOneLevelCategoryC.ChildNodes);
                if (SecondLevelCategroyC != null)
                {
                    SelectSecondLevelCategoryC = SecondLevelCategroyC.FirstOrDefault();
                }
                else
                {
                    SelectSecondLevelCategoryC = null;
                }
            }
            else
            {
                SelectSecondLevelCategoryC = null;
            }
        }
        #endregion

        /// <summary>
        /// 退出页面
        /// </summary>
        private void BackMethod()
        {
            // Closes this view in the "MaskHost_NoClose" region, returning to the page underneath.
            _navRegionManager.CloseNavMaskHostRegion("MaskHost_NoClose", "CouponSelectProductView", false);
        }

        /// <summary>
        /// 初始化类目
        /// </summary>
        public List<CategoryNode> InitializeTheSimulatedData()
        {
            //根节点
            var dataDtos = _productCategoryService.GetAllCategoryItemsByTenanId(0);
            var nodeDto = dataDtos.Where(t => t.ParentId == 0);
            var categoryNodes = new List<CategoryNode>();
            categoryNodes.Add(new CategoryNode()
            {
                NodeName = Strings.All,
                NodeId = "0".ToLong(),
                ChildNodes = null
            });
            foreach (var item in nodeDto)
            {
                CategoryNode node = new CategoryNode
                {
                    ChildNodes = new List<CategoryNode>(),
                    NodeId = long.Parse(item.Id),
                    NodeName = item.PcName
                };
                // Only direct children are collected; categories below the second level are not
                // added to the tree.
                var childs = dataDtos.Where(t => t.ParentId == long.Parse(item.Id));
                if (childs.Count() > 0)
                {
                    node.ChildNodes.Add(new CategoryNode()
                    {
                        NodeName = Strings.All,
                        NodeId = "0".ToLong(),
                        ChildNodes = null
                    });
                    foreach (var child in childs)
                    {
                        node.ChildNodes.Add(new CategoryNode()
                        {
                            NodeId = long.Parse(child.Id),
                            NodeName = child.PcName
                        });
                    }
                }
                categoryNodes.Add(node);
            }

            return categoryNodes;
        }

        #region prism导航
        /// <summary>
        /// 导航到当前页面时
        /// </summary>
        /// <param name="navigationContext">导航上下文</param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (navigationContext.Parameters.ContainsKey("Action"))
            {
                CloseAction = (Action<List<GroupBuyProduct>>)navigationContext.Parameters["Action"];
            }
            ProductCode = "";
            C_OnlyCommon = true;
            C_OnlyUnCommon = true;
            // New collections on every visit, because the instance is reused and the previous
            // picks would otherwise remain.
            C_DetailPosProductItems = new ObservableCollection<GroupBuyProduct>();
            C_SearchPosProductItems = new ObservableCollection<GroupBuyProduct>();

            if (navigationContext.Parameters.ContainsKey("data"))
            {
                TgConfigDetailDTO item = (TgConfigDetailDTO)navigationContext.Parameters["data"];
                if (item != null)
                {
                    tgProductBindReqTgProductBindReq = new TgProductBindReqTgProductBindReq()
                    {
                        TgId = item.TgId,
                        TgType = item.TgType,
                        TgScopeType = item.TgScopeType,
                        TgChannel = item.TgChannel
                    };
                    if (item.ProductList.IsNotNullAndEmpty())
                    {
                        // Products are fetched once per distinct SpecId. Each gets the quantity of
                        // the first configuration entry with that SpecId, or 0 if none matches.
                        var specIds = item.ProductList.Select(x => x.SpecId).Distinct().ToList();
                        List<ProductInfoDto> productItems = _productService.GetProductByIds(specIds);
                        if (productItems != null && productItems.Count > 0)
                        {
                            foreach (ProductInfoDto product in productItems)
                            {
                                var groupBuyProduct = TransProductInfo(product);
                                // Preloaded products start as selected, so the first search shows
                                // them as picked with their bound quantities.
                                groupBuyProduct.IsSelected = true;
                                decimal prodNum = item.ProductList.FirstOrDefault(x => x.SpecId == product.SpecId)?.ProdNum ?? 0;
                                groupBuyProduct.QuantityStr = prodNum.ToString();
                                groupBuyProduct.Quantity = prodNum;
                                C_DetailPosProductItems.Add(groupBuyProduct);
                            }
                        }
                    }
                }

                InitCProduct();

                OneLevelCategroyC = new List<CategoryNode>(InitializeTheSimulatedData());
                // Entry 0 is the top "All" node, so the setter refreshes the second level and
                // starts a search. The explicit ShowCSecondCategory call below still refreshes the
                // second level when the setter returns early because the value compares equal.
                SelectOneLevelCategoryC = OneLevelCategroyC[0];
                ShowCSecondCategory();
            }
        }
        /// <summary>
        /// 验证当前页面是否目标页面(true 复用当前页面实例)
        /// </summary>
        /// <param name="navigationContext">导航上下文</param>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Always true, so Prism reuses this instance on every navigation. That is why
            // OnNavigatedTo resets the state.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Stops a pending search when the page is left. InitCProduct works with the null
            // source, because it cancels through ?. and creates a new source.
            _ccts?.Cancel();
            _ccts?.Dispose();
            _ccts = null;
        }
        #endregion
    }
}
