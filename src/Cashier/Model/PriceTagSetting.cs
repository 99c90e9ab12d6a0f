/*
 * Holds the settings for price tags: a record id, a PriceTagBrand value, identifiers and keys, an
 * address, a weight unit label with a check flag, and two groups of values named for Handshow and
 * Egetong. Each setter compares the new value with its private field and calls OnPropertyChanged
 * with nameof the property only when they differ. Nothing here ties any group of fields to a
 * particular TagBrand; all of them are stored whatever the brand is.
 */
using System.ComponentModel;
using Cashier.Infrastructure.Model;
using Cashier.Model.Enums;

namespace Cashier.Model;

public class PriceTagSetting : BaseModel
{
    private long id;

    /// <summary>
    /// Holds the zero value of PriceTagBrand until it is set.
    /// </summary>
    private PriceTagBrand tagBrand;

    private string uid;

    private string seed;

    private string xiaoFeiBranchNo;

    private string address;

    private string handshowMerchantCode;

    private string handshowStoreCode;

    private string handshowCertFilePath;

    private string handshowCertKeypass;

    private string egetongAppIDCode;

    private string egetongAppScret;

    /// <summary>
    /// New settings start with the unit label "斤" rather than null or empty.
    /// </summary>
    private string _weightUnit = "斤";

    /// <summary>
    /// Starts false.
    /// </summary>
    private bool isCheckWeightUnit;

    public long Id
    {
        get
        {
            return id;
        }
        set
        {
            if (id != value)
            {
                id = value;
                // nameof keeps the notified name in step with the property if it is renamed.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Id)));
            }
        }
    }

    public PriceTagBrand TagBrand
    {
        get
        {
            return tagBrand;
        }
        set
        {
            // Enum values compare by their underlying number, so assigning the same brand again is
            // silent.
            if (tagBrand != value)
            {
                tagBrand = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(TagBrand)));
            }
        }
    }

    public string UID
    {
        get
        {
            return uid;
        }
        set
        {
            if (!string.Equals(uid, value, System.StringComparison.Ordinal))
            {
                uid = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(UID)));
            }
        }
    }

    public string Seed
    {
        get
        {
            return seed;
        }
        set
        {
            // Ordinal comparison, so any change in case or whitespace counts as a new value.
            if (!string.Equals(seed, value, System.StringComparison.Ordinal))
            {
                seed = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Seed)));
            }
        }
    }

    public string XiaoFeiBranchNo
    {
        get
        {
            return xiaoFeiBranchNo;
        }
        set
        {
            if (!string.Equals(xiaoFeiBranchNo, value, System.StringComparison.Ordinal))
            {
                xiaoFeiBranchNo = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(XiaoFeiBranchNo)));
            }
        }
    }

    public string Address
    {
        get
        {
            return address;
        }
        set
        {
            // Address is one free string; it is not split or validated here.
            if (!string.Equals(address, value, System.StringComparison.Ordinal))
            {
                address = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Address)));
            }
        }
    }

    public string weightUnit
    {
        get
        {
            return _weightUnit;
        }
        set
        {
            // Assigning null replaces the default label and notifies, because null differs
            // ordinally from "斤".
            if (!string.Equals(_weightUnit, value, System.StringComparison.Ordinal))
            {
                _weightUnit = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(weightUnit)));
            }
        }
    }

    public bool IsCheckWeightUnit
    {
        get
        {
            return isCheckWeightUnit;
        }
        set
        {
            // Toggling the flag notifies on its own and does not alter weightUnit.
            if (isCheckWeightUnit != value)
            {
                isCheckWeightUnit = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsCheckWeightUnit)));
            }
        }
    }

    public string HandshowMerchantCode
    {
        get
        {
            return handshowMerchantCode;
        }
        set
        {
            if (!string.Equals(handshowMerchantCode, value, System.StringComparison.Ordinal))
            {
                handshowMerchantCode = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HandshowMerchantCode)));
            }
        }
    }

    public string HandshowStoreCode
    {
        get
        {
            return handshowStoreCode;
        }
        set
        {
            if (!string.Equals(handshowStoreCode, value, System.StringComparison.Ordinal))
            {
                handshowStoreCode = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HandshowStoreCode)));
            }
        }
    }

    public string HandshowCertFilePath
    {
        get
        {
            return handshowCertFilePath;
        }
        set
        {
            // Only the path text is stored; the setter does not open or read the file.
            if (!string.Equals(handshowCertFilePath, value, System.StringComparison.Ordinal))
            {
                handshowCertFilePath = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HandshowCertFilePath)));
            }
        }
    }

    public string HandshowCertKeypass
    {
        get
        {
            return handshowCertKeypass;
        }
        set
        {
            // Stored and compared like any other string, with no extra handling in the setter.
            if (!string.Equals(handshowCertKeypass, value, System.StringComparison.Ordinal))
            {
                handshowCertKeypass = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(HandshowCertKeypass)));
            }
        }
    }

    public string EgetongAppIDCode
    {
        get
        {
            return egetongAppIDCode;
        }
        set
        {
            if (!string.Equals(egetongAppIDCode, value, System.StringComparison.Ordinal))
            {
                egetongAppIDCode = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(EgetongAppIDCode)));
            }
        }
    }

    public string EgetongAppScret
    {
        get
        {
            return egetongAppScret;
        }
        set
        {
            // Stored and compared ordinally like the other strings; changing case alone notifies.
            if (!string.Equals(egetongAppScret, value, System.StringComparison.Ordinal))
            {
                egetongAppScret = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(EgetongAppScret)));
            }
        }
    }
}
