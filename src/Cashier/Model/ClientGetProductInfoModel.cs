/*
 * Carries one product record: barcode, category, spec, unit, supplier, prices, quantity, weighing
 * mode, audit fields and a headquarters flag, plus an IsChecked flag kept alongside the data. It
 * derives from NotifyPropertyChanged. Each setter stores the value and calls OnPropertyChanged
 * with a literal property name only when the value differs from the field. Strings compare
 * ordinally, decimals by decimal.Equals, and ids and flags with !=.
 */
namespace Cashier.Model;

public class ClientGetProductInfoModel : NotifyPropertyChanged
{
    /// <summary>
    /// Starts false, so every record begins unchecked until its setter is called.
    /// </summary>
    private bool isChecked;

    private string _barCode;

    private long _categoryId;

    private string _createDate;

    private string _createUser;

    /// <summary>
    /// Record id. Like tenantId, specId, unitId and categoryId, it is a long compared with !=, and
    /// 0 is just its default with no special meaning here.
    /// </summary>
    private long _id;

    private string _memo;

    private string _modifyDate;

    private string _modifyUser;

    private string _pcName;

    private string _pname;

    private string _productArea;

    private string _puName;

    private decimal _purPrice;

    private decimal _quantity;

    private decimal _salePrice;

    private long _specId;

    private string _specName;

    private string _subNo;

    private string _supplierName;

    private long _tenantId;

    private long _unitId;

    private decimal _vipPrice;

    private string _weightWay;

    /// <summary>
    /// Defaults to false.
    /// </summary>
    private bool _isHeadquarters;

    public bool IsChecked
    {
        get
        {
            return isChecked;
        }
        set
        {
            if (isChecked != value)
            {
                isChecked = value;
                // The name is passed as a literal string, not nameof. If a property is renamed
                // without updating its literal, listeners will receive the old name. The same
                // holds for every setter in this class.
                OnPropertyChanged("IsChecked");
            }
        }
    }

    public string barCode
    {
        get
        {
            return _barCode;
        }
        set
        {
            // Ordinal comparison: a barcode differing only in case or spacing counts as new and
            // notifies.
            if (!string.Equals(_barCode, value, System.StringComparison.Ordinal))
            {
                _barCode = value;
                OnPropertyChanged("barCode");
            }
        }
    }

    public long categoryId
    {
        get
        {
            return _categoryId;
        }
        set
        {
            if (_categoryId != value)
            {
                _categoryId = value;
                OnPropertyChanged("categoryId");
            }
        }
    }

    public string createDate
    {
        get
        {
            return _createDate;
        }
        set
        {
            // Dates are kept as text, so this compares characters. The same moment written in two
            // different formats counts as a change.
            if (!string.Equals(_createDate, value, System.StringComparison.Ordinal))
            {
                _createDate = value;
                OnPropertyChanged("createDate");
            }
        }
    }

    public string createUser
    {
        get
        {
            return _createUser;
        }
        set
        {
            // The user fields are plain text compared the same ordinal way, with null and empty
            // treated as different values.
            if (!string.Equals(_createUser, value, System.StringComparison.Ordinal))
            {
                _createUser = value;
                OnPropertyChanged("createUser");
            }
        }
    }

    public long id
    {
        get
        {
            return _id;
        }
        set
        {
            if (_id != value)
            {
                _id = value;
                OnPropertyChanged("id");
            }
        }
    }

    public string memo
    {
        get
        {
            return _memo;
        }
        set
        {
            if (!string.Equals(_memo, value, System.StringComparison.Ordinal))
            {
                _memo = value;
                OnPropertyChanged("memo");
            }
        }
    }

    public string modifyDate
    {
        get
        {
            return _modifyDate;
        }
        set
        {
            if (!string.Equals(_modifyDate, value, System.StringComparison.Ordinal))
            {
                _modifyDate = value;
                OnPropertyChanged("modifyDate");
            }
        }
    }

    public string modifyUser
    {
        get
        {
            return _modifyUser;
        }
        set
        {
            if (!string.Equals(_modifyUser, value, System.StringComparison.Ordinal))
            {
                _modifyUser = value;
                OnPropertyChanged("modifyUser");
            }
        }
    }

    public string pcName
    {
        get
        {
            return _pcName;
        }
        set
        {
            if (!string.Equals(_pcName, value, System.StringComparison.Ordinal))
            {
                _pcName = value;
                OnPropertyChanged("pcName");
            }
        }
    }

    public string pname
    {
        get
        {
            return _pname;
        }
        set
        {
            if (!string.Equals(_pname, value, System.StringComparison.Ordinal))
            {
                _pname = value;
                OnPropertyChanged("pname");
            }
        }
    }

    public string productArea
    {
        get
        {
            return _productArea;
        }
        set
        {
            if (!string.Equals(_productArea, value, System.StringComparison.Ordinal))
            {
                _productArea = value;
                OnPropertyChanged("productArea");
            }
        }
    }

    public string puName
    {
        get
        {
            return _puName;
        }
        set
        {
            if (!string.Equals(_puName, value, System.StringComparison.Ordinal))
            {
                _puName = value;
                OnPropertyChanged("puName");
            }
        }
    }

    public decimal purPrice
    {
        get
        {
            return _purPrice;
        }
        set
        {
            // decimal.Equals compares numeric value and ignores trailing zeros, so changing 1.0 to
            // 1.00 is silent, while changing 1.0 to 1.01 notifies.
            if (!decimal.Equals(_purPrice, value))
            {
                _purPrice = value;
                OnPropertyChanged("purPrice");
            }
        }
    }

    public decimal quantity
    {
        get
        {
            return _quantity;
        }
        set
        {
            // The same value test applies to quantity: setting 2.50 after 2.5 raises nothing, and
            // negative or zero values are accepted without checks.
            if (!decimal.Equals(_quantity, value))
            {
                _quantity = value;
                OnPropertyChanged("quantity");
            }
        }
    }

    public decimal salePrice
    {
        get
        {
            return _salePrice;
        }
        set
        {
            // Each price is guarded on its own, so setting salePrice never touches purPrice or
            // vipPrice.
            if (!decimal.Equals(_salePrice, value))
            {
                _salePrice = value;
                OnPropertyChanged("salePrice");
            }
        }
    }

    public long specId
    {
        get
        {
            return _specId;
        }
        set
        {
            if (_specId != value)
            {
                _specId = value;
                OnPropertyChanged("specId");
            }
        }
    }

    public string specName
    {
        get
        {
            return _specName;
        }
        set
        {
            if (!string.Equals(_specName, value, System.StringComparison.Ordinal))
            {
                _specName = value;
                OnPropertyChanged("specName");
            }
        }
    }

    public string subNo
    {
        get
        {
            return _subNo;
        }
        set
        {
            if (!string.Equals(_subNo, value, System.StringComparison.Ordinal))
            {
                _subNo = value;
                OnPropertyChanged("subNo");
            }
        }
    }

    public string supplierName
    {
        get
        {
            return _supplierName;
        }
        set
        {
            if (!string.Equals(_supplierName, value, System.StringComparison.Ordinal))
            {
                _supplierName = value;
                OnPropertyChanged("supplierName");
            }
        }
    }

    public long tenantId
    {
        get
        {
            return _tenantId;
        }
        set
        {
            if (_tenantId != value)
            {
                _tenantId = value;
                OnPropertyChanged("tenantId");
            }
        }
    }

    public long unitId
    {
        get
        {
            return _unitId;
        }
        set
        {
            if (_unitId != value)
            {
                _unitId = value;
                OnPropertyChanged("unitId");
            }
        }
    }

    public decimal vipPrice
    {
        get
        {
            return _vipPrice;
        }
        set
        {
            // vipPrice stores whatever is assigned; nothing here compares it with salePrice or
            // limits its range.
            if (!decimal.Equals(_vipPrice, value))
            {
                _vipPrice = value;
                OnPropertyChanged("vipPrice");
            }
        }
    }

    public string weightWay
    {
        get
        {
            return _weightWay;
        }
        set
        {
            // weightWay is free text, with no check against a fixed set of values.
            if (!string.Equals(_weightWay, value, System.StringComparison.Ordinal))
            {
                _weightWay = value;
                OnPropertyChanged("weightWay");
            }
        }
    }

    public bool isHeadquarters
    {
        get
        {
            return _isHeadquarters;
        }
        set
        {
            // A flip of the flag notifies; setting the same value again is silent.
            if (_isHeadquarters != value)
            {
                _isHeadquarters = value;
                OnPropertyChanged("isHeadquarters");
            }
        }
    }
}
