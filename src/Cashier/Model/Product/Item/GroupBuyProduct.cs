/*
 * Bindable row model for one group-buy product in a selectable list. It is built on Prism's
 * BindableBase so WPF bindings refresh when a field changes. Every setter first compares the
 * incoming value with its backing field and returns on a match. Otherwise it either assigns the
 * field and raises PropertyChanged by name, or hands both to SetProperty, which stores and
 * notifies. No setter touches another property, so callers may set them in any order.
 * ShowWeightTip is a WPF Visibility value that a view can bind directly.
 */
using System.Windows;
using Prism.Mvvm;


namespace Cashier.Model.Product.Item;

public class GroupBuyProduct : BindableBase
{
    private bool isSelected;
    private long _id;
    private string _name;
    private string _quantityStr;
    private string selectBarCode;
    private string goodsBitmapImage;
    private decimal salePrice;
    private int weightWay;
    private string _unitName;


    /// <summary>
    /// Selection flag toggled from the list; a real change raises PropertyChanged for IsSelected,
    /// so a bound check box and any handler watching it stay in step.
    /// </summary>
    public bool IsSelected
    {

        get => isSelected;
        set
        {
            if (isSelected == value)
            {
                return;
            }

            SetProperty(ref isSelected, value);
        }
    }
    public long Id
    {
        get => _id;
        set
        {
            if (_id == value)
            {
                return;
            }
            // The field is written before the notification, so handlers that read Id during
            // PropertyChanged already see the new value.
            _id = value;
            OnPropertyChanged(nameof(Id));
        }
    }
    public string Name
    {
        get => _name;
        set
        {
            // Static string.Equals is null-safe and ordinal: null against null counts as equal and
            // raises nothing, while null against an empty string counts as a change.
            if (string.Equals(_name, value))
            {
                return;
            }
            _name = value;
            OnPropertyChanged(nameof(Name));
        }
    }
    /// <summary>
    /// Quantity kept as text, separate from the numeric Quantity below; neither setter updates the
    /// other.
    /// </summary>
    public string QuantityStr
    {
        get => _quantityStr;
        set
        {
            if (string.Equals(_quantityStr, value))
            {
                return;
            }
            this.SetProperty(ref _quantityStr, value);
        }
    }
    public string SelectBarCode
    {
        get => selectBarCode;
        set
        {
            if (selectBarCode == value)
            {
                return;
            }
            selectBarCode = value;
            this.OnPropertyChanged(nameof(SelectBarCode));
        }
    }
    public string GoodsBitmapImage
    {
        get => goodsBitmapImage;
        set
        {
            if (goodsBitmapImage == value)
            {
                return;
            }
            this.SetProperty(ref goodsBitmapImage, value);
        }
    }
    public decimal SalePrice
    {
        get => salePrice;
        set
        {
            // decimal.Equals compares by value, not scale, so setting 12.50 after 12.5 is treated
            // as no change and raises no notification.
            if (decimal.Equals(salePrice, value))
            {
                return;
            }
            this.SetProperty(ref salePrice, value);
        }
    }
    public int WeightWay
    {
        get => weightWay;
        set
        {
            if (weightWay == value)
            {
                return;
            }
            weightWay = value;
            OnPropertyChanged(nameof(WeightWay));
        }
    }
    public string UnitName
    {
        get => _unitName;
        set
        {
            if (_unitName == value)
            {
                return;
            }
            _unitName = value;
            OnPropertyChanged(nameof(UnitName));
        }
    }
    private decimal? quantity;
    /// <summary>
    /// Nullable, so null differs from 0; the lifted == is true only when both are null or both hold
    /// equal values.
    /// </summary>
    public decimal? Quantity
    {
        get => quantity;
        set
        {
            if (quantity == value)
            {
                return;
            }
            this.SetProperty(ref quantity, value);
        }
    }
    private long _specId;
    public long SpecId
    {
        get => _specId;
        set
        {
            if (_specId != value)
            {
                _specId = value;
                OnPropertyChanged(nameof(SpecId));
            }
        }
    }
    /// <summary>
    /// Starts as Collapsed, so the weight tip stays hidden until a caller sets it to Visible.
    /// </summary>
    private Visibility _showWeightTip = Visibility.Collapsed;
    public Visibility ShowWeightTip
    {
        get => _showWeightTip;
        set
        {
            if (_showWeightTip == value) return;
            _showWeightTip = value;
            OnPropertyChanged(nameof(ShowWeightTip));
        }
    }

    private bool _isWeight;
    public bool IsWeight
    {
        get => _isWeight;
        set
        {
            if (_isWeight == value) return;
            _isWeight = value;
            OnPropertyChanged(nameof(IsWeight));
        }
    }
    
    private string _groupRule;
    /// <summary>
    /// The property name is lower-case groupRule; nameof keeps the raised name identical, so
    /// bindings must use that exact spelling.
    /// </summary>
    public string groupRule
    {
        get { return _groupRule; }
        set
        {
            if (_groupRule == value)
            {
                return;
            }
            _groupRule = value;
            this.OnPropertyChanged(nameof(groupRule));
        }
    }

    /// <summary>
    /// Two free display strings, each raised under its own name; unlike PosProductItemsModel, no
    /// localization is applied here.
    /// </summary>
    private string _tipDesc1;

    public string TipDesc1
    {
        get { return _tipDesc1; }
        set {
            if (_tipDesc1 == value)
            {
                return;
            }
            _tipDesc1 = value;
            this.OnPropertyChanged(nameof(TipDesc1));
        }
    }

    private string _tipDesc2;
    public string TipDesc2
    {
        get { return _tipDesc2; }
        set
        {
            if (_tipDesc2 == value)
            {
                return;
            }
            _tipDesc2 = value;
            this.OnPropertyChanged(nameof(TipDesc2));
        }
    }

    private int _groupBuyProductItemType;
    /// <summary>
    /// 团购商品项类型，选中后原样带入团购券的商品列表
    /// </summary>
    public int GroupBuyProductItemType
    {
        get => _groupBuyProductItemType;
        set
        {
            if (_groupBuyProductItemType == value)
            {
                return;
            }
            SetProperty(ref _groupBuyProductItemType, value);
        }
    }
}
