/*
 * Edits the barcode-scale rule on the view model's own copy of its values, and nothing is stored
 * until the save command runs. On navigation it loads the stored rule, fills the price-type and
 * count-digit choices, then copies the rule into the properties. Setting one of four format flags
 * recomputes BarcodeType, retitles the view, toggles which inputs show and rechecks the total
 * digit count against 13 or 18. Saving builds a BarcodeScaleRule and has the service validate and
 * persist it. It then publishes the rule to BarcodeScaleManager and removes the view from its
 * region.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using HardwareDevice;
using HardwareDevice.BarcodeScale;
using HardwareDevice.Common.Enums;
using HardwareDevice.Model;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using Scales.Main.Common;
using Scales.Main.Services;
using Scales.Share.Share;
using Scales.Share.Enums;
using Scales.Share.Interface;

namespace Scales.Main.ViewModel;

/// <summary>
///     On 防误操作，修改的值需要点击保存按钮才会生效
/// </summary>
public class BarCodeScaleRuleViewModel : ScaleBase, INavigationAware
{
    #region Properties

    /// <summary>
    /// Set only by BarCodeTypeChange, from the current barcode type: the two 18-digit types give
    /// the two combined modes, and the 13-digit types give a price-only or weight-only mode.
    /// </summary>
    public BarcodeDisplayMode CurrentMode
    {
        get => _currentMode;
        set
        {
            if (_currentMode == value) return;
            SetProperty(ref _currentMode, value);
        }
    }
    #region 条码位数相关属性绑定

    private bool isShowPrice;

    /// <summary>
    ///     Description：Show the price input alert
    /// </summary>
    public bool IsShowPrice
    {
        get => isShowPrice;
        set
        {
            if (isShowPrice == value) return;
            SetProperty(ref isShowPrice, value);
        }
    }

    private bool isShowWeight;

    /// <summary>
    ///     Description：Show the weight input alert
    /// </summary>
    public bool IsShowWeight
    {
        get => isShowWeight;
        set
        {
            if (isShowWeight == value) return;
            SetProperty(ref isShowWeight, value);
        }
    }

    /// <summary>
    /// These four flags are the only input to GetBarCodeType. If more than one is true, the fixed
    /// order checked there decides the type.
    /// </summary>
    private bool barcode18PriceWeight;

    private bool barcode18WeightPrice;

    private bool barcode13Weight;

    private bool barcode13Price;

    /// <summary>
    ///     Description：Decide different business logic in different mode s
    /// </summary>
    public BarCodeType BarcodeType
    {
        get => barcodeType;
        set
        {
            if (barcodeType == value) return;
            SetProperty(ref barcodeType, value);
        }
    }

    private string productSign;

    public string ProductSign
    {
        get => productSign;
        set
        {
            // Each distinct value re-checks the sign against ProductSignLength and raises a change
            // notification under the SaveCmd property name.
            if (string.Equals(productSign, value, StringComparison.Ordinal)) return;
            SetProperty(ref productSign, value);
            ValidateProductSign(value);

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(SaveCmd)));
        }
    }

    /// <summary>
    /// This only ever sets IsLogicValid to true, when the sign has exactly ProductSignLength
    /// characters. A mismatch or a null value leaves the flag as it was. For example, with length
    /// 2, "21" sets it true and "2" changes nothing.
    /// </summary>
    private void ValidateProductSign(string value)
    {
        if (value?.Length == ProductSignLength)
        {
            IsLogicValid = true;
        }
    }

    /// <summary>
    ///     条码的位数为13位或18位
    /// </summary>
    private const int EAN13Length = 13;
    /// <summary>
    /// One of these two becomes barcodeLength, the target total in OnBarcodeLengthChange.
    /// </summary>
    private const int EAN18Length = 18;

    private BarCodeType barcodeType;
    /// <summary>
    /// Rewritten on every length check, to 18 for 18-digit types and 13 otherwise.
    /// </summary>
    private int barcodeLength;

    #endregion

    #region 条码长度关系属性

    private BarcodeDisplayMode _currentMode;

    private int productCodeLength;

    public int ProductCodeLength
    {
        get => productCodeLength;
        set
        {
            if (productCodeLength == value) return;
            // Assigns the field directly and raises both notifications before rechecking the total
            // length. The same pattern is used for PriceLength and WeighLength.
            productCodeLength = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(SaveCmd)));
            RaisePropertyChanged(nameof(ProductCodeLength));
            OnBarcodeLengthChange();
        }
    }

    private int priceLength;

    public int PriceLength
    {
        get => priceLength;
        set
        {
            if (priceLength == value) return;
            priceLength = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(SaveCmd)));
            RaisePropertyChanged(nameof(PriceLength));
            OnBarcodeLengthChange();
        }
    }

    private int weighLength;

    public int WeighLength
    {
        get => weighLength;
        set
        {
            if (weighLength == value) return;
            weighLength = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(SaveCmd)));
            RaisePropertyChanged(nameof(WeighLength));
            OnBarcodeLengthChange();
        }
    }

    #endregion

    #region Property attribute

    /// <summary>
    ///     价格类型的显示
    /// </summary>
    private bool isPriceTypeSelectShow;

    public bool IsPriceTypeSelectShow
    {
        get => isPriceTypeSelectShow;
        set
        {
            if (isPriceTypeSelectShow == value) return;
            SetProperty(ref isPriceTypeSelectShow, value);
        }
    }

    /// <summary>
    ///     18位条码，重量固定5位
    /// </summary>
    private bool barcode18FixedWeight;

    public bool Barcode18FixedWeight
    {
        get => barcode18FixedWeight;
        set
        {
            if (barcode18FixedWeight == value) return;
            SetProperty(ref barcode18FixedWeight, value);
        }
    }

    private string mainTitle;

    private string subTitle;

    /// <summary>
    ///     标题
    /// </summary>
    public string MainTitle
    {
        get => mainTitle;
        set
        {
            if (string.Equals(mainTitle, value, StringComparison.Ordinal)) return;
            SetProperty(ref mainTitle, value);
        }
    }

    public string SubTitle
    {
        get => subTitle;
        set
        {
            if (string.Equals(subTitle, value, StringComparison.Ordinal)) return;
            SetProperty(ref subTitle, value);
        }
    }

    #endregion

    /// <summary>
    /// Filled by Init with keys 1 and 2. InitData and PerformSaveCmd match on KeyInt.
    /// </summary>
    private List<HDKeyValueItem> priceTypes;
    private HDKeyValueItem selectedPrice;

    public List<HDKeyValueItem> PriceTypes
    {
        get => priceTypes;
        set
        {
            if (Equals(priceTypes, value)) return;

            SetProperty(ref priceTypes, value);
        }
    }

    public HDKeyValueItem SelectedPrice
    {
        get => selectedPrice;
        set
        {
            if (Equals(selectedPrice, value)) return;

            SetProperty(ref selectedPrice, value);

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(SaveCmd)));
        }
    }

    /// <summary>
    /// Set true after loading a rule or when the sign length fits, and false when saving rejects a
    /// one-character sign for a two-character setting.
    /// </summary>
    private bool _isLogicValid;

    public bool IsLogicValid
    {
        get => _isLogicValid;
        set
        {
            if (_isLogicValid == value) return;
            SetProperty(ref _isLogicValid, value);
        }
    }

    private bool _isProductTitlePopupOpen;

    public bool IsProductTitlePopupOpen
    {
        get => _isProductTitlePopupOpen;
        set
        {
            if (_isProductTitlePopupOpen == value) return;
            SetProperty(ref _isProductTitlePopupOpen, value);
        }
    }

    /// <summary>
    /// Starts true so that no length error shows before the first length check runs.
    /// </summary>
    private bool _isLengthRight = true;

    public bool IsLengthRight
    {
        get => _isLengthRight;
        set
        {
            if (_isLengthRight == value) return;
            SetProperty(ref _isLengthRight, value);
        }
    }

    private bool isEighteenMode;

    public bool IsEighteenMode
    {
        get => isEighteenMode;
        set
        {
            if (isEighteenMode == value) return;
            SetProperty(ref isEighteenMode, value);
        }
    }

    private string lengthDiffTxt;

    public string LengthDiffTxt
    {
        get => lengthDiffTxt;
        set
        {
            if (string.Equals(lengthDiffTxt, value, StringComparison.Ordinal)) return;
            SetProperty(ref lengthDiffTxt, value);
        }
    }
    #region Count numbers items
    private List<int> countDigitsList;

    public List<int> CountDigitsList
    {
        get => countDigitsList;
        set
        {
            if (Equals(countDigitsList, value)) return;

            SetProperty(ref countDigitsList, value);
        }
    }

    private int selectedCountItem;

    public int SelectedCountItem
    {
        get => selectedCountItem;
        set
        {
            if (selectedCountItem == value) return;

            SetProperty(ref selectedCountItem, value);

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(SaveCmd)));
        }
    }

    #endregion

    #endregion

    /// <summary>
    /// Created lazily with no can-execute predicate, so the save button is always enabled. All
    /// checks run inside PerformSaveCmd.
    /// </summary>
    private DelegateCommand saveCmd;

    public ICommand CancelCmd
    {
        get { return cancelCmd ??= new DelegateCommand(PerformCancelCmd); }
    }

    private DelegateCommand cancelCmd;

    public ICommand SaveCmd
    {
        get { return saveCmd ??= new DelegateCommand(PerformSaveCmd); }
    }

    /// <summary>
    ///     显示提示视图
    /// </summary>
    private ICommand showTipViewCommand;
    public ICommand ShowTipViewCommand
    {
        get => showTipViewCommand;
        private set
        {
            if (Equals(showTipViewCommand, value)) return;

            showTipViewCommand = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowTipViewCommand)));
        }
    }

    /// <summary>
    /// Shows whatever the view passes as a warning toast. A null parameter is passed on as a null
    /// message.
    /// </summary>
    public ICommand ShowToastCommand { get; } = new DelegateCommand<object>((msg) =>
    {
        Share.Share.ScaleToast.Show(msg?.ToString(), ToastImageType.Warning);
    });

    /// <summary>
    /// The tip and example commands are assigned once here through their private setters.
    /// </summary>
    public BarCodeScaleRuleViewModel(IRegionManager regionManager,
        IBarcodeScaleService barCodeScale, ScaleOperate scaleOperate)
    {
        _regionManager = regionManager;
        _barCodeScale = barCodeScale;
        _scaleOperate = scaleOperate;
        ShowTipViewCommand = new DelegateCommand(ShowTipView);
        ViewExampleCommand = new DelegateCommand(ShowExampleView);
    }

    #region Label display switch

    /// <summary>
    /// Wraps the subtitle in full-width parentheses, matching the Chinese UI text.
    /// </summary>
    private void SetTitle(string mainTitle, string subTitle)
    {
        MainTitle = mainTitle;
        SubTitle = $"（{subTitle}）";
    }

    #endregion

    /// <summary>
    /// Closing removes this view from the "BarCodeLayerRegion" region. Cancel, the inherited
    /// ReturnCommand and a successful save all end here.
    /// </summary>
    protected override void Return()
    {
        NavigationTools.RemoveView("BarCodeLayerRegion",
            "BarCodeScaleRuleView", _regionManager);
    }

    private void PerformCancelCmd()
    {
        Return();
    }

    /// <summary>
    /// Only the 18-digit types take the price type from the selection. EAN13_PRICE is forced to
    /// type 1, and EAN13_WEIGHT keeps the rule's default.
    /// </summary>
    private void PerformSaveCmd()
    {
        var scaleRules = new BarcodeScaleRule
        {
            BarCodeTypeNew = GetBarCodeType(),
            ProductSignLength = ProductSignLength,
            ProductSign = ProductSign,
            ProductCodeLength = ProductCodeLength,
            WeighLength = WeighLength,
            PriceLength = PriceLength,
            CountDigits = SelectedCountItem
        };

        if (scaleRules.BarCodeTypeNew.Is18Digit() && SelectedPrice != null)
        {
            scaleRules.PriceType = SelectedPrice.KeyInt;
        }

        if (scaleRules.BarCodeTypeNew.Is18Digit())
        {
            scaleRules.PriceIsValid = true;
            scaleRules.WeightIsValid = true;
        }
        else if (scaleRules.BarCodeTypeNew == BarCodeType.EAN13_PRICE)
        {
            scaleRules.PriceIsValid = true;
            scaleRules.WeightIsValid = false;
            scaleRules.PriceType = 1;
        }
        else if (scaleRules.BarCodeTypeNew == BarCodeType.EAN13_WEIGHT)
        {
            scaleRules.PriceIsValid = false;
            scaleRules.WeightIsValid = true;
        }

        // Only the case of a two-digit setting with a one-character sign is caught locally: it
        // shows a toast and stops before the service is called. Every other length mismatch is
        // left to ValidateBarCode.
        if (scaleRules.ProductSignLength == 2)
        {
            if (ProductSign?.Length == 1)
            {
                Share.Share.ScaleToast.Show($"你已配置商品标识{ProductSignLength}位", ToastImageType.Warning);
                IsLogicValid = false;
                return;
            }
        }

        // The service returns a flag and a message. On failure the message is shown as an error
        // toast and nothing is saved.
        var (success, message) = _barCodeScale.ValidateBarCode(scaleRules);

        if (!success)
        {
            Share.Share.ScaleToast.Show(message, ToastImageType.Error);
            return;
        }

        if (!_barCodeScale.SaveBarCodeScaleRule(scaleRules))
        {
            Share.Share.ScaleToast.Show(LocalizationHelper.GetString("Common_SaveFail"), ToastImageType.Error);
            return;
        }

        Share.Share.ScaleToast.Show(LocalizationHelper.GetString("Common_SaveSuccess"),
            ToastImageType.Success);

        // The in-memory rule is replaced only after persisting succeeds, so a failed save leaves
        // the active rule unchanged.
        BarcodeScaleManager.Instance.ScaleRules = scaleRules; //更新条码规则
        _logger.Info($"条码秤规则更新成功:{scaleRules.ToJson()}");
        Return();
    }

    private void ShowTipView()
    {
        var path = "/Cashier;component/Resource/Images/countdecimal_zhcn.png";
        // Shows a localized image tip that explains the product count decimal places, using the
        // bundled image resource.
        _scaleOperate.ShowImgTip(LocalizationHelper.GetString("Scale_ProductCountDecimalPlaces"), 632, 311, path,
            LocalizationHelper.GetString("Scale_Gotit"));
    }

    private void ShowExampleView()
    {
        var dialog = new ViewExampleDialog();
        dialog.ShowDialog();
    }

    private readonly IRegionManager _regionManager;
    private readonly IBarcodeScaleService _barCodeScale;
    private readonly ScaleOperate _scaleOperate;

    /// <summary>
    /// A load failure is reported with a toast and the page still opens, with Init defaults and no
    /// rule data. Init runs first so that PriceTypes exists when InitData looks up the saved price
    /// type.
    /// </summary>
    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        BarcodeScaleRule barcodeScaleRules = null;

        try
        {
            barcodeScaleRules = _barCodeScale.GetBarCodeScaleRule();
        }
        catch (Exception)
        {
            Share.Share.ScaleToast.Show(LocalizationHelper.GetString("Common_ScaleRuleError"),
                ToastImageType.Error);
        }

        Init();

        if (barcodeScaleRules != null) InitData(barcodeScaleRules);
    }

    private void Init()
    {
        PriceTypes = new List<HDKeyValueItem>();
        PriceTypes.Add(new HDKeyValueItem(1, LocalizationHelper.GetString("Scale_ShowTotalPrice")));
        PriceTypes.Add(new HDKeyValueItem(2, LocalizationHelper.GetString("Scale_ShowUnitPrice")));

        // On a fresh instance all four flags are false, so this yields the EAN18_WEIGHT_PRICE
        // fallback. Setting BarcodeType alone does not run BarCodeTypeChange.
        BarcodeType = GetBarCodeType();

        CountDigitsList = new List<int> { 0, 1, 2, 3, 4 };
        // Defaults the count-digit choice to 0, the first entry.
        SelectedCountItem = CountDigitsList.FirstOrDefault();
    }

    /// <summary>
    /// The flags are set before the lengths on purpose. A flag setter runs BarCodeTypeChange, which
    /// forces WeighLength to 5 for 18-digit types, and the stored WeighLength assigned below then
    /// overrides that.
    /// </summary>
    private void InitData(BarcodeScaleRule rule)
    {
        if (rule.BarCodeTypeNew.Is18Digit())
        {
            if (rule.BarCodeTypeNew == BarCodeType.EAN18_PRICE_WEIGHT)
            {
                Barcode18PriceWeight = true;
            }
            else if (rule.BarCodeTypeNew == BarCodeType.EAN18_WEIGHT_PRICE)
            {
                Barcode18WeightPrice = true;
            }
        }
        else if (rule.BarCodeTypeNew == BarCodeType.EAN13_WEIGHT)
        {
            Barcode13Weight = true;
        }
        else if (rule.BarCodeTypeNew == BarCodeType.EAN13_PRICE)
        {
            Barcode13Price = true;
        }

        // A stored price type of 0 selects the first entry, key 1. A key that is not in the list
        // leaves SelectedPrice null.
        if (rule.PriceType == 0)
        {
            SelectedPrice = PriceTypes.FirstOrDefault();
        }
        else
        {
            SelectedPrice = PriceTypes.FirstOrDefault(o => o.KeyInt == rule.PriceType);
        }

        // ProductSignLength is set before ProductSign. Its setter rechecks the lengths and
        // validates the old sign, then the ProductSign setter validates the loaded sign against
        // the new length. IsLogicValid is forced true afterwards anyway.
        ProductSignLength = rule.ProductSignLength;
        ProductSign = rule.ProductSign;
        ProductCodeLength = rule.ProductCodeLength;
        WeighLength = rule.WeighLength;
        PriceLength = rule.PriceLength;
        SelectedCountItem = rule.CountDigits;
        IsLogicValid = true;
    }

    /// <summary>
    /// Priority is weight-price, price-weight, 13 weight, then 13 price. With no flag set the
    /// result is EAN18_WEIGHT_PRICE, so only these four types can come out.
    /// </summary>
    private BarCodeType GetBarCodeType()
    {
        if (Barcode18WeightPrice)
            return BarCodeType.EAN18_WEIGHT_PRICE;
        if (Barcode18PriceWeight)
            return BarCodeType.EAN18_PRICE_WEIGHT;
        if (Barcode13Weight)
            return BarCodeType.EAN13_WEIGHT;
        if (Barcode13Price)
            return BarCodeType.EAN13_PRICE;
        return BarCodeType.EAN18_WEIGHT_PRICE;
    }

    #region 条码位数相关属性绑定

    public bool Barcode18WeightPrice
    {
        get => barcode18WeightPrice;
        set
        {
            if (barcode18WeightPrice == value) return;
            SetProperty(ref barcode18WeightPrice, value);
            // The setter does not clear the other flags; it recomputes the type and refreshes
            // titles, visibility and the length check from the whole set. The other three flag
            // setters do the same.
            BarcodeType = GetBarCodeType();
            BarCodeTypeChange();

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(SaveCmd)));
        }
    }

    public bool Barcode18PriceWeight
    {
        get => barcode18PriceWeight;
        set
        {
            if (barcode18PriceWeight == value) return;
            SetProperty(ref barcode18PriceWeight, value);
            BarcodeType = GetBarCodeType();
            BarCodeTypeChange();

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(SaveCmd)));
        }
    }

    public bool Barcode13Weight
    {
        get => barcode13Weight;
        set
        {
            if (barcode13Weight == value) return;
            SetProperty(ref barcode13Weight, value);
            BarcodeType = GetBarCodeType();
            BarCodeTypeChange();

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(SaveCmd)));
        }
    }

    public bool Barcode13Price
    {
        get => barcode13Price;
        set
        {
            if (barcode13Price == value) return;
            SetProperty(ref barcode13Price, value);
            BarcodeType = GetBarCodeType();
            BarCodeTypeChange();

            OnPropertyChanged(new PropertyChangedEventArgs(nameof(SaveCmd)));
        }
    }
    #endregion

    /// <summary>
    /// Description：条码长度变化
    /// </summary>
    private void OnBarcodeLengthChange()
    {
        //如果商品标识位数改为一位，而商品标识文本框为两位，则截取一位长度
        if (ProductSignLength == 1)
        {
            // Shortening the sign goes through the ProductSign setter, so the sign is revalidated
            // and its change is raised.
            if (ProductSign?.Length == 2)
                ProductSign = ProductSign.Substring(0, 1);
        }

        //获取当前条码类型
        var hardwareType = GetBarCodeType();

        //加上商品标识长度
        var length = 1;

        // This is the signed surplus of digits: positive means too many and negative means too
        // few.
        var subLength = 0;

        //判断当前的条码类型
        barcodeLength = hardwareType.Is18Digit() ? EAN18Length : EAN13Length;

        //判断此条码类型属于哪种
        switch (hardwareType)
        {
            // Every type that GetBarCodeType can return is handled below, so this branch leaves
            // IsLengthRight and LengthDiffTxt unchanged.
            default:
                return;

            case BarCodeType.EAN18_WEIGHT_PRICE:
            case BarCodeType.EAN18_PRICE_WEIGHT:
                length += ProductSignLength;
                length += ProductCodeLength;
                length += PriceLength;
                length += WeighLength;
                break;
            case BarCodeType.EAN13_PRICE:
                length += ProductSignLength;
                length += ProductCodeLength;
                length += PriceLength;
                break;
            case BarCodeType.EAN13_WEIGHT:
                length += ProductSignLength;
                length += ProductCodeLength;
                length += WeighLength;
                break;
        }

        // Example: 18-digit weight-price with sign 2, code 5, price 5 and weight 5 gives 1+2+5+5+5
        // = 18, which is correct. Raising the code to 6 gives 19, a surplus of 1, and the
        // "Scale_Subtract" text with 1. EAN13_PRICE with sign 2, code 5 and price 4 gives 12, a
        // surplus of -1, and the "Scale_Add" text with 1.
        if (!length.Equals(barcodeLength))
        {
            IsLengthRight = false;//显示位数错误提醒

            // LengthDiffTxt keeps its last text when the length becomes correct; only
            // IsLengthRight changes then.
            subLength = length - barcodeLength;

            if (subLength > 0)//适量添加:减少
            {
                var diffMsg = LocalizationHelper.GetString("Scale_Subtract");
                LengthDiffTxt = string.Format(diffMsg, Math.Abs(subLength));
            }
            else //添加
            {
                var diffMsg = LocalizationHelper.GetString("Scale_Add");
                LengthDiffTxt = string.Format(diffMsg, Math.Abs(subLength));
            }
        }
        else
        {
            IsLengthRight = true;
        }
    }

    /// <summary>
    /// 条码类型变化后刷新界面
    /// </summary>
    private void BarCodeTypeChange()
    {
        // Driven by GetBarCodeType rather than the BarcodeType property, so it reflects the flags
        // as they are right now.
        var hardwareType = GetBarCodeType();

        switch (hardwareType)
        {
            case BarCodeType.EAN18_WEIGHT_PRICE:
                SetTitle(Scales.Main.Resource.Strings.Strings.Scale_18Barcode, Scales.Main.Resource.Strings.Strings.Scale_ProductWeightPrice);
                break;
            case BarCodeType.EAN18_PRICE_WEIGHT:
                SetTitle(Scales.Main.Resource.Strings.Strings.Scale_18Barcode, Scales.Main.Resource.Strings.Strings.Scale_ProductPriceWeight);
                break;
            case BarCodeType.EAN13_WEIGHT:
                SetTitle(Scales.Main.Resource.Strings.Strings.Scale_13Barcode, Scales.Main.Resource.Strings.Strings.Scale_ItemWeight);
                break;
            case BarCodeType.EAN13_PRICE:
                SetTitle(Scales.Main.Resource.Strings.Strings.Scale_13Barcode, Scales.Main.Resource.Strings.Strings.Scale_ItemPrice);
                break;
        }

        if (hardwareType.Is18Digit())
        {
            IsShowWeight = true;
            IsShowPrice = true;
            CurrentMode =
                hardwareType.Equals(BarCodeType.EAN18_WEIGHT_PRICE) ? BarcodeDisplayMode.WeightAndPrice :
                BarcodeDisplayMode.PriceAndWeight;
            // 18位条码模式名显示
            IsEighteenMode = true;

            //18位条码价格类型
            IsPriceTypeSelectShow = true;

            Barcode18FixedWeight = true;
            // This goes through the WeighLength setter, which rechecks the length only if the
            // value actually changed. The 13-digit branch changes no length, hence the explicit
            // recheck at the end.
            WeighLength = 5;
        }
        else
        {
            if (hardwareType == BarCodeType.EAN13_PRICE)
            {
                IsShowPrice = true;
                IsShowWeight = false;
                CurrentMode = BarcodeDisplayMode.PriceOnly;
            }

            if (hardwareType == BarCodeType.EAN13_WEIGHT)
            {
                IsShowPrice = false;
                IsShowWeight = true;
                CurrentMode = BarcodeDisplayMode.WeightOnly;
            }

            IsPriceTypeSelectShow = false;

            IsEighteenMode = false;

            Barcode18FixedWeight = false;
        }
        OnBarcodeLengthChange();
    }
    private int productSignLength;

    /// <summary>
    /// Setting this reruns the length check, which may truncate a two-character sign to one, and
    /// then revalidates the current sign against the new length.
    /// </summary>
    public int ProductSignLength
    {
        get => productSignLength;
        set
        {
            if (productSignLength == value) return;
            productSignLength = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(SaveCmd)));
            RaisePropertyChanged(nameof(ProductSignLength));
            OnBarcodeLengthChange();
            ValidateProductSign(ProductSign);
        }
    }
    /// <summary>
    /// Says which inputs the view shows and in what order: both weight and price for 18-digit
    /// types, or just one of them for 13-digit types.
    /// </summary>
    public enum BarcodeDisplayMode
    {
        WeightAndPrice,
        PriceAndWeight,
        WeightOnly,
        PriceOnly
    }

    /// <summary>
    /// Returning false makes Prism create a fresh view and view model on every navigation, so
    /// OnNavigatedTo always starts from unset flags.
    /// </summary>
    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        return false;
    }

    private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Nothing is kept or saved when leaving; any unsaved edits are dropped along with the
    /// instance.
    /// </summary>
    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
    }

    /// <summary>
    /// Assigned once in the constructor, to a command that opens ViewExampleDialog modally.
    /// </summary>
    private ICommand viewExampleCommand;

    public ICommand ViewExampleCommand
    {
        get => viewExampleCommand;
        private set
        {
            if (Equals(viewExampleCommand, value)) return;

            viewExampleCommand = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(ViewExampleCommand)));
        }
    }
}
