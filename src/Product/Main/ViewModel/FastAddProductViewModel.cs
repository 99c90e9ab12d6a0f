/*
 * Runs a quick product-creation form that opens in a masked host region. Each navigation in clears
 * the fields, loads the default category and the unit list, and reads an optional barcode and
 * result callback. A 13-character barcode, or Enter, queries the cloud goods service and fills the
 * name, price, unit, tax class and category, creating a missing category by name. The unit,
 * category and tax pickers report back through callbacks that set the bound properties. Confirm
 * validates, saves on the server and then locally, publishes refresh events, closes the form and
 * passes the saved local product to the callback.
 */
using Cashier.Common.Base;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Helper;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using HandyControl.Controls;
using HandyControl.Tools;
using Infrastructure.DTO;
using Infrastructure.DTO.Category;
using Infrastructure.DTO.Product;
using Infrastructure.DTO.TaxCategories;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Controls.Controls;
using Product.Core.Events;
using Product.Core.Interfaces;
using Product.Data;
using Product.Infrastructure.Enums;
using Product.Main.Behavior;
using Product.Main.CommonHelper;
using Product.Model;
using Product.Model.Product;
using Product.Model.Response;
using Product.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;


namespace Product.Main.ViewModel
{
    /// <summary>
    /// 快速建档
    /// </summary>
    public partial class FastAddProductViewModel : ProductBaseViewModel, INavigationAware
    {

        /// <summary>
        /// Shared by every instance; lookup exceptions, tax parsing errors and save exceptions are
        /// written here instead of being shown to the user.
        /// </summary>
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        private IRegionManager _regionManager;
        private readonly INavRegionManager _navRegionManager;
        private readonly IProductAdd _productAddService;
        private readonly global::Infrastructure.Product.IProductCategoryService _productCategoryService;
        private readonly IEventAggregator _eventAggregator;
        private global::Infrastructure.Product.IProductService _productService;
        /// <summary>
        /// Rebuilt on each navigation in by InitData and handed to Units as the same list instance,
        /// so IsSelected flags set in UnitMethod are seen through both.
        /// </summary>
        private List<ProductUnitModel> allUnits;
        /// <summary>
        /// True only while OnNavigatedTo runs, so the IsFastAdd setter does not forward the value
        /// forced during navigation to ProductSetting.UpdateIsFastRecord.
        /// </summary>
        private bool isInit = false;
        /// <summary>
        /// Creates a category by name when the cloud lookup returns one that is not stored locally;
        /// see AddNewCategoryMethod.
        /// </summary>
        private readonly AddTypeHelper _addTypeHelper;

        #region UI绑定属性

        #region Command
        /// <summary>
        /// 取消
        /// </summary>
        private DelegateCommand _closeCommand;
        public DelegateCommand CloseCommand
        {
            get => _closeCommand;
            set
            {
                if (Equals(_closeCommand, value))
                    return;
                _closeCommand = value;
                OnPropertyChanged(nameof(CloseCommand));
            }
        }

        /// <summary>
        /// 更多
        /// </summary>
        private DelegateCommand _moreCommand;
        public DelegateCommand MoreCommand
        {
            get => _moreCommand;
            set
            {
                if (Equals(_moreCommand, value))
                    return;
                _moreCommand = value;
                OnPropertyChanged(nameof(MoreCommand));
            }
        }

        /// <summary>
        /// 返回
        /// </summary>
        private DelegateCommand _returnCommand;
        public DelegateCommand ReturnCommand
        {
            get => _returnCommand;
            set
            {
                if (Equals(_returnCommand, value))
                    return;
                _returnCommand = value;
                OnPropertyChanged(nameof(ReturnCommand));
            }
        }

        /// <summary>
        /// 确认
        /// </summary>
        private DelegateCommand _confireCommand;
        public DelegateCommand ConfireCommand
        {
            get => _confireCommand;
            set
            {
                if (Equals(_confireCommand, value))
                    return;
                _confireCommand = value;
                OnPropertyChanged(nameof(ConfireCommand));
            }
        }

        /// <summary>
        /// 选择分类
        /// </summary>
        private DelegateCommand _categoryClickCmd;
        public DelegateCommand CategoryClickCmd
        {
            get => _categoryClickCmd;
            set
            {
                if (Equals(_categoryClickCmd, value))
                    return;
                _categoryClickCmd = value;
                OnPropertyChanged(nameof(CategoryClickCmd));
            }
        }

        /// <summary>
        /// 选择单位
        /// </summary>
        private DelegateCommand _unitClickCmd;
        public DelegateCommand UnitClickCmd
        {
            get => _unitClickCmd;
            set
            {
                if (Equals(_unitClickCmd, value))
                    return;
                _unitClickCmd = value;
                OnPropertyChanged(nameof(UnitClickCmd));
            }
        }
        /// <summary>
        /// 选择税收
        /// </summary>
        private DelegateCommandAsync _taxCategoryClickCommandAsync;
        public DelegateCommandAsync TaxCategoryClickCommandAsync
        {
            get => _taxCategoryClickCommandAsync;
            set
            {
                if (Equals(_taxCategoryClickCommandAsync, value))
                    return;
                _taxCategoryClickCommandAsync = value;
                OnPropertyChanged(nameof(TaxCategoryClickCommandAsync));
            }
        }
        private ICommand _enterClickCommand;
        /// <summary>
        /// 输码后回车事件
        /// </summary>
        public ICommand EnterClickCommand
        {
            get => _enterClickCommand;
            set
            {
                if (Equals(_enterClickCommand, value))
                    return;
                _enterClickCommand = value;
                OnPropertyChanged(nameof(EnterClickCommand));
            }
        }

        #endregion

        /// <summary>
        /// Set from the default category, the picker callback or the cloud lookup; null fails
        /// VerifyParams, and its Id goes through ToLong in BuildParamter.
        /// </summary>
        private CoolType _category;
        public CoolType Category
        {
            get => _category;
            set
            {
                if (Equals(_category, value))
                    return;
                _category = value;
                OnPropertyChanged(nameof(Category));
            }
        }

        /// <summary>
        /// 匹配内容揭露
        /// </summary>
        private Visibility _matchVisibility;
        /// <summary>
        /// Set to Visible by ClearData and by a lookup that returns data, and to Collapsed when the
        /// cloud lookup fails or returns no data.
        /// </summary>
        public Visibility MatchVisibility
        {
            get => _matchVisibility;
            set
            {
                if (_matchVisibility == value)
                    return;
                _matchVisibility = value;
                OnPropertyChanged(nameof(MatchVisibility));
            }
        }

        /// <summary>
        /// Starts as the unit matched by name in InitData, or null when none matches; changed by
        /// the unit picker or by a cloud result whose unit name matches exactly.
        /// </summary>
        private ProductUnitModel _unit;
        public ProductUnitModel Unit
        {
            get => _unit;
            set
            {
                if (Equals(_unit, value))
                    return;
                _unit = value;
                OnPropertyChanged(nameof(Unit));
            }
        }

        /// <summary>
        /// 是否快速建档
        /// </summary>
        private bool _isFastAdd;
        public bool IsFastAdd
        {
            get => _isFastAdd;
            set
            {
                // An unchanged value returns here, so ProductSetting is told only about real
                // changes, and only outside OnNavigatedTo.
                if (_isFastAdd == value) return;
                SetProperty(ref _isFastAdd, value);
                if (!isInit)
                {
                    ProductSetting.UpdateIsFastRecord?.Invoke(value);
                }
            }
        }

        /// <summary>
        /// 商品条码
        /// </summary>
        private string _productCode;
        public string ProductCode
        {
            get => _productCode;
            set
            {
                // The comparison happens before trimming, so a padded copy of the current code
                // passes this check and is then stopped by SetProperty returning false.
                if (string.Equals(_productCode, value, StringComparison.Ordinal))
                    return;

                // Null becomes an empty string, and the empty case below always stores it without
                // starting a lookup.
                value = value?.Trim() ?? string.Empty;

                if (string.IsNullOrEmpty(value))
                {
                    SetProperty(ref _productCode, value);
                    return;
                }

                // Input with any other character, or longer than 15 characters, is dropped
                // silently and ProductCode keeps its previous value; for example "AB-12" or a
                // 16-digit code changes nothing.
                if (Regex.IsMatch(value, "^[A-Za-z0-9]*$") && value.Length <= 15)
                {
                     // 更新属性
                    if (SetProperty(ref _productCode, value))
                    {
                        // 如果条码长度达到13，更新查询结果
                        if (value.Length == 13)
                        {
                            // Only a change that ends on exactly 13 characters starts the lookup
                            // by itself; other lengths need EnterClickCommand. The call is async
                            // void, so the setter returns before the lookup finishes.
                            EnterClickMethod();
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// The focus flags notify the view only when their value changes, so setting a flag that is
        /// already true raises nothing.
        /// </summary>
        private bool _shouldFocusProductCode;
        public bool ShouldFocusProductCode
        {
            get => _shouldFocusProductCode;
            set
            {
                if (_shouldFocusProductCode == value) return;
                SetProperty(ref _shouldFocusProductCode, value);
            }
        }

        /// <summary>
        /// Display text for the selected tax class, filled by SetTaxRateValue and emptied by
        /// ClearTaxRateValue.
        /// </summary>
        private string taxRateName;

        /// <summary>
        /// 税收类别名称
        /// </summary>
        public string TaxRateName
        {
            get => taxRateName;
            set
            {
                if (string.Equals(taxRateName, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref taxRateName, value);
            }
        }

        private string _taxRateDisplay;
        /// <summary>
        /// 税号显示
        /// </summary>
        public string TaxRateDisplay
        {
            get => _taxRateDisplay;
            set
            {
                if (string.Equals(_taxRateDisplay, value, StringComparison.Ordinal)) return;
                SetProperty(ref _taxRateDisplay, value);
            }
        }

        /// <summary>
        /// _taxCode, _taxRate and _taxGoodsName hold the tax selection sent by BuildParamter. They
        /// are reset by ClearTaxRateValue on navigation away, not by ClearData.
        /// </summary>
        private string _taxCode;
        private long? _taxRate;

        private string _taxGoodsName;

        private bool _shouldFocusName;
        public bool ShouldFocusName
        {
            get => _shouldFocusName;
            set
            {
                if (_shouldFocusName == value) return;
                SetProperty(ref _shouldFocusName, value);
            }
        }

        private bool _shouldFocusPrice;
        public bool ShouldFocusPrice
        {
            get => _shouldFocusPrice;
            set
            {
                if (_shouldFocusPrice == value) return;
                SetProperty(ref _shouldFocusPrice, value);
            }
        }

        private bool _shouldFocusVipPrice;
        public bool ShouldFocusVipPrice
        {
            get => _shouldFocusVipPrice;
            set
            {
                if (_shouldFocusVipPrice == value) return;
                SetProperty(ref _shouldFocusVipPrice, value);
            }
        }

        private string _price;
        public string Price
        {
            get => _price;
            set
            {
                if (string.Equals(_price, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _price, value);
                // Any change of price, including one made by the cloud lookup or by ClearData,
                // raises the price focus request.
                ShouldFocusPrice = true;
            }
        }

        private string _vipPrice;
        public string VipPrice
        {
            get => _vipPrice;
            set
            {
                if (string.Equals(_vipPrice, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _vipPrice, value);
                // Same as Price: any change raises the member-price focus request, which ClearData
                // then resets.
                ShouldFocusVipPrice = true;
            }
        }

        /// <summary>
        /// Called once after a confirm finds the saved product locally, then cleared; it is set
        /// only through navigation parameters.
        /// </summary>
        private Action<SelectProductModelDto> _callBackAction;
        private Action<SelectProductModelDto> CallBackAction
        {
            get => _callBackAction;
            set
            {
                if (Equals(_callBackAction, value))
                    return;
                _callBackAction = value;
                OnPropertyChanged(nameof(CallBackAction));
            }
        }

        /// <summary>
        /// Filled by InitData, used for name matching in EnterClickMethod and sent to the unit
        /// picker by UnitMethod.
        /// </summary>
        private List<ProductUnitModel> units;

        public List<ProductUnitModel> Units
        {
            get => units;
            set
            {
                if (Equals(units, value))
                    return;
                units = value;
                OnPropertyChanged(nameof(Units));
            }
        }

        private string _name;
        public string Name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal))
                    return;
                if (SetProperty(ref _name, value))
                {
                    // The counter is recounted only when SetProperty reports a change, so setting
                    // the same name again leaves NameLenght untouched.
                    ValidationNameCount(value);
                }
            }
        }

        private string _nameLenght;
        /// <summary>
        /// Counter text of the form "n/60", where n counts each character in the basic CJK range as
        /// two; see ValidationNameCount.
        /// </summary>
        public string NameLenght
        {
            get => _nameLenght;
            set
            {
                if (string.Equals(_nameLenght, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _nameLenght, value);
            }
        }

        private readonly IDialogService _dialogService;
        #endregion

        /// <summary>
        /// Read-only access to the injected Prism region manager; nothing in this class navigates
        /// through it.
        /// </summary>
        public IRegionManager TRegionManager
        {
            get { return _regionManager; }
        }

        public FastAddProductViewModel(INavRegionManager navRegionManager, IProductAdd productAddService, IEventAggregator eventAggregator,
            global::Infrastructure.Product.IProductCategoryService productCategoryService, global::Infrastructure.Product.IProductService productService,
             IRegionManager regionManager, AddTypeHelper addTypeHelper,IDialogService dialogService)
        {
            _regionManager = regionManager;
            _navRegionManager = navRegionManager;
            _productAddService = productAddService;
            _eventAggregator = eventAggregator;
            _productCategoryService = productCategoryService;
            _productService = productService;
            _addTypeHelper = addTypeHelper;
            _dialogService = dialogService;
            // Commands are created once here and reused across navigations, because OnNavigatedTo
            // resets only data.
            InitCommand();
            // Gives NumberKeyBoardBehavior the navigation region manager when the view model is
            // constructed.
            NumberKeyBoardBehavior.Init(_navRegionManager);
        }

        /// <summary>
        /// 选择分类
        /// </summary>
        /// <param name="parameter"></param>
        private void OnTypeSelected(object parameter)
        {
            // A parameter of any other type is ignored, and the current category stays as it was.
            if (parameter is CoolType type)
            {
                Category = type;
                ShouldFocusProductCode = true;
            }
        }

        /// <summary>
        /// 选择单位
        /// </summary>
        /// <param name="parameter"></param>
        private void OnUnitSelected(object parameter)
        {
            // A parameter that is not a ProductUnitModel leaves Unit as it was.
            if (parameter is ProductUnitModel type)
            {
                Unit = type;
                ShouldFocusProductCode = true;
            }
        }

        #region 新建／选中分类

        /// <summary>
        /// Resolves a category name from the cloud in three steps: an existing local category with
        /// that name, then one created through AddTypeHelper, then the default category.
        /// </summary>
        private async Task AddNewCategoryMethod(string newCategoryName)
        {
            PosProductCategoryDto category = _productCategoryService.GetNameCategoryItem(newCategoryName);
            if (category != null)
            {
                Category = new CoolType() { Id = category.Id, Name = category.PcName };
                // Returning here skips the focus request at the end, so only the created or
                // default paths move focus to the barcode box.
                return;
            }
            var type = await _addTypeHelper.AddTypeAndReturnCoolType(newCategoryName);
            if (type != null)
            {
                Category = type;
            }
            else
            {
                // If the default lookup also returns null, Category keeps what it held before,
                // normally the default set by InitData.
                PosProductCategoryDto defultCategoryItem = _productCategoryService.GetDefultCategoryItem(0);
                if (defultCategoryItem != null)
                {
                    Category = new CoolType() { Id = defultCategoryItem.Id, Name = defultCategoryItem.PcName };
                }
            }
            ShouldFocusProductCode = true;
        }

        #endregion

        #region INavigationAware接口实现
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Always true, so Prism reuses this instance on each navigation and OnNavigatedTo must
            // reset all state.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Notifies listeners of GoodGetFocusEvent that the form has left, then drops the tax
            // selection so the next opening starts without one.
            _eventAggregator.GetEvent<GoodGetFocusEvent>().Publish();
            ClearTaxRateValue();
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Marks the start of the navigation reset, so the IsFastAdd assignment below is not
            // forwarded to ProductSetting.
            isInit = true;
            NavigationParameters value = navigationContext.Parameters;
            IsFastAdd = true;
            // ClearData must run before InitData, because it sets Unit and Category to null and
            // InitData then restores the defaults.
            ClearData();
            InitData();
            string productCode = value.GetValue<string>(Consts.ProductBarCode);
            if (productCode == null)
            {
                ShouldFocusProductCode = true;
            }
            else
            {
                // A 13-character code starts the cloud lookup through the setter, and that lookup
                // can fill the fields after this method returns. A code that fails the setter's
                // format check leaves the box empty, but focus still moves to the name.
                ProductCode = productCode;
                ShouldFocusName = true;
            }

            var onCallBack = value.GetValue<Action<SelectProductModelDto>>("Action");

            // The callback is replaced only when one is passed, so a navigation without one keeps
            // any callback still held from earlier.
            if (onCallBack != null)
            {
                CallBackAction = onCallBack;
            }
            // Reset before the async lookup finishes, so later IsFastAdd changes are forwarded
            // again.
            isInit = false;
        }
        #endregion

        #region 初始化

        private void InitCommand()
        {
            CloseCommand = new DelegateCommand(CloseMethod);
            MoreCommand = new DelegateCommand(MoreMethod);
            ReturnCommand = new DelegateCommand(ReturnMethod);

            ConfireCommand = new DelegateCommand(ConfireMethod);
            UnitClickCmd = new DelegateCommand(UnitMethod);
            TaxCategoryClickCommandAsync = new DelegateCommandAsync(TaxCategoryAsync);

            CategoryClickCmd = new DelegateCommand(CategoryMethod);
            EnterClickCommand = new DelegateCommand(EnterClickMethod);
        }

        private void ClearData()
        {
            Unit = null;
            Category = null;
            Price = "";
            VipPrice = "";
            Name = "";
            // Going through the setter clears the bound box; an empty code starts no lookup. A
            // non-empty code set later in OnNavigatedTo never equals it, so that code goes
            // through the full setter.
            ProductCode = "";
            NameLenght = "";
            MatchVisibility = Visibility.Visible;
            // These resets come last because the Price and VipPrice setters above raise their
            // focus flags when the value changes.
            ShouldFocusProductCode = false;
            ShouldFocusName = false;
            ShouldFocusPrice = false;
            ShouldFocusVipPrice = false;
        }

        private void InitData()
        {
            PosProductCategoryDto posProductCategoryDto = _productCategoryService.GetDefultCategoryItem(0);
            if (posProductCategoryDto != null)
            {
                Category = new CoolType() { Id = posProductCategoryDto.Id, Name = posProductCategoryDto.PcName };
            }
            NameLenght = "0/60";
            // Each unit record is copied into a new ProductUnitModel; if several records share the
            // name checked below, the last one becomes the default.
            var allUnit = _productAddService.GetProductUnits(-1);
            allUnits = new List<ProductUnitModel>();
            foreach (var item in allUnit)
            {
                ProductUnitModel unitModel = new ProductUnitModel();
                unitModel.Id = item.Id;
                unitModel.UnitName = item.PuName;
                unitModel.UnitType = item.Type;
                allUnits.Add(unitModel);
                // A unit with exactly this name becomes the default. With no such unit, Unit stays
                // null from ClearData, and saving is refused until the user picks one.
                if (item.PuName == "个")
                {
                    Unit = unitModel;
                }
            }
            // Replacing the list raises Units once per navigation, because a new instance never
            // equals the old one.
            Units = allUnits;
        }

        #endregion

        #region 回车查询查询商品资料

        /// <summary>
        /// 回车查询查询商品资料
        /// </summary>
        private async void EnterClickMethod()
        {
            // Reached through Enter or the 13-character setter path; an empty code makes no
            // request.
            if (string.IsNullOrEmpty(ProductCode)) return;
            try
            {
                // The loading overlay is closed in finally, so it also closes on early returns and
                // exceptions.
                LoadingWindowHelper.ShowLoading();
                var res = await _productService.QueryCloudGoodsInfo(ProductCode);
                // A failed or empty answer only collapses the match area; fields already typed
                // stay as they are.
                if (!res.success || res.ObjData == null)
                {
                    MatchVisibility = Visibility.Collapsed;
                    return;
                }
                MatchVisibility = Visibility.Visible;

                Name = res.ObjData.name;
                // A price of 0 gives an empty box, null gives "0.00", and 12.5 gives "12.50"; N2
                // formats with the current culture, including its group separators.
                Price = res.ObjData.price == 0 ? "" : res.ObjData.price?.ToString("N2") ?? "0.00"; //首次加载数据库无数据默认0

                // Units are matched by exact name; with no match, the current unit is kept.
                var unit = Units.Where(x => x.UnitName == res.ObjData.unit).FirstOrDefault();
                if (unit != null)
                {
                    Unit = unit;
                }

                //选中的类型
                try
                {
                    // A tax class is applied only when code, rate and goods name are all present;
                    // otherwise any earlier selection stays.
                    if (!string.IsNullOrWhiteSpace(res.ObjData.taxCode))
                    {
                        if (res.ObjData.taxRate != null && !string.IsNullOrWhiteSpace(res.ObjData.taxGoodsName))
                        {
                            SetTaxRateValue(res.ObjData.taxCode, res.ObjData.taxGoodsName, res.ObjData.taxRate.ToString());
                        }
                    }
                }
                catch (Exception e)
                {
                    // A bad tax value is logged, and the selection is emptied instead of aborting
                    // the rest of the fill.
                    _logger.Error(e, "解析税收类目失败");
                    ClearTaxRateValue();
                }


                if (!string.IsNullOrEmpty(res.ObjData.category))
                {
                    // Awaited inside the try, so a failure in category resolution is logged by the
                    // outer catch and the overlay still closes.
                    await AddNewCategoryMethod(res.ObjData.category);
                }
            }
            catch (Exception e)
            {
                _logger.Error($"云商品库查询商品", e);
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// 清理税收类目
        /// </summary>
        private void ClearTaxRateValue()
        {
            // Empties both the request fields and the bound display text, so a later save sends
            // empty tax fields.
            _taxCode = "";
            _taxRate = null;
            _taxGoodsName = "";
            TaxRateName = "";
            TaxRateDisplay = "";
        }

        #endregion

        #region Command方法

        /// <summary>
        /// 关闭
        /// </summary>
        private void CloseMethod()
        {
            // Closes this view in the MaskHost region; the final true differs from the close
            // action built in CategoryMethod.
            _navRegionManager.CloseNavMaskHostRegion("MaskHost", "FastAddProductView", true);
        }

        /// <summary>
        /// 更多
        /// </summary>
        private void MoreMethod()
        {
            // Needs a barcode, which is passed to the full AddProductView after this form closes;
            // other typed fields are not passed.
            if (string.IsNullOrEmpty(ProductCode)) return;
            
            CloseMethod();
            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("ProductCode", ProductCode);
            _navRegionManager.NavProductRegion("MainSecondRegion", "新增商品", "AddProductView", "", "", parameters);
        }

        /// <summary>
        /// 返回
        /// </summary>
        private void ReturnMethod()
        {
            CloseMethod();
        }

        /// <summary>
        /// 验证参数
        /// </summary>
        /// <returns></returns>
        private bool VerifyParams()
        {
            // Checks run in this order and stop at the first failure; only the name, barcode and
            // price failures also move focus.
            if (string.IsNullOrEmpty(Name))
            {
                Toast.ShowTwo("商品名称不能为空");
                ShouldFocusName = true;
                return false;
            }
            if (Unit == null)
            {
                Toast.ShowTwo("请选择单位");
                return false;
            }
            if (Category == null)
            {
                Toast.ShowTwo("请选择类别");
                return false;
            }
            if (string.IsNullOrEmpty(ProductCode))
            {
                Toast.ShowTwo("请输入条码");
                ShouldFocusProductCode = true;
                return false;
            }
            if (string.IsNullOrEmpty(Price))
            {
                Toast.ShowTwo("请输入销售价");
                ShouldFocusPrice = true;
                return false;
            }

            // Only an upper bound is checked: "99999.99" passes, while "100000" is refused and
            // focus returns to the price box.
            if (Price.ToDecimal() >= 100000)
            {
                Toast.ShowTwo("请检查商品金额是否正常");
                ShouldFocusPrice = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the add request of a plain product from the quick form: one barcode, the chosen
        /// category and unit, the prices (an empty member price is sent as none), overselling
        /// allowed as on the full form, and the tax class when one was chosen.
        /// </summary>
        private ProductAddAndEditModel BuildParamter()
        {
            return new ProductAddAndEditModel()
            {
                pName = Name,
                barCodeList = new List<string>() { ProductCode },
                categoryId = Category.Id.ToLong(),
                unitId = Unit.Id,
                unitName = Unit.UnitName,
                salePrice = Price.ToDecimal(),
                vipPrice = string.IsNullOrEmpty(VipPrice) ? null : VipPrice.ToDecimal(),
                overSellFlag = 1,
                pStatus = 1,
                productTypeEnum = "COMMON",
                tagList = new List<ProductTagVo>(),
                taxCode = _taxCode,
                taxRate = _taxRate,
                taxGoodsName = _taxGoodsName
            };
        }

        /// <summary>
        /// 确认
        /// </summary>
        private async void ConfireMethod()
        {
            // Failed validation returns before the callback section, so the callback runs only
            // after an attempt that got past this check.
            if (!VerifyParams())
                return;
            ProductAddAndEditModel model = BuildParamter();
            try
            {
                LoadingWindowHelper.ShowLoading();
                ProductResBase<string> data = await _productAddService.AddOrEditProduct(model, MivedorProductType.GeneralProduct);
                // The overlay is closed before the result is inspected, and again in the catch in
                // case the call throws.
                LoadingWindowHelper.CloseLoading();
                if (data == null)
                {
                    Toast.ShowTwo("保存失败");
                    return;
                }
                if (data.Success)
                {
                    // The model and the server ResponseData are saved locally; a result of zero or
                    // less is treated as a local failure and reported, and the form still closes
                    // below.
                    if (_productAddService.SaveDb(model, data.ResponseData, MivedorProductType.GeneralProduct) > 0L)
                    {
                        _eventAggregator.GetEvent<RefreshProductListEvent>().Publish(true);
                        Toast.Success("保存成功");
                        // Sends the barcode to FastAddProductEvent subscribers only after both the
                        // server save and the local save succeed.
                        _eventAggregator.GetEvent<FastAddProductEvent>().Publish(ProductCode);
                    }
                    else
                    {
                        Toast.ShowTwo("上传服务器成功存本地失败请手动同步数据");
                    }
                    // Closes after any server success, even when the local save failed; a server
                    // rejection keeps the form open so the user can correct it.
                    CloseMethod();
                }
                else
                {
                    // Shows the server message when there is one, otherwise a generic failure
                    // text.
                    Toast.ShowTwo(string.IsNullOrWhiteSpace(data.Message) ? "保存失败" : data.Message);
                }
            }
            catch (Exception ex)
            {
                LoadingWindowHelper.CloseLoading();
                _logger.Error("快速建档失败", ex);
            }
            // Runs after every attempt that passed validation, including server failures and
            // exceptions. The callback gets the local product whose barcode equals the code
            // exactly and is cleared once it has been called with a product.
            if (CallBackAction != null)
            {
                // The search uses the barcode as its text, and the barcode test then drops
                // products that matched only by name.
                var netData = _productService.QueryProductByName(ProductCode).FirstOrDefault(t => t.BarCode == ProductCode); 
                if(netData != null )
                {
                    CallBackAction(netData);
                    CallBackAction = null;
                }
            }
        }

        /// <summary>
        /// 选择单位
        /// </summary>
        private void UnitMethod()
        {
            NavigationParameters value = new NavigationParameters();
            // All flags are cleared first, so the picker sees at most the current unit marked,
            // matched by Id rather than by instance.
            if (Units.IsNotNullAndEmpty())
            {
                Units.ForEach(x => { x.IsSelected = false; });
            }
            if (Unit != null && Units.IsNotNullAndEmpty())
            {
                var unit = Units.Where(x => x.Id == Unit.Id).FirstOrDefault();
                if (unit != null)
                {
                    unit.IsSelected = true;
                }
            }
            value.Add("Units", Units);
            value.Add("CloseRegion", "PayResultRegion");
            // The picker reports back through OnUnitSelected and closes PayResultRegion, the
            // region it was opened in.
            value.Add("callback", new Action<object>(OnUnitSelected));
            _navRegionManager.NavProductRegion("PayResultRegion", "单位选择", "UnitSelectView", "", "", value);
        }

        /// <summary>
        /// 选择税收类目
        /// </summary>
        private async Task TaxCategoryAsync()
        {
            // The overlay is closed right after the query returns, before the result checks; each
            // empty or failed case only shows a toast.
            LoadingWindowHelper.ShowLoading();

            var req = new TaxRateReq();
            var res = await _productService.QueryTaxRateList(req);
            LoadingWindowHelper.CloseLoading();
            if (!res.success)
            {
                Toast.ShowTwo("查询税收类目失败");
                return;
            }
            if (res.ActualData == null)
            {
                Toast.ShowTwo("暂无数据");
                return;
            }
            // A null or empty rate list counts as no data, just like a missing ActualData.
            if (res.ActualData.rateDictList is null || !res.ActualData.rateDictList.Any())
            {
                Toast.ShowTwo("暂无数据");
                return;
            }

            DialogParameters dialogParams = new DialogParameters();
            dialogParams.Add("TaxRateEnumResponseData", res.ActualData);
            // The current selection is passed so the dialog can mark it; after ClearTaxRateValue,
            // both values are empty strings.
            dialogParams.Add("SelectedTaxRate",new TaxRateGoodsItem() { invoiceGoodsName = _taxGoodsName, taxCode = _taxCode });
            _dialogService.ShowDialog("TaxRateSelectDIalog", dialogParams, OnTaxCategoryCallback);
        }

        /// <summary>
        /// 税收类目回调
        /// </summary>
        /// <param name="result"></param>
        private void OnTaxCategoryCallback(IDialogResult result)
        {
            // Cancel or any other result leaves the current tax selection untouched.
            if (result.Result == ButtonResult.OK)
            {
                var taxRateItem = result.Parameters.GetValue<TaxRateGoodsItem>("taxRateItem");

                // The rate comes back from the dialog as text and is parsed in SetTaxRateValue,
                // the same path the cloud lookup uses.
                SetTaxRateValue(taxRateItem.taxCode, taxRateItem.invoiceGoodsName, taxRateItem.taxRate);
            }
        }

        /// <summary>
        /// 绑定税收编码
        /// </summary>
        /// <param name="taxCode"></param>
        /// <param name="taxGoodsName"></param>
        /// <param name="taxRate"></param>
        private void SetTaxRateValue(string taxCode, string taxGoodsName, string taxRate)
        {
            _taxCode = taxCode;
            _taxGoodsName = taxGoodsName;
            // Converted with ToLong, given 0, and stored as the value sent with the save request.
            _taxRate = taxRate.ToLong(0);
            TaxRateName = taxGoodsName;
            // Long integer division drops the fraction: a rate of 1300 shows "13%", while 650
            // shows "6%".
            TaxRateDisplay = $"{_taxRate / 100}%";
        }

        /// <summary>
        /// 选择分类
        /// </summary>
        private void CategoryMethod()
        {
            NavigationParameters value = new NavigationParameters();
            value.Add("CloseRegion", "PayResultRegion");
            // Given to the picker as CloseAction; unlike CloseMethod, it calls
            // CloseNavMaskHostRegion with false.
            Action closeAction = () =>
            {
                _navRegionManager.CloseNavMaskHostRegion("MaskHost", "FastAddProductView", false);
            };

            value.Add("CloseAction", closeAction);
            // The picker reports through OnTypeSelected, which sets Category and returns focus to
            // the barcode box.
            value.Add("callback", new Action<object>(OnTypeSelected));
            _navRegionManager.NavProductRegion("PayResultRegion", "分类选择", "SelectedTypeView", "", "", value);
        }

        private int ValidationNameCount(string text)
        {
            // Counts characters in the range U+4E00 to U+9FA5, which are weighted as two.
            MatchCollection src = Regex.Matches(text, "[\u4E00-\u9FA5]");
            // Equivalent to text length plus the CJK count: "abc" plus two CJK characters gives 5
            // - 2 + 4 = 7, shown as "7/60".
            int length = text.Length - src.Count + src.Count * 2;
            // Above 60, the counter keeps its last text while the length is still returned; the
            // Name setter ignores the return value.
            if (length <= 60)
            {
                NameLenght = length.ToString() + "/60";
            }
            return length;
        }

        #endregion
    }
}
