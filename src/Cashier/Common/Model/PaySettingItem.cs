/*
 * A payment-method entry for a sortable, bindable list. It inherits the Sort position and move
 * flags from SortItem and adds an id, visibility, names, width, payment type, pay mode, connection
 * and open states, and group-buy data. Every setter returns early when the value equals the
 * current one, so repeated assignments raise no change notification. After that check, some
 * setters call SetProperty and others assign the field and call OnPropertyChanged, with the same
 * visible effect. IsSingleItem, Width, UnConnect, UnOpen and IsMorePay carry JsonIgnore, so
 * Newtonsoft.Json neither writes nor reads them.
 */
using System.Collections.Generic;
using Cashier.Common.Enums;
using Newtonsoft.Json;
using Prism.Mvvm;
using Shared.Language;

namespace Cashier.Common.Model;

public class PaySettingItem : SortItem
{
    private long _id;

    /// <summary>
    /// id
    /// </summary>
    public long Id
    {
        get => _id;
        set
        {
            if (_id == value)
            {
                return;
            }

            _id = value;
            OnPropertyChanged(nameof(Id));
        }
    }

    private bool _isShow;

    /// <summary>
    /// 是否显示
    /// </summary>
    public bool IsShow
    {
        get => _isShow;
        set
        {
            if (_isShow == value)
            {
                return;
            }

            // Prism's SetProperty runs its own equality check again, then stores the value and
            // raises PropertyChanged for IsShow.
            SetProperty(ref _isShow, value);
        }
    }
    
    private bool _isSingleItem;

    /// <summary>
    /// 是否单独项
    /// </summary>
    [JsonIgnore]
    public bool IsSingleItem
    {
        get => _isSingleItem;
        set
        {
            if (_isSingleItem == value)
            {
                return;
            }

            SetProperty(ref _isSingleItem, value);
        }
    }


    private string _name;

    /// <summary>
    /// 名称
    /// </summary>
    public string Name
    {
        get => _name;
        set
        {
            // Static string.Equals is ordinal and case-sensitive and treats two nulls as equal, so
            // setting null over null raises nothing.
            if (string.Equals(_name, value))
            {
                return;
            }

            SetProperty(ref _name, value);
        }
    }

    private string _subName;

    /// <summary>
    /// 副文字
    /// </summary>
    public string SubName
    {
        get => _subName;
        set
        {
            if (string.Equals(_subName, value))
            {
                return;
            }

            SetProperty(ref _subName, value);
        }
    }

    private double _width;

    /// <summary>
    /// 宽度
    /// </summary>
    [JsonIgnore]
    public double Width
    {
        get => _width;
        set
        {
            // Exact double comparison: any fractional difference, however small, counts as a
            // change and notifies.
            if (_width == value)
            {
                return;
            }

            SetProperty(ref _width, value);
        }
    }

    private PmSignType _paymentType;

    /// <summary>
    /// 支付方式
    /// </summary>
    public PmSignType PaymentType
    {
        get => _paymentType;
        set
        {
            if (_paymentType == value)
            {
                return;
            }

            _paymentType = value;
            OnPropertyChanged(nameof(PaymentType));
        }
    }

    private SymeDorPayMode _payModel;

    /// <summary>
    /// 收银机支付方式
    /// </summary>
    public SymeDorPayMode PayModel
    {
        get => _payModel;
        set
        {
            // Static object.Equals handles a null on either side before deferring to the type's
            // own Equals.
            if (Equals(_payModel, value))
            {
                return;
            }

            _payModel = value;
            OnPropertyChanged(nameof(PayModel));
        }
    }

    private bool _unConnect;

    /// <summary>
    /// 是否未连接
    /// </summary>
    [JsonIgnore]
    public bool UnConnect
    {
        get => _unConnect;
        set
        {
            if (_unConnect == value)
            {
                return;
            }

            _unConnect = value;
            OnPropertyChanged(nameof(UnConnect));
        }
    }
    private bool _unOpen;

    /// <summary>
    /// 未开启
    /// </summary>
    [JsonIgnore]
    public bool UnOpen
    {
        get => _unOpen;
        set
        {
            if (_unOpen == value)
            {
                return;
            }

            _unOpen = value;
            OnPropertyChanged(nameof(UnOpen));
        }
    }
    
    private bool _isMorePay;

    /// <summary>
    /// 是否为国通支付
    /// </summary>
    [JsonIgnore]
    public bool IsMorePay
    {
        get => _isMorePay;
        set
        {
            if (_isMorePay == value)
            {
                return;
            }

            _isMorePay = value;
            OnPropertyChanged(nameof(IsMorePay));
        }
    }

    private bool _isGroupBuy = false;

    /// <summary>
    /// 是否是团购
    /// </summary>
    public bool IsGroupBuy
    {
        get => _isGroupBuy;
        set
        {
            if (_isGroupBuy == value)
            {
                return;
            }

            _isGroupBuy = value;
            OnPropertyChanged(nameof(IsGroupBuy));
        }
    }
    
    /// <summary>
    /// Starts as an empty list, so readers get an empty list rather than null until something
    /// assigns another value.
    /// </summary>
    private List<long> _groupBuyIdList = new List<long>();

    /// <summary>
    /// 团购列表
    /// </summary>
    public List<long> GroupBuyIdList
    {
        get => _groupBuyIdList;
        set
        {
            // List does not override Equals, so this is a reference check. A new list holding the
            // same ids still notifies, while adding to the current list through the getter raises
            // no notification.
            if (Equals(_groupBuyIdList, value))
            {
                return;
            }

            _groupBuyIdList = value;
            OnPropertyChanged(nameof(GroupBuyIdList));
        }
    }
}
