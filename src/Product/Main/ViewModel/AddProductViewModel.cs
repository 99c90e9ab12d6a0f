/*
 * Backs the add and edit product form: bindable fields for name, price, units, barcodes, tags,
 * tax, image and combo children, plus the commands behind them. OnNavigatedTo resets the form with
 * isloading set, loads units, reads the navigation parameters and, for an existing product, fills
 * every field through LoadData. Typing a name or entering a barcode queries the cloud goods
 * library and offers the matches in a mask region; the user's choice comes back through
 * FillProductInfo. Combo children live in DetailPosProductItems, edited directly or through a
 * picker page that works on S_-prefixed copies until confirmed. Save validates, uploads a local
 * image, builds the request, calls the service and stores the result locally.
 */
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.Common.Config;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Infrastructure;
using Infrastructure.DTO.Category;
using Infrastructure.DTO.OSS;
using Infrastructure.DTO.Paramter;
using Infrastructure.DTO.Product;
using Infrastructure.DTO.Response;
using Infrastructure.DTO.TaxCategories;
using Infrastructure.Enums;
using Infrastructure.Interfaces;
using Infrastructure.Product;
using Mapster;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Controls.Controls;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Detail.Model;
using Product.Infrastructure.Enums;
using Product.Infrastructure.Utils;
using Product.Main.Behavior;
using Product.Main.CommonHelper;
using Product.Main.Views;
using Product.Main.Views.MakeUp;
using Product.Model;
using Product.Model.Product;
using Product.Model.Request;
using Product.Model.Response;
using Shared.Language.Strings;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WPFLocalizeExtension.Engine;

namespace Product.Main.ViewModel
{
    public partial class AddProductViewModel : ProductBaseViewModel, INavigationAware
    {
        readonly INavRegionManager _navRegionManager;
        readonly IContainerProvider _containerProvider;
        private readonly IProductAdd _productAddService;
        private readonly IProductDetailInfoService _productDetailInfoService;
        private readonly IProductService _productService;
        private readonly IProductCategoryService _productCategoryService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IRegionManager _regionManager;
        /// <summary>
        /// One-shot switch read by ShowCloudProductList. Code that sets PName itself (barcode
        /// lookup, filling from a cloud product) clears it first, and the next PName change that
        /// reaches ShowCloudProductList sets it back to true and skips that one name search.
        /// </summary>
        private bool NeedSearchProductByName = true;
        /// <summary>
        /// Text of the last cloud name search. QueryCloudGoodsList sends it, the CloudProductView
        /// navigation passes it on, and SqlitString splits each result name around it.
        /// </summary>
        private string SearchName;
        /// <summary>
        /// Page size for the cloud name search only. The local product paging of the combo editor
        /// uses the separate pageSize further down.
        /// </summary>
        private int pagesize = 15;
        /// <summary>
        /// Paging cursor of the cloud name search. QueryCloudGoodsList resets it to null for a
        /// first page and, when more pages exist, sets it to the startId of the last returned item;
        /// it is handed to CloudProductView with the list.
        /// </summary>
        private Nullable<long> startId = null;
        private ObservableCollection<CloudProductModel> _productList = new ObservableCollection<CloudProductModel>();
        /// <summary>
        /// Set to true only for the moment LoadData assigns the stored name, so the PName setter
        /// does not start a cloud search for a product that is being edited.
        /// </summary>
        private bool isEditPage = false;

        private BitmapImage _countProductImage;
        /// <summary>
        /// Culture-specific picture chosen once by LoadCountProductImage in the constructor; a
        /// later change of the current culture does not reload it.
        /// </summary>
        public BitmapImage CountProductImage
        {
            get => _countProductImage;
            set
            {
                if (Equals(_countProductImage, value)) return;
                SetProperty(ref _countProductImage, value);
            }
        }

        /// <summary>
        /// Result list of the last cloud name search. QueryCloudGoodsList replaces it only when the
        /// service returned a slideList, so after a response without one the previous results
        /// remain.
        /// </summary>
        public ObservableCollection<CloudProductModel> ProductList
        {
            get => _productList;
            set
            {
                if (Equals(_productList, value)) return;
                _productList = value;
                OnPropertyChanged(nameof(ProductList));
            }
        }

        public IRegionManager TRegionManager => _regionManager;




        private readonly AddTypeHelper _addTypeHelper;

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Commands are created first because the barcode rows and views built later take
        /// AddBarCodeCmd and CreateBarCodeCmd from the properties InitCommand fills. Form fields
        /// are not reset here; that happens on every navigation in OnNavigatedTo.
        /// </summary>
        public AddProductViewModel(INavRegionManager navRegionManager, IContainerProvider containerProvider,
            IProductAdd productUnit, IProductDetailInfoService productDetailInfoService, IProductService productService,
           IProductCategoryService productCategoryService, IEventAggregator eventAggregator, AddTypeHelper addTypeHelper, IRegionManager regionManager)
        {
            _navRegionManager = navRegionManager;
            _containerProvider = containerProvider;
            _productAddService = productUnit;
            _productDetailInfoService = productDetailInfoService;
            _productService = productService;
            _productCategoryService = productCategoryService;
            _eventAggregator = eventAggregator;
            _addTypeHelper = addTypeHelper;
            InitCommand();
            NumberKeyBoardBehavior.Init(_navRegionManager);
            _regionManager = regionManager;
            LoadCountProductImage();
        }

        /// <summary>
        /// Builds a pack URI into the Cashier assembly's Images/Goods folder from the name
        /// GetCountProductImageName returns. If creating the BitmapImage throws, the failure is
        /// written to the console and the default CountProduct.png is loaded instead.
        /// </summary>
        private void LoadCountProductImage()
        {
            string cultureName = LocalizeDictionary.CurrentCulture.Name;
            string imageName = GetCountProductImageName(cultureName);
            
            // 尝试加载对应的国际化图片，如果失败则回退到默认图片
            try
            {
                string imagePath = $"pack://application:,,,/Cashier;component/Images/Goods/{imageName}";
                CountProductImage = new BitmapImage(new Uri(imagePath));
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Failed to load count product image for culture {cultureName}: {ex.Message}");
                string defaultImagePath = "pack://application:,,,/Cashier;component/Images/Goods/CountProduct.png";
                CountProductImage = new BitmapImage(new Uri(defaultImagePath));
            }
        }

        /// <summary>
        /// Maps the exact culture name to a file name. Only the five listed names match; for
        /// example "en-US" or "zh-TW" are not equal to any case and fall through to the default
        /// CountProduct.png.
        /// </summary>
        private string GetCountProductImageName(string cultureName)
        {
            return cultureName switch
            {
                "zh-CN" => "CountProduct.png",           // 中国（简体）
                "zh-HK" => "CountProduct_zh-HK.png",     // 香港（繁体）
                "en" => "CountProduct_en.png",           // 英文
                "ms-MY" => "CountProduct_ms-MY.png",     // 马来西亚
                "id" => "CountProduct_id.png",           // 印度尼西亚
                _ => "CountProduct.png"                   // 默认图片
            };
        }

        /// <summary>
        /// Per-navigation data reset, run by OnNavigatedTo after InitUI. It drops the product being
        /// edited, rebuilds the fixed/optional combo choice with the fixed entry checked, reloads
        /// all units from the service into allUnits and lets FilterUnits pick the default unit for
        /// the current product type.
        /// </summary>
        private void InitData()
        {
            _productInfo = null;
            // The entry with Id "0" is the fixed combo and Id "1" the optional one;
            // ComboProductTypeSelectMethod and LoadData find the optional entry by that Id and
            // read or set IsCheck.
            SetProductTypeList = new ObservableCollection<ComboBoxInfo>
            {
                new ComboBoxInfo { Id = "0", Name = "固定商品", IsCheck = true },
                new ComboBoxInfo { Id = "1", Name = "可选商品" }
            };
            IsOptionsProduct = false;
            List<PosProductUnit> productUnits = _productAddService.GetProductUnits(-1);
            // allUnits keeps every unit; Units is the filtered subset shown to the user,
            // recomputed by FilterUnits whenever the product type or a weighing flag changes.
            allUnits = new List<ProductUnitModel>();
            foreach (var productUnit in productUnits)
            {
                allUnits.Add(new ProductUnitModel
                {
                    Id = productUnit.Id,
                    UnitName = productUnit.PuName,
                    UnitType = productUnit.Type
                });
            }
            Units = allUnits;
            FilterUnits();
        }

        #region 税类目-和商品类目
        private string _taxRateDisplay = null;

        /// <summary>
        /// Percentage text shown for the chosen tax category, written by SetTaxRateValue from
        /// _taxRate.
        /// </summary>
        public string TaxRateDisplay
        {
            get { return _taxRateDisplay; }
            set
            {
                if (string.Equals(_taxRateDisplay, value, StringComparison.Ordinal)) return;
                SetProperty(ref _taxRateDisplay, value);

            }
        }

        private string _taxRateName;
        public string TaxRateName
        {
            get { return _taxRateName; }
            set
            {
                if (string.Equals(_taxRateName, value, StringComparison.Ordinal)) return;
                SetProperty(ref _taxRateName, value);
            }
        }

        /// <summary>
        /// Tax rate as the integer the service delivers; SetTaxRateValue divides it by 100 for
        /// display and BuildParamter sends it unchanged.
        /// </summary>
        private Nullable<long> _taxRate;

        /// <summary>
        /// Tax code of the chosen tax category; sent on save and handed to the tax dialog so the
        /// current choice is preselected.
        /// </summary>
        private string _taxCode;//税编码
        ObservableCollection<TagModelExtend> _tagModels;
        /// <summary>
        /// Tags shown on the form. The last element is always the add button (IsAddBtn), and real
        /// tags are inserted in front of it; BuildParamter and the tag picker skip the button.
        /// </summary>
        public ObservableCollection<TagModelExtend> TagModels
        {
            get => _tagModels;
            set
            {
                if (Equals(_tagModels, value)) return;
                _tagModels = value;
                OnPropertyChanged(nameof(TagModels));
            }
        }

        ObservableCollection<ComboBoxInfo> _labelList;
        /// <summary>
        /// Read-only labels built by InitLabelData for an existing product: weighing or counting,
        /// combo, time price and the stored tag names.
        /// </summary>
        public ObservableCollection<ComboBoxInfo> LabelList
        {
            get => _labelList;
            set
            {
                if (Equals(_labelList, value)) return;
                _labelList = value;
                OnPropertyChanged(nameof(LabelList));
            }
        }

        private ObservableCollection<ComboBoxInfo> setProductTypeList;
        /// <summary>
        /// Two-entry choice between a fixed and an optional combo; which entry has IsCheck set
        /// decides IsOptionsProduct.
        /// </summary>
        public ObservableCollection<ComboBoxInfo> SetProductTypeList
        {
            get => setProductTypeList;
            set
            {
                if (Equals(setProductTypeList, value)) return;
                SetProperty(ref setProductTypeList, value);
            }
        }

        private bool isOptionsProduct;
        /// <summary>
        /// True when the combo lets the buyer choose OptionsCount of its children instead of taking
        /// all of them.
        /// </summary>
        public bool IsOptionsProduct
        {
            get => isOptionsProduct;
            set
            {
                if (isOptionsProduct == value) return;
                SetProperty(ref isOptionsProduct, value);
            }
        }

        private int optionsCount = 1;
        /// <summary>
        /// How many children the buyer may choose in an optional combo; starts at 1. Every change
        /// runs OptionsCountTip, which checks it against the number of children and may turn
        /// IsDuplicate on or off.
        /// </summary>
        public int OptionsCount
        {
            get => optionsCount;
            set
            {
                if (optionsCount == value) return;
                SetProperty(ref optionsCount, value);
                OptionsCountTip();
            }
        }


        private int comboProductCount;
        public int ComboProductCount
        {
            get => comboProductCount;
            set
            {
                if (comboProductCount == value) return;
                SetProperty(ref comboProductCount, value);
            }
        }


        private int comboSelectCount;
        public int ComboSelectCount
        {
            get => comboSelectCount;
            set
            {
                if (comboSelectCount == value) return;
                SetProperty(ref comboSelectCount, value);
            }
        }


        private bool isShowPopupOptionsCount;
        public bool IsShowPopupOptionsCount
        {
            get => isShowPopupOptionsCount;
            set
            {
                if (isShowPopupOptionsCount == value) return;
                SetProperty(ref isShowPopupOptionsCount, value);
            }
        }


        ProductDetailInfo productDetail;
        public ProductDetailInfo ProductDetail
        {
            get => productDetail;
            set
            {
                if (Equals(productDetail, value)) return;
                productDetail = value;
                OnPropertyChanged(nameof(ProductDetail));
            }
        }

        private UserControl _makeUpContent;
        public UserControl MakeUpContent
        {
            get => _makeUpContent;
            set
            {
                if (Equals(_makeUpContent, value)) return;
                _makeUpContent = value;
                OnPropertyChanged(nameof(MakeUpContent));
            }
        }

        private UserControl _aiImageContent;
        public UserControl AiImageContent
        {
            get => _aiImageContent;
            set
            {
                if (Equals(_aiImageContent, value)) return;
                SetProperty(ref _aiImageContent, value);
            }
        }

        /// <summary>
        /// Created on first access and then reused: the view is resolved from the container, but
        /// its view model is built here with the same container and region managers, so the search
        /// results in it live as long as this view model.
        /// </summary>
        SelectImageView _curSelectImageView;
        public SelectImageView CurSelectImageView
        {
            get
            {
                if (_curSelectImageView != null) return _curSelectImageView;

                _curSelectImageView = _containerProvider.Resolve<SelectImageView>();
                var model = new SelectImageViewModel(_containerProvider, _navRegionManager, _regionManager);
                _curSelectImageView.DataContext = model;
                return _curSelectImageView;
            }
        }

        TagLableView _curTagLableView;
        /// <summary>
        /// Same lazy pattern as CurSelectImageView. The tag view and the image picker are both
        /// shown through AiImageContent, so opening one replaces the other.
        /// </summary>
        public TagLableView CurTagLableView
        {
            get
            {
                if (_curTagLableView != null) return _curTagLableView;

                _curTagLableView = _containerProvider.Resolve<TagLableView>();
                var model = new TagLableViewModel(_productCategoryService, _navRegionManager, _regionManager);
                _curTagLableView.DataContext = model;
                return _curTagLableView;
            }
        }

        private UserControl _selectProductContent;

        public UserControl SelectProductContent
        {
            get => _selectProductContent;
            set
            {
                if (Equals(_selectProductContent, value)) return;

                SetProperty(ref _selectProductContent, value);
            }
        }
        #endregion
        private TagLableViewModel _tagLableVm;
        /// <summary>
        /// Tag picker view model last reported through TagCallBack; DeleteTagMethod uses it to keep
        /// the picker's selection in step when a tag is removed on the form.
        /// </summary>
        private TagLableViewModel TagLableVm
        {
            get => _tagLableVm;
            set
            {
                if (Equals(_tagLableVm, value)) return;
                _tagLableVm = value;
                OnPropertyChanged(nameof(TagLableVm));
            }
        }

        private ProductWeightWay weightWay;
        public ProductWeightWay WeightWay
        {
            get => weightWay;
            set
            {
                if (weightWay == value) return;
                weightWay = value;
                OnPropertyChanged(nameof(WeightWay));
            }
        }

        private bool _isWeight;
        private bool _isWeightMakeUp = false;

        /// <summary>
        /// Whether the combo's children are weighed products. A change refilters the units, because
        /// a weighed combo offers only units of type 0, and then lets ClearChildProducts drop
        /// counted children or revert the switch.
        /// </summary>
        public bool IsWeighMakeUp
        {
            get => _isWeightMakeUp;
            set
            {
                if (_isWeightMakeUp == value) return;
                SetProperty(ref _isWeightMakeUp, value);
                FilterUnits();
                ClearChildProducts();
            }
        }

        private bool hasMoreItems = false;
        public bool HasMoreItems
        {
            get => hasMoreItems;
            set
            {
                if (hasMoreItems == value) return;
                hasMoreItems = value;
                OnPropertyChanged(nameof(HasMoreItems));
            }
        }

        private bool _onlyMustFill;
        private MivedorProductType _productType;
        /// <summary>
        /// Changing the type refilters the units and then builds or hides the combo editor through
        /// MakeUpRegionManger; the order matters because MakeUpRegionManger may switch
        /// IsWeighMakeUp off, which filters the units again.
        /// </summary>
        public MivedorProductType ProductType
        {
            get => _productType;
            set
            {
                if (_productType == value) return;
                SetProperty(ref _productType, value);
                FilterUnits();

                MakeUpRegionManger();
            }
        }

        public bool OnlyMustFill
        {
            get => _onlyMustFill;
            set
            {
                if (_onlyMustFill == value) return;
                SetProperty(ref _onlyMustFill, value);
            }
        }

        private string _pName;
        /// <summary>
        /// Every real change of the name starts a delayed cloud search, except while LoadData fills
        /// the name of an edited product. The task returned by ShowCloudProductList is not awaited.
        /// </summary>
        public string PName
        {
            get => _pName;
            set
            {
                if (string.Equals(_pName, value, StringComparison.Ordinal)) return;
                SetProperty(ref _pName, value);

                if (!isEditPage)
                    ShowCloudProductList();
            }
        }

        private string _price;
        /// <summary>
        /// The gross profit depends on both the retail and the purchase price, so it is recomputed
        /// after every change here and in PurchasePrice.
        /// </summary>
        public string Price
        {
            get => _price;
            set
            {
                if (string.Equals(_price, value, StringComparison.Ordinal)) return;
                SetProperty(ref _price, value);
                // 价格变更后重新計算毛利率，确保直接修改价格时也能触发
                ComputeGrossProfit();
            }
        }

        private bool _isRealPrice;
        public bool IsRealPrice
        {
            get => _isRealPrice;
            set
            {
                if (_isRealPrice == value) return;
                SetProperty(ref _isRealPrice, value);
            }
        }

        private bool _isBrandUser;

        private string _barCode;
        public string BarCode
        {
            get => _barCode;
            set
            {
                if (string.Equals(_barCode, value, StringComparison.Ordinal)) return;
                SetProperty(ref _barCode, value);
            }
        }

        private ProductUnitModel _unit;
        public ProductUnitModel Unit
        {
            get => _unit;
            set
            {
                if (Equals(_unit, value)) return;
                SetProperty(ref _unit, value);
            }
        }

        private List<ProductUnitModel> _units;
        private List<ProductUnitModel> allUnits;
        public List<ProductUnitModel> Units
        {
            get => _units;
            set
            {
                if (Equals(_units, value)) return;
                SetProperty(ref _units, value);
            }
        }

        private Product.Controls.Controls.CoolType _category;
        public Product.Controls.Controls.CoolType Category
        {
            get => _category;
            set
            {
                if (Equals(_category, value)) return;
                SetProperty(ref _category, value);
            }
        }

        private string _pLUCode;
        public string PLUCode
        {
            get => _pLUCode;
            set
            {
                if (string.Equals(_pLUCode, value, StringComparison.Ordinal)) return;
                SetProperty(ref _pLUCode, value);
            }
        }

        private decimal? _purchasePrice = 0.00m;
        /// <summary>
        /// Starts at 0.00; null means no purchase price was entered, and ComputeGrossProfit then
        /// leaves the gross profit empty. The profit is recomputed only when SetProperty reports a
        /// real change.
        /// </summary>
        public decimal? PurchasePrice
        {
            get => _purchasePrice;
            set
            {
                if (!Nullable.Equals(_purchasePrice, value))
                {
                    if (SetProperty(ref _purchasePrice, value))
                    {
                        // 毛利率依赖进货价和零售价
                        ComputeGrossProfit();
                    }
                }
            }
        }

        private bool _showPurchasePriceInquiry;
        public bool ShowPurchasePriceInquiry
        {
            get => _showPurchasePriceInquiry;
            set
            {
                if (_showPurchasePriceInquiry == value) return;
                SetProperty(ref _showPurchasePriceInquiry, value);
            }
        }

        private string _purchasePriceDisplay;
        /// <summary>
        /// Text form of the purchase price bound to the input box. It is parsed with the invariant
        /// culture and NumberStyles.Any and rounded to four places away from zero, so "90.12345"
        /// becomes 90.1235. Blank text sets the price to null, while other unparseable text leaves
        /// the price unchanged.
        /// </summary>
        public string PurchasePriceDisplay
        {
            get
            {
                return _purchasePriceDisplay;
            }
            set
            {
                if (_purchasePriceDisplay != value)
                {
                    _purchasePriceDisplay = value;
                    RaisePropertyChanged();
                    if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal decimalValue))
                    {
                        // 取平衡 实际源值：90.12 避免保存出现 89.99999
                        decimal roundedValue = Math.Round(decimalValue, 4, MidpointRounding.AwayFromZero);
                        PurchasePrice = roundedValue;
                    }
                    else if (string.IsNullOrWhiteSpace(value))
                    {
                        PurchasePrice = null;
                    }

                }

            }
        }

        /// <summary>
        /// Switches the shown text between editing and display form. While focused it shows the raw
        /// invariant value, for example "90.1235"; on leaving it shows AmountHelper's formatted
        /// value. The backing field is written directly so the text is not parsed back into
        /// PurchasePrice, then the change is raised.
        /// </summary>
        public void UpdatePurchasePriceDisplay(bool isFocused)
        {
            if (isFocused)
            {
                _purchasePriceDisplay = _purchasePrice.HasValue ? _purchasePrice.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
            }
            else
            {
                if (!_purchasePrice.HasValue)
                {
                    _purchasePriceDisplay = string.Empty;
                }
                else
                {
                    _purchasePriceDisplay = AmountHelper.FormatPurPriceDisplayValue(_purchasePrice.Value.ToDecimal());
                }
            }

            RaisePropertyChanged(nameof(PurchasePriceDisplay));
        }

        string _initInventory;
        public string InitInventory
        {
            get => _initInventory;
            set
            {
                if (string.Equals(_initInventory, value, StringComparison.Ordinal)) return;
                SetProperty(ref _initInventory, value);
            }
        }

        private bool _canOverInventory;

        public bool CanOverInventory
        {
            get => _canOverInventory;
            set
            {
                if (_canOverInventory == value) return;
                SetProperty(ref _canOverInventory, value);
            }
        }

        private string _grossProfit;
        /// <summary>
        /// Gross profit as text such as "15%", or empty when it cannot be computed; only
        /// ComputeGrossProfit writes it.
        /// </summary>
        public string GrossProfit
        {
            get => _grossProfit;
            set
            {
                if (string.Equals(_grossProfit, value, StringComparison.Ordinal)) return;
                SetProperty(ref _grossProfit, value);
            }
        }

        public Visibility _gPLowVisibility = Visibility.Collapsed;

        /// <summary>
        /// Warning marker that ComputeGrossProfit shows when the gross profit is 20 percent or less
        /// and hides otherwise.
        /// </summary>
        public Visibility GPLowVisibility
        {
            get => _gPLowVisibility;
            set
            {
                if (_gPLowVisibility == value) return;
                SetProperty(ref _gPLowVisibility, value);
            }
        }

        private string _memberPrice;
        public string MemberPrice
        {
            get => _memberPrice;
            set
            {
                if (string.Equals(_memberPrice, value, StringComparison.Ordinal)) return;
                SetProperty(ref _memberPrice, value);
            }
        }

        private string _numHelper;
        public string NumHelper
        {
            get => _numHelper;
            set
            {
                if (string.Equals(_numHelper, value, StringComparison.Ordinal)) return;
                SetProperty(ref _numHelper, value);
            }
        }

        private string _scaleBarCode;
        /// <summary>
        /// Accepts only null, empty or one to six digits without a leading zero, checked by the
        /// pattern ^[1-9]\d{0,5}$. "12345" is stored, "012" or "1234567" is dropped and the old
        /// value stays. VerifyParams additionally requires five or six digits for weighed products.
        /// </summary>
        public string ScaleBarCode
        {
            get => _scaleBarCode;
            set
            {
                if (string.Equals(_scaleBarCode, value, StringComparison.Ordinal)) return;
                if (!string.IsNullOrEmpty(value) && value != null && !Regex.IsMatch(value, @"^[1-9]\d{0,5}$")) return;
                SetProperty(ref _scaleBarCode, value);
            }
        }

        private bool _isEdit;

        public bool IsEdit
        {
            get => _isEdit;
            set
            {
                if (_isEdit == value) return;
                SetProperty(ref _isEdit, value);
            }
        }

        private bool _canEdit;

        public bool CanEdit
        {
            get => _canEdit;
            set
            {
                if (_canEdit == value) return;
                SetProperty(ref _canEdit, value);
            }
        }

        public bool IsBrandUser
        {
            get => _isBrandUser;
            set
            {
                if (_isBrandUser == value) return;
                SetProperty(ref _isBrandUser, value);
            }
        }

        private bool _canEditPrice;

        public bool CanEditPrice
        {
            get => _canEditPrice;
            set
            {
                if (_canEditPrice == value) return;
                SetProperty(ref _canEditPrice, value);
            }
        }
        private string _productImage;
        public string ProductImage
        {
            get => _productImage;
            set
            {
                if (string.Equals(_productImage, value, StringComparison.Ordinal)) return;
                SetProperty(ref _productImage, value);
            }
        }

        private string _goodsBitmapImage;

        public string GoodsBitmapImage
        {
            get => _goodsBitmapImage;
            set
            {
                if (string.Equals(_goodsBitmapImage, value, StringComparison.Ordinal)) return;
                _goodsBitmapImage = value;
                OnPropertyChanged(nameof(GoodsBitmapImage));
            }
        }

        /// <summary>
        /// True when ImageUri is a file on this machine that Save must upload first; false when it
        /// already is a remote address or came from the image library.
        /// </summary>
        private bool isLocalImage = false;
        private string _imageUri;
        /// <summary>
        /// Either a local file path or a remote image address, depending on isLocalImage. Each
        /// change also rebuilds ProductImage through BuildOssmapImageUrl, and an empty value clears
        /// ProductImage.
        /// </summary>
        public string ImageUri
        {
            get => _imageUri;
            set
            {
                if (string.Equals(_imageUri, value, StringComparison.Ordinal)) return;
                _imageUri = value;
                OnPropertyChanged(nameof(ImageUri));
                if (string.IsNullOrEmpty(value))
                {
                    ProductImage = null;
                }
                else
                {
                    ProductImage = ResourceUtil.BuildOssmapImageUrl(value, true);
                }
            }
        }

        private ObservableCollection<BarCodeModel> _barCodeItems;

        public ObservableCollection<BarCodeModel> BarCodeItems
        {
            get => _barCodeItems;
            set
            {
                if (Equals(_barCodeItems, value)) return;
                SetProperty(ref _barCodeItems, value);
            }
        }

        private string title;
        public string Title
        {
            get => title;
            set
            {
                if (string.Equals(title, value, StringComparison.Ordinal)) return;
                title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        private bool _isDuplicate;

        public bool IsDuplicate
        {
            get => _isDuplicate;
            set
            {
                if (_isDuplicate == value) return;
                SetProperty(ref _isDuplicate, value);
            }
        }

        private bool _isShowPopupEx;

        public bool ShowPopupEx
        {
            get => _isShowPopupEx;
            set
            {
                if (_isShowPopupEx == value) return;
                SetProperty(ref _isShowPopupEx, value);
            }
        }

        /// <summary>
        /// Product passed in for editing; null or an Id of 0 means a new product. InitData and
        /// OnNavigatedFrom clear it, and BuildParamter sends its ids so the service edits instead
        /// of adding.
        /// </summary>
        ProductInfo _productInfo;

        private ICommand categoryClickCmd;
        public ICommand CategoryClickCmd
        {
            get => categoryClickCmd;
            set
            {
                if (Equals(categoryClickCmd, value)) return;
                categoryClickCmd = value;
                OnPropertyChanged(nameof(CategoryClickCmd));
            }
        }

        private ICommand productTypeClickCmd;
        public ICommand ProductTypeClickCmd
        {
            get => productTypeClickCmd;
            set
            {
                if (Equals(productTypeClickCmd, value)) return;
                productTypeClickCmd = value;
                OnPropertyChanged(nameof(ProductTypeClickCmd));
            }
        }

        private ICommand cancelCmd;
        public ICommand CancelCmd
        {
            get => cancelCmd;
            set
            {
                if (Equals(cancelCmd, value)) return;
                cancelCmd = value;
                OnPropertyChanged(nameof(CancelCmd));
            }
        }

        private ICommand saveCmd;
        public ICommand SaveCmd
        {
            get => saveCmd;
            set
            {
                if (Equals(saveCmd, value)) return;
                saveCmd = value;
                OnPropertyChanged(nameof(SaveCmd));
            }
        }

        private ICommand saveContinueAddCmd;
        public ICommand SaveContinueAddCmd
        {
            get => saveContinueAddCmd;
            set
            {
                if (Equals(saveContinueAddCmd, value)) return;
                saveContinueAddCmd = value;
                OnPropertyChanged(nameof(SaveContinueAddCmd));
            }
        }

        private ICommand editCmd;
        public ICommand EditCmd
        {
            get => editCmd;
            set
            {
                if (Equals(editCmd, value)) return;
                editCmd = value;
                OnPropertyChanged(nameof(EditCmd));
            }
        }

        private ICommand addBarCodeCmd;
        public ICommand AddBarCodeCmd
        {
            get => addBarCodeCmd;
            set
            {
                if (Equals(addBarCodeCmd, value)) return;
                addBarCodeCmd = value;
                OnPropertyChanged(nameof(AddBarCodeCmd));
            }
        }

        private ICommand createBarCodeCmd;
        public ICommand CreateBarCodeCmd
        {
            get => createBarCodeCmd;
            set
            {
                if (Equals(createBarCodeCmd, value)) return;
                createBarCodeCmd = value;
                OnPropertyChanged(nameof(CreateBarCodeCmd));
            }
        }

        private ICommand addTagCommand;
        public ICommand AddTagCommand
        {
            get => addTagCommand;
            set
            {
                if (Equals(addTagCommand, value)) return;
                addTagCommand = value;
                OnPropertyChanged(nameof(AddTagCommand));
            }
        }

        private ICommand deleteTagCommand;
        public ICommand DeleteTagCommand
        {
            get => deleteTagCommand;
            set
            {
                if (Equals(deleteTagCommand, value)) return;
                deleteTagCommand = value;
                OnPropertyChanged(nameof(DeleteTagCommand));
            }
        }

        private ICommand addLocalImageCommand;
        public ICommand AddLocalImageCommand
        {
            get => addLocalImageCommand;
            set
            {
                if (Equals(addLocalImageCommand, value)) return;
                addLocalImageCommand = value;
                OnPropertyChanged(nameof(AddLocalImageCommand));
            }
        }
        private ICommand addAiImageCommand;
        public ICommand AddAiImageCommand
        {
            get => addAiImageCommand;
            set
            {
                if (Equals(addAiImageCommand, value)) return;
                addAiImageCommand = value;
                OnPropertyChanged(nameof(AddAiImageCommand));
            }
        }

        private ICommand enterCommand;
        public ICommand EnterCommand
        {
            get => enterCommand;
            set
            {
                if (Equals(enterCommand, value)) return;
                enterCommand = value;
                OnPropertyChanged(nameof(EnterCommand));
            }
        }

        private ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get => cancelCommand;
            set
            {
                if (Equals(cancelCommand, value)) return;
                cancelCommand = value;
                OnPropertyChanged(nameof(CancelCommand));
            }
        }

        private ICommand comboProductTypeSelectCommand;
        public ICommand ComboProductTypeSelectCommand
        {
            get => comboProductTypeSelectCommand;
            set
            {
                if (Equals(comboProductTypeSelectCommand, value)) return;
                comboProductTypeSelectCommand = value;
                OnPropertyChanged(nameof(ComboProductTypeSelectCommand));
            }
        }

        private ICommand subOptionsNumCommand;
        public ICommand SubOptionsNumCommand
        {
            get => subOptionsNumCommand;
            set
            {
                if (Equals(subOptionsNumCommand, value)) return;
                subOptionsNumCommand = value;
                OnPropertyChanged(nameof(SubOptionsNumCommand));
            }
        }

        private ICommand addOptionsNumCommand;
        public ICommand AddOptionsNumCommand
        {
            get => addOptionsNumCommand;
            set
            {
                if (Equals(addOptionsNumCommand, value)) return;
                addOptionsNumCommand = value;
                OnPropertyChanged(nameof(AddOptionsNumCommand));
            }
        }

        private ICommand checkDuplicateCommand;
        public ICommand CheckDuplicateCommand
        {
            get => checkDuplicateCommand;
            set
            {
                if (Equals(checkDuplicateCommand, value)) return;
                checkDuplicateCommand = value;
                OnPropertyChanged(nameof(CheckDuplicateCommand));
            }
        }

        #region 税类目


        private DelegateCommandAsync taxCategoryClickCommandAsync;
        /// <summary>
        /// Created on first access, so the view always binds to one command instance for the tax
        /// dialog.
        /// </summary>
        public DelegateCommandAsync TaxCategoryClickCommandAsync
        {
            get
            {
                return taxCategoryClickCommandAsync ?? (taxCategoryClickCommandAsync = new DelegateCommandAsync(TaxCategoryAsync));
            }
        }

        /// <summary>
        /// Asks the service for the tax category list with a loading overlay around the call. A
        /// failed call, missing data or an empty rateDictList each end with a toast. Otherwise the
        /// dialog opens with the list and the current code and name preselected, and
        /// OnTaxCategoryCallback takes over.
        /// </summary>
        private async Task TaxCategoryAsync()
        {
            LoadingWindowHelper.ShowLoading("查询中");
            //请求货物和服务税收编码
            TaxRateReq taxRateReq = new TaxRateReq();
            var taxRateRes = await _productService.QueryTaxRateList(taxRateReq);
            LoadingWindowHelper.CloseLoading();
            if (!taxRateRes.success)
            {
                Toast.ShowTwo("查询税收类目失败", MessageBoxImage.None);
                return;
            }

            if (taxRateRes.ActualData == null)
            {
                Toast.ShowTwo("暂无数据", MessageBoxImage.None);
                return;
            }
            if (taxRateRes.ActualData.rateDictList == null || !taxRateRes.ActualData.rateDictList.Any())
            {
                Toast.ShowTwo("暂无数据", MessageBoxImage.None);
                return;
            }

            DialogParameters parameters = new DialogParameters();
            parameters.Add("TaxRateEnumResponseData", taxRateRes.ActualData);
            parameters.Add("SelectedTaxRate", new TaxRateGoodsItem() { invoiceGoodsName = TaxRateName, taxCode = _taxCode });
            _containerProvider.Resolve<IDialogService>().ShowDialog("TaxRateSelectDIalog", parameters, OnTaxCategoryCallback);
        }

        private void OnTaxCategoryCallback(IDialogResult result)
        {
            // Only OK applies a choice; the dialog returns the chosen entry under the key
            // "taxRateItem".
            if (result.Result == ButtonResult.OK)
            {
                TaxRateGoodsItem selTaxRateItem = result.Parameters.GetValue<TaxRateGoodsItem>("taxRateItem");
                SetTaxRateValue(selTaxRateItem.taxCode, selTaxRateItem.invoiceGoodsName, selTaxRateItem.taxRate);
            }
        }

        /// <summary>
        /// Shows a modal message window and returns its result: true for confirm, false or null
        /// otherwise. The cancel caption is replaced only when a non-empty text is given.
        /// </summary>
        public bool? ShowTip(string customTitle, string tipText1, string confirmText, string cancelText = "")
        {
            var tipWindow = new ShowMessageDialog();
            tipWindow.CustomTitle = customTitle;
            tipWindow.CustomText = tipText1;
            tipWindow.ConfirmText = confirmText;
            if (!string.IsNullOrEmpty(cancelText))
            {
                tipWindow.CancelText = cancelText;
            }
            return tipWindow.ShowDialog();
        }

        /// <summary>
        /// Stores the chosen tax category. The rate string goes through ToLong(0) and is shown
        /// divided by 100 with integer division, so "1300" shows as "13%" and "650" as "6%".
        /// </summary>
        void SetTaxRateValue(string taxCode, string taxGoodsName, string taxRate)
        {
            _taxCode = taxCode;
            TaxRateName = taxGoodsName;
            _taxRate = taxRate.ToLong(0);
            TaxRateDisplay = $"{_taxRate / 100}%";
        }

        /// <summary>
        /// Called on every navigation so an edited product's tax data does not carry over;
        /// OnNavigatedTo sets it again from the passed product when that data is complete.
        /// </summary>
        private void ClearTaxRateValue()
        {
            _taxCode = "";
            _taxRate = null;
            TaxRateName = "";
        }
        #endregion

        /// <summary>
        /// Called after IsWeighMakeUp changes. Switching a combo to weighed children cannot keep
        /// counted children (WeightWay 0), so the user is asked; on confirm those children are
        /// removed, on cancel the switch is set back to false. It does nothing while a product is
        /// being loaded.
        /// </summary>
        private void ClearChildProducts()
        {
            if (isloading) return;

            if (_isWeightMakeUp)
            {
                if (DetailPosProductItems.Where(x => x.WeightWay == 0).Count() > 0)
                {
                    if (ShowTip(Strings.AddProductDialogTip1, Strings.AddProductDialogTip, Strings.Confirm_Switch, Strings.Common_Cancel) == true)//切换子商品类型，会清空已添加的 1个计数商品, 是否继续？
                    {
                        // The matching children are collected first because removing them from
                        // DetailPosProductItems while enumerating it would throw.
                        List<ProductInfo> items = new List<ProductInfo>();
                        foreach (var item in DetailPosProductItems)
                        {
                            if (item.WeightWay == 0)
                            {
                                items.Add(item);
                            }
                        }
                        foreach (var item in items)
                        {
                            DetailPosProductItems.Remove(item);
                        }
                    }
                    else
                    {
                        // Setting the flag back runs the setter again, which refilters the units;
                        // ClearChildProducts then finds the flag off and does nothing.
                        IsWeighMakeUp = false;
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the unit list and a default unit. Weighed products (a weighed Package or a combo
        /// with weighed children) get only units of type 0, preferring one named "kg"; others get
        /// all units with type 1 sorted last, preferring "个". With units 个 (type 1), kg and 斤 (type
        /// 0), the weighed list is kg, 斤 with kg chosen, the other list kg, 斤, 个 with 个 chosen.
        /// </summary>
        private void FilterUnits()
        {
            if (allUnits == null)
            {
                return;
            }

            // Cleared first so a unit from the previous list never stays selected; callers that
            // set a unit, such as LoadData, must do so after the last filtering.
            Unit = null;
            if ((IsWeigh && ProductType == MivedorProductType.Package) || (IsWeighMakeUp && ProductType == MivedorProductType.takeout))
            {
                Units = allUnits.Where(x => x.UnitType == 0).ToList();
                if (Units.Count == 0)
                {
                    return;
                }

                // The preferred unit is looked up in allUnits by its lower-cased name, and the
                // first unit of the filtered list is used when none matches.
                var selectUnit = allUnits.Where(x => x.UnitName.ToLower() == "kg").FirstOrDefault();
                Unit = selectUnit ?? Units[0];
            }
            else
            {
                Units = allUnits.OrderBy(x => x.UnitType == 1).ToList();
                if (Units.Count == 0)
                {
                    return;
                }

                var selectUnit = allUnits.Where(x => x.UnitName.ToLower() == "个").FirstOrDefault();
                Unit = selectUnit ?? Units[0];
            }
        }

        /// <summary>
        /// True during OnNavigatedTo. Setters triggered while the form is filled check it so they
        /// do not ask for confirmation, show toasts or move the focus.
        /// </summary>
        private bool isloading = false;

        /// <summary>
        /// Reacts to a product type change. Non-combo types only clear the optional flag. For a
        /// combo it syncs the optional flag from SetProductTypeList, creates the combo editor once
        /// with this view model as its DataContext and, outside loading, focuses its search box and
        /// allows overselling.
        /// </summary>
        private void MakeUpRegionManger()
        {
            if (ProductType != MivedorProductType.takeout)
            {
                IsOptionsProduct = false;
                return;
            }

            ComboProductTypeSelectMethod(null);

            if (MakeUpContent == null)
            {
                MakeUpContent = _containerProvider.Resolve<MakeUpMainView>();
                MakeUpContent.DataContext = this;
                if (!isloading)
                {
                    // When the editor is created by a user action, the focus is also set on its
                    // Loaded event, because the search box of a view that has not been loaded yet
                    // may not take the focus.
                    MakeUpContent.Loaded += (sender, e) =>
                    {
                        (sender as MakeUpMainView).queryTxt.Focus();
                    };
                }
            }
            if (!isloading)
            {
                (MakeUpContent as MakeUpMainView).queryTxt.Focus();
                CanOverInventory = true;
            }
        }

        /// <summary>
        /// Resets every form field to the add-mode defaults. With isfirst false the product type
        /// and OnlyMustFill are kept, which is how SaveContinueAddMethod starts the next product of
        /// the same kind. Setting IsWeigh and IsWeighMakeUp refilters the units as a side effect.
        /// </summary>
        private void InitUI(bool isfirst = true)
        {
            PName = "";
            if (isfirst)
            {
                ProductType = MivedorProductType.Common;
                OnlyMustFill = false;
            }
            WeightWay = ProductWeightWay.Weight;
            PName = string.Empty;
            Price = string.Empty;
            IsRealPrice = false;
            BarCode = string.Empty;
            Category = new Controls.Controls.CoolType();
            PLUCode = string.Empty;
            PurchasePrice = 0.00M;
            UpdatePurchasePriceDisplay(false);
            InitInventory = string.Empty;
            CanOverInventory = true;
            IsWeigh = true;
            IsWeighMakeUp = false;
            GrossProfit = string.Empty;
            MemberPrice = string.Empty;
            NumHelper = string.Empty;
            ScaleBarCode = string.Empty;

            // A fresh single barcode row; First makes its button the add button, and
            // BarcodeEnterMethod runs the lookup when a code is entered.
            BarCodeItems = new ObservableCollection<BarCodeModel> {
                new BarCodeModel {
                    Id = Guid.NewGuid().ToString(),
                    First = true,
                    AddCommand = AddBarCodeCmd,
                    BarCodeChange = BarCodeEnterMethod,
                    CreatBarcodeCommand = CreateBarCodeCmd
                } };
            // IsEdit is read before it is reset further down, so this uses the value left by the
            // previous form state.
            if (!IsEdit)
            {
                BarCodeItems[0].IsFocus = true;
            }
            TagModels = new ObservableCollection<TagModelExtend> { new TagModelExtend { IsAddBtn = true, Name = Strings.Add } };
            SearchVisibility = Visibility.Collapsed;
            ProductCode = string.Empty;
            GoodsCount = 0;
            SearchPosProductItems = null;
            // The combo children and the picker's working copies are emptied together, with
            // GoodsCount and S_GoodsCount set to 0 to match.
            DetailPosProductItems = new ObservableCollection<ProductInfo>();

            S_GoodsCount = 0;
            S_SearchPosProductItems = null;
            S_DetailPosProductItems = new ObservableCollection<ProductInfo>();

            ImageUri = string.Empty;
            IsEdit = false;
            IsBrandUser = false;
            CanEditPrice = true;
            CanEdit = true;
            AiImageContent = null;
            OptionsCount = 1;
            ComboProductCount = 0;
            ComboSelectCount = 1;
        }

        /// <summary>
        /// Binds every command to its handler. SaveCmd and EditCmd both save, and CancelCmd and
        /// CancelCommand both close the form. TagLableViewModel.CallBack is assigned through the
        /// type name, so the tag picker reports to whichever AddProductViewModel set it last.
        /// </summary>
        private void InitCommand()
        {
            CategoryClickCmd = new DelegateCommand(CategoryClickMethod);
            ProductTypeClickCmd = new DelegateCommand(ProductTypeClickMethod);
            CancelCmd = new DelegateCommand(CancelMethod);
            SaveCmd = new DelegateCommand(SaveMethod);
            SaveContinueAddCmd = new DelegateCommand(SaveContinueAddMethod);

            AddBarCodeCmd = new DelegateCommand<string>(AddBarCodeMethod);
            CreateBarCodeCmd = new DelegateCommand<string>(CreateBarCodeMethod);
            AddTagCommand = new DelegateCommand(AddTagMethod);
            DeleteTagCommand = new DelegateCommand<object>(DeleteTagMethod);
            ClearSearchTextCommand = new DelegateCommand(ClearSearchTextMethod);
            SelectProductCommand = new DelegateCommand(SelectProductMethod);
            EnterClickCommand = new DelegateCommand(EnterClickMethod);
            AddProductCommand = new DelegateCommand<object>(AddProductMethod);
            DeleCurrOrderItemCommand = new DelegateCommand<object>(DeleCurrOrderItemMethod);
            JumpToSelectProductCommand = new DelegateCommand(JumpToSelectProductMethod);

            AddNumCommand = new DelegateCommand<object>(AddNumMethod);
            SubNumCommand = new DelegateCommand<object>(SubNumMethod);

            AddAiImageCommand = new DelegateCommand(AddAiImageMethod);
            CancelCommand = new DelegateCommand(CancelMethod);
            AddLocalImageCommand = new DelegateCommand(AddLocalImageMethod);
            EditCmd = new DelegateCommand(SaveMethod);
            ExitSelectProductCommand = new DelegateCommand(ExitSelectProductMethod);
            AddMakeUpProductCmd = new DelegateCommand(AddMakeUpProductMethod);

            S_GoodsItemsLoadedCmd = new DelegateCommand<object>(S_GoodsItemsLoadedMethod);
            S_LoadMoreDataCommand = new DelegateCommand<object>(S_LoadMoreDataMethod);

            GoodsItemsLoadedCmd = new DelegateCommand<object>(GoodsItemsLoadedMethod);

            EnterCommand = new DelegateCommand(EnterMethod);
            TagLableViewModel.CallBack = TagCallBack;

            ComboProductTypeSelectCommand = new DelegateCommand<ComboBoxInfo>(ComboProductTypeSelectMethod);
            SubOptionsNumCommand = new DelegateCommand(SubOptionsNum);
            AddOptionsNumCommand = new DelegateCommand(AddOptionsNum);
            CheckDuplicateCommand = new DelegateCommand(CheckCount);
        }

        /// <summary>
        /// The parameter is not read; the choice is taken from which SetProductTypeList entry has
        /// IsCheck set. Choosing the optional combo opens the count popup and turns weighed
        /// children off.
        /// </summary>
        private void ComboProductTypeSelectMethod(ComboBoxInfo productType)
        {
            if (SetProductTypeList.Find(f => f.Id == "1")?.IsCheck == true)
            {
                IsOptionsProduct = true;
                IsShowPopupOptionsCount = true;
                IsWeighMakeUp = false;
            }
            else
            {
                IsOptionsProduct = false;
            }
        }

        /// <summary>
        /// Lowers the selectable count, never below 1.
        /// </summary>
        private void SubOptionsNum()
        {
            if (OptionsCount > 1)
            {
                OptionsCount--;
                OptionsCountTip();
            }
        }

        private void AddOptionsNum()
        {
            OptionsCount++;
            OptionsCountTip();
        }

        /// <summary>
        /// Keeps the count and the repeat flag consistent with the number of children. Going back
        /// to 1 clears repeat; a count above the number of children turns repeat on, since for
        /// example 3 choices out of 2 children are only possible with repeats. Without children the
        /// count is forced back to 1 with a toast. Skipped while loading.
        /// </summary>
        private void OptionsCountTip()
        {
            if (isloading) return;

            if (GoodsCount > 0)
            {
                if (OptionsCount == 1 && IsDuplicate == true)
                {
                    IsDuplicate = false;
                    return;
                }

                if (OptionsCount > GoodsCount)
                {
                    IsDuplicate = true;
                }
            }
            else
            {
                OptionsCount = 1;
                Toast.Show("请先添加子商品信息");
            }
        }

        /// <summary>
        /// Check run by CheckDuplicateCommand. With 2 children and a count of 3, repeat cannot be
        /// off, so it is switched back on with a toast; with a count of 1, repeat cannot be on and
        /// is switched off. Nothing is checked without children.
        /// </summary>
        private void CheckCount()
        {
            if (GoodsCount <= 0) return;

            if (IsDuplicate == false && OptionsCount > GoodsCount)
            {
                Toast.Show("可选数量大于商品数量，不可关闭");
                IsDuplicate = true;
                return;
            }

            if (IsDuplicate == true && OptionsCount <= 1)
            {
                Toast.Show("可选数量大于1才能重复选");
                IsDuplicate = false;
            }
        }

        /// <summary>
        /// Without an image it opens a file dialog for jpg, jpeg and png files and rejects a file
        /// whose size divided by 1024*1024 reaches 3. With an image already set it opens
        /// UploadImageView instead and registers OnUploadImage on its static callback.
        /// </summary>
        private void AddLocalImageMethod()
        {
            if (string.IsNullOrEmpty(ImageUri))
            {
                string imageFilter = Strings.FileDialogT1;
                var openFileDialog = new Microsoft.Win32.OpenFileDialog
                {
                    Filter = imageFilter + "(*.jpg;*.jpeg;*.png;)|*.jpg;*.jpeg;*.png;"
                };
                if (openFileDialog.ShowDialog() == true)
                {
                    var size = FileUtil.GetFileSize(openFileDialog.FileName);
                    if (size / (1024 * 1024) >= 3)
                    {
                        Toast.Show(Strings.AddProductToast1);
                        return;
                    }
                    ImageUri = openFileDialog.FileName;
                    isLocalImage = true;
                }
            }
            else
            {
                _navRegionManager.NavProductRegion("MaskHost", Shared.Language.Strings.Strings.LabelTemplate_9, "UploadImageView", "", "", null);
                UploadImageViewModel.ResultCallback = OnUploadImage;
            }
        }

        /// <summary>
        /// Result of UploadImageView. "Delete" empties the image; "Upload" takes the new path when
        /// it is not empty. Both mark the image as local, and Save's UploadImage returns at once
        /// for an empty ImageUri.
        /// </summary>
        private void OnUploadImage(string op, object imageUri)
        {
            switch (op)
            {
                case "Delete":
                    ImageUri = string.Empty;
                    isLocalImage = true;
                    break;
                case "Upload":
                    if (!string.IsNullOrEmpty(imageUri.ToString()))
                    {
                        ImageUri = imageUri.ToString();
                        isLocalImage = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// When the image picker is already shown, it only repeats the search with the current
        /// product name. Otherwise it shows the cached picker, registers OnImageSelected on the
        /// picker's static callback and starts the search.
        /// </summary>
        private void AddAiImageMethod()
        {
            if (AiImageContent != null && AiImageContent is SelectImageView)
            {
                var model = (AiImageContent as SelectImageView).DataContext as SelectImageViewModel;
                model.ProductName = PName;
                model.SearchImageCommand.Execute(null);
                return;
            }


            AiImageContent = CurSelectImageView;
            var ImageModel = (CurSelectImageView as SelectImageView).DataContext as SelectImageViewModel;
            if (ImageModel != null)
            {
                ImageModel.ProductName = PName;

                SelectImageViewModel.ResultCallback = OnImageSelected;

                ((AiImageContent as SelectImageView).DataContext as SelectImageViewModel).SearchImageCommand.Execute(null);
            }

        }

        /// <summary>
        /// Result of the image picker: "CLOSE" hides it; "SELECTED" takes the library image's
        /// address and marks it as remote, so Save does not upload it.
        /// </summary>
        private void OnImageSelected(string op, object parameter)
        {
            switch (op)
            {
                case "CLOSE":
                    AiImageContent = null;
                    break;
                case "SELECTED":
                    var image = parameter as ImageLibModel;
                    if (image != null)
                    {
                        if (!string.IsNullOrEmpty(image.Url))
                        {
                            ImageUri = image.Url;
                            isLocalImage = false;
                        }
                    }
                    break;
            }
        }

        private void OnUnitSelected(object parameter)
        {
            ProductUnitModel unitModel = parameter as ProductUnitModel;
            if (unitModel != null)
            {
                Unit = unitModel;
            }
        }

        private void OnTypeSelected(object parameter)
        {
            Controls.Controls.CoolType lcc = parameter as Controls.Controls.CoolType;
            if (lcc != null)
            {
                Category = lcc;
            }
        }

        /// <summary>
        /// Called by the tag picker. A null tag together with a null view model means the picker
        /// closed. A selected tag is copied into a TagModelExtend through a JSON round trip and
        /// inserted before the add button; a deselected tag is matched by Id, or by name when it
        /// has no Id, and removed.
        /// </summary>
        private void TagCallBack(bool isSelected, Controls.Controls.TagModel tag, TagLableViewModel tagLableVm)
        {
            if (tag == null && tagLableVm == null)
            {
                AiImageContent = null;
                return;
            }

            TagLableVm = tagLableVm;

            if (isSelected)
            {
                Controls.Controls.TagModelExtend otag = tag.ToJson().ToObject<Controls.Controls.TagModelExtend>();
                TagModels.Insert(TagModels.Count() - 1, otag);
            }
            else
            {
                Controls.Controls.TagModelExtend otag = new Controls.Controls.TagModelExtend();
                if (!string.IsNullOrEmpty(tag.Id))
                {
                    otag = TagModels.FirstOrDefault(t => t.Id == tag.Id);
                }
                else
                {
                    otag = TagModels.FirstOrDefault(t => t.Name == tag.Name);
                }

                if (otag != null)
                {
                    TagModels.Remove(otag);
                }
            }
        }

        private bool isSearching;
        /// <summary>
        /// Looks a typed barcode up when the user finishes a row. isSearching stops a second lookup
        /// while one is running, and edit mode skips it. A barcode already used by a product with
        /// pStatus 0 or already known locally ends with a toast; otherwise the cloud library is
        /// asked and a hit fills name, price and unit and shows the cloud product.
        /// </summary>
        private async void BarCodeEnterMethod(string id)
        {
            if (isSearching) return;
            isSearching = true;
            try
            {
                if (string.IsNullOrEmpty(id) || IsEdit) return;

                var barcodeItem = BarCodeItems.Where(x => x.Id == id)?.FirstOrDefault();
                if (barcodeItem == null || string.IsNullOrEmpty(barcodeItem.BarCode)) return;
                
                //判断条码是否已被其他商品使用,如果是则不允许添加
                var productInfoDto =  _productService.GetProductInfoDto(barcodeItem.BarCode);
                if (productInfoDto != null && productInfoDto.pStatus == 0)
                {
                    Toast.Show(Strings.barcodeisuseTiptext);
                    return;
                }


                if (_productAddService.ExistBarCode(barcodeItem.BarCode))
                {
                    Toast.Show(Strings.AddProductToast7);
                    return;
                }

                LoadingWindowHelper.ShowLoading("");//加载中

                var res = await _productService.QueryCloudGoodsInfo(barcodeItem.BarCode);
                LoadingWindowHelper.CloseLoading();
                if (res.success && res.ObjData != null)
                {
                    // Cleared right before PName is set so the name filled from the library does
                    // not start a second search by name.
                    NeedSearchProductByName = false;
                    PName = res.ObjData.name;
                    // Formatted with "N2" in the current culture, e.g. 1234.5 becomes "1,234.50"
                    // in a culture with those separators; ComputeGrossProfit parses with
                    // NumberStyles.Any, which accepts the separator.
                    Price = res.ObjData.price?.ToString("N2") ?? "0.00";
                    // The unit is taken only when a unit with exactly the library's unit name
                    // exists; otherwise the default from FilterUnits stays.
                    var unit = Units.Where(x => x.UnitName == res.ObjData.unit).FirstOrDefault();
                    if (unit != null)
                    {
                        Unit = unit;
                    }
                    ShowCloudProduct(res.ObjData);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and the overlay closed; the finally block still resets
                // isSearching so later lookups can run.
                _logger.Error(ex);
                LoadingWindowHelper.CloseLoading();
            }
            finally
            {
                isSearching = false;
            }
        }

        /// <summary>
        /// Runs the cloud name search at once on Enter, without the delay of ShowCloudProductList.
        /// An empty result closes the cloud product mask; otherwise the mask opens with the list,
        /// the paging state and the search text.
        /// </summary>
        private async void EnterMethod()
        {
            SearchName = PName;

            await QueryCloudGoodsList();
            if (ProductList.IsNullOrEmpty())
            {
                _navRegionManager.CloseNavMaskHostRegion("MaskHost", "CloudProductView", true);
                return;
            }

            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("ProductList", ProductList);
            parameters.Add("HasMoreItems", HasMoreItems);
            parameters.Add("startId", startId);
            parameters.Add("SearchName", SearchName);
            _navRegionManager.NavProductRegion("MaskHost", Strings.SecondTitle1, "CloudProductView", null, null, parameters);

        }

        /// <summary>
        /// Splits a result name around the first case-insensitive occurrence of SearchName so the
        /// view can highlight it: type 0 is the part before, 1 the match in the name's own casing,
        /// 2 the part after. With SearchName "TEA" and name "Milk Tea 500ml" the index is 5, giving
        /// "Milk ", "Tea" and " 500ml". Without a match type 0 returns the whole name, type 1 an
        /// empty string and type 2 null.
        /// </summary>
        private string SqlitString(string name, int type)
        {
            string filterStr = null;
            int index = string.IsNullOrEmpty(SearchName) ? -1 : name.IndexOf(SearchName, StringComparison.OrdinalIgnoreCase);
            string overlap = index < 0 ? string.Empty : name.Substring(index, SearchName.Length); //需要过滤的字符
            // The name is split around the first case-insensitive occurrence of SearchName. When
            // it does not occur, the whole name is the first part and the overlap is empty.
            string[] names = index < 0 ? new[] { name } : new[] { name.Substring(0, index), name.Substring(index + SearchName.Length) };

            switch (type)
            {
                case 0:
                    filterStr = names[0];
                    break;
                case 1:
                    filterStr = overlap;
                    break;
                case 2:
                    if (names.Length > 1)
                    {
                        filterStr = names[1];
                    }
                    break;
            }

            return filterStr;
        }

        /// <summary>
        /// Always fetches the first page: the cursor is reset, the request sends pagesize and
        /// SearchName, and each returned item becomes a CloudProductModel with its name split for
        /// highlighting.
        /// </summary>
        public async Task QueryCloudGoodsList()
        {
            startId = null;
 
            var paramter = new OpenCloudGoodsLibraryByNameReqDto()
            {
                startId = startId,
                size = pagesize,
                goodsName = SearchName
            };
            var res = await _productService.QueryCloudGoodsInfoByName(paramter);
            if (res.slideList != null)
            {
                ObservableCollection<CloudProductModel> productModels = new ObservableCollection<CloudProductModel>();
                foreach (var item in res.slideList)
                {
                    productModels.Add(new CloudProductModel
                    {
                        Barcode = item.barcode,
                        BrandId = item.brandId,
                        BrandName = item.brandName,
                        Price = item.price.ToString("F2"),
                        Spec = item.spec,
                        UnitId = item.unitId,
                        UnitName = item.unitName,
                        Name = item.name,
                        MadeIn = item.made_in,
                        FirstName = SqlitString(item.name, 0),
                        MidName = SqlitString(item.name, 1),
                        LastName = SqlitString(item.name, 2),
                        GoodsBitmapImage = ResourceUtil.BuildOssmapImageUrl("", true),
                        Category = item.category,
                        taxRate = item.taxRate,
                        taxCode = item.taxCode,
                        taxGoodsName = item.taxGoodsName
                    });
                }
                // isLastPage equal to 0 means more pages exist; only then is the cursor moved to
                // the last item's startId for CloudProductView to continue from.
                HasMoreItems = res?.isLastPage == 0 ? true : false;
                if(HasMoreItems )
                {
                    startId = res.slideList.LastOrDefault().startId;
                }
                
                ProductList = productModels;
            }
        }

        /// <summary>
        /// Delayed name search started by the PName setter. It waits 2 seconds on _cts's token and
        /// then searches for the name as it is at that moment, so quick typing still ends with the
        /// latest text. Each change starts its own wait; InitProduct cancels and replaces _cts,
        /// which also cancels a search still waiting here.
        /// </summary>
        private async Task ShowCloudProductList()
        {
            if (!NeedSearchProductByName)
            {
                NeedSearchProductByName = true;
                return;
            }

            if (string.IsNullOrEmpty(PName))
            {
                return;
            }

            await Task.Run(async () =>
            {
                var token = _cts.Token;
                await Task.Delay(2000, token);
                token.ThrowIfCancellationRequested();
                SearchName = PName;

                await QueryCloudGoodsList();
            }, _cts.Token);

            // No match closes any open cloud product mask, so results for an older text do not
            // stay visible.
            if (ProductList.IsNullOrEmpty())
            {
                _navRegionManager.CloseNavMaskHostRegion("MaskHost", "CloudProductView", true);
                return;
            }

            Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    #region 再次判断一次，防止出现弹框弹两次问题隐藏

                    // Checked again on the UI thread after the wait: if another view than
                    // AddProductView is active in MainSecondRegion the results are not shown, so a
                    // search finishing after the form was left does not open the mask over another
                    // view.
                    var userControl = _regionManager.Regions["MainSecondRegion"].ActiveViews.FirstOrDefault() as UserControl;
                    if (userControl != null)
                    {
                        if (userControl == null || userControl.GetType().Name != nameof(AddProductView))
                        {
                            return;
                        }
                    }

                    #endregion


                    NavigationParameters parameters = new NavigationParameters();
                    parameters.Add("ProductList", ProductList);
                    parameters.Add("HasMoreItems", HasMoreItems);
                    parameters.Add("startId", startId);
                    parameters.Add("SearchName", SearchName);
                    _navRegionManager.NavProductRegion("MaskHost", Strings.SecondTitle1, "CloudProductView", null, null, parameters);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "匹配云端商品库");
                }
            });
        }

        /// <summary>
        /// Opens the cloud product mask for one library product found by barcode; unlike the name
        /// search it passes the product itself instead of a list.
        /// </summary>
        private void ShowCloudProduct(QueryCloudGoodsLibDto productInfo)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("LibraryProductInfo", productInfo);
                _navRegionManager.NavProductRegion("MaskHost", Strings.SecondTitle1, "CloudProductView", null, null, parameters);
            });
        }

        /// <summary>
        /// Callback of CloudProductViewModel when a library product is chosen. The name search is
        /// suppressed before anything else, then price, a single barcode row with the product's
        /// barcode, the tax data when complete, the name and finally the category are filled.
        /// </summary>
        private async void FillProductInfo(CloudProductModel model)
        {
            NeedSearchProductByName = false;
            if (model == null) return;

            Price = model.Price;
            BarCodeItems = new ObservableCollection<BarCodeModel> {
                new BarCodeModel {
                    Id = Guid.NewGuid().ToString(),
                    First = true,
                    AddCommand = AddBarCodeCmd,
                    BarCodeChange = BarCodeEnterMethod,
                    CreatBarcodeCommand = CreateBarCodeCmd,
                    BarCode = model.Barcode
                } };

            // The tax data is taken only when IsTaxInfoVilid finds code, name and rate complete;
            // otherwise the current tax choice stays.
            if (IsTaxInfoVilid(model.taxCode, model.taxGoodsName, model.taxRate.ToString()))
            {
                SetTaxRateValue(model.taxCode, model.taxGoodsName, model.taxRate.ToString());
            }

            PName = model.Name;

            if (!string.IsNullOrEmpty(model.Category))
            {
                await AddNewCategoryMethod(model.Category);
            }
        }

        /// <summary>
        /// Resolves a category name to a local category: an existing one with that name, else one
        /// created through AddTypeHelper, else the default category of GetDefultCategoryItem(0).
        /// When all three fail the category stays as it was.
        /// </summary>
        private async Task AddNewCategoryMethod(string newCategoryName)
        {
            var category = _productCategoryService.GetNameCategoryItem(newCategoryName);
            if (category != null)
            {
                Category = new CoolType() { Id = category.Id, Name = category.PcName };
                return;
            }

            var coolType = await _addTypeHelper.AddTypeAndReturnCoolType(newCategoryName);
            if (coolType != null)
            {
                Category = coolType;
            }
            else
            {
                var tempCategory = _productCategoryService.GetDefultCategoryItem(0);
                if (tempCategory != null)
                {
                    Category = (new CoolType() { Id = tempCategory.Id, Name = tempCategory.PcName });
                }
            }
        }

        /// <summary>
        /// Asks the service for a generated barcode for the row with the given Id. Plain products
        /// and combos of counted children request "COMMON", the rest "UNCOMMON". The call runs on a
        /// pool thread and the overlay is closed on success and on failure; an empty answer leaves
        /// the row unchanged.
        /// </summary>
        private void CreateBarCodeMethod(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return;
            }

            var one = BarCodeItems.Where(x => x.Id == id)?.FirstOrDefault();
            if (one == null)
            {
                return;
            }

            LoadingWindowHelper.ShowLoading("");
            Task.Run(async () =>
            {
                ProductBarCodeRequest req = new ProductBarCodeRequest();
                if (ProductType == MivedorProductType.Common || (ProductType == MivedorProductType.takeout && !IsWeighMakeUp))
                {
                    req.productTypeEnum = "COMMON";
                }
                else
                {
                    req.productTypeEnum = "UNCOMMON";
                }
                try
                {
                    var response = await _productAddService.GenerateCode(req);
                    Cashier.Common.Toast.LoadingWindowHelper.CloseLoading();
                    if (response != null && response.Count > 0)
                    {
                        // Only the first entry of the answer is used, and its Value becomes the
                        // row's barcode.
                        one.BarCode = response.FirstOrDefault().Value;
                    }
                }
                catch (Exception ex)
                {
                    Cashier.Common.Toast.LoadingWindowHelper.CloseLoading();
                    _logger.Error(ex);
                }
            });
        }

        /// <summary>
        /// 商品删除标签
        /// </summary>
        public void DeleteTagMethod(object parameter)
        {
            // The picker is given the remaining tags again, without the add button and converted
            // to TagModel by a JSON round trip, and told to unselect the removed name so both
            // lists agree.
            Controls.Controls.TagModelExtend tag = parameter as Controls.Controls.TagModelExtend;
            if (tag != null)
            {
                TagModels.Remove(tag);
                if (TagLableVm != null)
                {
                    var models = TagModels.Where(x => x.IsAddBtn == false).ToList();
                    TagLableVm._models = models.ToJson().ToObject<List<Controls.Controls.TagModel>>();

                    TagLableVm.RemoveTag(tag.Name);
                }
            }
        }

        /// <summary>
        /// Opens the tag picker in the AiImageContent slot unless it is already shown there, seeds
        /// it with the form's current tags and lets it rebuild its selection through InitTag.
        /// </summary>
        public void AddTagMethod()
        {
            if (AiImageContent != null && AiImageContent is TagLableView)
            {
                return;
            }

            AiImageContent = CurTagLableView;
            var tagLableViewModel = (CurTagLableView as TagLableView).DataContext as TagLableViewModel;
            var models = TagModels.Where(x => x.IsAddBtn == false).ToList();
            if (tagLableViewModel != null)
            {
                tagLableViewModel._models = models.ToJson().ToObject<List<Controls.Controls.TagModel>>();
                tagLableViewModel.InitTag();
            }
        }

        /// <summary>
        /// Handles the button of a barcode row. On a row other than the first it removes that row.
        /// On the first row it adds an empty row, at most five rows in all; with five rows a toast
        /// is shown instead.
        /// </summary>
        private void AddBarCodeMethod(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return;
            }

            var one = BarCodeItems.Where(x => x.Id == id)?.FirstOrDefault();
            if (one == null)
            {
                return;
            }

            if (!one.First)
            {
                BarCodeItems.Remove(one);
            }
            else
            {
                if (BarCodeItems.Count >= 5)
                {
                    Toast.Show(Strings.AddProductToast8);
                    return;
                }

                BarCodeItems.Add(new BarCodeModel
                {
                    Id = Guid.NewGuid().ToString(),
                    First = false,
                    AddCommand = AddBarCodeCmd,
                    CreatBarcodeCommand = CreateBarCodeCmd,
                    BarCodeChange = BarCodeEnterMethod
                });

            }
        }

        /// <summary>
        /// Opens the category picker, preselecting the current category when one is set; the choice
        /// comes back through OnTypeSelected.
        /// </summary>
        private void CategoryClickMethod()
        {
            NavigationParameters parameters = new NavigationParameters();
            if (Category != null)
            {
                parameters.Add("SelectedCategory", Category);
            }
            parameters.Add("callback", new Action<object>(OnTypeSelected));
            _navRegionManager.NavProductRegion("MaskHost", Strings.SecondTitle2, "SelectedTypeView", "", "", parameters);

        }

        /// <summary>
        /// Closes the form without saving and publishes GoodGetFocusEvent.
        /// </summary>
        private void CancelMethod()
        {
            _navRegionManager.CloseNavMaskHostRegion("MainSecondRegion", "AddProductView", false);
            _eventAggregator.GetEvent<GoodGetFocusEvent>().Publish();
        }

        /// <summary>
        /// Used by both SaveCmd and EditCmd. The form closes and RefreshProductEvent is published
        /// only when Save returns true.
        /// </summary>
        private async void SaveMethod()
        {
            if (await Save())
            {
                _navRegionManager.CloseNavMaskHostRegion("MainSecondRegion", "AddProductView", false);
                _eventAggregator.GetEvent<RefreshProductEvent>().Publish("编辑商品");
            }
        }

        /// <summary>
        /// Checks the form in a fixed order and stops at the first problem with a toast: name,
        /// unit, price, barcode length of at most 15 after trimming, a five- or six-digit scale
        /// barcode for weighed products, and a member price not above the retail price. A new
        /// optional combo must finally be confirmed by the user.
        /// </summary>
        private bool VerifyParams()
        {
            if (string.IsNullOrEmpty(PName))
            {
                Toast.Show(Strings.FastAddTip1);
                return false;
            }

            if (Unit == null)
            {
                Toast.Show(Strings.FastAddTip2);
                return false;
            }

            if (string.IsNullOrEmpty(Price))
            {
                Toast.Show(Strings.FastAddTip5);
                return false;
            }

            if (BarCodeItems.Any(b => b?.BarCode?.Trim().Length > 15))
            {
                Toast.Show(Strings.MaxBarcodeLength);
                return false;
            }

            
            // 校验条码称条码范围5-6位
            if ((ProductType == MivedorProductType.Package && IsWeigh) || (ProductType == MivedorProductType.takeout && IsWeighMakeUp))
            {
                if (!string.IsNullOrWhiteSpace(ScaleBarCode))
                {
                    var length = ScaleBarCode.Length;
                    if ((length < 5 || length > 6))
                    {
                        Toast.Show("条码秤条码需5-6位");
                        return false;
                    }
                }
            }

            // Compared as decimals, e.g. member price "12" against price "10" is rejected; an
            // empty member price is not checked.
            if (!string.IsNullOrEmpty(MemberPrice) && MemberPrice.ToDecimal() > Price.ToDecimal())
            {
                Toast.Show("会员价不能大于零售价");
                return false;
            }

            if (IsOptionsProduct && !IsEdit)
            {
                // Builds the confirmation text from coloured parts: with 3 children and a count of
                // 2 it reads that 3 products are selected and 2 may be chosen, with a note added
                // when repeats are allowed.
                var lightTextBrush = new SolidColorBrush(Color.FromRgb(0x33, 0x33, 0x33));
                var activeTextBrush = new SolidColorBrush(Color.FromRgb(0x15, 0x7C, 0xF6));

                List<Controls.Controls.PMessagePart> ss = new List<PMessagePart>()
                {
                    new Controls.Controls.PMessagePart(){ Text = "当前已选择", Color = lightTextBrush },
                    new Controls.Controls.PMessagePart(){ Text = GoodsCount.ToString(), Color = activeTextBrush },
                    new Controls.Controls.PMessagePart(){ Text = "件商品，可选择", Color = lightTextBrush },
                    new Controls.Controls.PMessagePart(){ Text = OptionsCount.ToString(), Color = activeTextBrush },
                    new Controls.Controls.PMessagePart(){ Text = "件", Color = lightTextBrush },
                };
                if (IsDuplicate == true)
                {
                    ss.Add(new Controls.Controls.PMessagePart() { Text = "，可重复选择", Color = lightTextBrush });
                }

                if (!Controls.Controls.PMessageBox.Show("确认新增可选商品？", Controls.Controls.PMessageBoxButton.OKCancel, "确定新增", "取消", ss.ToArray()))
                {
                    return false;
                }
            }


            return true;
        }

        /// <summary>
        /// Uploads a local image before saving. An empty image needs no upload and counts as
        /// success; an image not marked local returns false. The upload context is filled from
        /// application settings and the logged-in user. On success ImageUri becomes the remote
        /// address and isLocalImage is cleared, so a repeated save does not upload again.
        /// </summary>
        private async Task<bool> UploadImage()
        {
            if (string.IsNullOrEmpty(ImageUri)) return true;

            if (!isLocalImage)
            {
                return false;
            }

            OssRequestContext context = new OssRequestContext();
            context.OssHost = ApplicationConfig.CoreAddress;
            context.Endpoint = OemParameters.Endpoint;
            context.Bucket = OemParameters.Instance.ImageBucket;
            context.Code = "B000000001";
            context.UserId = Global.UserInfo.userId;
            context.PosNo = Global.UserInfo.user_info.posNo;
            context.Authorization = Global.UserInfo.loginToken;
            context.PosToken = PosInfo.PosToken;
            var response = await _containerProvider.Resolve<IOssService>().UploadImageAsync(context, ImageUri);
            // The upload result is joined to ImageOSSPath; an empty address counts as a failed
            // upload.
            var remolteUrl = UrlHelper.CreateUrl(OemParameters.Instance.ImageOSSPath, response);
            if (string.IsNullOrEmpty(remolteUrl))
            {
                return false;
            }

            ImageUri = remolteUrl;
            isLocalImage = false;
            return true;
        }

        /// <summary>
        /// Builds the add/edit request from the form. Empty barcode rows and the add button of the
        /// tags are left out; an empty member price is sent as none. Combo children carry the
        /// group rule "optional-count-repeat" that LoadData reads back, e.g. "1-3-0". The stock is
        /// sent as a full update (11). The dictionary texts of productTypeEnum, weightWay and
        /// slaveProductTypeEnum follow the ones the service and the barcode request use.
        /// </summary>
        private ProductAddAndEditModel BuildParamter()
        {
            var product = new ProductAddAndEditModel()
            {
                productId = _productInfo?.Id ?? 0,
                productSpecId = _productInfo?.SpecId ?? 0,
                pName = PName,
                barCodeList = BarCodeItems?.Where(x => !string.IsNullOrWhiteSpace(x?.BarCode)).Select(x => x.BarCode.Trim()).ToList() ?? new List<string>(),
                categoryId = Category?.Id.ToLong() ?? 0,
                coverImageAddress = ImageUri,
                unitId = Unit.Id,
                unitName = Unit.UnitName,
                salePrice = Price.ToDecimal(),
                vipPrice = string.IsNullOrEmpty(MemberPrice) ? null : MemberPrice.ToDecimal(),
                purPrice = PurchasePrice ?? 0,
                invNum = InitInventory.ToDecimal(),
                updateInvQuantity = "11",
                mnemonicCode = NumHelper,
                steelyardCode = PLUCode,
                scaleBarCode = ScaleBarCode,
                overSellFlag = CanOverInventory ? 1 : 0,
                timePriceFlag = IsRealPrice ? 1 : 0,
                pStatus = 1,
                taxCode = _taxCode,
                taxRate = _taxRate,
                taxGoodsName = TaxRateName,
                tagList = TagModels?.Where(x => !x.IsAddBtn).Select(x => new ProductTagVo()
                {
                    tagId = string.IsNullOrEmpty(x.Id) ? null : x.Id.ToLong(),
                    tagName = x.Name
                }).ToList() ?? new List<ProductTagVo>()
            };

            switch (ProductType)
            {
                case MivedorProductType.Package:
                    product.productTypeEnum = "UNCOMMON";
                    product.weightWay = IsWeigh ? "WEIGHING" : "COUNTING";
                    break;
                case MivedorProductType.takeout:
                    product.productTypeEnum = "CONCAT";
                    product.slaveProductTypeEnum = IsWeighMakeUp ? "WEIGHT" : "COMMON";
                    string groupRule = $"{(IsOptionsProduct ? 1 : 0)}-{OptionsCount}-{(IsDuplicate ? 1 : 0)}";
                    // Every child carries the same rule. LoadData reads it back from the last
                    // stored child.
                    product.productConcatList = DetailPosProductItems?.Select(x => new ProductSlaveVo()
                    {
                        slaveId = x.Id,
                        slaveSpecId = x.SpecId,
                        slaveNum = x.SlaveNum,
                        groupRule = groupRule
                    }).ToList() ?? new List<ProductSlaveVo>();
                    break;
                default:
                    product.productTypeEnum = "COMMON";
                    break;
            }
            return product;
        }

        /// <summary>
        /// 保存商品
        /// </summary>
        /// <returns></returns>
        private async Task<bool> Save()
        {
            // Save sequence: validate, show the overlay, upload a local image, check the optional
            // count, build and send the request, then store the result locally. Every path that
            // returns closes the overlay first.
            if (!VerifyParams())
            {
                return false;
            }

            LoadingWindowHelper.ShowLoading("");

            try
            {
                if (isLocalImage)
                {
                    // The image is uploaded before BuildParamter so the request carries the remote
                    // address instead of the local file path.
                    bool needLoadImage = await UploadImage();
                    if (!needLoadImage)
                    {
                        Cashier.Common.Toast.LoadingWindowHelper.CloseLoading();
                        Toast.Show(Strings.AddProductToast6);
                        return false;
                    }
                }

                if (IsOptionsProduct && OptionsCount <= 0)
                {
                    Cashier.Common.Toast.LoadingWindowHelper.CloseLoading();
                    Toast.Show(Strings.AddProductToast9);
                    return false;
                }

                var product = BuildParamter();
                ProductResBase<string> response = await _productAddService.AddOrEditProduct(product, ProductType);

                Cashier.Common.Toast.LoadingWindowHelper.CloseLoading();

                if (response == null)
                {
                    Toast.Show(Strings.SaveFail);
                    return false;
                }
                else
                {
                    if (response.Success)
                    {
                        // The local write happens only after the service accepted the product, and
                        // uses the service's response data. A local write count of 0 shows a
                        // different toast, but true is still returned and the form closes.
                        var res = _productAddService.SaveDb(product, response.ResponseData, ProductType, _productInfo);
                        if (res > 0)
                        {
                            _eventAggregator.GetEvent<RefreshProductListEvent>().Publish(true);
                            Toast.Success(IsEdit == true ? Strings.SaveSuccess : Strings.AddProductToast3);
                        }
                        else
                        {
                            Toast.Show(Strings.AddProductToast2);
                        }
                        return true;
                    }
                    else if (!string.IsNullOrEmpty(response.Message))
                    {
                        Toast.Show(response.Message);
                    }
                    else
                    {
                        Toast.Show(Strings.SaveFail);
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error(@"保存商品失败", ex);
                Cashier.Common.Toast.LoadingWindowHelper.CloseLoading();
                return false;
            }
        }

        /**
        * 判断商品税信息是否完整
        * @param taxCode
        * @param taxGoodsName
        * @param taxRate
        * @return
        */

        private bool IsTaxInfoVilid(string taxCode, string taxGoodsName, string taxRate)
        {
            return !string.IsNullOrWhiteSpace(taxCode) && !string.IsNullOrWhiteSpace(taxGoodsName) && long.TryParse(taxRate?.ToString(), out var _);
        }

        /// <summary>
        /// Gross profit = (retail − purchase) × 100 / retail. With retail "10" and purchase 8.5 it
        /// is 15, shown as "15%" with the warning visible because it is not above 20. Values print
        /// with up to two decimals, e.g. 33.3333 as "33.33%". A missing purchase price, or a retail
        /// price that does not parse or is 0, clears the text and hides the warning.
        /// </summary>
        private void ComputeGrossProfit()
        {
            if (!_purchasePrice.HasValue)
            {
                GrossProfit = "";
                GPLowVisibility = Visibility.Collapsed;
                return;
            }

            if (!decimal.TryParse(Price, System.Globalization.NumberStyles.Any, CultureInfo.InvariantCulture, out decimal price) || price == 0)
            {
                GrossProfit = "";
                GPLowVisibility = Visibility.Collapsed;
                return;
            }

            //毛利率 = （零售价-进货价）/零售价
            decimal gp = (price - _purchasePrice.Value) * 100 / price;
            GPLowVisibility = gp > 20 ? Visibility.Collapsed : Visibility.Visible;
            GrossProfit = $"{gp:0.##}%";
        }

        /// <summary>
        /// After a successful save the form is reset for the next product, keeping the product
        /// type.
        /// </summary>
        private async void SaveContinueAddMethod()
        {
            if (await Save())
            {
                InitUI(false);
            }
        }

        /// <summary>
        /// 单位下拉框
        /// </summary>
        public void UnitComboxClick()
        {
            NavigationParameters parameters = new NavigationParameters();
            if (Units.IsNotNullAndEmpty())
            {
                Units.ForEach(x => x.IsSelected = false);
            }
            
            if (Unit != null && Units.IsNotNullAndEmpty())
            {
                var oUnit = Units.Where(x => x.Id == Unit.Id).FirstOrDefault();
                if (oUnit != null)
                {
                    oUnit.IsSelected = true;
                }
            }
            parameters.Add("Units", Units);
            parameters.Add("callback", new Action<object>(OnUnitSelected));
            _navRegionManager.NavProductRegion("MaskHost", Strings.SecondTitle3, "UnitSelectView", "", "", parameters);
        }

        /// <summary>
        /// The extra popup exists only for combos; other types ignore the click.
        /// </summary>
        private void ProductTypeClickMethod()
        {
            if (ProductType == MivedorProductType.takeout)
            {
                ShowPopupEx = true;
            }
        }

        /// <summary>
        /// Builds the read-only labels of an existing product: weighing (WeightWay 1) or counting
        /// (2) for a Package, weighed and combo for a combo, the time-price label, then one label
        /// per stored tag name. It reads _productInfo's ids, so it is only called from LoadData
        /// after _productInfo was checked.
        /// </summary>
        public void InitLabelData(ProductDetailInfo detailInfo)
        {
            LabelList = new ObservableCollection<ComboBoxInfo>();
            if (ProductType == MivedorProductType.Package)
            {
                switch (detailInfo.WeightWay)
                {
                    case 1:
                        LabelList.Add(new ComboBoxInfo { Id = "1", Name = Strings.称重, IsCheck = true });
                        break;
                    case 2:
                        LabelList.Add(new ComboBoxInfo { Id = "2", Name = Strings.计数, IsCheck = true });
                        break;
                    default:
                        break;
                }
            }
            else if (ProductType == MivedorProductType.takeout)
            {
                if (IsWeighMakeUp)
                {
                    LabelList.Add(new ComboBoxInfo { Id = "1", Name = Strings.称重, IsCheck = true });
                }
                LabelList.Add(new ComboBoxInfo { Id = "3", Name = Strings.组合, IsCheck = true });
            }
            if (detailInfo.TimePriceFlag)
            {
                LabelList.Add(new ComboBoxInfo { Id = "4", Name = Strings.时价, IsCheck = true });
            }
            List<ComboBoxInfo> list = _productDetailInfoService.GetTagsById(_productInfo.Id.ToString(), _productInfo.SpecId.ToString())
                                .Where(x => !string.IsNullOrEmpty(x)).Select(x => new ComboBoxInfo { Id = "1", Name = x }).ToList();
            list.ForEach(x => LabelList.Add(x));
        }

        /// <summary>
        /// In add mode only the default category is set. In edit mode the stored detail is loaded
        /// and applied field by field. The product type is set early because its setter refilters
        /// the units and builds the combo editor; the unit is assigned near the end because
        /// FilterUnits, also run by IsWeigh, clears it. isloading is still true here, so no prompts
        /// or focus changes happen.
        /// </summary>
        private void LoadData()
        {
            if (_productInfo == null || _productInfo.Id == 0)
            {
                var tempCategory = _productCategoryService.GetDefultCategoryItem(0);
                if (tempCategory != null)
                {
                    Category = (new CoolType() { Id = tempCategory.Id, Name = tempCategory.PcName });
                }
                return;
            }
            IsEdit = true;
            CanEdit = true;
            ProductDetail = _productDetailInfoService.GetProductDetailInfo(_productInfo.Id.ToString(), _productInfo.SpecId.ToString());
            InitInventory = ProductDetail.InvQuantity;
            // PType 0 is a plain product, 2 a combo and any other value a Package.
            switch (ProductDetail.PType)
            {
                case 0:
                    ProductType = MivedorProductType.Common;
                    break;
                case 2:
                    ProductType = MivedorProductType.takeout;
                    break;
                default:
                    ProductType = MivedorProductType.Package;
                    break;
            }
            var codeModels = _productAddService.GetProductBarCodes(_productInfo.Id, _productInfo.SpecId);
           
            if (codeModels.IsNotNullAndEmpty())
            {
                BarCodeItems = new ObservableCollection<BarCodeModel>();
                bool first = true;
                // Stored barcodes replace the rows from InitUI; only the first gets First, so its
                // button keeps adding rows, and all rows are marked as edit rows.
                foreach (var codeModel in codeModels)
                {
                    BarCodeItems.Add(new BarCodeModel
                    {
                        Id = codeModel.Id.ToString(),
                        BarCode = codeModel.BarCode,
                        AddCommand = AddBarCodeCmd,
                        CreatBarcodeCommand = CreateBarCodeCmd,
                        BarCodeChange = BarCodeEnterMethod,
                        IsEdit = true,
                        First = first
                    });
                    first = false;
                }
            }
            else
            {
                if (BarCodeItems.IsNotNullAndEmpty())
                {
                    BarCodeItems[0].IsEdit = true;
                }
            }

            if (ProductType == MivedorProductType.Package)
            {
                IsWeigh = ProductDetail.WeightWay == 1 ? true : false;
                ScaleBarCode = ProductDetail.ScaleBarCode;
            }
            
            if (ProductType == MivedorProductType.takeout)
            {
                // 根据数据来更新套餐商品类型
                var combos = _productAddService.GetPosProductContacts(_productInfo.Id, _productInfo.SpecId);
                DetailPosProductItems = new ObservableCollection<ProductInfo>();
                ScaleBarCode = ProductDetail.ScaleBarCode;

                if (combos.IsNotNullAndEmpty())
                {
                    string groupRuleStr = string.Empty;
                    // The stored group rule decides which combo choice is checked, so both entries
                    // are unchecked first.
                    foreach (var item in SetProductTypeList)
                    {
                        item.IsCheck = false;
                    }
                    foreach (var item in combos)
                    {
                        item.SlaveNumStr = item.SlaveNum.ToString();
                        item.GoodsBitmapImage = ResourceUtil.BuildOssmapImageUrl(item.GoodsBitmapImage, true);
                        DetailPosProductItems.Add(item);
                        groupRuleStr = item.groupRule;
                    }
                    // The rule has the form optional-count-repeat. "1-3-0" gives an optional combo
                    // with a count of 3 and no repeats; without a rule the fixed combo is checked
                    // with a count of 0.
                    if (!string.IsNullOrEmpty(groupRuleStr))
                    {
                        //1-3-0
                        var groupRules = groupRuleStr.Split('-');
                        if (groupRules.Length >= 1)
                        {
                            IsOptionsProduct = groupRules[0] == "1" ? true : false;
                            if (IsOptionsProduct == true)
                            {
                                SetProductTypeList.FirstOrDefault(f => f.Id == "1").IsCheck = true;
                            }
                            else
                            {
                                var firstRef = SetProductTypeList.FirstOrDefault();
                                firstRef.IsCheck = true;
                            }
                            OptionsCount = !string.IsNullOrEmpty(groupRules[1]) ? groupRules[1].ToInts(0) : 0;
                            IsDuplicate = false;
                            if (!string.IsNullOrEmpty(groupRules[2]))
                            {
                                IsDuplicate = groupRules[2] == "1" ? true : false;
                            }
                        }
                    }
                    else
                    {
                        var firstRef = SetProductTypeList.FirstOrDefault();
                        firstRef.IsCheck = true;
                        OptionsCount = 0;
                        IsDuplicate = false;
                    }

                }
                GoodsCount = DetailPosProductItems.Count;
                // Weighed children are assumed when SlaveProductType equals "11";
                // ClearChildProducts is skipped while loading, so loaded children are kept.
                IsWeighMakeUp = ProductDetail.SlaveProductType == "11" ? true : false;
            }
            var categoryRelations = _productAddService.GetProductCategoryRelations(_productInfo.Id, _productInfo.SpecId);
            if (categoryRelations.IsNotNullAndEmpty())
            {
                TagModels = new ObservableCollection<TagModelExtend>();
                TagModels.Add(new TagModelExtend { IsAddBtn = true, Name = Strings.Add });
                foreach (var dr in categoryRelations)
                {
                    // Category relations with PcType 0 are skipped; the others become tags,
                    // inserted before the add button.
                    if (dr.PcType != 0)
                    {
                        var otag = new Controls.Controls.TagModelExtend();
                        otag.Name = dr.PcName;
                        otag.Id = (dr.CategoryId).ToString();
                        TagModels.Insert(TagModels.Count() - 1, otag);
                    }
                }
            }
            // Guards the name assignment so the PName setter does not start a cloud search for the
            // stored name.
            isEditPage = true;
            PName = ProductDetail.PName;
            isEditPage = false;
            Price = ProductDetail.SalePrice;
            IsRealPrice = ProductDetail.TimePriceFlag;
            if (Units.IsNotNullAndEmpty())
            {
                Unit = Units.Where(x => x.Id == ProductDetail.PuId).FirstOrDefault();
            }
            BarCode = ProductDetail.BarCode;
            PLUCode = ProductDetail.SteelyardCode;
            // PurchasePrice is set before UpdatePurchasePriceDisplay so the shown text matches the
            // loaded value.
            PurchasePrice = ProductDetail.PurPrice.ToDecimal();
            UpdatePurchasePriceDisplay(false);
            CanOverInventory = ProductDetail.OverSellFlag == "1" ? true : false;
            MemberPrice = ProductDetail.VipPrice;
            NumHelper = ProductDetail.MnemonicCode;
            InitLabelData(ProductDetail);
            if (!string.IsNullOrEmpty(ProductDetail.CoverImageAddress))
            {
                ImageUri = ProductDetail.CoverImageAddress;
                isLocalImage = false;
            }
            ComputeGrossProfit();
            GoodsBitmapImage = ResourceUtil.BuildOssmapImageUrl(ProductDetail.CoverImageAddress, true);
            Category = new Controls.Controls.CoolType() { Id = ProductDetail.PcId, Name = ProductDetail.PcName };
        }

        /// <summary>
        /// Resets the form and empties the image picker's results, then calls GCUtil.BigDataGC so
        /// the loaded images are not held until the next visit.
        /// </summary>
        public void Deactivated()
        {
            InitUI();
            if (_curSelectImageView != null && _curSelectImageView.DataContext != null)
            {
                var imageModel = _curSelectImageView.DataContext as SelectImageViewModel;
                if (imageModel != null)
                {
                    imageModel.ImageItems.Clear();
                    GCUtil.BigDataGC();
                }
            }
        }

        /// <summary>
        /// Always true, so the region reuses this instance for every navigation; that is why
        /// OnNavigatedTo resets the whole form each time.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _productInfo = null;
        }

        /// <summary>
        /// Entry point for each visit. It registers FillProductInfo as the cloud picker's callback,
        /// resets the form and units with isloading set, then reads "ProductInfo" (edit mode),
        /// "ProductCode" (a barcode to look up at once) and "Title" before LoadData fills the
        /// fields.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            CloudProductViewModel.FillingCallback = FillProductInfo;

            isloading = true;
            InitUI();

            // Must run before the parameters are read, because InitData clears _productInfo.
            InitData();
            ClearTaxRateValue();
            if (navigationContext.Parameters is NavigationParameters parameter)
            {
                ProductInfo productInfo = parameter.GetValue<ProductInfo>("ProductInfo");
                if (productInfo != null)
                {
                    _productInfo = productInfo;        
                    if (IsTaxInfoVilid(_productInfo.taxCode, _productInfo.taxGoodsName, _productInfo.taxRate.ToString()))
                    {
                        SetTaxRateValue(_productInfo.taxCode, _productInfo.taxGoodsName, _productInfo.taxRate.ToString());
                    }
                }
                string productCode = parameter.GetValue<string>("ProductCode");
                if (productCode != null)
                {
                    string tag = Guid.NewGuid().ToString();
                    BarCodeItems = new ObservableCollection<BarCodeModel> {
                        new BarCodeModel {
                            Id = tag,
                            First = true,
                            BarCode = productCode,
                            AddCommand = AddBarCodeCmd,
                            CreatBarcodeCommand = CreateBarCodeCmd,
                            BarCodeChange = BarCodeEnterMethod
                        } };
                    // The lookup is async void, so it can still be running after isloading is
                    // cleared below.
                    BarCodeEnterMethod(tag);
                }
                string title = parameter.GetValue<string>("Title");
                if (title != null)
                {
                    Title = title;
                }
            }
            LoadData();
            // The purchase price is shown only when the business permission PurchasePriceInquiry
            // equals "1".
            ShowPurchasePriceInquiry = Global.CurBusinessPermission.PurchasePriceInquiry == "1";
            isloading = false;
        }

        #region 下单菜单

        private string _productCode;
        /// <summary>
        /// Text of the code box in the combo editor; a non-empty value shows the search result area
        /// through SearchVisibility.
        /// </summary>
        public string ProductCode
        {
            get
            {
                return _productCode;
            }
            set
            {
                if (string.Equals(_productCode, value, StringComparison.Ordinal)) return;
                SetProperty(ref _productCode, value);
                SearchVisibility = !string.IsNullOrEmpty(ProductCode) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private Visibility _searchVisibility;
        public Visibility SearchVisibility
        {
            get => _searchVisibility;
            set
            {
                if (_searchVisibility == value) return;
                SetProperty(ref _searchVisibility, value);
            }
        }


        private List<Product.Model.ProductInfo> _searchPosProductItems;
        public List<Product.Model.ProductInfo> SearchPosProductItems
        {
            get => _searchPosProductItems;
            set
            {
                if (Equals(_searchPosProductItems, value)) return;
                _searchPosProductItems = value;
                OnPropertyChanged(nameof(SearchPosProductItems));
            }
        }

        private ObservableCollection<Product.Model.ProductInfo> _detailPosProductItems;
        public ObservableCollection<Product.Model.ProductInfo> DetailPosProductItems
        {
            get => _detailPosProductItems;
            set
            {
                if (Equals(_detailPosProductItems, value)) return;
                _detailPosProductItems = value;
                OnPropertyChanged(nameof(DetailPosProductItems));
            }
        }

        /// <summary>
        /// Page size and current page of the local product search used for combo children. pageSize
        /// starts at 50 and S_ConfigProductShowInfo replaces it with rows × columns of the picker.
        /// </summary>
        private int pageSize = 50, pagenumb = 1;

        private int _selectedItemIndex;
        public int SelectedItemIndex
        {
            get { return _selectedItemIndex; }
            set
            {
                if (_selectedItemIndex == value) return;
                SetProperty(ref _selectedItemIndex, value);
            }
        }

        private int _itemHeight = 154;
        public int ItemHeight
        {
            get => _itemHeight;
            set
            {
                if (_itemHeight == value) return;
                _itemHeight = value;
                OnPropertyChanged(nameof(ItemHeight));
            }
        }

        private int _itemWidth = 130;
        public int ItemWidth
        {
            get => _itemWidth;
            set
            {
                if (_itemWidth == value) return;
                _itemWidth = value;
                OnPropertyChanged(nameof(ItemWidth));
            }
        }

        private int _columns;
        public int Columns
        {
            get => _columns;
            set
            {
                if (_columns == value) return;
                _columns = value;
                OnPropertyChanged(nameof(Columns));
            }
        }

        private ICommand clearSearchTextCommand;
        public ICommand ClearSearchTextCommand
        {
            get => clearSearchTextCommand;
            set
            {
                if (Equals(clearSearchTextCommand, value)) return;
                clearSearchTextCommand = value;
                OnPropertyChanged(nameof(ClearSearchTextCommand));
            }
        }

        private ICommand selectProductCommand;
        public ICommand SelectProductCommand
        {
            get => selectProductCommand;
            set
            {
                if (Equals(selectProductCommand, value)) return;
                selectProductCommand = value;
                OnPropertyChanged(nameof(SelectProductCommand));
            }
        }

        private ICommand enterClickCommand;
        public ICommand EnterClickCommand
        {
            get => enterClickCommand;
            set
            {
                if (Equals(enterClickCommand, value)) return;
                enterClickCommand = value;
                OnPropertyChanged(nameof(EnterClickCommand));
            }
        }

        private ICommand addProductCommand;
        public ICommand AddProductCommand
        {
            get => addProductCommand;
            set
            {
                if (Equals(addProductCommand, value)) return;
                addProductCommand = value;
                OnPropertyChanged(nameof(AddProductCommand));
            }
        }

        private ICommand deleCurrOrderItemCommand;
        public ICommand DeleCurrOrderItemCommand
        {
            get => deleCurrOrderItemCommand;
            set
            {
                if (Equals(deleCurrOrderItemCommand, value)) return;
                deleCurrOrderItemCommand = value;
                OnPropertyChanged(nameof(DeleCurrOrderItemCommand));
            }
        }

        private ICommand jumpToSelectProductCommand;
        public ICommand JumpToSelectProductCommand
        {
            get => jumpToSelectProductCommand;
            set
            {
                if (Equals(jumpToSelectProductCommand, value)) return;
                jumpToSelectProductCommand = value;
                OnPropertyChanged(nameof(JumpToSelectProductCommand));
            }
        }

        private ICommand addNumCommand;
        public ICommand AddNumCommand
        {
            get => addNumCommand;
            set
            {
                if (Equals(addNumCommand, value)) return;
                addNumCommand = value;
                OnPropertyChanged(nameof(AddNumCommand));
            }
        }

        private ICommand subNumCommand;
        public ICommand SubNumCommand
        {
            get => subNumCommand;
            set
            {
                if (Equals(subNumCommand, value)) return;
                subNumCommand = value;
                OnPropertyChanged(nameof(SubNumCommand));
            }
        }

        private ICommand goodsItemsLoadedCmd;
        public ICommand GoodsItemsLoadedCmd
        {
            get => goodsItemsLoadedCmd;
            set
            {
                if (Equals(goodsItemsLoadedCmd, value)) return;
                goodsItemsLoadedCmd = value;
                OnPropertyChanged(nameof(GoodsItemsLoadedCmd));
            }
        }

        private ItemsControl itemsControl;

        /// <summary>
        /// Keeps the combo editor's item list when it is loaded so its layout can be set now and
        /// again after later searches.
        /// </summary>
        private void GoodsItemsLoadedMethod(object parameter)
        {
            if (parameter is ItemsControl control)
            {
                itemsControl = control;
                ConfigProductShowInfo();
            }
        }

        /// <summary>
        /// Picks the item template from the GoodsShowType setting ("0" text only, "2" picture on
        /// the left, anything else picture on top) with its height and minimum width, then fits as
        /// many columns as possible. For a width of 600 with picture on top: floor(596 / 144) = 4
        /// columns, each floor((600 − 12) / 4) = 147 wide. A width below one column keeps the old
        /// item width.
        /// </summary>
        private void ConfigProductShowInfo()
        {
            if (itemsControl == null)
            {
                return;
            }
            DataTemplate itemDataTemplate = null;
            int minWidth = 0;
            switch (ProductSetting.GoodsShowType)
            {
                case "0":
                    itemDataTemplate = (DataTemplate)itemsControl.FindResource("S_OnlyTextDataTemplate");
                    ItemHeight = 106;
                    minWidth = 140;
                    break;
                case "2":
                    itemDataTemplate = (DataTemplate)itemsControl.FindResource("S_LeftPicDataTemplate");
                    ItemHeight = 80;
                    minWidth = 220;
                    break;
                default:
                    itemDataTemplate = (DataTemplate)itemsControl.FindResource("S_TopPicDataTemplate");
                    ItemHeight = 154;
                    minWidth = 140;
                    break;
            }

            int columns = (int)Math.Floor((itemsControl.ActualWidth - 4) / (minWidth + 4));
            if (columns > 0)
            {
                ItemWidth = (int)Math.Floor((itemsControl.ActualWidth - 4 * (columns - 1)) / columns);
            }
            itemsControl.ItemTemplate = itemDataTemplate;
        }

        /// <summary>
        /// Raises a child's quantity by one; SlaveNumStr is kept equal to SlaveNum because the view
        /// shows the text.
        /// </summary>
        private void AddNumMethod(object parameter)
        {
            if (parameter is ProductInfo item)
            {
                item.SlaveNum++;
                item.SlaveNumStr = item.SlaveNum.ToString();
            }
        }

        /// <summary>
        /// 数量减
        /// </summary>
        /// <param name="parameter"></param>
        private void SubNumMethod(object parameter)
        {
            // Lowers a child's quantity, never below 1.
            if (parameter is ProductInfo item && item.SlaveNum > 1)
            {
                item.SlaveNum--;
                item.SlaveNumStr = item.SlaveNum.ToString();
            }
        }

        private void ClearSearchTextMethod()
        {
            ProductCode = string.Empty;
        }

        /// <summary>
        /// 跳转到 选择商品界面
        /// </summary>
        private void JumpToSelectProductMethod()
        {
            if (SelectProductContent == null)
            {
                SelectProductContent = _containerProvider.Resolve<MakeUpSelectProductView>();
                // Set before the toggles, whose setters call InitProduct, so those searches
                // already lay out and fill the picker.
                isSelectedPage = true;

                if (IsWeighMakeUp)
                {
                    S_OnlyUnCommon = true;
                }
                else
                {
                    S_OnlyCommon = true;
                    S_OnlyUnCommon = true;
                }

                S_DetailPosProductItems = new ObservableCollection<ProductInfo>();
                S_SearchPosProductItems = new ObservableCollection<ProductInfo>();
                foreach (var item in DetailPosProductItems)
                {
                    S_DetailPosProductItems.Add(item);
                }
                S_GoodsCount = GoodsCount;
                ProductCode = "";

                SelectProductContent.DataContext = this;
                InitProduct();
                OneLevelCategroy = new(InitializeTheSimulatedData());
                SelectOneLevelCategory = OneLevelCategroy[0];
            }
        }

        /// <summary>
        /// On the picker it removes the product from the working list and unticks the search result
        /// with the same SpecId; on the combo editor it removes the child. Each branch updates its
        /// own count.
        /// </summary>
        private void DeleCurrOrderItemMethod(object parameter)
        {
            if (parameter is ProductInfo product)
            {
                if (isSelectedPage)
                {
                    S_DetailPosProductItems.Remove(product);
                    ProductInfo searchProduct = S_SearchPosProductItems.Where(x => x.SpecId == product.SpecId).FirstOrDefault();
                    if (searchProduct != null)
                    {
                        searchProduct.IsSelected = false;
                    }
                    S_GoodsCount = S_DetailPosProductItems.Count;
                }
                else
                {
                    DetailPosProductItems.Remove(product);
                    GoodsCount = DetailPosProductItems.Count;
                }

            }
        }

        /// <summary>
        /// Handles Enter in the code box of the combo editor. Only a code that exists as a barcode
        /// is searched, exactly, and the first hit is used. A counted product already among the
        /// children has its quantity raised; a weighed product or a new one is added as a row.
        /// Scanning the same counted barcode twice gives one row with quantity 2.
        /// </summary>
        private void EnterClickMethod()
        {
            if (_productAddService.ExistBarCode(_productCode))
            {
                var param = new ProductSearchParamDto()
                {
                    Keyword = _productCode,
                    KeywordAccuracy = SearchAccuracy.Exact
                };
                var result = _productService.SearchProductsPaging(pageSize, pagenumb, param, ProductSortType.DEFAULT, EnumShowMode.MakeUp);
                if (result.IsNotNullAndEmpty())
                {
                    ProductInfo product = TransProductInfo(result[0]);
                    ProductInfo item = DetailPosProductItems.Where(x => x.SpecId == product.SpecId).FirstOrDefault();
                    if (item == null || product.WeightWay != 0)
                    {
                        DetailPosProductItems.Add(product);
                    }
                    else
                    {
                        item.SlaveNum++;
                        item.SlaveNumStr = item.SlaveNum.ToString();
                    }
                    GoodsCount = DetailPosProductItems.Count;
                    ProductCode = string.Empty;
                }
            }
        }

        /// <summary>
        /// Converts a search result to a child row. A stored quantity of 0 becomes 1 so a new child
        /// starts with one piece, and the purchase price is kept as text with four decimals.
        /// </summary>
        private ProductInfo TransProductInfo(ProductInfoDto item)
        {
            return new ProductInfo()
            {
                Id = item.ProductId,
                IsListingProducts = true,
                SalePrice = item.SalePrice,
                VipPrice = item.VipPrice,
                AveragePurchasePrice = item.PurPrice.ToString("N4"),
                SelectBarCode = item.BarCode,
                GoodsBitmapImage = ResourceUtil.BuildOssmapImageUrl(item.CoverImageAddress, true),
                Name = item.pName,
                MnemonicCode = item.MnemonicCode,
                PType = (int)item.ProductType,
                UnitName = item.puName,
                SteelyardCode = item.SteelyardCode,
                WeightWay = (int)item.WeightWay,
                SlaveNum = (item.SlaveNum == 0) ? 1 : item.SlaveNum,
                SlaveNumStr = (item.SlaveNum == 0) ? "1 " : item.SlaveNum.ToString(),
                SpecId = item.SpecId
            };
        }

        /// <summary>
        /// On the combo editor an empty code does not search; on the picker an empty code searches
        /// everything.
        /// </summary>
        private void SelectProductMethod()
        {
            if (string.IsNullOrWhiteSpace(_productCode) && !isSelectedPage) return;

            InitProduct();
        }

        /// <summary>
        /// Shared by InitProduct and ShowCloudProductList; each InitProduct call cancels the
        /// previous token, which also stops a name search still waiting.
        /// </summary>
        CancellationTokenSource _cts = new CancellationTokenSource();
        /// <summary>
        /// Debounced search of local products. A new call cancels the previous one, so quick
        /// changes of category or toggles run only the last search. After a 30 ms wait the page
        /// number is advanced for paging or reset to 1, the layout is updated on the UI thread and
        /// ShowFirstPage runs on the pool thread. A cancelled run changes no page number.
        /// </summary>
        private void InitProduct(bool isChangePage = false)
        {
            _cts?.Cancel();
            _cts = new CancellationTokenSource();
            var token = _cts.Token;
            Task.Run(async () =>
            {
                await Task.Delay(30, token); //短暂延迟，防止重复多次查询
                token.ThrowIfCancellationRequested(); //如果已取消，则结束任务
                if (isChangePage)
                {
                    pagenumb++;
                }
                else
                {
                    pagenumb = 1;
                }

                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (isSelectedPage)
                    {
                        S_ConfigProductShowInfo();
                    }
                    else
                    {
                        ConfigProductShowInfo();
                    }
                });
                ShowFirstPage(isChangePage);
            }, _cts.Token);

        }



        /// <summary>
        /// Runs on InitProduct's pool thread. Combos are never offered as children. The picker
        /// page lists one page of the chosen category (a first-level node takes in its children,
        /// NodeId 0 is "All"), limited by the plain / non-plain toggles, and marks what is already
        /// chosen; a further page is appended. The combo page lists the matches of the typed
        /// code. A weighed combo is offered only non-plain products there as well.
        /// </summary>
        private void ShowFirstPage(bool isChangePage = false)
        {
            var param = new ProductSearchParamDto()
            {
                Keyword = _productCode,
                KeywordAccuracy = SearchAccuracy.Relative,
                FilterCombination = true
            };

            // On the picker: only the plain toggle gives onlyCommon, only the non-plain toggle
            // gives onlyUnCommon, both or none give no filter. On the combo editor the filter
            // follows IsWeighMakeUp.
            bool onlyCommon = isSelectedPage ? S_OnlyCommon && !S_OnlyUnCommon : false;
            bool onlyUnCommon = isSelectedPage ? S_OnlyUnCommon && !S_OnlyCommon : IsWeighMakeUp;
            if (onlyCommon)
            {
                param.IsWeightWay = false;
            }
            else if (onlyUnCommon)
            {
                param.WeightOrCount = true;
            }

            if (isSelectedPage)
            {
                // A chosen second-level category wins over the first level; NodeId 0 is the "All"
                // entry and adds no category filter at its level.
                if ((SelectSecondLevelCategory?.NodeId ?? 0) != 0)
                {
                    param.CategoryId = SelectSecondLevelCategory.NodeId.ToString();
                    param.PcLevel = 2;
                }
                else if ((SelectOneLevelCategory?.NodeId ?? 0) != 0)
                {
                    param.CategoryId = SelectOneLevelCategory.NodeId.ToString();
                    param.PcLevel = 1;
                }
            }

            var data = _productService.SearchProductsPaging(pageSize, pagenumb, param, ProductSortType.DEFAULT, EnumShowMode.MakeUp)
                       ?? new List<ProductInfoDto>();
            var products = data.Select(TransProductInfo).ToList();

            if (!isSelectedPage)
            {
                SearchPosProductItems = products;
                return;
            }

            foreach (var product in products)
            {
                // Results already in the working list, matched by SpecId, are shown as selected.
                product.IsSelected = S_DetailPosProductItems?.Any(x => x.SpecId == product.SpecId) ?? false;
            }
            // Another page is assumed when this one came back full: with pageSize 12, 12 results
            // allow paging and 7 do not. A pageSize of 0, possible when the picker is too narrow
            // for one column, never allows paging.
            S_HasNextPage = data.Count >= pageSize && pageSize > 0;
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Paging appends to the shown list; a new search scrolls back to the top and
                // replaces it. Both happen on the UI thread because the collection is bound.
                if (isChangePage && S_SearchPosProductItems != null)
                {
                    products.ForEach(S_SearchPosProductItems.Add);
                }
                else
                {
                    S_ScrollViewerOwn?.ScrollToTop();
                    S_SearchPosProductItems = new ObservableCollection<ProductInfo>(products);
                }
            });
        }

        /// <summary>
        /// On the picker a click toggles the product in the working list, with at most 20 entries;
        /// unticking is always allowed. On the combo editor a click raises the quantity of a child
        /// with the same SpecId or adds the product as a new child, also up to 20 rows, then clears
        /// the code box.
        /// </summary>
        private void AddProductMethod(object parameter)
        {
            if (parameter == null) return;

            if (parameter is ProductInfo product)
            {
                if (isSelectedPage)
                {
                    if (S_DetailPosProductItems.Count >= 20 && !product.IsSelected)
                    {
                        Toast.ShowTwo("最多添加20个子商品");
                        return;
                    }
                    // Found before the flag is flipped, so removal takes the list's own entry with
                    // that SpecId, which after a new search can be another instance than the
                    // clicked one.
                    ProductInfo item = S_DetailPosProductItems.Where(x => x.SpecId == product.SpecId).FirstOrDefault();

                    product.IsSelected = !product.IsSelected;
                    if (product.IsSelected)
                    {
                        S_DetailPosProductItems.Add(product);
                    }
                    else
                    {
                        S_DetailPosProductItems.Remove(item);
                    }
                    S_GoodsCount = S_DetailPosProductItems.Count;
                }
                else
                {
                    if (DetailPosProductItems.Count >= 20 && !product.IsSelected)
                    {
                        Toast.ShowTwo("最多添加20个子商品");
                        return;
                    }
                    ProductInfo item = DetailPosProductItems.Where(x => x.SpecId == product.SpecId).FirstOrDefault();
                    if (item != null)
                    {
                        item.SlaveNum++;
                        item.SlaveNumStr = item.SlaveNum.ToString();
                    }
                    else
                    {
                        DetailPosProductItems.Add(product);
                    }
                    ProductCode = string.Empty;
                    GoodsCount = DetailPosProductItems.Count;
                }
            }
        }

        /// <summary>
        /// Weighing or counting of a Package; a change refilters the units.
        /// </summary>
        public bool IsWeigh
        {
            get => _isWeight;
            set
            {
                if (_isWeight == value) return;
                SetProperty(ref _isWeight, value);
                FilterUnits();

            }
        }

        private bool _showPictureMode;
        public bool ShowPictureMode
        {
            get => _showPictureMode;
            set
            {
                if (_showPictureMode == value) return;
                _showPictureMode = value;
                OnPropertyChanged(nameof(ShowPictureMode));
            }
        }

        private bool _showBarCode = true;
        public bool ShowBarCode
        {
            get => _showBarCode;
            set
            {
                if (_showBarCode == value) return;
                _showBarCode = value;
                OnPropertyChanged(nameof(ShowBarCode));
            }
        }

        private bool _showPrice = true;
        public bool ShowPrice
        {
            get => _showPrice;
            set
            {
                if (_showPrice == value) return;
                _showPrice = value;
                OnPropertyChanged(nameof(ShowPrice));
            }
        }

        private bool _showUnit = true;
        public bool ShowUnit
        {
            get => _showUnit;
            set
            {
                if (_showUnit == value) return;
                _showUnit = value;
                OnPropertyChanged(nameof(ShowUnit));
            }
        }

        private FontWeight _fontWeight;
        public FontWeight FontWeight
        {
            get => _fontWeight;
            set
            {
                if (_fontWeight == value) return;
                _fontWeight = value;
                OnPropertyChanged(nameof(FontWeight));
            }
        }

        private int goodsCount;

        /// <summary>
        /// Number of combo children, set from DetailPosProductItems.Count by the code that changes
        /// the list; OptionsCountTip and CheckCount compare OptionsCount with it.
        /// </summary>
        public int GoodsCount
        {
            get => goodsCount;
            set
            {
                if (goodsCount == value) return;
                goodsCount = value;
                OnPropertyChanged(nameof(GoodsCount));
            }
        }

        private Visibility goodsVisibility = Visibility.Visible;

        public Visibility GoodsVisibility
        {
            get => goodsVisibility;
            set
            {
                if (goodsVisibility == value) return;
                goodsVisibility = value;
                OnPropertyChanged(nameof(GoodsVisibility));
            }
        }
        #endregion

        #region 选择商品
        private CategoryNode selectOneLevelCategory;
        private CategoryNode selectSecondLevelCategory;
        private List<CategoryNode> oneLevelCategroy;
        private ObservableCollection<CategoryNode> secondLevelCategroy;
        private bool _s_OnlyCommon;
        private bool _s_OnlyUnCommon;
        /// <summary>
        /// True while the product picker is shown; DeleCurrOrderItemMethod, AddProductMethod,
        /// InitProduct and ShowFirstPage use it to work on the S_ lists instead of the combo
        /// children.
        /// </summary>
        private bool isSelectedPage = false;

        public List<CategoryNode> OneLevelCategroy
        {
            get => oneLevelCategroy;
            set
            {
                if (Equals(oneLevelCategroy, value)) return;
                SetProperty(ref oneLevelCategroy, value);
            }
        }

        /// <summary>
        /// A new first-level category selects its second level and then searches. Selecting the
        /// second level searches too, but the later InitProduct call here cancels that search, so
        /// one query runs.
        /// </summary>
        public CategoryNode SelectOneLevelCategory
        {
            get => selectOneLevelCategory;
            set
            {
                if (Equals(selectOneLevelCategory, value)) return;
                SetProperty(ref selectOneLevelCategory, value);
                if (value != null)
                {
                    ShowSecondCategory();
                    InitProduct();
                }
            }
        }

        public ObservableCollection<CategoryNode> SecondLevelCategroy
        {
            get => secondLevelCategroy;
            set
            {
                if (Equals(secondLevelCategroy, value)) return;
                SetProperty(ref secondLevelCategroy, value);
            }
        }

        /// <summary>
        /// Any change, including to null, searches again with the new category.
        /// </summary>
        public CategoryNode SelectSecondLevelCategory
        {
            get => selectSecondLevelCategory;
            set
            {
                if (Equals(selectSecondLevelCategory, value)) return;
                SetProperty(ref selectSecondLevelCategory, value);

                InitProduct();
            }
        }

        /// <summary>
        /// Each toggle change searches again; with both toggles on no plain/non-plain filter is
        /// applied.
        /// </summary>
        public bool S_OnlyCommon
        {
            get => _s_OnlyCommon;
            set
            {
                if (_s_OnlyCommon == value) return;

                SetProperty(ref _s_OnlyCommon, value);
                InitProduct();
            }
        }

        public bool S_OnlyUnCommon
        {
            get => _s_OnlyUnCommon;
            set
            {
                if (_s_OnlyUnCommon == value) return;

                SetProperty(ref _s_OnlyUnCommon, value);
                InitProduct();
            }
        }




        private ObservableCollection<Product.Model.ProductInfo> _s_SearchPosProductItems;
        /// <summary>
        /// Search results shown in the picker; ShowFirstPage replaces the list on a new search and
        /// appends to it when paging.
        /// </summary>
        public ObservableCollection<Product.Model.ProductInfo> S_SearchPosProductItems
        {
            get => _s_SearchPosProductItems;
            set
            {
                if (Equals(_s_SearchPosProductItems, value)) return;
                _s_SearchPosProductItems = value;
                OnPropertyChanged(nameof(S_SearchPosProductItems));
            }
        }

        private ObservableCollection<Product.Model.ProductInfo> _s_DetailPosProductItems;
        /// <summary>
        /// Working selection of the picker. AddMakeUpProductMethod copies it into the combo
        /// children; leaving without confirming keeps the children as they were.
        /// </summary>
        public ObservableCollection<Product.Model.ProductInfo> S_DetailPosProductItems
        {
            get => _s_DetailPosProductItems;
            set
            {
                if (Equals(_s_DetailPosProductItems, value)) return;
                _s_DetailPosProductItems = value;
                OnPropertyChanged(nameof(S_DetailPosProductItems));
            }
        }

        private int s_ItemHeight = 154;
        private int S_ItemHeight
        {
            get => s_ItemHeight;
            set
            {
                if (s_ItemHeight == value) return;
                s_ItemHeight = value;
                OnPropertyChanged(nameof(S_ItemHeight));
            }
        }

        private int s_ItemWidth = 130;
        private int S_ItemWidth
        {
            get => s_ItemWidth;
            set
            {
                if (s_ItemWidth == value) return;
                s_ItemWidth = value;
                OnPropertyChanged(nameof(S_ItemWidth));
            }
        }

        private Size s_Size = new Size(130, 154);
        /// <summary>
        /// Item size handed to the picker's layout; S_ConfigProductShowInfo sets it from
        /// S_ItemWidth and S_ItemHeight.
        /// </summary>
        public Size S_Size
        {
            get => s_Size;
            set
            {
                if (Size.Equals(s_Size, value)) return;
                s_Size = value;
                OnPropertyChanged(nameof(S_Size));
            }
        }

        private bool _s_HasNextPage;

        public bool S_HasNextPage
        {
            get => _s_HasNextPage;
            set
            {
                if (_s_HasNextPage == value) return;
                _s_HasNextPage = value;
                OnPropertyChanged(nameof(S_HasNextPage));
            }
        }

        private ScrollViewer s_ScrollViewerOwn;
        public ScrollViewer S_ScrollViewerOwn
        {
            get => s_ScrollViewerOwn;
            set
            {
                if (Equals(s_ScrollViewerOwn, value)) return;
                s_ScrollViewerOwn = value;
                OnPropertyChanged(nameof(S_ScrollViewerOwn));
            }
        }

        private int s_Columns;
        public int S_Columns
        {
            get => s_Columns;
            set
            {
                if (s_Columns == value) return;
                s_Columns = value;
                OnPropertyChanged(nameof(S_Columns));
            }
        }

        private int s_GoodsCount;

        public int S_GoodsCount
        {
            get => s_GoodsCount;
            set
            {
                if (s_GoodsCount == value) return;
                s_GoodsCount = value;
                OnPropertyChanged(nameof(S_GoodsCount));
            }
        }

        private ICommand _exitSelectProductCommand;

        public ICommand ExitSelectProductCommand
        {
            get => _exitSelectProductCommand;
            set
            {
                if (Equals(_exitSelectProductCommand, value)) return;
                _exitSelectProductCommand = value;
                OnPropertyChanged(nameof(ExitSelectProductCommand));
            }
        }

        private ICommand addMakeUpProductCmd;
        public ICommand AddMakeUpProductCmd
        {
            get => addMakeUpProductCmd;
            set
            {
                if (Equals(addMakeUpProductCmd, value)) return;
                addMakeUpProductCmd = value;
                OnPropertyChanged(nameof(AddMakeUpProductCmd));
            }
        }

        private ICommand s_GoodsItemsLoadedCmd;
        public ICommand S_GoodsItemsLoadedCmd
        {
            get => s_GoodsItemsLoadedCmd;
            set
            {
                if (Equals(s_GoodsItemsLoadedCmd, value)) return;
                s_GoodsItemsLoadedCmd = value;
                OnPropertyChanged(nameof(S_GoodsItemsLoadedCmd));
            }
        }

        private ICommand s_LoadMoreDataCommand;
        public ICommand S_LoadMoreDataCommand
        {
            get => s_LoadMoreDataCommand;
            set
            {
                if (Equals(s_LoadMoreDataCommand, value)) return;
                s_LoadMoreDataCommand = value;
                OnPropertyChanged(nameof(S_LoadMoreDataCommand));
            }
        }

        /// <summary>
        /// Loads the next page only when the last page came back full.
        /// </summary>
        private void S_LoadMoreDataMethod(object control)
        {
            if (S_HasNextPage)
            {
                InitProduct(true);
            }
        }

        ItemsControl s_ItemsControl;
        private void S_GoodsItemsLoadedMethod(object parameter)
        {
            if (parameter is ItemsControl control)
            {
                s_ItemsControl = control;
                S_ConfigProductShowInfo();
            }
        }
        /// <summary>
        /// Same template and column choice as ConfigProductShowInfo, plus the page size: rows =
        /// ceil(height / item height) and pageSize = rows × columns. A height of 500 with 154-high
        /// items gives 4 rows, and with 4 columns a page of 16, so one page fills at least the
        /// visible area.
        /// </summary>
        private void S_ConfigProductShowInfo()
        {
            DataTemplate itemDataTemplate = null;
            int minWidth = 0;
            if (s_ItemsControl == null)
            {
                return;
            }

            switch (ProductSetting.GoodsShowType)
            {
                case "0":
                    itemDataTemplate = (DataTemplate)s_ItemsControl.FindResource("S_OnlyTextDataTemplate");
                    S_ItemHeight = 106;
                    minWidth = 140;
                    break;
                case "2":
                    itemDataTemplate = (DataTemplate)s_ItemsControl.FindResource("S_LeftPicDataTemplate");
                    S_ItemHeight = 80;
                    minWidth = 220;
                    break;
                default:
                    itemDataTemplate = (DataTemplate)s_ItemsControl.FindResource("S_TopPicDataTemplate");
                    S_ItemHeight = 154;
                    minWidth = 140;
                    break;
            }

            int columns = (int)Math.Floor((s_ItemsControl.ActualWidth - 4) / (minWidth + 4));
            if (columns > 0)
            {
                S_ItemWidth = (int)Math.Floor((s_ItemsControl.ActualWidth - 4 * (columns - 1)) / columns);
            }

            s_ItemsControl.ItemTemplate = itemDataTemplate;

            int Rows = (int)Math.Ceiling((s_ItemsControl.ActualHeight) / S_ItemHeight);
            pageSize = Rows * columns;

            S_Size = new Size(this.S_ItemWidth, this.S_ItemHeight);
        }

        /// <summary>
        /// 退出选择商品
        /// </summary>
        private void ExitSelectProductMethod()
        {
            SelectProductContent = null;
            isSelectedPage = false;
            ProductCode = "";
            var view = MakeUpContent as MakeUpMainView;
            if (view != null)
            {
                view.queryTxt.Focus();
            }
        }

        /// <summary>
        /// Confirms the picker: the combo children are replaced by the working selection, a row
        /// with SlaveNum 0 shows "1" as its text, the count is updated and the picker is closed.
        /// </summary>
        private void AddMakeUpProductMethod()
        {
            DetailPosProductItems = new ObservableCollection<ProductInfo>();
            foreach (var item in S_DetailPosProductItems)
            {
                if (item.SlaveNum == 0) item.SlaveNumStr = "1";
                DetailPosProductItems.Add(item);
            }
            GoodsCount = DetailPosProductItems.Count;
            ExitSelectProductMethod();

            var view = MakeUpContent as MakeUpMainView;
            if (view != null)
            {
                view.queryTxt.Focus();
            }
        }

        /// <summary>
        /// Shows the children of the chosen first-level category when its ShowChildNode is set and
        /// selects the first of them; otherwise the second level is cleared.
        /// </summary>
        private void ShowSecondCategory()
        {
            if (SelectOneLevelCategory?.ShowChildNode ?? false)
            {
                SecondLevelCategroy = new ObservableCollection<CategoryNode>(SelectOneLevelCategory.ChildNodes);

                if (SecondLevelCategroy != null)
                {
                    SelectSecondLevelCategory = SecondLevelCategroy.FirstOrDefault();
                }
                else
                {
                    SelectSecondLevelCategory = null;
                }
            }
            else
            {
                SelectSecondLevelCategory = null;
            }
        }

        /// <summary>
        /// Builds the two-level category tree from the local categories. An "All" node with NodeId
        /// 0 comes first; then each category with ParentId 0 follows, and if it has children its
        /// list starts with its own "All" node followed by them. Ids are parsed with long.Parse.
        /// </summary>
        public List<CategoryNode> InitializeTheSimulatedData()
        {
            var dataList = _productCategoryService.GetAllCategoryItemsByTenanId(0);
            //查询父分类列表
            var tempDataList = dataList.Where(t => t.ParentId == 0);
            List<CategoryNode> Nodes = new List<CategoryNode>();
            Nodes.Add(new CategoryNode() { NodeName = Strings.All, NodeId = @"0".ToLong(0), ChildNodes = null });
            foreach (var item in tempDataList)
            {
                CategoryNode node = new CategoryNode();

                node.ChildNodes = new List<CategoryNode>();
                node.NodeId = long.Parse(item.Id);
                node.NodeName = item.PcName;

                var tempchileDataLists = dataList.Where(t => t.ParentId == long.Parse(item.Id));
                if (tempchileDataLists.Count() > 0)
                {
                    node.ChildNodes.Add(new CategoryNode() { NodeName = Strings.All, NodeId = @"0".ToLong(0), ChildNodes = null });
                    foreach (var child in tempchileDataLists)
                    {
                        node.ChildNodes.Add(new CategoryNode() { NodeId = long.Parse(child.Id), NodeName = child.PcName });
                    }
                }

                Nodes.Add(node);
            }
            return Nodes;
        }

        #endregion

    }
}
