/*
 * Bindable shift-summary row built on BaseModel. Each setter skips unchanged values and raises
 * PropertyChanged with a cached args object, and Items holds child ShiftDataItem rows. Setting
 * IsExpand also calls OnExpandChanged, so a parent can react to expanding or collapsing.
 */
using System;
using System.Collections.Generic;
using Cashier.Infrastructure.Model;

namespace Cashier.Model.Shift;

public class ShiftData : BaseModel
{
    private Action _OnExpandChanged;
    private string _typeName;
    private string _Amount;
    private int _Quantity;
    private bool _IsExpand;
    private List<ShiftDataItem> _Items;

    /// <summary>
    /// Both constructors start Items as an empty list, so callers can add children without a null
    /// check.
    /// </summary>
    public ShiftData()
    {
        Items = new List<ShiftDataItem>();
    }

    public Action OnExpandChanged
    {
        get => _OnExpandChanged;
        set
        {
            if (Equals(_OnExpandChanged, value)) return;
            _OnExpandChanged = value;
            OnPropertyChanged(CachedPropertyChangedArgs.OnExpandChanged);
        }
    }

    public ShiftData(string typeName, string amount, int quantity)
    {
        TypeName = typeName;
        Amount = amount;
        Quantity = quantity;
        Items = new List<ShiftDataItem>();
    }

    public string TypeName
    {
        get => _typeName;
        set
        {
            if (string.Equals(_typeName, value, StringComparison.Ordinal)) return;
            // The value is passed through LocalizationHelper.GetString before it is stored, and
            // the check above compares the incoming text with that stored result.
            _typeName = Shared.Language.Helper.LocalizationHelper.GetString(value);
            OnPropertyChanged(CachedPropertyChangedArgs.TypeName);
        }
    }

    public string Amount
    {
        get => _Amount;
        set
        {
            if (string.Equals(_Amount, value, StringComparison.Ordinal)) return;
            _Amount = value;
            OnPropertyChanged(CachedPropertyChangedArgs.Amount);
        }
    }

    public int Quantity
    {
        get => _Quantity;
        set
        {
            if (_Quantity == value) return;
            _Quantity = value;
            OnPropertyChanged(CachedPropertyChangedArgs.Quantity);
        }
    }

    public bool IsExpand
    {
        get => _IsExpand;
        set
        {
            if (_IsExpand == value) return;
            _IsExpand = value;
            OnPropertyChanged(CachedPropertyChangedArgs.IsExpand);
            // The callback runs after the notification and only when the value changed; with no
            // callback set, nothing more happens.
            OnExpandChanged?.Invoke();
        }
    }


    public List<ShiftDataItem> Items
    {
        get => _Items;
        set
        {
            // Equality here is by reference, so a different list holding the same rows still
            // raises a notification.
            if (Equals(_Items, value)) return;
            _Items = value;
            OnPropertyChanged(CachedPropertyChangedArgs.Items);
        }
    }
}
