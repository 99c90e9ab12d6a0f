/*
 * Backs a screen for adding many products at once. While the view is navigated to, each scanned
 * barcode becomes a row, filled from a cloud goods lookup, the default category and a matching
 * unit. Rows live in two collections: OriginProductSouce holds the full working list, and
 * ProductSource is what the grid shows, rebuilt from it when searching. Unit, category and image
 * pickers are opened through region navigation or dialogs and write back into
 * SelectedProductSource through callbacks. Checked rows are validated and sent in one batch
 * request; rows the server accepts are removed and stored locally. The whole list can also be
 * parked as a JSON order through IProductOrderService and retrieved later, with OrderName
 * switching the order button between parking and retrieving.
 */
using Cashier.Common.Toast;
using Infrastructure;
using Infrastructure.DTO.OSS;
using Infrastructure.DTO.Product;
using Product.Model.Stock;
using Infrastructure.Enums;
using Infrastructure.Interfaces;
using Microsoft.Win32;
using Newtonsoft.Json;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Product.Controls.Controls;
using Product.Core;
using Product.Core.Events;
using Product.Core.Interfaces;
using Cashier.Main.Models;
using Product.Model;
using Product.Model.Product;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.Common.Config;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Interface;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Microsoft.Win32;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Model.Response;
using Product.Core.Interfaces;
using Product.Model;
using Product.Controls.Controls;
using Infrastructure.Product;
using Cashier.Main.Models;
using Infrastructure.Enums;
using NLog.Filters;
using Mapster;
using Infrastructure.Interfaces;

namespace Product.Main.ViewModel
{
    public class BatchAddProductViewModel : ProductBaseViewModel, INavigationAware
    {
        private readonly IEventAggregator _eventAggregator;

        private readonly INavRegionManager _navRegionManager;

        private readonly IRegionManager _regionManager;

        public IRegionManager TRegionManager => _regionManager;

        private readonly ILeftNavigation _leftNavigation;

        private readonly IProductAdd _productAddService;

        private readonly IProductService _productService;

        private readonly IProductOrderService _productOrderService;

        private readonly IDialogService _dialogService;

        private readonly IProductCategoryService _productCategoryService;

        /// <summary>
        /// Loaded in OnNavigatedTo. QueryProduct refuses to add any row while this is null, and
        /// every scanned row takes its category name and id from it.
        /// </summary>
        private ProductCategory DefultCategory;

        /// <summary>
        /// True while search mode is open. In that mode OnScanBarCode puts a scanned code into the
        /// search box instead of adding a row, and skips the 200-row cap.
        /// </summary>
        private bool IsOpenSelected;

        private readonly ILsLogger _logger;
        private readonly IOssService _ossService;

        /// <summary>
        /// Callback handed to the image-library view in OnCallback. OnNavigatedTo sets it to
        /// OnImageSelected, so it is null before the first navigation.
        /// </summary>
        private Action<string, object> imgAction;

        private bool isGetOrder;

        /// <summary>
        /// Placeholder image shown while the grid is empty. OpenSearch, CloseSearch and the
        /// SearchBarText setter swap it and NullProductText together.
        /// </summary>
        private string nullProductImage = "pack://application:,,,/Cashier;component/Images/Goods/scanDefult@2x.png";
        public bool IsGetOrder
        {
            get => isGetOrder;
            set
            {
                if (isGetOrder == value)
                    return;
                isGetOrder = value;
                this.OnPropertyChanged(nameof(IsGetOrder));
            }
        }

        public string NullProductImage
        {
            get => nullProductImage;
            set
            {
                if (string.Equals(nullProductImage, value, StringComparison.Ordinal))
                    return;
                nullProductImage = value;
                this.OnPropertyChanged(nameof(NullProductImage));
            }
        }

        private string nullProductText = Shared.Language.Strings.Strings.BatchAddProTip2;
        public string NullProductText
        {
            get => nullProductText;
            set
            {
                if (string.Equals(nullProductText, value, StringComparison.Ordinal))
                    return;
                nullProductText = value;
                this.OnPropertyChanged(nameof(NullProductText));
            }
        }

        private ObservableCollection<BetchAddProductModel> productSource = new ObservableCollection<BetchAddProductModel>();
        /// <summary>
        /// Holds the rows the grid displays. While searching it is a filtered subset of
        /// OriginProductSouce, holding the same row objects rather than copies.
        /// </summary>
        public ObservableCollection<BetchAddProductModel> ProductSource
        {
            get => productSource;
            set
            {
                // The setter runs only when the whole collection is replaced. Adding or removing
                // rows does not reach it, so IsGetOrder reflects emptiness only at assignment.
                if (object.Equals(productSource, value))
                    return;
                this.SetProperty(ref productSource, value, ("ProductSource"));
                IsGetOrder = ProductSource.Count == 0;
                // OrderCommand builds a new DelegateCommand on every read, so raising its change
                // makes bindings fetch a fresh command.
                this.OnPropertyChanged(nameof(OrderCommand));
            }
        }

        /// <summary>
        /// Full working list. Every add and remove is applied here as well as to ProductSource;
        /// SearchMethod rebuilds the view from it, and submission, parking and the 200-row cap all
        /// read this list rather than the filtered view.
        /// </summary>
        public ObservableCollection<BetchAddProductModel> OriginProductSouce = new ObservableCollection<BetchAddProductModel>();

        private BetchAddProductModel betchAddProductModel;
        public BetchAddProductModel SelectedProductSource
        {
            get => betchAddProductModel;
            // Besides storing the selection, the setter flags the previous row with
            // IsShowNullString and moves HideBorder to the row just above the new one. For
            // example, selecting the row at index 3 clears whichever row had HideBorder and sets
            // it on index 2. Index 0, or a row not in ProductSource (index -1), hides no border.
            set
            {
                if (object.Equals(betchAddProductModel, value))
                    return;
                if (betchAddProductModel != null)
                    betchAddProductModel.IsShowNullString = true;
                var previousHiddenRow = ProductSource.FirstOrDefault(t => t.HideBorder);
                if (previousHiddenRow != null)
                    previousHiddenRow.HideBorder = false;
                int index = ProductSource.IndexOf(value);
                if (index > 0)
                    ProductSource[index - 1].HideBorder = true;
                betchAddProductModel = value;
                this.OnPropertyChanged(nameof(SelectedProductSource));
            }
        }

        private int count;
        /// <summary>
        /// Mirrors OriginProductSouce.Count; CaleOrderAndCount is where it is assigned.
        /// </summary>
        public int Count
        {
            get => count;
            set
            {
                if (count == value)
                    return;
                count = value;
                this.OnPropertyChanged(nameof(OrderCommand));
                this.OnPropertyChanged(nameof(Count));
            }
        }

        private bool isAllSelected;

        public bool IsAllSelected
        {
            get => isAllSelected;
            set
            {
                if (isAllSelected == value)
                    return;
                isAllSelected = value;
                this.OnPropertyChanged(nameof(IsAllSelected));
            }
        }

        /// <summary>
        /// Built once by InitData from the unit service; Units points at this same list, so the
        /// IsSelected flags UnitEditMethod sets live on these shared objects.
        /// </summary>
        private List<ProductUnitModel> allUnits;
        private List<ProductUnitModel> _units;
        public List<ProductUnitModel> Units
        {
            get => _units;
            set
            {
                if (object.Equals(_units, value))
                    return;
                this.SetProperty(ref _units, value, ("Units"));
            }
        }

        /// <summary>
        /// Last unit picked or looked up. It is shared by all rows: QueryProduct overwrites it on
        /// each scan and OnUnitSelected on each pick, and UnitEditMethod uses it to preselect a
        /// unit.
        /// </summary>
        private ProductUnitModel _unit;
        public ProductUnitModel Unit
        {
            get => _unit;
            set
            {
                if (object.Equals(_unit, value))
                    return;
                this.SetProperty(ref _unit, value, ("Unit"));
            }
        }

        private ICommand unitEditCommand;
        public ICommand UnitEditCommand
        {
            get => unitEditCommand;
            set
            {
                if (object.Equals(unitEditCommand, value))
                    return;
                unitEditCommand = value;
                this.OnPropertyChanged(nameof(UnitEditCommand));
            }
        }

        private ICommand typeEditCommand;
        public ICommand TypeEditCommand
        {
            get => typeEditCommand;
            set
            {
                if (object.Equals(typeEditCommand, value))
                    return;
                typeEditCommand = value;
                this.OnPropertyChanged(nameof(TypeEditCommand));
            }
        }

        private ICommand delectCommand;
        public ICommand DelectCommand
        {
            get => delectCommand;
            set
            {
                if (object.Equals(delectCommand, value))
                    return;
                delectCommand = value;
                this.OnPropertyChanged(nameof(DelectCommand));
            }
        }

        private ICommand imageCommand;
        public ICommand ImageCommand
        {
            get => imageCommand;
            set
            {
                if (object.Equals(imageCommand, value))
                    return;
                imageCommand = value;
                this.OnPropertyChanged(nameof(ImageCommand));
            }
        }

        private ICommand selectCommand;
        public ICommand SelectCommand
        {
            get => selectCommand;
            set
            {
                if (object.Equals(selectCommand, value))
                    return;
                selectCommand = value;
                this.OnPropertyChanged(nameof(SelectCommand));
            }
        }

        private ICommand delectSelectedCommand;
        public ICommand DelectSelectedCommand
        {
            get => delectSelectedCommand;
            set
            {
                if (object.Equals(delectSelectedCommand, value))
                    return;
                delectSelectedCommand = value;
                this.OnPropertyChanged(nameof(DelectSelectedCommand));
            }
        }

        private ICommand searchCommand;
        public ICommand SearchCommand
        {
            get => searchCommand;
            set
            {
                if (object.Equals(searchCommand, value))
                    return;
                searchCommand = value;
                this.OnPropertyChanged(nameof(SearchCommand));
            }
        }

        private ICommand allCheckedCommand;
        public ICommand AllCheckedCommand
        {
            get => allCheckedCommand;
            set
            {
                if (object.Equals(allCheckedCommand, value))
                    return;
                allCheckedCommand = value;
                this.OnPropertyChanged(nameof(AllCheckedCommand));
            }
        }

        private ICommand clearTextCommand;
        public ICommand ClearTextCommand
        {
            get => clearTextCommand;
            set
            {
                if (object.Equals(clearTextCommand, value))
                    return;
                clearTextCommand = value;
                this.OnPropertyChanged(nameof(ClearTextCommand));
            }
        }

        private ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get => cancelCommand;
            set
            {
                if (object.Equals(cancelCommand, value))
                    return;
                cancelCommand = value;
                this.OnPropertyChanged(nameof(CancelCommand));
            }
        }

        /// <summary>
        /// Commands are wired first. InitData must stay after the assignments because it calls
        /// _productAddService.
        /// </summary>
        public BatchAddProductViewModel(INavRegionManager navRegionManager,
            IRegionManager regionManager, IEventAggregator eventAggregator, ILeftNavigation leftNavigation,
            IProductAdd productAdd, IProductService productService, IProductOrderService productOrderService,
            IDialogService dialogService, IProductCategoryService productCategoryService, ILsLogger logger, IOssService ossService)
        {
            UnitEditCommand = new DelegateCommand<object>(UnitEditMethod);
            TypeEditCommand = new DelegateCommand<object>(TypeEditMethod);
            DelectCommand = new DelegateCommand<object>(DelectMethod);
            ImageCommand = new DelegateCommand<object>(ImageMethod);
            SelectCommand = new DelegateCommand<object>(SelectMethod);
            DelectSelectedCommand = new DelegateCommand(DelectSelectedMethod);
            CancelCommand = new DelegateCommand(CancelMethod);
            SearchCommand = new DelegateCommand(SearchMethod);
            AllCheckedCommand = new DelegateCommand(AllCheckedMethod);
            ClearTextCommand = new DelegateCommand(ClearTextMethod);
            _navRegionManager = navRegionManager;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _leftNavigation = leftNavigation;
            _productAddService = productAdd;
            _productService = productService;
            _productOrderService = productOrderService;
            _dialogService = dialogService;
            _productCategoryService = productCategoryService;
            _logger = logger;
            _ossService = ossService;
            InitData();
        }

        /// <summary>
        /// Callback from UnitSelectView. Anything other than a ProductUnitModel is ignored. A unit
        /// model is stored as Unit, and its UnitName is copied to the row held in
        /// SelectedProductSource.
        /// </summary>
        private void OnUnitSelected(object parameter)
        {
            if (parameter is ProductUnitModel model)
            {
                Unit = model;
                SelectedProductSource.Unit = model.UnitName;
            }
        }

        /// <summary>
        /// Callback from SelectedTypeView. A CoolType sets the selected row's category name and its
        /// category id, converted with ToLong; any other parameter is ignored.
        /// </summary>
        private void OnTypeSelected(object parameter)
        {
            if (parameter is CoolType model)
            {
                SelectedProductSource.Type = model.Name;
                SelectedProductSource.CategoryId = model.Id.ToLong();
            }
        }

        /// <summary>
        /// Deletes every checked row from both collections. A confirmation dialog appears only when
        /// more than one row is checked. With one or zero checked, rows are removed at once; zero
        /// removes nothing but still recomputes the count, order mode and select-all state.
        /// </summary>
        private void DelectSelectedMethod()
        {
            int count = ProductSource.Where(t => t.IsSelected)?.Count() ?? 0;
            if (count > 1)
            {
                // Only a true result counts as confirmation; false or null from the dialog leaves
                // every row in place.
                if (ShowTip(Shared.Language.Strings.Strings.Common_ConfirmDeleteAsk, Shared.Language.Strings.Strings.Common_ConfirmDelete, string.Format(Shared.Language.Strings.Strings.ProductListFromat4, count), Shared.Language.Strings.Strings.吗, Shared.Language.Strings.Strings.Common_ConfirmDelete) == true)
                {
                    ProductSource.RemoveAll(t => t.IsSelected);
                    OriginProductSouce.RemoveAll(t => t.IsSelected);
                    CaleOrderAndCount();
                    RefshSelectState();
                }
            }
            else
            {
                ProductSource.RemoveAll(t => t.IsSelected);
                OriginProductSouce.RemoveAll(t => t.IsSelected);
                CaleOrderAndCount();
                RefshSelectState();
            }
        }

        /// <summary>
        /// Builds a modal ShowMessageDialog with the third tip line forced visible. The default
        /// cancel text is replaced only when a non-empty cancelText is given. Returns the dialog's
        /// ShowDialog result, which callers compare with true.
        /// </summary>
        private bool? ShowTip(string customTitle, string tipText1, string tipText2, string tipText3, string confirmText, string cancelText = "")
        {
            ShowMessageDialog box = new ShowMessageDialog()
            {
                CustomTitle = customTitle,
                TipText1 = tipText1,
                TipText2 = tipText2,
                TipText3 = tipText3,
                TipTxt3TextVisVisibility = Visibility.Visible,
                ConfirmText = confirmText
            };
            if (!string.IsNullOrEmpty(cancelText))
                box.CancelText = cancelText;
            return box.ShowDialog();
        }
        /// <summary>
        /// Enters search mode. Repeated calls do nothing while IsOpenSelected is set. With text
        /// already in the box, the placeholder switches to the no-results image and text; with an
        /// empty box, both are cleared so no placeholder shows.
        /// </summary>
        public void OpenSearch()
        {
            if (IsOpenSelected)
                return;
            IsOpenSelected = true;
            if (!string.IsNullOrEmpty(SearchBarText))
            {
                NullProductImage = "pack://application:,,,/Cashier;component/Images/Product/noproduct.png";
                NullProductText = "暂无相关商品";
            }
            else
            {
                NullProductImage = null;
                NullProductText = null;
            }
        }

        /// <summary>
        /// Leaves search mode and restores the full list. SearchBarText is cleared while
        /// IsOpenSelected is still true, so its setter first nulls the placeholder; the two lines
        /// at the end then set the scan-prompt placeholder.
        /// </summary>
        public void CloseSearch()
        {
            SearchBarText = null;
            IsOpenSelected = false;
            ProductSource.Clear();
            // Copies every row from OriginProductSouce back into the view, in its current order,
            // undoing any filter.
            ProductSource.AddRange(OriginProductSouce);
            NullProductImage = "pack://application:,,,/Cashier;component/Images/Default/ScanProduct@2x.png";
            NullProductText = Shared.Language.Strings.Strings.BatchAddProTip2;
        }

        /// <summary>
        /// Handles leaving the screen. An empty list is cleared and the view closes at once. A
        /// non-empty list with no row marked IsError opens RegistrationView, and
        /// OnRegistrationCallback decides between parking and discarding. If any row is flagged
        /// from a failed submission, the list is discarded without asking. OrderName is reset to 1
        /// so the order button retrieves on the next visit.
        /// </summary>
        private void CancelMethod()
        {
            if (OriginProductSouce.Count > 0)
            {
                if (OriginProductSouce.All(t => t.IsError != Visibility.Visible))
                {
                    _dialogService.ShowDialog("RegistrationView", null, OnRegistrationCallback);
                }
                else
                {
                    ProductSource.Clear();
                    OriginProductSouce.Clear();
                    OrderName = 1;
                    _navRegionManager.CloseNavMaskHostRegion("MainSecondRegion", "BatchAddProductView", true);
                }
            }
            else
            {
                ProductSource.Clear();
                OriginProductSouce.Clear();
                OrderName = 1;
                _navRegionManager.CloseNavMaskHostRegion("MainSecondRegion", "BatchAddProductView", true);
            }
        }

        /// <summary>
        /// Rebuilds ProductSource from OriginProductSouce. An empty query copies every row.
        /// Otherwise a row is kept when its Name, BarCode or PyCode contains the query; PyCode is
        /// compared against the upper-cased query, so "ab" matches a PyCode containing "AB".
        /// string.Contains is ordinal and case-sensitive, and rows with an empty Name never match a
        /// non-empty query.
        /// </summary>
        private void SearchMethod()
        {
            ProductSource.Clear();
            foreach (var item in OriginProductSouce)
            {
                if (string.IsNullOrEmpty(SearchBarText))
                {
                    ProductSource.Add(item);
                }
                else if (!string.IsNullOrEmpty(item.Name))
                {
                    if (item.Name.Contains(SearchBarText))
                        ProductSource.Add(item);
                    else if (item.BarCode.Contains(SearchBarText))
                        ProductSource.Add(item);
                    else if (item.PyCode.Contains(SearchBarText.ToUpper()))
                        ProductSource.Add(item);
                }
            }
        }

        /// <summary>
        /// Copies the current IsAllSelected value onto every displayed row. Rows hidden by a search
        /// filter keep their own checked state. Does nothing when the view is empty.
        /// </summary>
        private void AllCheckedMethod()
        {
            if (!ProductSource.Any())
                return;
            foreach (var item in ProductSource)
            {
                item.IsSelected = IsAllSelected;
            }
            // Recomputes Count and OrderName; both depend on the list size, not on which rows are
            // checked.
            CaleOrderAndCount();
        }

        private void ClearTextMethod()
        {
            SearchBarText = null;
        }

        /// <summary>
        /// Sets IsAllSelected true only when the view has at least one row and every displayed row
        /// is checked. An empty view always yields false.
        /// </summary>
        private void RefshSelectState()
        {
            if (ProductSource.Any())
            {
                if (ProductSource.All(o => o.IsSelected))
                {
                    IsAllSelected = true;
                    return;
                }
            }
            IsAllSelected = false;
        }

        /// <summary>
        /// Opens the unit picker in MaskHost. First every shared unit model is unchecked, then the
        /// one whose Id equals Unit's Id is checked. The same list object and OnUnitSelected are
        /// passed as navigation parameters.
        /// </summary>
        private void UnitEditMethod(object parameter)
        {
            NavigationParameters keyValues = new NavigationParameters();
            if (Units.IsNotNullAndEmpty())
            {
                Units.ForEach(x =>
                {
                    x.IsSelected = false;
                });
            }
            if (Unit != null && Units.IsNotNullAndEmpty())
            {
                var model = Units.Where(x => x.Id == Unit.Id).FirstOrDefault();
                if (model != null)
                {
                    model.IsSelected = true;
                }
            }
            keyValues.Add("Units", Units);
            keyValues.Add("callback", new Action<object>(OnUnitSelected));
            _navRegionManager.NavProductRegion("MaskHost", "单位选择", "UnitSelectView", "", "", keyValues);
        }

        /// <summary>
        /// Opens the category picker in MaskHost; the chosen category comes back through
        /// OnTypeSelected.
        /// </summary>
        private void TypeEditMethod(object parameter)
        {
            NavigationParameters keyValues = new NavigationParameters();
            keyValues.Add("callback", new Action<object>(OnTypeSelected));
            _navRegionManager.NavProductRegion("MaskHost", "分类选择", "SelectedTypeView", "", "", keyValues);
        }

        /// <summary>
        /// The command parameter must be a row model, because the cast throws for any other type.
        /// The row is removed from both collections, then count and order mode are recomputed.
        /// </summary>
        private void DelectMethod(object parameter)
        {
            ProductSource.Remove((BetchAddProductModel)parameter);
            OriginProductSouce.Remove((BetchAddProductModel)parameter);
            CaleOrderAndCount();
        }

        /// <summary>
        /// Selects the clicked row first, because every image callback writes to
        /// SelectedProductSource. The row's current image is passed to AddImageView, and OnCallback
        /// handles the button the user chose.
        /// </summary>
        private void ImageMethod(object parameter)
        {
            var item = (BetchAddProductModel)parameter;
            SelectedProductSource = item;
            DialogParameters keys = new DialogParameters();
            keys.Add("Image", item.GoodsBitmapImage);
            _dialogService.ShowDialog("AddImageView", keys, OnCallback);
        }

        /// <summary>
        /// Maps the AddImageView result: Cancel does nothing; OK opens the image-library view with
        /// ImgAction and the product name; No opens a file picker and uploads the chosen file; any
        /// other result clears the row's image.
        /// </summary>
        private async void OnCallback(IDialogResult result)
        {
            if (result.Result == ButtonResult.Cancel)
            {
                return;
            }
            else if (result.Result == ButtonResult.OK)
            {
                NavigationParameters keyValues = new NavigationParameters();
                keyValues.Add("Action", ImgAction);
                keyValues.Add("Name", SelectedProductSource.Name);
                _navRegionManager.NavProductRegion("MaskHost", "智能配图", "SelectImageView", "", "", keyValues);
            }
            else if (result.Result == ButtonResult.No)
            {
                // Limits the picker to jpg, jpeg and png files.
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    Filter = "图像文件(*.jpg;*.jpeg;*.png;)|*.jpg;*.jpeg;*.png;"
                };
                if (openFileDialog.ShowDialog() == true)
                {
                    LoadingWindowHelper.ShowLoading("图片上传中");
                    // UploadImage catches its own exceptions and returns an empty string on
                    // failure, so the failure toast below covers every error, and the loading
                    // window closes either way.
                    var url = await UploadImage(openFileDialog.FileName);
                    if (!string.IsNullOrEmpty(url))
                    {
                        SelectedProductSource.GoodsBitmapImage = ResourceUtil.BuildOssmapImageUrl(url, true);
                    }
                    else
                    {
                        Toast.ShowTwo("图片上传失败", MessageBoxImage.None);
                    }
                    LoadingWindowHelper.CloseLoading();
                }
            }
            else
            {
                SelectedProductSource.GoodsBitmapImage = null;
            }
        }

        /// <summary>
        /// Builds the OSS request from app config, OEM parameters and the logged-in user's ids and
        /// tokens, then uploads the local file. The path returned by the service is joined to
        /// ImageOSSPath to form the URL. Any exception is swallowed and returns an empty string,
        /// which the caller treats as a failed upload.
        /// </summary>
        private async Task<string> UploadImage(string ImageUri)
        {
            try
            {
                var configInfo = new OssRequestContext()
                {
                    OssHost = ApplicationConfig.CoreAddress,
                    Endpoint = OemParameters.Endpoint,
                    Bucket = OemParameters.Instance.ImageBucket,
                    Code = "B000000001",
                    UserId = Global.UserInfo.userId,
                    PosNo = Global.UserInfo.user_info.posNo,
                    Authorization = Global.UserInfo.loginToken,
                    PosToken = PosInfo.PosToken
                };
                var model = await _ossService.UploadImageAsync(configInfo, ImageUri);
                return UrlHelper.CreateUrl(OemParameters.Instance.ImageOSSPath, model);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Private, but raises change notification like the public properties; it is handed to the
        /// image-library view as its "Action" parameter.
        /// </summary>
        private Action<string, object> ImgAction
        {
            get => imgAction;
            set
            {
                if (object.Equals(imgAction, value))
                    return;
                imgAction = value;
                this.OnPropertyChanged(nameof(ImgAction));
            }
        }

        /// <summary>
        /// Callback from SelectImageView. Only op "SELECTED" with an ImageLibModel that has a
        /// non-empty Url changes the image. Any op, including an unknown one, closes the view.
        /// </summary>
        private void OnImageSelected(string op, object parameter)
        {
            if (op == "SELECTED")
            {
                if (parameter is ImageLibModel model)
                {
                    if (!string.IsNullOrEmpty(model.Url))
                        SelectedProductSource.GoodsBitmapImage = ResourceUtil.BuildOssmapImageUrl(model.Url, true);
                }
            }
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "SelectImageView", true);
        }

        /// <summary>
        /// Each row's checkbox triggers this so the header checkbox follows the rows.
        /// </summary>
        private void SelectMethod(object parameter)
        {
            RefshSelectState();
        }

        /// <summary>
        /// Loads units from the service, called with -1, and maps each one to a ProductUnitModel
        /// holding its id, name and type. The list becomes both allUnits and Units.
        /// </summary>
        private void InitData()
        {
            List<PosProductUnit> units = _productAddService.GetProductUnits(-1);
            allUnits = new List<ProductUnitModel>();
            foreach (var unit in units)
            {
                ProductUnitModel model = new ProductUnitModel();
                model.Id = unit.Id;
                model.UnitName = unit.PuName;
                model.UnitType = unit.Type;
                allUnits.Add(model);
            }
            Units = allUnits;
        }

        private string searchBarText;
        /// <summary>
        /// Setting the text does not filter; SearchCommand does. In search mode the setter only
        /// swaps the placeholder, in the same way as OpenSearch, so a barcode scanned in search
        /// mode updates the placeholder without filtering the list.
        /// </summary>
        public string SearchBarText
        {
            get => searchBarText;
            set
            {
                if (string.Equals(searchBarText, value, StringComparison.Ordinal))
                    return;
                searchBarText = value;
                this.OnPropertyChanged(nameof(SearchBarText));
                if (IsOpenSelected)
                {
                    if (!string.IsNullOrEmpty(SearchBarText))
                    {
                        NullProductImage = "pack://application:,,,/Cashier;component/Images/Product/noproduct.png";
                        NullProductText = "暂无相关商品";
                    }
                    else
                    {
                        NullProductImage = null;
                        NullProductText = null;
                    }
                }
            }
        }

        private DelegateCommandAsync addBatchProduct;
        /// <summary>
        /// Created on first read and cached, so bindings always get the same command instance.
        /// </summary>
        public ICommand AddBatchProduct => addBatchProduct ?? (addBatchProduct = new DelegateCommandAsync(this.PerformAddBatchProduct));

        /// <summary>
        /// Submits checked rows. It takes them from OriginProductSouce, so rows hidden by a search
        /// are sent too. Each row's Guid Id travels with it so the response can be matched back. On
        /// success, failed ids mark their rows IsError, and accepted rows leave both lists and are
        /// stored locally through BatchInsert. The list-refresh event is then published. On
        /// failure, the response message is shown and nothing changes.
        /// </summary>
        private async Task PerformAddBatchProduct()
        {
            if (!VerifyParams())
                return;
            var selectedProducts = OriginProductSouce.Where(p => p.IsSelected).ToList();
            if (!selectedProducts.Any())
            {
                Toast.ShowTwo("请选择要添加的商品", MessageBoxImage.None);
                return;
            }
            OpenProductCommonAddReq request = new OpenProductCommonAddReq();
            request.ProductCommonAddBatchDtos = selectedProducts.Select(item => new ProductCommonAddBatch()
            {
                Id = item.Id,
                BarCode = item.BarCode,
                CategoryId = item.CategoryId,
                CoverImageAddress = item.GoodsBitmapImage,
                PName = item.Name,
                SalePrice = item.Price.ToDecimal(),
                UnitId = item.UnitId
            })?.ToList();
            LoadingWindowHelper.ShowLoading("");
            ProductResBase<ProductCommonAddBatchResp> response = await _productAddService.BatchProduct(request);
            // The loading window is closed before the response is read, so the toasts below are
            // not hidden behind it.
            LoadingWindowHelper.CloseLoading();
            if (response.Success)
            {
                if (response.Data.addProductResultBean != null)
                {
                    foreach (var item in response.Data.addProductResultBean.FailIdList)
                    {
                        if (item == null)
                            continue;
                        // Ids are matched against Guid.ToString(), the lower-case hyphenated form,
                        // with an ordinal Equals. A returned id in any other form matches no row.
                        var model = OriginProductSouce.FirstOrDefault(t => t.Id.ToString().Equals(item));
                        if (model != null)
                        {
                            model.IsError = Visibility.Visible;
                        }
                    }
                }

                if (response.Data.productAddBatchDataRespList != null)
                {
                    ObservableCollection<BetchAddProductModel> models = new ObservableCollection<BetchAddProductModel>();

                    foreach (var item in response.Data.productAddBatchDataRespList)
                    {
                        // Each accepted row is moved out of both collections into models, which
                        // BatchInsert receives together with the server's data list.
                        var model = OriginProductSouce.FirstOrDefault(t => t.Id.ToString().Equals(item.id));
                        OriginProductSouce.Remove(model);
                        ProductSource.Remove(model);
                        models.Add(model);
                    }
                    _productAddService.BatchInsert(models, response.Data.productAddBatchDataRespList);
                }
                // When rows remain, the toast reports the success count, plus the failure count
                // when FailIdList is non-empty. A null success list counts as 0.
                if (OriginProductSouce.Count > 0)
                {
                    if (response.Data.addProductResultBean != null && response.Data.addProductResultBean.FailIdList.Count() > 0)
                    {
                        Toast.Show(Shared.Language.Strings.Strings.AddProductToast3 + (response.Data.productAddBatchDataRespList?.Count ?? 0) + Shared.Language.Strings.Strings.件商品 + Shared.Language.Strings.Strings.失败 + response.Data.addProductResultBean.FailIdList.Count() + Shared.Language.Strings.Strings.件商品, MessageBoxImage.None);
                    }
                    else
                    {
                        Toast.Show(Shared.Language.Strings.Strings.AddProductToast3 + (response.Data.productAddBatchDataRespList?.Count ?? 0) + Shared.Language.Strings.Strings.件商品, MessageBoxImage.None);
                    }
                }
                else
                {
                    // Every row was accepted, so OriginProductSouce is empty and CancelMethod
                    // clears and closes the view without the parking dialog.
                    CancelMethod();
                    Toast.Show(Shared.Language.Strings.Strings.已批量新增 + (response.Data.productAddBatchDataRespList?.Count ?? 0) + Shared.Language.Strings.Strings.个商品, MessageBoxImage.None);
                }
                _eventAggregator.GetEvent<RefreshProductListEvent>().Publish(true);
            }
            else
            {
                Toast.ShowTwo(response.Message, MessageBoxImage.None);
            }
        }

        /// <summary>
        /// Runs the checks in order, and the first failure shows its toast and returns false. An
        /// empty list fails first; after that only checked rows are checked: there must be one, and
        /// each needs a name, barcode and price. Barcode length must be 7 to 15 inclusive, so 6 or
        /// 16 characters fail while 7 and 15 pass.
        /// </summary>
        private bool VerifyParams()
        {
            if (OriginProductSouce.Count == 0)
            {
                Toast.ShowTwo("新增商品不能为空", MessageBoxImage.None);
                return false;
            }
            var model = OriginProductSouce.Where(t => t.IsSelected).ToList();
            if (model.Count() == 0)
            {
                Toast.ShowTwo("请选择要添加的商品", MessageBoxImage.None);
                return false;
            }
            if (model.Any(t => string.IsNullOrEmpty(t.Name)))
            {
                Toast.ShowTwo("请补充商品信息", MessageBoxImage.None);
                return false;
            }
            if (model.Any(t => string.IsNullOrEmpty(t.BarCode)))
            {
                Toast.ShowTwo("请补充商品信息", MessageBoxImage.None);
                return false;
            }
            if (model.Any(t => string.IsNullOrEmpty(t.Price)))
            {
                Toast.ShowTwo("请补充商品信息", MessageBoxImage.None);
                return false;
            }
            if (model.Any(t => t.BarCode == null || t.BarCode.Length < 7 || t.BarCode.Length > 15))
            {
                Toast.ShowTwo("条形码长度只能为7-15位", MessageBoxImage.None);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Handles ScanBarCodeEvent, subscribed only while the view is navigated to. Outside search
        /// mode, a list already holding 200 rows blocks the next scan. In search mode the code only
        /// becomes the search text. Scans are ignored unless the Goods menu is selected. Empty
        /// codes, codes already stored as products, and codes already in the list are rejected
        /// before the cloud lookup.
        /// </summary>
        private void OnScanBarCode(string barcode)
        {
            if (!IsOpenSelected && OriginProductSouce.Count >= 200)
            {
                Toast.ShowTwo("只允许一次添加200条商品", MessageBoxImage.None);
                return;
            }
            if (IsOpenSelected)
            {
                // Assigns only when the text differs, so rescanning the same code does not
                // re-raise SearchBarText.
                if (SearchBarText == null || !SearchBarText.Equals(barcode))
                {
                    SearchBarText = barcode;
                }
                return;
            }
            if (_leftNavigation.GetSelectMenu() != Cashier.Common.Model.MenuType.Goods) return;
            try
            {
                if (string.IsNullOrEmpty(barcode)) return;
                //查询是否有条码重复的、重复则弹窗提示
                if (_productAddService.ExistBarCode(barcode))
                {
                    Toast.ShowTwo("商品已创建请勿重复添加", MessageBoxImage.None);
                    return;
                }
                // Ordinal, case-sensitive comparison against every row in the full list, including
                // rows hidden by a search.
                if (OriginProductSouce.FirstOrDefault(t => t.BarCode.Equals(barcode)) != null)
                {
                    Toast.ShowTwo("列表已存在该商品", MessageBoxImage.None);
                    return;
                }
                // QueryProduct is async void and not awaited, so its exceptions never reach the
                // catch below; it catches and logs them itself.
                QueryProduct(barcode);
            }
            catch (Exception ex)
            {
                _logger.Error("批量新增商品异常" + ex);
            }
        }

        /// <summary>
        /// Adds one scanned row. Nothing is added without a default category. A successful cloud
        /// lookup fills name and price, with the price formatted to two decimals, so 3.5 becomes
        /// "3.50". Its unit name picks the matching unit, falling back to the unit named 个. A
        /// failed or empty lookup adds a row with only the barcode, the fallback unit and the
        /// default category. New rows are checked, get a fresh Guid, and go to index 0 of both
        /// lists.
        /// </summary>
        private async void QueryProduct(string code)
        {
            if (string.IsNullOrEmpty(code))
                return;
            if (DefultCategory == null)
            {
                Toast.ShowTwo("默认分类不存在请联系管理员", MessageBoxImage.None);
                return;
            }
            try
            {
                LoadingWindowHelper.ShowLoading("");
                var res = await _productService.QueryCloudGoodsInfo(code);
                if (res.success && res.ObjData != null)
                {
                    Unit = Units.FirstOrDefault(t => t.UnitName == res.ObjData.unit);
                    if (Unit == null)
                    {
                        Unit = Units.FirstOrDefault(t => t.UnitName == "个");
                    }
                    BetchAddProductModel model = new BetchAddProductModel()
                    {
                        Id = Guid.NewGuid(),
                        IsSelected = true,
                        BarCode = code,
                        Name = res.ObjData?.name,
                        Price = res.ObjData?.price.HasValue == true ? res.ObjData.price.Value.ToString("F2") : null,
                        Unit = Unit.UnitName,
                        UnitId = Unit.Id,
                        Type = DefultCategory.PcName,
                        CategoryId = DefultCategory.Id.ToLong()
                    };
                    ProductSource.Insert(0, model);
                    OriginProductSouce.Insert(0, model);
                }
                else
                {
                    Unit = Units.FirstOrDefault(t => t.UnitName == "个");
                    BetchAddProductModel model = new BetchAddProductModel()
                    {
                        Id = Guid.NewGuid(),
                        IsSelected = true,
                        BarCode = code,
                        Unit = Unit.UnitName,
                        UnitId = Unit.Id,
                        Type = DefultCategory.PcName,
                        Price = null,
                        CategoryId = DefultCategory.Id.ToLong()
                    };
                    ProductSource.Insert(0, model);
                    OriginProductSouce.Insert(0, model);
                }
                CaleOrderAndCount();
                RefshSelectState();
                // Selects the new top row so the editing callbacks target it and the border logic
                // in SelectedProductSource is updated.
                SelectedProductSource = ProductSource.FirstOrDefault();
            }
            catch (Exception ex)
            {
                _logger.Error("批量新增商品异常" + ex);
            }
            finally
            {
                // Closing in finally hides the loading window on success, on failure and on an
                // early exception.
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// Returns a new command on each read; properties that affect the order button raise this
        /// name so bindings pick up a fresh instance.
        /// </summary>
        public DelegateCommand OrderCommand => new DelegateCommand(OrderMethod);

        private int orderName = 1;
        /// <summary>
        /// 0 means the order button parks the current list, and 1 means it retrieves a parked one.
        /// CaleOrderAndCount sets it from the list size; OnGetOrder and the discard paths also set
        /// it.
        /// </summary>
        public int OrderName
        {
            get => orderName;
            set
            {
                if (orderName == value)
                    return;
                orderName = value;
                this.OnPropertyChanged(nameof(OrderCommand));
                this.OnPropertyChanged(nameof(OrderName));
            }
        }

        private string orderNumb;
        /// <summary>
        /// Number of parked orders as text, shown as a badge while IsShowNumb is true; both are set
        /// by InitOrder.
        /// </summary>
        public string OrderNumb
        {
            get => orderNumb;
            set
            {
                if (string.Equals(orderNumb, value, StringComparison.Ordinal))
                    return;
                orderNumb = value;
                this.OnPropertyChanged(nameof(OrderNumb));
            }
        }

        private bool isShowNumb;
        public bool IsShowNumb
        {
            get => isShowNumb;
            set
            {
                if (isShowNumb == value)
                    return;
                isShowNumb = value;
                this.OnPropertyChanged(nameof(IsShowNumb));
            }
        }

        private List<BatchOrderBase<List<BetchAddProductModel>>> allOrder = new List<BatchOrderBase<List<BetchAddProductModel>>>();
        /// <summary>
        /// In-memory copy of the parked orders, rebuilt by InitOrder. It is cleared and refilled in
        /// place, so the setter's notifications do not fire then.
        /// </summary>
        public List<BatchOrderBase<List<BetchAddProductModel>>> AllOrder
        {
            get => allOrder;
            set
            {
                if (object.Equals(allOrder, value))
                    return;
                allOrder = value;
                this.OnPropertyChanged(nameof(OrderCommand));
                this.OnPropertyChanged(nameof(AllOrder));
            }
        }

        /// <summary>
        /// Reloads parked product orders from the order service. Each stored Value is JSON of a
        /// BatchOrderBase with its rows, and the store record's Id overrides the deserialized one
        /// so later pick-up and delete calls use the store's key. With no orders the badge is
        /// hidden.
        /// </summary>
        private void InitOrder()
        {
            AllOrder.Clear();
            List<ProductOrderDto> effectiveOrder = _productOrderService.GetAllOrder(OrderEnum.Product);
            if (effectiveOrder != null && effectiveOrder.Count > 0)
            {

                OrderNumb = effectiveOrder.Count().ToString();
                IsShowNumb = true;
                foreach (var item in effectiveOrder)
                {
                    BatchOrderBase<List<BetchAddProductModel>> Order = JsonConvert.DeserializeObject<BatchOrderBase<List<BetchAddProductModel>>>(item.Value);
                    Order.Id = item.Id;
                    AllOrder.Add(Order);
                }
            }
            else
            {
                IsShowNumb = false;
            }
        }

        /// <summary>
        /// With OrderName 0, the full list is serialized with the merchant name and current time,
        /// registered as a product order, and cleared, and the parked orders are reloaded. With
        /// OrderName 1, no parked order shows a toast; exactly one is retrieved directly; several
        /// open ProductGetOrderView. That view reports back through the static callbacks set in
        /// OnNavigatedTo.
        /// </summary>
        private void OrderMethod()
        {
            if (OrderName == 0)
            {
                BatchOrderBase<List<BetchAddProductModel>> order = new BatchOrderBase<List<BetchAddProductModel>>();
                order.CreateUserName = Global.UserInfo.merchantName;
                order.CreateDateTime = DateTime.Now;
                order.Data = OriginProductSouce.ToList();
                _productOrderService.Registration(OrderEnum.Product, JsonConvert.SerializeObject(order));
                ProductSource.Clear();
                OriginProductSouce.Clear();
                CaleOrderAndCount();
                InitOrder();
                OrderName = 1;
            }
            else
            {
                if (AllOrder.Count > 0)
                {
                    if (AllOrder.Count == 1)
                    {
                        OnGetOrder(AllOrder[0].Id);
                    }
                    else
                    {
                        List<ShowPosOrderItem> showPosOrders = new List<ShowPosOrderItem>();
                        foreach (var item in AllOrder)
                        {
                            ShowPosOrderItem posOrderItem = new ShowPosOrderItem();
                            posOrderItem.Id = item.Id;
                            posOrderItem.Date = item.CreateDateTime.ToString();
                            posOrderItem.Person = item.CreateUserName;
                            posOrderItem.TotalCount = item.Numb;
                            posOrderItem.TotalPrice = item.TotalPrice;
                            posOrderItem.OrderItems = new List<OrderItem>();
                            if (item.Data != null)
                            {
                                // The Select projection keeps one entry per row, so this is the
                                // full row count, capped at 4. The first three rows show a name
                                // and price, with placeholders when they are empty, and a fourth
                                // slot shows an ellipsis. For example, 10 rows give three items
                                // plus "..." and a TotalCount of 10. Orders with null Data are
                                // left out of the list.
                                int count = item.Data.Select(t => t.IsSelected).Count();
                                count = Math.Min(count, 4);
                                for (int i = 0; i < count; i++)
                                {
                                    var model = item.Data[i];
                                    if (i < 3)
                                    {
                                        string name = model.Name;
                                        if (string.IsNullOrEmpty(model.Name))
                                        {
                                            name = "暂无商品名称";
                                        }
                                        posOrderItem.OrderItems.Add(new OrderItem() { Name = name, Price = string.IsNullOrEmpty(model.Price) ? "--" : model.Price, PriceVisibility = Visibility.Visible, EllipsisVisibility = Visibility.Collapsed });
                                    }
                                    else
                                    {
                                        posOrderItem.OrderItems.Add(new OrderItem() { Name = "...", EllipsisVisibility = Visibility.Visible });
                                    }
                                }
                                posOrderItem.TotalCount = item.Data.Count;
                                showPosOrders.Add(posOrderItem);
                            }
                        }
                        NavigationParameters keyValues = new NavigationParameters();
                        keyValues.Add("Orders", showPosOrders);
                        _navRegionManager.NavProductRegion("MaskHost", "取单", "ProductGetOrderView", "", "", keyValues);
                    }
                }
                else
                {
                    Toast.ShowTwo("暂无可取单", MessageBoxImage.None);
                }
            }
        }

        /// <summary>
        /// Callback from ProductGetOrderView for deleting one parked order. PickUpOrder drops it
        /// from the store, and InitOrder refreshes the list and badge.
        /// </summary>
        private void OnDelectOrder(long orderId)
        {
            _productOrderService.PickUpOrder(orderId);
            InitOrder();
        }

        /// <summary>
        /// Callback for deleting every parked product order, followed by a reload.
        /// </summary>
        private void OnDelectAllOrder()
        {
            _productOrderService.ClearUpOrder(OrderEnum.Product);
            InitOrder();
        }

        /// <summary>
        /// Restores a parked order by appending its rows to both lists; rows already on screen
        /// stay. The add runs through the dispatcher at ContextIdle, so the loading window can
        /// appear first. The Completed handler then refreshes select-all state, count and order
        /// mode, and closes the loading window. PickUpOrder and InitOrder run before the queued
        /// add, which is why the order object is captured before the reload.
        /// </summary>
        private void OnGetOrder(long orderId)
        {
            OrderName = 0;
            var order = AllOrder.FirstOrDefault(t => t.Id == orderId);
            LoadingWindowHelper.ShowLoading("");
            try
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                {
                    foreach (var item in order.Data)
                    {
                        ProductSource.Add(item);
                        OriginProductSouce.Add(item);
                    }
                })).Completed += (sender, e) =>
                {
                    RefshSelectState();
                    CaleOrderAndCount();
                    LoadingWindowHelper.CloseLoading();
                };
                _productOrderService.PickUpOrder(orderId);
                InitOrder();
            }
            catch (Exception ex)
            {
                _logger.Error("批量新增商品异常" + ex);
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// Result of the RegistrationView dialog shown by CancelMethod. OK runs OrderMethod, which
        /// parks the list when OrderName is 0, then closes the view. Cancel discards the list and
        /// closes it. Any other result leaves the view open with the rows intact.
        /// </summary>
        private void OnRegistrationCallback(IDialogResult result)
        {
            if (result.Result == ButtonResult.OK)
            {
                OrderMethod();
                _navRegionManager.CloseNavMaskHostRegion("MainSecondRegion", "BatchAddProductView", true);
            }
            else if (result.Result == ButtonResult.Cancel)
            {
                ProductSource.Clear();
                OriginProductSouce.Clear();
                OrderName = 1;
                _navRegionManager.CloseNavMaskHostRegion("MainSecondRegion", "BatchAddProductView", true);
            }
        }
        /// <summary>
        /// Keeps Count and the order button in step with the full list. For example, 3 rows give
        /// Count 3 and OrderName 0, so the button parks; an empty list gives OrderName 1, so it
        /// retrieves.
        /// </summary>
        private void CaleOrderAndCount()
        {
            Count = OriginProductSouce.Count;
            if (Count > 0)
            {
                OrderName = 0;
            }
            else
            {
                OrderName = 1;
            }
        }

        /// <summary>
        /// Must run before scanning or ordering works. It subscribes to scans and points the static
        /// callbacks on ProductGetOrderViewModel at this instance, so the instance navigated to
        /// most recently receives them. It then loads parked orders, sets the image callback, and
        /// maps the default category with Mapster's Adapt.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<ScanBarCodeEvent>().Subscribe(OnScanBarCode);
            ProductGetOrderViewModel.ResultCallback = OnGetOrder;
            ProductGetOrderViewModel.DelectCallback = OnDelectOrder;
            ProductGetOrderViewModel.DelectAll = OnDelectAllOrder;
            InitOrder();
            ImgAction = new Action<string, object>(OnImageSelected);
            DefultCategory = _productCategoryService.GetDefultCategoryItem(0).Adapt<ProductCategory>();
        }
        /// <summary>
        /// Returning true makes Prism reuse this instance on every navigation to the view, so rows
        /// and parked-order state survive between visits.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Unsubscribing stops scans from adding rows while another view is shown;
        /// GoodGetFocusEvent is then published to the rest of the app.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<ScanBarCodeEvent>().Unsubscribe(OnScanBarCode);
            _eventAggregator.GetEvent<GoodGetFocusEvent>().Publish();
        }
    }
}
