/*
 * Runs a product list screen that filters, pages, selects and acts on products. Each filter setter
 * calls InitProduct: the category levels, product type, label, listed/unlisted status, typed
 * search text and sort column. InitProduct waits out a cancellable 100 ms delay and then runs
 * ShowFirstPage on the UI thread, which queries page one through RequestProducts; NextPageAsync
 * then appends pages of 20 until a short page arrives. Checked rows are kept in _selectedSource,
 * and the select-all flag works with shouldClear to decide whether rows are touched. Delete,
 * list/unlist, print, edit, price and detail actions check permissions (most also check online
 * state), then call a service or navigate; successful deletes and status changes drop rows locally
 * instead of re-querying. Init runs after each navigation and rebuilds every filter list while the
 * init flag holds back the reloads its setters would fire, then loads once.
 */
using Prism.Commands;
using Prism.Constants;
using Prism.Ioc;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prism.Events;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Prism.Services.Dialogs;
using Infrastructure.DTO.Category;
using Infrastructure.Product;
using System.Runtime.Intrinsics.Arm;
using Microsoft.Xaml.Behaviors;
using Infrastructure.DTO.Product;
using Product.Core.Models.Request;
using Product.Core.Enums;
using Product.Core.Models;
using Product.Model.Response;
using Product.Model.Request; 
using Product.Core.Interfaces;
using Product.Controls.Controls;
using Cashier.Dtos.Param;
using Cashier.Common.Toast;
using Product.Core.Events;
using Shared.Language.Strings;
using Product.Infrastructure.Utils;
using Cashier.Common.Util;
using Cashier.Common.Share;
using Cashier.Common;
using Cashier.Common.Global;
using Cashier.Common.Event;
using NLog;
using System.Windows.Threading;
using global::Product.Infrastructure.Enums;
using Product.Main.Behavior;
using Product.Main.CommonHelper;
using Product.Model;

namespace Product.Main.ViewModel
{
    /// <summary>
    /// Prism calls OnNavigatedTo every time this view is navigated to, and IsNavigationTarget
    /// returning true makes that the same instance each time, so all the state below survives
    /// between visits and is reset by Init.
    /// </summary>
    public class ProductListViewModel : ProductBaseViewModel, INavigationAware
    {
        public event Action<IDialogResult> RequestClose;
        public string Title => string.Empty;

        /// <summary>
        /// Read-only exposure of the region manager injected through the constructor.
        /// </summary>
        public IRegionManager TRegionManager => _regionManager;
        #region 指令 

        private readonly IContainerProvider _containerProvider;
        private readonly INavRegionManager _navRegionManager;
        /// <summary>
        /// Used to subscribe to RefreshProductListEvent in InitCommand and to publish the focus and
        /// scroll-reset events from ShowFirstPage.
        /// </summary>
        public IEventAggregator _eventAggregator;

        private IRegionManager _regionManager;

        private IRegion _region;
        private IProductMainService _productMainService;
        private IProductCategoryService _productCategoryService;
        private IProductDetailInfoService _productDetailInfoService;
        private IProductDownloadImageService _productDownloadImageService;
        private IDialogService _dialogService;
        private IProductAdd _productAddService;
        private IProductOperate _productOperate;
        public IDialogService dialogService;

        public DelegateCommand ResetComboxSelectionCommand { get; set; }

        /// <summary>
        /// 商品关系
        /// </summary>
        public DelegateCommand ProductRelationshipCommand { get; set; }

        /// <summary>
        /// 新建商品
        /// </summary>
        public DelegateCommand CreateNewProductCommand { get; set; }
        /// <summary>
        /// 批量新建商品
        /// </summary>
        public DelegateCommand CreateBatchNewProductCommand { get; set; }
        /// <summary>
        /// 属性标签管理
        /// </summary>
        public DelegateCommand ProductDetailCommand { get; set; }
        /// <summary>
        /// 选中事件
        /// </summary>
        public DelegateCommand<object> IsCheckCommand { get; set; }
        /// <summary>
        /// 切换选中
        /// </summary>
        public DelegateCommand<object> CheckRollCommand => new DelegateCommand<object>(CheckRollProduct);
        /// <summary>
        /// 查看商品详情
        /// </summary>
        public DelegateCommand<ProductInfo> ViewSingleDetailCommand { get; set; }
        /// <summary>
        /// 编辑商品
        /// </summary>
        public DelegateCommand<object> EditSingleDetailCommand { get; set; }
        /// <summary>
        /// 标签打印
        /// </summary>
        public DelegateCommand<object> SinglePrintCommand { get; set; }
        /// <summary>
        /// 删除商品
        /// </summary>
        public DelegateCommand<object> SingleDeleteCommand { get; set; }

        /// <summary>
        /// 修改零售价
        /// </summary>
        public DelegateCommand<object> UpdateSalePriceCommand { get; set; }

        /// <summary>
        /// 修改会员价
        /// 
        /// </summary>
        public DelegateCommand<object> UpdateVipPriceCommand { get; set; }
        /// <summary>
        /// 搜索
        /// </summary>
        public DelegateCommand EnterClickCommand { get; set; }
        /// <summary>
        /// 全不选
        /// </summary>
        public DelegateCommand CancelAllCommand { get; set; }
        /// <summary>
        /// 删除
        /// </summary>
        public DelegateCommand DeleteCommand { get; set; }

        /// <summary>
        /// 下架/上架
        /// </summary>
        public DelegateCommand DownCommand { get; set; }
        /// <summary>
        /// 标签打印
        /// </summary>
        public DelegateCommand PrintLabelCommand { get; set; }
        /// <summary>
        /// 清除搜索
        /// </summary>
        public DelegateCommand ClearTextCommand { get; set; }

        /// <summary>
        /// The parameter is a column key; SortMethod recognises "salePrice", "vipPrice",
        /// "invQuantity" and "purPrice".
        /// </summary>
        public DelegateCommand<string> SortCommand { get; set; }
        
        public DelegateCommand APICommand { get; set; }

        #endregion

        /// <summary>
        /// Starts as Hidden; ShowFirstPage sets it to Visible only when the first page comes back
        /// empty.
        /// </summary>
        public Visibility NoProduct
        {
            get { return _noProduct; }
            set
            {
                if (_noProduct == value)
                    return;
                _noProduct = value;
                OnPropertyChanged();
            }
        }
        #region 商品一级分类
        /// <summary>
        /// Built by InitializeTheSimulatedData; index 0 is always the catch-all root node with a
        /// null NodeId, which Init selects first.
        /// </summary>
        private List<CategoryNode> oneLevelCategroy;

        public List<CategoryNode> OneLevelCategroy
        {
            get { return oneLevelCategroy; }
            set
            {
                if (Equals(oneLevelCategroy, value))
                    return;
                SetProperty(ref oneLevelCategroy, value);
            }
        }
        private CategoryNode selectOneLevelCategory;

        /// <summary>
        /// Changing the first level rebuilds the second level before loading, and the second-level
        /// setter reloads on its own, so one click can schedule two loads; InitProduct cancels the
        /// earlier one while it is still in its delay.
        /// </summary>
        public CategoryNode SelectOneLevelCategory
        {
            get { return selectOneLevelCategory; }
            set
            {
                if (Equals(selectOneLevelCategory, value))
                    return;
                SetProperty(ref selectOneLevelCategory, value);
                if (value != null)
                {
                    // The child selection is reset here so that the delayed query never pairs the
                    // new parent with a child left over from the previous parent.
                    ShowSecondCategory();
                    if (!init)
                        InitProduct();
                }
            }

        }
        #endregion
        #region 商品二级分类
        private ObservableCollection<CategoryNode> secondLevelCategroy;

        public ObservableCollection<CategoryNode> SecondLevelCategroy
        {
            get { return secondLevelCategroy; }
            set
            {
                if (Equals(secondLevelCategroy, value))
                    return;
                SetProperty(ref secondLevelCategroy, value);
            }
        }
        private CategoryNode selectSecondLevelCategory;

        /// <summary>
        /// Unlike the other filter setters, this one reloads even while init is true; the
        /// InitProduct at the end of Init cancels such a load if it is still waiting.
        /// </summary>
        public CategoryNode SelectSecondLevelCategory
        {
            get { return selectSecondLevelCategory; }
            set
            {
                if (Equals(selectSecondLevelCategory, value))
                    return;
                SetProperty(ref selectSecondLevelCategory, value);
                InitProduct();
            }

        }
        #endregion

        #region 商品表格
        private ObservableCollection<ProductInfo> productSource;
        public ObservableCollection<ProductInfo> ProductSource
        {
            get { return productSource; }
            set
            {
                if (Equals(productSource, value))
                    return;
                SetProperty(ref productSource, value);
            }
        }
        /// <summary>
        /// Rows the user has checked. Entries are matched against ProductSource by Id, not by
        /// reference, when rows are removed or select-all adds them.
        /// </summary>
        private List<ProductInfo> _selectedSource = new List<ProductInfo>();

        /// <summary>
        /// 选择的商品
        /// </summary>
        public List<ProductInfo> SelectedSource
        {
            get { return _selectedSource; }
            set
            {
                if (Equals(_selectedSource, value))
                    return;
                _selectedSource = value;
                // CheckRollCommand is an expression-bodied property, so this notification makes
                // bindings read it again and receive a newly created command.
                OnPropertyChanged(nameof(CheckRollCommand));
                OnPropertyChanged(nameof(SelectedSource));
            }
        }
        /// <summary>
        /// Backing field for the select-all checkbox; cleared quietly on paging, reloads and single
        /// unchecks so that new or remaining rows are not treated as part of a select-all.
        /// </summary>
        private bool isSelectedAll;
        /// <summary>
        /// When false, the next change of IsSelectedAll skips SelectedAll's row updates and only
        /// re-arms the flag to true. Code sets it to false just before clearing IsSelectedAll when
        /// the existing row checks must stay as they are.
        /// </summary>
        private bool shouldClear = true;
        public bool IsSelectedAll
        {
            get { return isSelectedAll; }
            set
            {
                if (isSelectedAll == value)
                    return;
                SetProperty(ref isSelectedAll, value);
                // The field is already updated when SelectedAll runs, so it works from the new
                // value.
                SelectedAll(value);
                OnPropertyChanged(nameof(CheckRollCommand));
            }
        }
        /// <summary>
        /// Page length sent to the service; a page shorter than this marks the last page.
        /// </summary>
        private int pageSize = 20;
        /// <summary>
        /// One-based page index; ShowFirstPage resets it to 1 and NextPageAsync increments it
        /// before each request.
        /// </summary>
        private int pagenumb = 1;
        private int selectedCount = 0;
        /// <summary>
        /// Set only through SetSelectedCount.
        /// </summary>
        public int SelectedCount
        {
            get { return selectedCount; }
            set
            {
                if (selectedCount == value)
                    return;
                SetProperty(ref selectedCount, value);
            }
        }
        #endregion

        #region 商品类型(计数，组合)
        private List<ProductType> productType;

        /// <summary>
        /// Order matters: RequestProducts casts the position of the selected entry in this list (0
        /// to 4 as built in Init) to PrudouctDefultType, not its Type field.
        /// </summary>
        public List<ProductType> ProductType
        {
            get { return productType; }
            set
            {
                if (Equals(productType, value))
                    return;
                SetProperty(ref productType, value);
            }
        }
        private ProductType selectedproductType;

        /// <summary>
        /// Reloads only outside Init; Init assigns the first entry while init is true.
        /// </summary>
        public ProductType SelectedProductType
        {
            get { return selectedproductType; }
            set
            {
                if (Equals(selectedproductType, value))
                    return;
                SetProperty(ref selectedproductType, value);
                if (!init)
                    InitProduct();
            }
        }
        #endregion
        #region 商品标签
        private List<ProductLable> productlabel;

        /// <summary>
        /// Entry 0 is the catch-all label created in Init without an Id; the selected entry's Id is
        /// sent as LabelId.
        /// </summary>
        public List<ProductLable> ProductLabel
        {
            get { return productlabel; }
            set
            {
                if (Equals(productlabel, value))
                    return;
                SetProperty(ref productlabel, value);
            }
        }
        private ProductLable selectedproductlabel;

        public ProductLable SelectedProductLabel
        {
            get { return selectedproductlabel; }
            set
            {
                if (Equals(selectedproductlabel, value))
                    return;
                SetProperty(ref selectedproductlabel, value);
                if (!init)
                    InitProduct();
            }
        }
        #endregion

        /// <summary>
        /// 上下架按钮文字
        /// </summary>
        private string shelves;
        /// <summary>
        /// Text of the bulk list/unlist button, kept opposite to the status being viewed by
        /// SelectedListType's setter.
        /// </summary>
        public string Shelves
        {
            get { return shelves; }
            set
            {
                if (string.Equals(shelves, value, StringComparison.Ordinal))
                    return;
                shelves = value;
                OnPropertyChanged();
            }
        }
        #region 商品上下架
        private List<string> listtype;

        /// <summary>
        /// Always two entries from Init: index 0 is Strings.已上架 and index 1 Strings.已下架. Every
        /// comparison with ListType[0] below means the listed view, which queries status Normal and
        /// whose bulk action is Down.
        /// </summary>
        public List<string> ListType
        {
            get { return listtype; }
            set
            {
                if (Equals(listtype, value))
                    return;
                SetProperty(ref listtype, value);
            }
        }
        private string selectedlisttype;

        /// <summary>
        /// The setter indexes ListType[0], so ListType must be assigned before this property is
        /// set; Init keeps that order.
        /// </summary>
        public string SelectedListType
        {
            get { return selectedlisttype; }
            set
            {
                if (string.Equals(selectedlisttype, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref selectedlisttype, value);
                if (!init)
                    InitProduct();
                // Viewing listed products (index 0) offers Strings.下架 on the button; the other
                // view offers Strings.上架.
                if (value == ListType[0])
                    Shelves = Strings.下架;
                else
                    Shelves = Strings.上架;
            }
        }
        #endregion

        private int _productCount;
        private Visibility _noProduct = Visibility.Hidden;

        public int ProductCount
        {
            get { return _productCount; }
            set
            {
                if (_productCount == value)
                    return;
                _productCount = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// One direction per sortable column; SortMethod resets the columns that are not clicked to
        /// Default, and SortCale reads only the column named by SortName.
        /// </summary>
        private SortDirection _salePrice;

        public SortDirection SalePrice
        {
            get { return _salePrice; }
            set
            {
                if (_salePrice == value)
                    return;
                _salePrice = value;
                OnPropertyChanged();
            }
        }
        private SortDirection _vipPrice;

        public SortDirection VipPrice
        {
            get { return _vipPrice; }
            set
            {
                if (_vipPrice == value)
                    return;
                _vipPrice = value;
                OnPropertyChanged();
            }
        }
        private SortDirection _invQuantity;

        public SortDirection InvQuantity
        {
            get { return _invQuantity; }
            set
            {
                if (_invQuantity == value)
                    return;
                _invQuantity = value;
                OnPropertyChanged();
            }
        }
        private SortDirection _purPrice;

        public SortDirection PurPrice
        {
            get { return _purPrice; }
            set
            {
                if (_purPrice == value)
                    return;
                _purPrice = value;
                OnPropertyChanged();
            }
        }
        private bool _hasAddProduct = true;

        /// <summary>
        /// Init sets it to false only when Global.ProductSetting exists and AddProductSwitch is
        /// "0"; a null setting leaves it true.
        /// </summary>
        public bool HasAddProduct
        {
            get { return _hasAddProduct; }
            set { if (_hasAddProduct == value)
                    return;
                _hasAddProduct = value;
                OnPropertyChanged();
            }
        }
        #region 搜索
        private string seachText;

        /// <summary>
        /// Typed text reloads immediately by copying into _searchingText. While EnterClickMethod
        /// runs, _isEnterClick is true, so its assignments (clearing the box) neither reload nor
        /// change _searchingText.
        /// </summary>
        public string SeachText
        {
            get { return seachText; }
            set
            {
                if (string.Equals(seachText, value, StringComparison.Ordinal))
                    return;
                seachText = value;
                OnPropertyChanged();
                // During Init the box is cleared without a load; Init's own final InitProduct
                // covers it.
                if (!init)
                {
                    if (!_isEnterClick)
                    {
                        _searchingText = value;
                        InitProduct();
                    }
                }
            }
        } 
        #endregion

        /// <summary>
        /// Injected and stored with the other services.
        /// </summary>
        private readonly IProductPackService _productPackService;
        #region 构造函数
        /// <summary>
        /// Dependencies arrive through Prism's container. Init, not the constructor, fills the
        /// filter lists, so none of the filter properties is usable before OnNavigatedTo has run.
        /// </summary>
        public ProductListViewModel
            (
            IContainerProvider containerProvider,
            IRegionManager regionManager,
            IEventAggregator eventAggregator,
            IProductOperate productOperate,
            INavRegionManager navRegionManager,
            IDialogService dialogService,
            IProductMainService productMainService,
            IProductCategoryService productCategoryService,
            IProductDetailInfoService productDetailInfoService,
            IProductDownloadImageService productDownloadImageService,
            IProductAdd productAddService,
            IProductPackService productPackService)
        {
            _containerProvider = containerProvider;
            _regionManager = regionManager;
            this._eventAggregator = eventAggregator;
            _productOperate = productOperate;
            // InitCommand subscribes through _eventAggregator, so the aggregator must be assigned
            // before this call, as it is above.
            InitCommand();
            _navRegionManager = navRegionManager;
            _productMainService = productMainService;
            _productCategoryService = productCategoryService;
            _productAddService = productAddService;
            // ResultCallback is reached through the type name, so it is a static hook shared by
            // all instances; the most recently constructed list view model is the one it points
            // to.
            UpdateProductPriceViewModel.ResultCallback = CallBack;
            _productDetailInfoService = productDetailInfoService;
            _productDownloadImageService = productDownloadImageService;
            _productPackService = productPackService;
            //启用键盘
            NumberKeyBoardBehavior.Init(_navRegionManager);
            _dialogService = dialogService;
        }

        private void CallBack(ProductInfo info)
        {
            var product = ProductSource.FirstOrDefault(t => t.Id == info.Id);
        }

        private void InitCommand()
        {
            //单个编辑
            EditSingleDetailCommand = new DelegateCommand<object>(EditSingleDetailMethod);
            //商品关系
            ProductRelationshipCommand = new DelegateCommand(ProductRelationship);
            //新建商品
            CreateNewProductCommand = new DelegateCommand(CreateNewProductMethod);
            //批量新建商品
            CreateBatchNewProductCommand = new DelegateCommand(CreateBatchNewProductMethod);
            //查看商品详情
            ViewSingleDetailCommand = new DelegateCommand<ProductInfo>(ViewSingleDetailMethod);
            //修改零售价
            UpdateSalePriceCommand = new DelegateCommand<object>(UpdateSalePriceMethod);
            //修改会员价
            UpdateVipPriceCommand = new DelegateCommand<object>(UpdateVipPriceMethod);
            //重置搜索框
            ResetComboxSelectionCommand = new DelegateCommand(ResetComboxSelectionMethod);
            //搜索商品
            EnterClickCommand = new DelegateCommand(EnterClickMethod);
            //全不选
            CancelAllCommand = new DelegateCommand(CancelAllMethod);
            //删除商品
            DeleteCommand = new DelegateCommand(DeleteMethod);
            //下架
            DownCommand = new DelegateCommand(DownMethod);
            //单个标签打印
            SinglePrintCommand = new DelegateCommand<object>(SinglePrintMethod);
            //单个删除
            SingleDeleteCommand = new DelegateCommand<object>(SingleDeleteMethod);
            //标签打印
            PrintLabelCommand = new DelegateCommand(PrintLabelMethod);
            //isCheck
            IsCheckCommand = new DelegateCommand<object>(IsCheckMethod);
            //清空输入框
            ClearTextCommand = new DelegateCommand(ClearTextMethod);
            //排序
            SortCommand = new DelegateCommand<string>(SortMethod);
            // The final true is Prism's keepSubscriberReferenceAlive, so the aggregator holds a
            // strong reference and this instance stays subscribed until unsubscribed; the handler
            // is delivered on the UI thread.
            _eventAggregator.GetEvent<RefreshProductListEvent>().Subscribe
                (RefrashSingleProduct, ThreadOption.UIThread, true);
        }
        #endregion

        #region 商品关系
        /// <summary>
        /// Guarded only by the relationship permission; no online check is made before opening the
        /// packing view.
        /// </summary>
        private void ProductRelationship()
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(Cashier.Common.Enums.Permissions.ResourceAuthKey.product_addProductContact))
                return;
            _productOperate.PackingMainView();
        }
        #endregion

        #region 二级分类
        /// <summary>
        /// For a parent with children, ChildNodes begins with the "全部" entry (NodeId 0) added by
        /// InitializeTheSimulatedData, so the first child selected is that entry. RequestProducts
        /// then queries by the parent's id. Example: parent 12 with children 30 and 31 gives the
        /// list [全部(0), 30, 31], with 全部 selected.
        /// </summary>
        public void ShowSecondCategory()
        {
            if (SelectOneLevelCategory?.ShowChildNode == true)
            {
                // The new collection is built from ChildNodes, so edits to SecondLevelCategroy do
                // not reach the node's own child list.
                SecondLevelCategroy = new ObservableCollection<CategoryNode>(SelectOneLevelCategory.ChildNodes);
                if (SecondLevelCategroy != null)
                    SelectSecondLevelCategory = SecondLevelCategroy.FirstOrDefault();
                else
                    SelectSecondLevelCategory = null;
            }
            else
            {
                SelectSecondLevelCategory = null;
            }
        }
        #endregion

        #region 新建商品
        /// <summary>
        /// Returns without action when the online check or the add-product permission fails; the
        /// online check runs first.
        /// </summary>
        private void CreateNewProductMethod()
        {
            if (!OnlineValidUtil.RequireOnline()){
                return;
            }

            //区分登录是进入商品还是只有前台或者后台权限
            
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(Cashier.Common.Enums.Permissions.ResourceAuthKey.retail_addProductView))
                return;
            _productOperate.AddProduct();
        } 
        #endregion

        #region 批量新建商品
        /// <summary>
        /// 批量新建商品
        /// </summary>
        private void CreateBatchNewProductMethod()
        {
            if (!OnlineValidUtil.RequireOnline())
            {
                return;
            }
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(Cashier.Common.Enums.Permissions.ResourceAuthKey.retail_addProductView))
                return;
            // The batch view is opened in the main second region with no parameters.
            var parm = new NavigationParameters();
            _navRegionManager.NavProductRegion(RegionManagerKeyConsts.MainSecondRegion, Strings.BatchAdd, ProductViewNames.BatchAddProductView,"","", parm);
        }
        #endregion

        #region 重置搜索框
        private void OnCallback(IDialogResult result)
        {
        }

        /// <summary>
        /// Resets the three combo boxes to their catch-all first entries; each change that differs
        /// reloads, and the debounce in InitProduct merges those into one query.
        /// </summary>
        private void ResetComboxSelectionMethod()
        {
            SelectedProductType = ProductType[0];
            SelectedProductLabel = ProductLabel[0];
            SelectedListType = ListType[0];
            // An empty box would not fire SeachText's setter, so the stored search text is cleared
            // and a load is requested explicitly; otherwise setting SeachText to null does both
            // through the setter.
            if (string.IsNullOrEmpty(SeachText))
            {
                _searchingText = null;
                InitProduct();
            }
            else
                SeachText = null;
        }

        #endregion

        #region 删除商品
        /// <summary>
        /// Bulk delete: guards, confirmation, a service call with a loading window, then a local
        /// removal of the deleted rows. Failure data of type 1 shows the server message. Type 2
        /// warns about product relationships and, if the user confirms, repeats the request with
        /// deleteConfirmFlag set.
        /// </summary>
        private async void DeleteMethod()
        {
            if (!OnlineValidUtil.RequireOnline())
            {
                return;
            }
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(Cashier.Common.Enums.Permissions.ResourceAuthKey.product_deleteView))
                return;
            // Ids are captured before the dialog, so the request covers the selection as it was at
            // that moment.
            var deleteIds = SelectedSource.Select(z => z.Id).ToList();
            if (!deleteIds.Any())
            {
                ToastShow(Strings.PleaseSelectGoods);
                return;
            }
            var content = string.Format(Strings.ProductListFromat4, deleteIds.Count());
            // The dialog names the product when exactly one is selected; otherwise it shows
            // Strings.ProductListFromat4 filled with the count, for example 5.
            if (SelectedSource.Count == 1)
                content = SelectedSource[0].Name;
            var result = ShowTip(Strings.Common_ConfirmDeleteAsk, Strings.Common_ConfirmDelete, content, Strings.吗, $"{Strings.Common_ConfirmDelete}");
            if (result == true)
            {
                LoadingWindowHelper.ShowLoading(Strings.Common_Delete);
                var res=  await DeleteProducts(deleteIds);
                LoadingWindowHelper.CloseLoading();
                // The loading window is closed before the toast appears; the short wait separates
                // the two.
                await Task.Delay(200);
                if (res.Success)
                {
                    ToastShow(Strings.DeleteTip3);
                    RemoveLoaclProduct();
                }
                else
                {
                    // Without structured failure data, the plain response message is shown
                    // instead.
                    if (res.Data != null) {
                        if(res.Data.Type == 1)
                        {
                            ToastShow(res.Data.Msg);
                          
                        }else if(res.Data.Type == 2)
                        {
                            // Only a true result from the dialog triggers the confirmed second
                            // delete; cancelling or closing leaves the products in place.
                            var tipResult = ShowTip(Strings.Common_Tip, Strings.多个商品, Strings.存在商品关系, $",{Strings.无法删除}{Strings.请先解除关系后再进行操作}", Strings.Common_GotIt, Strings.ProductMain2);
                            if (tipResult == true) {
                                 var deleteRes=  await DeleteProducts(deleteIds, true);
                                if(deleteRes.Success)
                                {
                                    ToastShow(Strings.DeleteTip3);
                                    RemoveLoaclProduct();
                                }
                            }
                        }
                    }
                    else
                        ToastShow(res.Message);
                   }
            }
            return;
        }
        #endregion
        /// <summary>
        /// With no argument, every selected row is removed from ProductSource by Id. With an
        /// argument, only that row is removed. Either way the whole selection is emptied and the
        /// count is recomputed.
        /// </summary>
        private void RemoveLoaclProduct(ProductInfo productInfo = null)
        {
            if (productInfo == null)
            {
                foreach (var item in SelectedSource)
                {
                    var model = ProductSource.FirstOrDefault(t => t.Id == item.Id);
                    ProductSource.Remove(model);
                }
            }
            else
            {
                ProductSource.Remove(productInfo);
            }
            SelectedSource.Clear();
            SetSelectedCount();
        }
        #region 商品列表单项刷新
        /// <summary>
        /// Handler for RefreshProductListEvent: drops the selection and the rows and reloads from
        /// page one whatever the flag says.
        /// </summary>
        public void RefrashSingleProduct(bool isRefresh)
        {
            SelectedSource?.Clear();
            SetSelectedCount();
            ProductSource?.Clear();
            InitProduct();
        }
        #endregion
        #region 显示对话框
        /// <summary>
        /// Builds and shows the shared message dialog modally. The cancel text defaults to
        /// Strings.Common_Cancel unless cancelText is non-empty. The nullable result is returned as
        /// is, and callers proceed only on true.
        /// </summary>
        private bool? ShowTip(string customTitle, string tipText1, string tipText2, string tipText3, string confirmText, string cancelText = "")
        {
            var showMessageDialog = new ShowMessageDialog();
            showMessageDialog.CustomTitle = customTitle;
            showMessageDialog.TipText1 = tipText1;
            showMessageDialog.TipText2 = tipText2;
            showMessageDialog.TipText3 = tipText3;
            showMessageDialog.CancelText = Strings.Common_Cancel;
            showMessageDialog.TipTxt3TextVisVisibility = System.Windows.Visibility.Visible;
            showMessageDialog.ConfirmText = confirmText;
            // An empty cancelText keeps the default; the delete relationship warning passes
            // Strings.ProductMain2 here.
            if (!string.IsNullOrEmpty(cancelText))
            {
                showMessageDialog.CancelText = cancelText;
            }
            return showMessageDialog.ShowDialog();
        }
        #endregion
        /// <summary>
        /// Dispatcher.Invoke runs the toast on the UI thread and blocks the caller until it has
        /// been shown, so it can be called after awaits or from worker threads.
        /// </summary>
        private void ToastShow(string message)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                Toast.ShowTwo(message, MessageBoxImage.None);
            }));
        }
        #region 批量删除
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="productIds"></param>
        /// <returns></returns>
        public async Task<ProductResBase<ProductDeleteResultModel>> DeleteProducts(List<long> productIds, bool  deleteConfirmFlag =false)
        {
            // The ids list is placed on the request as given.
            var req = new OpenProductIdsReq();
            req.productIds = productIds;
            // The flag is written only when true; first attempts leave the request's default in
            // place.
            if(deleteConfirmFlag)
                req.deleteConfirmFlag = deleteConfirmFlag;
            return await _productDetailInfoService.DeleteProductsAsync(req);
        }
        #endregion
        #region 下架商品
        /// <summary>
        /// Online state is checked before the status permission; both must pass before
        /// WithdrawMethod.
        /// </summary>
        private void DownMethod()
        {
            if (!OnlineValidUtil.RequireOnline())
            {
                return;
            }
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(Cashier.Common.Enums.Permissions.ResourceAuthKey.product_updateStatusView))
                return;
            WithdrawMethod();
        }
        #endregion
        #region 下架商品方法
        /// <summary>
        /// Changes the status of the selected products in the direction set by the current view:
        /// the listed view unlists and the unlisted view lists. After success the changed rows no
        /// longer match the status filter, so they are removed locally instead of reloading.
        /// </summary>
        public async void WithdrawMethod()
        {
            var productIds = SelectedSource.Select(z => z.Id).ToList();
            if (!productIds.Any())
            {
                ToastShow(Strings.PleaseSelectGoods);
                return;
            }
            // typeStr feeds the loading text, the dialog title and the button wording, so all
            // three follow the same direction.
            var typeStr = SelectedListType == ListType[0] ? Strings.下架 : Strings.上架;
            var content = string.Format(Strings.ProductListFromat4, productIds.Count());
            if (SelectedSource.Count == 1)
                content = SelectedSource[0].Name;
            // For unlisting, the confirm text passes through Global.GetSpecialLanguage with an
            // id-ID specific alternative; listing always uses the resource strings.
            var downOrUpText = SelectedListType == ListType[0] ? Global.GetSpecialLanguage(Strings.Confirm + typeStr, "Nonaktifkan produk", "id-ID") : Strings.Confirm + typeStr;
            var result = ShowTip($"{downOrUpText}？", $"{downOrUpText}{Strings.商品}", content, Strings.吗, Strings.Confirm);
            if (result == true)
            {
                //5015 批量下（上）架中...
                LoadingWindowHelper.ShowLoading($"{typeStr}{Strings.中}");
                OpenBatchUpdateStatusReq req = new OpenBatchUpdateStatusReq();
                // Down for the listed view (index 0), Up otherwise; this must stay in step with
                // the status RequestProducts queries for the same index.
                req.pStatus = (SelectedListType == ListType[0] ? ProductStatusType.Down : ProductStatusType.Up);
                req.productIds = productIds;
                var res = await _productDetailInfoService.UndercarriageProductAsync(req);
                LoadingWindowHelper.CloseLoading();
                if (res.Success)
                {
                    //5016 下架成功
                    if (SelectedListType == ListType[0])
                        ToastShow(Strings.UnlistingSucceeded);
                    else
                        ToastShow(Strings.ListingSucceeded);
                    // The rows removed are the current selection, which was used for productIds
                    // above.
                    RemoveLoaclProduct();
                }
                else
                {
                    ToastShow(res.Message);
                }
            }
        }
        #endregion
        #region 标签打印
        /// <summary>
        /// Requires only the print permission; the label page opens in the main second region,
        /// while single-row printing uses the mask host.
        /// </summary>
        private void PrintLabelMethod()
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(Cashier.Common.Enums.Permissions.ResourceAuthKey.product_printTag))
                return;
            var parm = new NavigationParameters();
            // The current selection list is passed under "labelInfo", the key the single-row
            // variant uses as well.
            parm.Add("labelInfo", this.SelectedSource);
            _navRegionManager.NavProductRegion(RegionManagerKeyConsts.MainSecondRegion, "标签打印", ProductViewNames.LabelPrintingView,"","", parm);
        }
        #endregion

        #region ischeck
        /// <summary>
        /// list刷新
        /// </summary>
        private void IsCheckMethod(object parameter)
        {
            // Reads IsSelected as already set by the caller; unlike CheckRollProduct it does not
            // flip the flag. A row being checked is added without a duplicate check.
            var product = (ProductInfo)parameter;
            if (product.IsSelected)
            {
                _selectedSource.Add(product);
            }
            else
            {
                var delModel = _selectedSource.FirstOrDefault(t => t.Id == product.Id);
                _selectedSource.Remove(delModel);
                // Unchecking one row while select-all is on clears the flag without unchecking the
                // other rows, because shouldClear is set to false first.
                if (IsSelectedAll)
                {
                    shouldClear = false;
                    IsSelectedAll = false;
                }
            }
            SetSelectedCount();
        }
        /// <summary>
        /// list刷新
        /// </summary>
        private void CheckRollProduct(object parameter)
        {
            // Toggles the row itself (for row clicks) and then applies the same bookkeeping as
            // IsCheckMethod.
            var product = (ProductInfo)parameter;
            product.IsSelected = !product.IsSelected;
            if (product.IsSelected)
            {
                _selectedSource.Add(product);
            }
            else
            {
                var delModel = _selectedSource.FirstOrDefault(t => t.Id == product.Id);
                _selectedSource.Remove(delModel);
                if (IsSelectedAll)
                {
                    shouldClear = false;
                    IsSelectedAll = false;
                }
            }
            SetSelectedCount();
        }
        #endregion
        /// <summary>
        /// 清空搜索框
        /// </summary>
        private void ClearTextMethod()
        {
            // Goes through SeachText's setter, which also clears the stored search text and
            // reloads outside Init.
            SeachText = null;
        }
        #region 表格排序
        /// <summary>
        /// Maps the column key to the numeric SortName read by SortCale (0 sale price, 1 member
        /// price, 2 purchase price, 3 inventory) and resets the other directions so that only one
        /// column shows a sort. The clicked column's own direction is not changed here. Any other
        /// key leaves SortName as it was but still reloads.
        /// </summary>
        private void SortMethod(string sortName)
        {
            // Ordinal string comparison; the keys must match the view's command parameters
            // exactly.
            if (sortName == "salePrice")
            {
                SortName = 0;
                VipPrice = SortDirection.Default;
                PurPrice = SortDirection.Default;
                InvQuantity = SortDirection.Default;
            }
            else if (sortName == "vipPrice")
            {
                SortName = 1;
                SalePrice = SortDirection.Default;
                PurPrice = SortDirection.Default;
                InvQuantity = SortDirection.Default;
            }
            else if (sortName == "invQuantity")
            {
                SortName = 3;
                SalePrice = SortDirection.Default;
                VipPrice = SortDirection.Default;
                PurPrice = SortDirection.Default;
            }
            else if (sortName == "purPrice")
            {
                SortName = 2;
                SalePrice = SortDirection.Default;
                VipPrice = SortDirection.Default;
                InvQuantity = SortDirection.Default;
            }
            InitProduct();
        }
        #endregion


        #region 编辑商品
        /// <summary>
        /// Checks the permission before online state, the reverse of the create and delete
        /// handlers.
        /// </summary>
        private void EditSingleDetailMethod(object parameter)
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(Cashier.Common.Enums.Permissions.ResourceAuthKey.product_updateView))
                return;
            if (!OnlineValidUtil.RequireOnline())
                return;
            // The as-cast yields null for anything that is not a ProductInfo, and that null is
            // passed on under "ProductInfo".
            var model = parameter as ProductInfo;
            var parm = new NavigationParameters
            {
                { "ProductInfo", model },
            };
            _navRegionManager.NavProductRegion(RegionManagerKeyConsts.MainSecondRegion, "编辑商品", ProductViewNames.AddProductView, "", "", parm);
        }
        #endregion
        #region 删除单个商品
        /// <summary>
        /// 删除单个商品
        /// </summary>
        /// <param name="parameter"></param>
        private async void SingleDeleteMethod(object parameter)
        {
            // Same flow as DeleteMethod for one row, with the name taken from the row itself.
            // Success removes only that row from the list but still clears the whole selection
            // through RemoveLoaclProduct.
            if (!OnlineValidUtil.RequireOnline())
            {
                return;
            }
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(Cashier.Common.Enums.Permissions.ResourceAuthKey.product_deleteView))
                return;
            var model = parameter as ProductInfo;
            string productName = model.Name;
            var deleteIds = new List<long> { model.Id };
            var result = ShowTip(Strings.Common_ConfirmDeleteAsk, Strings.Common_ConfirmDelete, productName, Strings.吗, $"{Strings.Common_ConfirmDelete}");
            if (result == true)
            {
                LoadingWindowHelper.ShowLoading(Strings.Common_Delete);
                var res=   await DeleteProducts(deleteIds);
                LoadingWindowHelper.CloseLoading();
                await Task.Delay(200);
                if (res.Success)
                {
                    ToastShow(Strings.DeleteTip3);
                    RemoveLoaclProduct(model);
                }
              else
            {
                    if (res.Data != null)
                    {
                        if (res.Data.Type == 1)
                        {
                            ToastShow(res.Data.Msg);
                        }
                        else if (res.Data.Type == 2)
                        {
                            var tipResult = ShowTip(Strings.Common_Tip, Strings.多个商品, Strings.存在商品关系, $",{Strings.无法删除}{Strings.请先解除关系后再进行操作}", Strings.Common_GotIt, Strings.ProductMain2);
                            if (tipResult == true)
                            {
                                var deleteRes = await DeleteProducts(deleteIds, true);
                                if (deleteRes.Success)
                                {
                                    ToastShow(Strings.DeleteTip3);
                                    RemoveLoaclProduct(model);
                                }
                            }
                        }
                    }
                    else
                        ToastShow(res.Message);
                }
            }
            return;
        }
        #endregion
        #region 标签打印
        /// <summary>
        /// Wraps one row in a list so the print view receives the same "labelInfo" shape as bulk
        /// printing.
        /// </summary>
        private void SinglePrintMethod(object parameter)
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(Cashier.Common.Enums.Permissions.ResourceAuthKey.product_printTag))
                return;
            List<ProductInfo> list = new List<ProductInfo>();
            list.Add((ProductInfo)parameter);
            var parm = new NavigationParameters();
            parm.Add("labelInfo", list);
            // The mask host region is used here, not the main second region used by
            // PrintLabelMethod.
            _navRegionManager.NavProductRegion(RegionManagerKeyConsts.MaskHost, "标签打印", ProductViewNames.LabelPrintingView,"","", parm);
        }
        #endregion
        #region 单个查看详情
        /// <summary>
        /// Passes both the id and the whole row to the detail view; product is dereferenced, so a
        /// null parameter throws.
        /// </summary>
        private void ViewSingleDetailMethod(ProductInfo product)
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(Cashier.Common.Enums.Permissions.ResourceAuthKey.product_detailView))
                return;
            var detailName = Strings.ProductDetails;
            var parm = new NavigationParameters
            {
                { "productId", product.Id },
                { "data", product },
            };
            _navRegionManager.NavProductRegion(RegionManagerKeyConsts.MainSecondRegion, detailName, ProductViewNames.ProductDetailView,"","", parm);
        } 
        #endregion
        #region 修改售价
        /// <summary>
        /// Shares UpdateProductPriceView with the member-price command; only the IsVipPrice flag
        /// differs.
        /// </summary>
        private void UpdateSalePriceMethod(object parameter)
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(Cashier.Common.Enums.Permissions.ResourceAuthKey.updateProductPrice))
                return;
            var name = "修改商品价格";
            var parm = new NavigationParameters
            {
                { "PM_ProductDateGridModel", parameter },
                { "IsVipPrice", false },
            };

            _navRegionManager.NavProductRegion(RegionManagerKeyConsts.MaskHost, name, ProductViewNames.UpdateProductPriceView,"","", parm);
        }
        #endregion
        #region 修改会员价
        /// <summary>
        /// Same as UpdateSalePriceMethod with IsVipPrice true.
        /// </summary>
        private void UpdateVipPriceMethod(object parameter)
        {
            if (!PermissionsManager.Instance.IsCurrentUserHasResource(Cashier.Common.Enums.Permissions.ResourceAuthKey.updateProductPrice))
                return;
            var name = "修改商品价格";
            var parm = new NavigationParameters
            {
                { "PM_ProductDateGridModel", parameter },
                { "IsVipPrice", true },
            };

            _navRegionManager.NavProductRegion(RegionManagerKeyConsts.MaskHost, name, ProductViewNames.UpdateProductPriceView,"","", parm);
        }
        #endregion
        #region 分页查找
        /// <summary>
        /// Appends the next page for infinite scrolling. The query runs on a worker thread through
        /// Task.Run. The append happens after the await, in the context the call started in.
        /// </summary>
        public async Task NextPageAsync()
        {
            // Select-all is cleared first, without unchecking rows, so that rows about to be
            // appended are not shown as covered by select-all.
            if (IsSelectedAll)
            {
                shouldClear = false;
                IsSelectedAll = false;
            }
            // No request is made after the last page, while one is still in flight, or when the
            // first page is absent or empty.
            if (IsLastPage || IsQuary || ProductSource == null || ProductSource.Count == 0)
                return;
            IsQuary = true;
            pagenumb++;
            // RequestProducts reads the filter properties and pagenumb from this worker thread.
            var pageProduct = await Task.Run(() =>
            {
                int total;
                int level;
                return RequestProducts(out total, out level);
            });

            // Example with 45 matching products: pages return 20, 20 and 5, and the third, shorter
            // than pageSize, marks the end. With exactly 40, a third request returns 0 and marks
            // the end.
            ProductSource.AddRange(pageProduct);
            if (pageProduct.Count < pageSize)
                //到最后一页
                IsLastPage = true;
            IsQuary = false;
        }
        #endregion
        /// <summary>
        /// Set when a page returns fewer than pageSize rows and cleared by ShowFirstPage.
        /// </summary>
        private bool IsLastPage;
        /// <summary>
        /// Blocks overlapping NextPageAsync calls while a page request is running.
        /// </summary>
        private bool IsQuary;
        /// <summary>
        /// Builds the search from the current filters and fetches page pagenumb synchronously from
        /// the product main service. The total count and category level are returned through out
        /// parameters.
        /// </summary>
        private List<ProductInfo> RequestProducts(out int totalcount, out int level)
        {
            long typeId = 0;
            level = 1;
            // No child selected, or the child "全部" entry (NodeId 0): the parent's id is queried,
            // and 0 for the root catch-all. The level rises to 2 only for a parent with a non-null
            // id whose ShowChildNode is false.
            if ((SelectSecondLevelCategory?.NodeId ?? 0) == 0)
            {
                typeId = SelectOneLevelCategory?.NodeId ?? 0;
                level = 1;
                // Example: parent 12 shown without children gives typeId 12 and level 2; parent 12
                // with its child 全部 selected gives typeId 12 and level 1.
                if (SelectOneLevelCategory?.ShowChildNode == false && SelectOneLevelCategory?.NodeId != null)
                    level = 2;
            }
            else
            {
                level = 2;
                if (SelectSecondLevelCategory.NodeId != null)
                    typeId = (long)SelectSecondLevelCategory.NodeId;
            }
            // A concrete child, for example NodeId 30, takes the other branch and gives typeId 30
            // and level 2. ListType index 0 queries Normal status and index 1 Lower, matching the
            // Down/Up choice in WithdrawMethod.
            ProductMainSearchParam productMainSearchParamRepuest = new ProductMainSearchParam
            {
                Sort = SortCale(),
                ProductStatus =(SelectedListType == ListType[0] ? global::Infrastructure.Enums.ProductStatus.Normal : global::Infrastructure.Enums.ProductStatus.Lower),
                LabelId = SelectedProductLabel.Id,
                SortName = SortName,
                TypeId = typeId,
                SearchText = _searchingText,
                CategoryLevel = level,
                PrudouctDefultType = (global::Infrastructure.Enums.PrudouctDefultType)ProductType.IndexOf(SelectedProductType),
            };
           // Blocking call; the total it returns is written to the category node by ShowFirstPage.
           var productList = _productMainService.SearchProductsPageing(pageSize, pagenumb, productMainSearchParamRepuest, out int total);
            // After each query the stored search text follows the box. A box cleared during Enter
            // handling therefore affects later queries, while the query already scheduled still
            // uses the old text.
            _searchingText = SeachText;
            totalcount = total;
            var data = new List<ProductInfo>();
            // A null result becomes an empty page, which callers then treat as the last page.
            if (productList == null)
                return data;

            foreach (var item in productList)
            {
                data.Add(EntityConvertHelper.ProductListInfoToProductInfo(item));
            }
            return data;
        }
        /// <summary>
        /// True only for the span of EnterClickMethod, so SeachText changes made there do not start
        /// their own load.
        /// </summary>
        private bool _isEnterClick;
        //输入回车执行
        private void EnterClickMethod()
        {
            // Enter on a text that is a known barcode reloads and clears the box. The scheduled
            // query still filters by that barcode, because the stored search text is only cleared
            // after it runs. A 13-character unknown code opens quick creation when fast record is
            // on. Other lengths do nothing, since typing already loaded results.
            _isEnterClick = true;
            try
            {
                //重新拿数据
                if (string.IsNullOrEmpty(SeachText))
                    return;
                // Asks the add-product service whether the text exists as a barcode; the service
                // performs that lookup.
                if (_productAddService.ExistBarCode(SeachText))
                {
                    InitProduct();
                    SeachText = null;
                    return;
                }
                // Only 13-character codes go on to quick creation or the reload below.
                if (SeachText.Length != 13)
                    return;
                // With fast record off, a 13-character unknown code only reloads and the text
                // stays in the box.
                if (ProductSetting.IsFastRecord)
                {
                    AddProduct(SeachText);
                    SeachText = null;
                }
                InitProduct();
            }
            catch (Exception e)
            {
                _logger.Error(e, "搜索商品列表");
            }
            finally
            {
                _isEnterClick = false;
            }
        }
        #region 全不选
        /// <summary>
        /// Deselects everything.
        /// </summary>
        private void CancelAllMethod()
        {
            // Clearing the flag runs SelectedAll with shouldClear normally true, which unchecks
            // all rows when every one is checked.
            if (IsSelectedAll)
            {
                IsSelectedAll = false;
            }
            else
            {
                // Without select-all, every row is unchecked directly and the selection list is
                // emptied.
                foreach (var item in ProductSource)
                {
                    item.IsSelected = false;
                }
                SelectedSource.Clear();
                SetSelectedCount();
            }
        }
        #endregion
        /// <summary>
        /// Opens the quick-creation view in the mask host with the code under
        /// Consts.ProductBarCode.
        /// </summary>
        public void AddProduct(string barCode)
        {
            var parm = new NavigationParameters();
            parm.Add(Consts.ProductBarCode, barCode);
             //弹出模态弹窗
            _navRegionManager.NavProductRegion(RegionManagerKeyConsts.MaskHost, "快速建档", ProductViewNames.FastAddProductView, "", "", parm);
        }
        /// <summary>
        /// Returning true makes Prism reuse this instance for every navigation to the view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        //页面跳转传值
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
           // BeginInvoke at ContextIdle returns at once and runs Init only after higher-priority
           // dispatcher work queued before it, such as layout and rendering, has been processed.
           Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Init();
            }), DispatcherPriority.ContextIdle);
        }
        /// <summary>
        /// Resets the screen on every navigation. Sort directions and selection are cleared,
        /// category, type, label and status lists are rebuilt, and each filter is set to its first
        /// entry while init is true. One load follows at the end.
        /// </summary>
        private void Init()
        {
            // A null ProductSetting or any switch value other than "0" keeps adding enabled.
            if (Global.ProductSetting != null&&Global.ProductSetting.AddProductSwitch=="0")
            {
                HasAddProduct = false;
            }
            else
            {
                HasAddProduct = true;
            }
            SalePrice = SortDirection.Default;
            VipPrice = SortDirection.Default;
            PurPrice = SortDirection.Default;
            InvQuantity = SortDirection.Default;
            SelectedSource.Clear();
            // From here until init is reset, the filter setters skip InitProduct, apart from
            // SelectSecondLevelCategory, which reloads regardless.
            init = true;
            // Rebuilt from the service each time, so categories changed elsewhere appear on the
            // next visit.
            OneLevelCategroy = new List<CategoryNode>(InitializeTheSimulatedData());
            // Only root-level nodes are renamed; the child 全部 entries built by
            // InitializeTheSimulatedData keep the literal text.
            OneLevelCategroy.Where(rootNode => rootNode.NodeName == "全部").ToList().ForEach(delegate (CategoryNode node)
            {
                node.NodeName = Strings.All;
            });
            // If select-all was on, clearing it runs SelectedAll against the rows still shown.
            IsSelectedAll = false;
            SeachText = null;
            SelectOneLevelCategory = OneLevelCategroy[0];
            // The order of these five entries fixes the index RequestProducts sends as
            // PrudouctDefultType.
            var productTypeList = new List<ProductType>();
            //新增类型
            productTypeList.Add(new ProductType
            {
                Type = ProductTypeEnum.All,
                Name = "全部类型",
            });
            productTypeList.Add(new ProductType
            {
                Type = ProductTypeEnum.Standard,
                Name = "标品",
            });
            productTypeList.Add(new ProductType
            {
                Type = ProductTypeEnum.Weight,
                Name = "称重",
            });
            productTypeList.Add(new ProductType
            {
                Type = ProductTypeEnum.Count,
                Name = "计数",
            });
            productTypeList.Add(new ProductType
            {
                Type = ProductTypeEnum.PackingProduct,
                Name = "组合商品",
            });
            ProductType = productTypeList;
            SelectedProductType = productTypeList[0];
            // Labels come from the category service called with 1 (categories use 0); each result
            // becomes a label with its PcName and Id after the catch-all entry.
            List<ProductLable> productLabels = new List<ProductLable>();
            //获取所有分类
            var productRes = _productCategoryService.GetAllCategoryItemsByTenanId(1);
            productLabels.Add(new ProductLable
            {
                Name = Strings.全部标签
            });
            foreach (var productItem in productRes)
            {
                productLabels.Add(new ProductLable { Name = productItem.PcName, Id = productItem.Id });
            }
            ProductLabel = productLabels;
            SelectedProductLabel = productLabels[0];

            // Assigned before SelectedListType because that setter reads ListType[0].
            ListType = new List<string> { Strings.已上架, Strings.已下架 };
            SelectedListType = ListType[0];
            
            // Turning init off before the final load lets later user changes reload again. The
            // call below also cancels any load scheduled during Init that is still in its delay.
            init = false;
            //重新刷新列表
            InitProduct();
        }
        private bool init;

        /// <summary>
        /// Debounced reload: each call cancels the previous token and starts a new 100 ms wait, so
        /// only the last call in a burst reaches ShowFirstPage. Example: keystrokes at 0 ms and 50
        /// ms cancel the first wait, and one query runs at about 150 ms with the full text.
        /// </summary>
        private void InitProduct()
        {
            // A cancelled wait makes Task.Delay throw, which ends that task as cancelled before
            // any dispatch.
            if (_cts != null)
            {
                _cts.Cancel();
            }
            _cts = new CancellationTokenSource();
            CancellationToken cancellationToken = _cts.Token;
            // Passing the token to Task.Run also stops the task from starting if it is cancelled
            // before being scheduled.
            Task.Run(async () =>
            {
                // The cancellation is checked again after the wait, before the work is queued to
                // the UI thread.
                await Task.Delay(100, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();

                // ShowFirstPage replaces bound collections and runs the query synchronously, so it
                // must run on the UI thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    ShowFirstPage();
                }));
            }, _cts.Token);
        }

        /// <summary>
        /// Source for the pending debounced load; replaced by every InitProduct call.
        /// </summary>
        private CancellationTokenSource _cts;

        /// <summary>
        /// Loads page one for the current filters: it publishes focus and scroll-reset events,
        /// clears select-all without unchecking rows, and resets paging. It then stores the total
        /// on the relevant category node, replaces the rows, and sets the empty-state and last-page
        /// flags.
        /// </summary>
        private void ShowFirstPage()
        {
            //子页面回到最初页面
            _eventAggregator.GetEvent<GoodGetFocusEvent>().Publish();
            //第二页回到初始滚动条位置
            _eventAggregator.GetEvent<RefreshScorllerEvent>().Publish();
            //全选状态
            if (IsSelectedAll)
            {
                // The rows are replaced below anyway, so there is no point unchecking the old
                // ones.
                shouldClear = false;
                IsSelectedAll = false;
            }
            // Reset before the query because RequestProducts reads pagenumb.
            pagenumb = 1;
            IsLastPage = false;
            int total;
            int level;
            var data = RequestProducts(out total, out level);
            // Example: child 30 selected gives level 2, and the total goes on that child. A parent
            // without children also gives level 2, but with no child selected the total goes on
            // the parent.
            if (level == 1 || selectSecondLevelCategory == null)
                SelectOneLevelCategory.NodeValue = total;
            else
                selectSecondLevelCategory.NodeValue = total;
            // A new collection replaces the old one rather than being filled in place, so bindings
            // receive one change notification.
            ProductSource = new ObservableCollection<ProductInfo>(data);
            GCUtil.BigDataGC();
            // The empty-state view appears when nothing matches on page one.
            if (ProductSource.Count == 0)
            {
                NoProduct = Visibility.Visible;
            }
            else
            {
                NoProduct = Visibility.Hidden;
            }
            // Same end-of-data rule as NextPageAsync: fewer than pageSize rows means no further
            // pages.
            if (data.Count < pageSize)
                //到最后一页
                IsLastPage = true;
        }
        /// <summary>
        /// Active sort column code: 0 sale price, 1 member price, 2 purchase price, 3 inventory;
        /// the default 0 selects sale price.
        /// </summary>
        private int SortName;

        /// <summary>
        /// Maps the active column's direction to the request's Sort value: true for Ascending,
        /// false for Descending, null for Default or an unknown code. Example: SortName 3 with
        /// InvQuantity Descending gives false.
        /// </summary>
        private bool? SortCale()
        {
            if (SortName == 0)
            {
                if (SalePrice == SortDirection.Descending)
                {
                    return false;
                }
                else if (SalePrice == SortDirection.Ascending)
                {
                    return true;
                }
                else
                    return null;
            }
            else if (SortName == 1)
            {
                if (VipPrice == SortDirection.Descending)
                {
                    return false;
                }
                else if (VipPrice == SortDirection.Ascending)
                {
                    return true;
                }
                else
                    return null;
            }
            else if (SortName == 3)
            {
                if (InvQuantity == SortDirection.Descending)
                {
                    return false;
                }
                else if (InvQuantity == SortDirection.Ascending)
                {
                    return true;
                }
                else
                    return null;
            }
            else if (SortName == 2)
            {
                if (PurPrice == SortDirection.Descending)
                {
                    return false;
                }
                else if (PurPrice == SortDirection.Ascending)
                {
                    return true;
                }
                else
                    return null;
            }
            return null;
        }

        /// <summary>
        /// Builds the two-level category tree from the flat category list. Roots are items with
        /// ParentId 0 and PcLevel 1. Children are found by matching ParentId against the parsed
        /// root id. The catch-all root is prepended.
        /// </summary>
        public List<CategoryNode> InitializeTheSimulatedData()
        {
            //获取一级分类
            var productRes = _productCategoryService.GetAllCategoryItemsByTenanId(0);
            // Sorted by ShowNumber first, so both roots and children keep that display order.
            productRes = productRes.OrderBy(c => c.ShowNumber).ToList();
            // Root items must also have PcLevel 1, which the loop below checks.
            var oneLevelData = productRes.Where(t => t.ParentId == 0);
            List<CategoryNode> categories = new List<CategoryNode>();
            // The catch-all root has a null NodeId, which RequestProducts turns into typeId 0;
            // Init renames it to Strings.All.
            categories.Add(new CategoryNode
            {
                NodeName = "全部",
                NodeId = null,
                ChildNodes = null,
            });
            foreach (var item in oneLevelData)
            {
                // Ids are stored as strings and parsed with long.Parse, which throws on
                // non-numeric text.
                if (item.PcLevel == 1)
                {
                    // ChildNodes starts empty, so a root without children gets an empty list
                    // rather than null.
                    var node = new CategoryNode
                    {
                        ChildNodes = new List<CategoryNode>(),
                        NodeId = long.Parse(item.Id),
                        NodeName = item.PcName,
                    };
                    var childrenNode = productRes.Where(t => t.ParentId == long.Parse(item.Id));
                    // The child 全部 entry with NodeId 0 is added only when real children exist, and
                    // it becomes the default child selection.
                    if (childrenNode.Count() > 0)
                    {
                        node.ChildNodes.Add(new CategoryNode
                        {
                            NodeName = "全部",
                            NodeId = 0,
                            ChildNodes = null,
                        });
                        foreach (var child in childrenNode)
                        {
                            node.ChildNodes.Add(new CategoryNode
                            {
                                NodeId = long.Parse(child.Id),
                                NodeName = child.PcName,
                            });
                        }
                    }
                    categories.Add(node);
                }
            }
            return categories;
        }

        /// <summary>
        /// Shared NLog logger; used for errors caught in EnterClickMethod.
        /// </summary>
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        #region 搜索
        /// <summary>
        /// The text sent with queries. It is separate from the box so that typed text, Enter
        /// handling and resets decide what the next query filters by.
        /// </summary>
        private string _searchingText;

        #endregion
        #region 指令 


        #endregion
        /// <summary>
        /// Closing is always allowed; the other dialog callbacks below do nothing.
        /// </summary>
        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
        }
        //全选状态
        private void SelectedAll(bool isSelected)
        {
            // After a quiet clear (shouldClear false), rows are left alone and the flag is
            // re-armed for the next change.
            if (!shouldClear)
            {
                //全选改变渲染
                shouldClear = true;
            }
            else
            {
                // Turning select-all off unchecks rows only when every row is checked; if any row
                // is already unchecked, rows and selection stay as they are.
                if (!isSelected && ProductSource.All(t => t.IsSelected))
                {
                    foreach (var item in ProductSource)
                    {
                        item.IsSelected = isSelected;
                        var model = SelectedSource.FirstOrDefault(t => t.Id == item.Id);
                        //去所有选择
                        if (isSelected && model == null)
                            SelectedSource.Add(item);
                    }
                    SelectedSource.Clear();
                }
                else
                {
                    // Checks every row and adds those not already selected, matching by Id.
                    // Example: 20 rows with 3 selected gives 17 additions and a count of 20.
                    if (isSelected)
                    {
                        foreach (var item in ProductSource)
                        {
                            item.IsSelected = isSelected;
                            var model = SelectedSource.FirstOrDefault(t => t.Id == item.Id);
                            //选择全部
                            if (isSelected && model == null)
                                SelectedSource.Add(item);
                        }
                    }
                }
                // Recomputed after either branch so the displayed count follows the rows.
                SetSelectedCount();
            }
        }

        /// <summary>
        /// Counts only entries whose IsSelected is still true, so a stale entry with its flag
        /// cleared is not counted.
        /// </summary>
        public void SetSelectedCount()
        {
            SelectedCount = SelectedSource.Count(o => o.IsSelected);
        }
    }
}
