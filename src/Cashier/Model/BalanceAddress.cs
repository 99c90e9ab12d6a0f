/*
 * Holds one address entry for a scale: its parent record and scale ids, the parent's brand and
 * name, an IP and port, a connection status and a send status. Each settable property stores into
 * a private field and calls OnPropertyChanged with its own name only when the new value differs,
 * so assigning the same value again produces no notification. The two status integers each have a
 * read-only text form that their setters also announce. device_id alone is a plain auto-property
 * that stores its value without calling OnPropertyChanged.
 */
using System.ComponentModel;
using Cashier.Infrastructure.Model;

namespace Cashier.Model;

public class BalanceAddress : BaseModel
{
    private long _parentId;

    private long _parentBalanceId;

    private string _parentBalanceBrandName;

    private string _parentBalanceName;

    private long _balanceId;

    private string _ip;

    private string _port;

    /// <summary>
    /// Starts at -1, so a newly built address shows the unknown status text until a real status is
    /// assigned.
    /// </summary>
    private int _connStatus = -1;

    private int _sendStatus;

    private int _index;

    public long parent_id
    {
        get
        {
            return _parentId;
        }
        set
        {
            // The value check guards the notification: assigning the current id again changes
            // nothing and calls no OnPropertyChanged.
            if (_parentId != value)
            {
                _parentId = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(parent_id)));
            }
        }
    }

    public long parent_balanceId
    {
        get
        {
            return _parentBalanceId;
        }
        set
        {
            if (_parentBalanceId != value)
            {
                _parentBalanceId = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(parent_balanceId)));
            }
        }
    }

    public string parent_balanceBrandName
    {
        get
        {
            return _parentBalanceBrandName;
        }
        set
        {
            // Ordinal comparison is case-sensitive and ignores culture, so changing "Abc" to "abc"
            // counts as a change. Two nulls compare equal, but null and an empty string do not.
            if (!string.Equals(_parentBalanceBrandName, value, System.StringComparison.Ordinal))
            {
                _parentBalanceBrandName = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(parent_balanceBrandName)));
            }
        }
    }

    public string parent_balanceName
    {
        get
        {
            return _parentBalanceName;
        }
        set
        {
            if (!string.Equals(_parentBalanceName, value, System.StringComparison.Ordinal))
            {
                _parentBalanceName = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(parent_balanceName)));
            }
        }
    }

    /// <summary>
    /// 电子秤编号
    /// </summary>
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

    /// <summary>
    /// 设备编号
    /// </summary>
    public string device_id { get; set; }

    /// <summary>
    /// IP地址
    /// </summary>
    public string ip
    {
        get
        {
            return _ip;
        }
        set
        {
            if (!string.Equals(_ip, value, System.StringComparison.Ordinal))
            {
                _ip = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ip)));
            }
        }
    }

    /// <summary>
    /// 端口地址
    /// </summary>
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

    /// <summary>
    /// 连接状态（value：-1 表示未知，value：0 表示离线，其他值表示在线）
    /// </summary>
    public int connStatus
    {
        get
        {
            return _connStatus;
        }
        set
        {
            // strConnStatus has no setter, so this setter announces it as well. Both calls come
            // after the field is written, so a listener that reads either property sees the new
            // value.
            if (_connStatus != value)
            {
                _connStatus = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(strConnStatus)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(connStatus)));
            }
        }
    }

    public string strConnStatus
    {
        get
        {
            // Three-way mapping: -1 gives "未知", 0 gives "离线", and any other value, such as 1 or 7,
            // gives "在线".
            if (connStatus == -1)
            {
                return "未知";
            }
            return (connStatus != 0) ? "在线" : "离线";
        }
    }

    /// <summary>
    /// 数据下传状态（value：0 未下传 value：非0 已下传）
    /// </summary>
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
                // strSendStatus is computed from this field, so it is announced here too.
                // Otherwise its text would keep showing the old state.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(strSendStatus)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(sendStatus)));
            }
        }
    }

    /// <summary>
    /// Any nonzero sendStatus, for example 2, yields "已下传". Only 0, which is also the default,
    /// yields "未下传".
    /// </summary>
    public string strSendStatus => (sendStatus != 0) ? "已下传" : "未下传";

    public int index
    {
        get
        {
            return _index;
        }
        set
        {
            // Only the same change guard applies; nothing here keeps index unique or within a
            // range.
            if (_index != value)
            {
                _index = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(index)));
            }
        }
    }
}
