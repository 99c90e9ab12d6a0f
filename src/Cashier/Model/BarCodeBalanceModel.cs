/*
 * Describes one scale along with its brand, connection and send status, tenant and store, an IP
 * address string, a list of BalanceAddress entries and an observable collection of
 * SelectProductModel items. Every property follows one pattern: compare the incoming value with
 * the backing field and, only when they differ, store it and call OnPropertyChanged with the
 * property's name. The connection status here starts at 0 and has no text form.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Cashier.Infrastructure.Model;

namespace Cashier.Model;

public class BarCodeBalanceModel : BaseModel
{
    /// <summary>
    /// Created empty at the start, so code that adds products never meets null unless a caller
    /// assigns null through the setter. Items added to this collection raise the collection's own
    /// CollectionChanged event, not a products notification.
    /// </summary>
    private ObservableCollection<SelectProductModel> _products = new ObservableCollection<SelectProductModel>();

    /// <summary>
    /// New instances start with IsScale set to true.
    /// </summary>
    private bool _isScale = true;

    private long _id;

    private long _balanceId;

    private string _balanceName;

    private long _balanceBrandId;

    private string _balanceBrandName;

    /// <summary>
    /// Defaults to 0, unlike the -1 starting value in BalanceAddress.
    /// </summary>
    private int _connStatus;

    private string _port;

    private int _sendStatus;

    private long _tenantId;

    private string _storeId;

    private string _strIpAddress;

    /// <summary>
    /// Stays null until a list is assigned.
    /// </summary>
    private List<BalanceAddress> _listAddress;

    public long id
    {
        get
        {
            return _id;
        }
        set
        {
            // Equal ids return early, so reloading a record with unchanged values sends no
            // notifications.
            if (_id != value)
            {
                _id = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(id)));
            }
        }
    }

    public long balanceId
    {
        get
        {
            return _balanceId;
        }
        set
        {
            if (_balanceId != value)
            {
                _balanceId = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(balanceId)));
            }
        }
    }

    public string balanceName
    {
        get
        {
            return _balanceName;
        }
        set
        {
            if (!string.Equals(_balanceName, value, System.StringComparison.Ordinal))
            {
                _balanceName = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(balanceName)));
            }
        }
    }

    public long balanceBrandId
    {
        get
        {
            return _balanceBrandId;
        }
        set
        {
            if (_balanceBrandId != value)
            {
                _balanceBrandId = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(balanceBrandId)));
            }
        }
    }

    public string balanceBrandName
    {
        get
        {
            return _balanceBrandName;
        }
        set
        {
            if (!string.Equals(_balanceBrandName, value, System.StringComparison.Ordinal))
            {
                _balanceBrandName = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(balanceBrandName)));
            }
        }
    }

    public int connStatus
    {
        get
        {
            return _connStatus;
        }
        set
        {
            if (_connStatus != value)
            {
                _connStatus = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(connStatus)));
            }
        }
    }

    public string port
    {
        get
        {
            return _port;
        }
        set
        {
            if (!string.Equals(_port, value, System.StringComparison.Ordinal))
            {
                _port = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(port)));
            }
        }
    }

    public int sendStatus
    {
        get
        {
            return _sendStatus;
        }
        set
        {
            if (_sendStatus != value)
            {
                _sendStatus = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(sendStatus)));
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
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(tenantId)));
            }
        }
    }

    public string storeId
    {
        get
        {
            return _storeId;
        }
        set
        {
            if (!string.Equals(_storeId, value, System.StringComparison.Ordinal))
            {
                _storeId = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(storeId)));
            }
        }
    }

    /// <summary>
    /// Kept as one string, with no parsing or format check, separate from the per-address ip values
    /// held in listAddress.
    /// </summary>
    public string strIpAddress
    {
        get
        {
            return _strIpAddress;
        }
        set
        {
            if (!string.Equals(_strIpAddress, value, System.StringComparison.Ordinal))
            {
                _strIpAddress = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(strIpAddress)));
            }
        }
    }

    public List<BalanceAddress> listAddress
    {
        get
        {
            return _listAddress;
        }
        set
        {
            // object.Equals on a List compares references, because List does not override Equals.
            // Assigning a new list with the same items still notifies, while adding to or removing
            // from the current list raises nothing here.
            if (!object.Equals(_listAddress, value))
            {
                _listAddress = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(listAddress)));
            }
        }
    }

    public ObservableCollection<SelectProductModel> products
    {
        get
        {
            return _products;
        }
        set
        {
            // Same reference test as listAddress: replacing the collection notifies, while editing
            // it in place is reported only through CollectionChanged.
            if (!object.Equals(_products, value))
            {
                _products = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(products)));
            }
        }
    }

    public bool IsScale
    {
        get
        {
            return _isScale;
        }
        set
        {
            // Only a flip between true and false notifies; the setter runs no other logic.
            if (_isScale != value)
            {
                _isScale = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsScale)));
            }
        }
    }
}
