/*
 * Bindable child row of a shift summary with a code, localized type name, amount and quantity.
 * Setters skip unchanged values and raise PropertyChanged with cached args, and Items allows
 * nesting of the same type.
 */
using System;
using System.Collections.Generic;
using Cashier.Infrastructure.Model;

namespace Cashier.Model.Shift;

public class ShiftDataItem : BaseModel
{
    private string _Code;
    private int _Quantity;
    private string _typeName;
    private string _Amount;
    private List<ShiftDataItem> _Items;

    public ShiftDataItem()
    {
        Items = new List<ShiftDataItem>();
    }

    public ShiftDataItem(string typeName, string amount, int quantity, string code)
    {
        // Assigning through the properties means each non-default value raises a notification even
        // during construction.
        Code = code;
        TypeName = typeName;
        Amount = amount;
        Quantity = quantity;
        Items = new List<ShiftDataItem>();
    }

    public string Code
    {
        get => _Code;
        set
        {
            if (string.Equals(_Code, value, StringComparison.Ordinal)) return;
            _Code = value;
            OnPropertyChanged(CachedPropertyChangedArgs.Code);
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

    public string TypeName
    {
        get => _typeName;
        set
        {
            if (string.Equals(_typeName, value, StringComparison.Ordinal)) return;
            // The stored text is GetString of the input, so TypeName reads back the localized
            // form, not the exact value passed in.
            _typeName = Shared.Language.Helper.LocalizationHelper.GetString(value);
            OnPropertyChanged(CachedPropertyChangedArgs.TypeName);
        }
    }

    public string Amount
    {
        get => _Amount;
        set
        {
            // Amount is kept as text; no numeric parsing or format check happens here.
            if (string.Equals(_Amount, value, StringComparison.Ordinal)) return;
            _Amount = value;
            OnPropertyChanged(CachedPropertyChangedArgs.Amount);
        }
    }


    public List<ShiftDataItem> Items
    {
        get => _Items;
        set
        {
            if (Equals(_Items, value)) return;
            _Items = value;
            OnPropertyChanged(CachedPropertyChangedArgs.Items);
        }
    }
}
