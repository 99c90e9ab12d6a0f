/*
 * Holds bindable state for an order-taking screen: a main model with query text, an auto-accept
 * flag, per-category counts, status and time-type lists, the order list and an expiry reminder,
 * plus item types for an order type, a status tab and a plain enumeration choice. Every notifying
 * setter compares the new value with the stored one and returns early when they are equal, so
 * PropertyChanged fires only on a real change. Collection properties notify only when the whole
 * collection is replaced, while adding or removing items is reported by the collection's own
 * CollectionChanged. CyEnumItem has plain auto-properties and raises no change events.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Order.Main.Models.TakeOrder;

/// <summary>
/// Each setter below writes its backing field before raising PropertyChanged, so a handler that
/// reads the property during the event already sees the new value.
/// </summary>
public class TakingOrderMainModel : INotifyPropertyChanged
{
    /// <summary>
    /// These fields start at their defaults (null strings, false flags, zero counts) until a caller
    /// assigns them; only the collection fields further down are created up front.
    /// </summary>
    private string _queryNo;
    private bool _isAutoAcceptOrder;
    private bool _isNotDetailData;
    private int _orderCount;
    private int _waitReceiveCount;
    private int _afterOrderCount;
    private bool _isShowRemind;
    private bool _isShowRemindBtn;
    private string _expirationTime;
    private string _remainingDays;

    /// <summary>
    /// Raised with a name taken from nameof, so renaming a property keeps the name a binding sees
    /// in step with the code; subscribers get only the name, not the old value.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// 查询单号
    /// </summary>
    public string QueryNo
    {
        get
        {
            return _queryNo;
        }
        set
        {
            // Ordinal comparison is exact and case-sensitive: changing "a1" to "A1" notifies,
            // while null to null, or an identical string, returns without an event.
            if (string.Equals(_queryNo, value, StringComparison.Ordinal)) return;
            _queryNo = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(QueryNo)));
        }
    }

    /// <summary>
    /// 是否开启自动接单
    /// </summary>
    public bool IsAutoAcceptOrder
    {
        get
        {
            return _isAutoAcceptOrder;
        }
        set
        {
            if (_isAutoAcceptOrder == value) return;
            _isAutoAcceptOrder = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsAutoAcceptOrder)));
        }
    }

    /// <summary>
    /// 是否没有数据
    /// </summary>
    public bool IsNotDetailData
    {
        get
        {
            return _isNotDetailData;
        }
        set
        {
            if (_isNotDetailData == value) return;
            _isNotDetailData = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsNotDetailData)));
        }
    }

    /// <summary>
    /// 订单数量
    /// </summary>
    public int OrderCount
    {
        get
        {
            return _orderCount;
        }
        set
        {
            // No range check: counts accept zero and negative values, and only a differing value
            // raises an event.
            if (_orderCount == value) return;
            _orderCount = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(OrderCount)));
        }
    }

    /// <summary>
    /// 待接单数量
    /// </summary>
    public int WaitReceiveCount
    {
        get
        {
            return _waitReceiveCount;
        }
        set
        {
            if (_waitReceiveCount == value) return;
            _waitReceiveCount = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(WaitReceiveCount)));
        }
    }

    /// <summary>
    /// 售后单数量
    /// </summary>
    public int AfterOrderCount
    {
        get
        {
            return _afterOrderCount;
        }
        set
        {
            if (_afterOrderCount == value) return;
            _afterOrderCount = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(AfterOrderCount)));
        }
    }

    /// <summary>
    /// 订单状态
    /// </summary>
    private ObservableCollection<TakeOrderStatus> _orderStatus = new();
    public ObservableCollection<TakeOrderStatus> OrderStatus
    {
        get
        {
            return _orderStatus;
        }
        set
        {
            // ObservableCollection does not override Equals, so this is a reference comparison:
            // assigning the same instance is silent, while a new instance with identical items
            // still raises OrderStatus; null is accepted and notifies.
            if (Equals(_orderStatus, value)) return;
            _orderStatus = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(OrderStatus)));
        }
    }

    /// <summary>
    /// 查询时间类型
    /// </summary>
    private ObservableCollection<CyEnumItem> _queryTimeTypes = new();
    /// <summary>
    /// Starts empty like the other lists; its CyEnumItem entries raise no property events, so
    /// changing IsSelected on an existing item in code does not refresh a bound view unless the
    /// collection is replaced.
    /// </summary>
    public ObservableCollection<CyEnumItem> QueryTimeTypes
    {
        get
        {
            return _queryTimeTypes;
        }
        set
        {
            if (Equals(_queryTimeTypes, value)) return;
            _queryTimeTypes = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(QueryTimeTypes)));
        }
    }

    /// <summary>
    /// 订单列表
    /// </summary>
    private ObservableCollection<TakeOrderItem> _orders = new();
    /// <summary>
    /// 订单列表
    /// </summary>
    public ObservableCollection<TakeOrderItem> Orders
    {
        get
        {
            return _orders;
        }
        set
        {
            // Replacing Orders swaps the whole list; code that still holds the earlier collection
            // keeps seeing the old items.
            if (Equals(_orders, value)) return;
            _orders = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Orders)));
        }
    }

    /// <summary>
    /// 显示即将过期的提醒
    /// </summary>
    public bool IsShowRemind
    {
        get
        {
            return _isShowRemind;
        }
        set
        {
            // IsShowRemind and IsShowRemindBtn are independent flags; neither setter changes the
            // other, so callers keep them consistent.
            if (_isShowRemind == value) return;
            _isShowRemind = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsShowRemind)));
        }
    }

    /// <summary>
    /// 显示剩余天数提醒
    /// </summary>
    public bool IsShowRemindBtn
    {
        get
        {
            return _isShowRemindBtn;
        }
        set
        {
            if (_isShowRemindBtn == value) return;
            _isShowRemindBtn = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsShowRemindBtn)));
        }
    }

    /// <summary>
    /// 即将过期的时间
    /// </summary>
    public string ExpirationTime
    {
        get
        {
            return _expirationTime;
        }
        set
        {
            // ExpirationTime and RemainingDays are stored as ready-made text; nothing here parses
            // or computes them, so any date or day arithmetic must happen before assignment.
            if (string.Equals(_expirationTime, value, StringComparison.Ordinal)) return;
            _expirationTime = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(ExpirationTime)));
        }
    }

    /// <summary>
    /// 剩余天数
    /// </summary>
    public string RemainingDays
    {
        get
        {
            return _remainingDays;
        }
        set
        {
            if (string.Equals(_remainingDays, value, StringComparison.Ordinal)) return;
            _remainingDays = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(RemainingDays)));
        }
    }

    /// <summary>
    /// Shared by every setter in this class; being protected, it also lets a derived class raise
    /// notifications for its own properties.
    /// </summary>
    protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
    {
        // The null-conditional call reads the event once, so with no subscribers nothing happens,
        // and a handler removed at the same moment cannot cause a null reference here.
        PropertyChanged?.Invoke(this, eventArgs);
    }
}

/// <summary>
/// 外卖类型
/// </summary>
public class TakeOrderType : INotifyPropertyChanged
{
    private int _id;
    /// <summary>
    /// Icon holds a brush, a fill color, rather than an image, and is compared with Equals like the
    /// other reference-typed properties.
    /// </summary>
    private System.Windows.Media.SolidColorBrush _icon;
    private string _typeName;

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// 类型
    /// </summary>
    public int Id
    {
        get
        {
            return _id;
        }
        set
        {
            if (_id == value) return;
            _id = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Id)));
        }
    }

    /// <summary>
    /// 图标
    /// </summary>
    public System.Windows.Media.SolidColorBrush Icon
    {
        get
        {
            return _icon;
        }
        set
        {
            if (Equals(_icon, value)) return;
            _icon = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Icon)));
        }
    }

    /// <summary>
    /// 类型名称
    /// </summary>
    public string TypeName
    {
        get
        {
            return _typeName;
        }
        set
        {
            if (string.Equals(_typeName, value, StringComparison.Ordinal)) return;
            _typeName = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(TypeName)));
        }
    }

    protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
    {
        PropertyChanged?.Invoke(this, eventArgs);
    }
}

/// <summary>
/// 订单状态
/// </summary>
public class TakeOrderStatus : INotifyPropertyChanged
{
    /// <summary>
    /// Sort and Index are separate values; setting one never updates the other, so display order
    /// and position can differ.
    /// </summary>
    private int _sort;
    private int _index;
    private string _name;
    private int _count;
    /// <summary>
    /// IsCheck is per item; nothing in this class clears it on other statuses, so keeping a single
    /// selected status is up to the code that owns the collection.
    /// </summary>
    private bool _isCheck;

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// 排序
    /// </summary>
    public int Sort
    {
        get
        {
            return _sort;
        }
        set
        {
            if (_sort == value) return;
            _sort = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Sort)));
        }
    }

    /// <summary>
    /// 索引
    /// </summary>
    public int Index
    {
        get
        {
            return _index;
        }
        set
        {
            if (_index == value) return;
            _index = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Index)));
        }
    }

    /// <summary>
    /// 状态名
    /// </summary>
    public string Name
    {
        get
        {
            return _name;
        }
        set
        {
            if (string.Equals(_name, value, StringComparison.Ordinal)) return;
            _name = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Name)));
        }
    }

    /// <summary>
    /// 当前状态的订单数量
    /// </summary>
    public int Count
    {
        get
        {
            return _count;
        }
        set
        {
            // A Count change notifies only this item; the totals on the main model are separate
            // properties and are not recomputed from these counts.
            if (_count == value) return;
            _count = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
        }
    }

    /// <summary>
    /// 是否选中
    /// </summary>
    public bool IsCheck
    {
        get
        {
            return _isCheck;
        }
        set
        {
            if (_isCheck == value) return;
            _isCheck = value;
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsCheck)));
        }
    }

    protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
    {
        // Same pattern as the main model: with no subscribers nothing is called, and the sender
        // passed is this status item.
        PropertyChanged?.Invoke(this, eventArgs);
    }
}

/// <summary>
/// 枚举项
/// </summary>
public class CyEnumItem
{
    /// <summary>
    /// 索引
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 是否选中
    /// </summary>
    public bool IsSelected { get; set; }
}
