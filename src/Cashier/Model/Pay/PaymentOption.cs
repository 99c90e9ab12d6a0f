/*
 * Bindable description of one payment option, built on Prism's BindableBase for a WPF view. Every
 * setter compares before notifying, so unchanged writes raise nothing. Most setters assign the
 * field and call OnPropertyChanged with a new PropertyChangedEventArgs. IsChecked,
 * IsCanNotSelected, PmImg and IsSupportPromotion route through SetProperty with an explicit name
 * instead. The flags UnConnect, UnOpen, IsVisible, IsCanNotSelected and IsChecked are stored
 * independently, and the class never derives one from another.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Cashier.Common.Enums;
using Cashier.Common.Model;
using Prism.Mvvm;

namespace Cashier.Model.Pay;

public class PaymentOption : BindableBase
{
    private string _id;

    private bool _unConnect;

    private bool _unOpen;

    private string _content;

    private int _tag;

    private string _pmsign;

    private SymeDorPayMode _payModel;

    private bool _isVisible;

    private ICommand _command;

    private ICommand _cancelCommand;

    private object _commandParameter;

    private bool isChecked;

    private PmSignType _paymentType;

    private string _shortcutKey;

    private bool _isCanNotSelected;

    private string pmImg;

    private bool isSupportPromotion;

    /// <summary>
    /// Id
    /// </summary>
    public string Id
    {
        get
        {
            return _id;
        }
        set
        {
            // Ordinal comparison, so ids differing only in letter case are distinct values and
            // notify.
            if (!string.Equals(_id, value, StringComparison.Ordinal))
            {
                _id = value;
                // The name string must match the property for bindings to refresh, so renaming the
                // property means updating this literal too.
                OnPropertyChanged(new PropertyChangedEventArgs("Id"));
            }
        }
    }

    /// <summary>
    /// 未接通，实际硬件无法连接
    /// </summary>
    public bool UnConnect
    {
        get
        {
            return _unConnect;
        }
        set
        {
            // Independent of UnOpen; both may be true at once, and neither changes IsVisible or
            // IsCanNotSelected.
            if (_unConnect != value)
            {
                _unConnect = value;
                OnPropertyChanged(new PropertyChangedEventArgs("UnConnect"));
            }
        }
    }

    /// <summary>
    /// 未开户，没有开通使用此方式的权限
    /// </summary>
    public bool UnOpen
    {
        get
        {
            return _unOpen;
        }
        set
        {
            // Stored alone; nothing here disables Command or clears IsChecked when it becomes
            // true.
            if (_unOpen != value)
            {
                _unOpen = value;
                OnPropertyChanged(new PropertyChangedEventArgs("UnOpen"));
            }
        }
    }

    /// <summary>
    /// Content
    /// </summary>
    public string Content
    {
        get
        {
            return _content;
        }
        set
        {
            if (!string.Equals(_content, value, StringComparison.Ordinal))
            {
                _content = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Content"));
            }
        }
    }

    /// <summary>
    /// ExpandoValue (存储自定义数据，一般不要使用)
    /// </summary>
    public int Tag
    {
        get
        {
            return _tag;
        }
        set
        {
            // Integer comparison; setting the same number again raises nothing, and an unset Tag
            // reads 0.
            if (_tag != value)
            {
                _tag = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Tag"));
            }
        }
    }

    /// <summary>
    /// 支付类型来源
    /// </summary>
    public string Pmsign
    {
        get
        {
            return _pmsign;
        }
        set
        {
            if (!string.Equals(_pmsign, value, StringComparison.Ordinal))
            {
                _pmsign = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Pmsign"));
            }
        }
    }

    /// <summary>
    /// PayModel
    /// </summary>
    public SymeDorPayMode PayModel
    {
        get
        {
            return _payModel;
        }
        set
        {
            // object.Equals treats two nulls as equal and otherwise uses SymeDorPayMode's own
            // equality, so an equal but different instance may not notify.
            if (!object.Equals(_payModel, value))
            {
                _payModel = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PayModel"));
            }
        }
    }

    /// <summary>
    /// Visible
    /// </summary>
    public bool IsVisible
    {
        get
        {
            return _isVisible;
        }
        set
        {
            // Only a flag for binding; the class itself hides or disables nothing when it is
            // false.
            if (_isVisible != value)
            {
                _isVisible = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsVisible"));
            }
        }
    }

    /// <summary>
    /// Command
    /// </summary>
    public ICommand Command
    {
        get
        {
            return _command;
        }
        set
        {
            // Commands compare with object.Equals, normally reference identity, so a new command
            // instance with the same behaviour still replaces the old one and notifies.
            if (!object.Equals(_command, value))
            {
                _command = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Command"));
            }
        }
    }

    /// <summary>
    /// CancelCommand
    /// </summary>
    public ICommand CancelCommand
    {
        get
        {
            return _cancelCommand;
        }
        set
        {
            // May stay null; nothing requires it to be set together with Command.
            if (!object.Equals(_cancelCommand, value))
            {
                _cancelCommand = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CancelCommand"));
            }
        }
    }

    /// <summary>
    /// CommandParameter
    /// </summary>
    public object CommandParameter
    {
        get
        {
            return _commandParameter;
        }
        set
        {
            // For boxed value types object.Equals compares by value, so setting another boxed 3
            // over a stored 3 does not notify.
            if (!object.Equals(_commandParameter, value))
            {
                _commandParameter = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CommandParameter"));
            }
        }
    }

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
                // Prism's SetProperty repeats the equality check with
                // EqualityComparer<bool>.Default, so the outer if only skips a call. The explicit
                // propertyName keeps the notification named IsChecked.
                SetProperty(value: value, storage: ref isChecked, propertyName: "IsChecked");
            }
        }
    }

    /// <summary>
    /// 支付类型来源
    /// </summary>
    public PmSignType PaymentType
    {
        get
        {
            return _paymentType;
        }
        set
        {
            // Enum compared by underlying value; an unset PaymentType holds the enum's zero value.
            if (_paymentType != value)
            {
                _paymentType = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PaymentType"));
            }
        }
    }

    public string ShortcutKey
    {
        get
        {
            return _shortcutKey;
        }
        set
        {
            // Stored as text only; nothing here registers or checks the key.
            if (!string.Equals(_shortcutKey, value, StringComparison.Ordinal))
            {
                _shortcutKey = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ShortcutKey"));
            }
        }
    }

    public bool IsCanNotSelected
    {
        get
        {
            return _isCanNotSelected;
        }
        set
        {
            if (_isCanNotSelected != value)
            {
                // Same pattern as IsChecked; this flag is not tied to IsChecked, so a checked
                // option can also be marked not selectable.
                SetProperty(value: value, storage: ref _isCanNotSelected, propertyName: "IsCanNotSelected");
            }
        }
    }

    public string PmImg
    {
        get
        {
            return pmImg;
        }
        set
        {
            if (!string.Equals(pmImg, value, StringComparison.Ordinal))
            {
                // Ordinal check as with the other strings; the text reaches views unchanged.
                SetProperty(value: value, storage: ref pmImg, propertyName: "PmImg");
            }
        }
    }

    public bool IsSupportPromotion
    {
        get
        {
            return isSupportPromotion;
        }
        set
        {
            if (isSupportPromotion != value)
            {
                // Notifies through SetProperty under the name IsSupportPromotion; no other
                // property reacts to it.
                SetProperty(value: value, storage: ref isSupportPromotion, propertyName: "IsSupportPromotion");
            }
        }
    }
}
