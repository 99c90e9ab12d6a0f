/*
 * Represents one group of optional add-on products as a Prism bindable object. Each property
 * setter compares the new value with the stored one and returns early when they are equal, so
 * PropertyChanged fires only on a real change. The group holds its choices in SubProducts, and
 * each SubProduct can point back to its group through Parent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Infrastructure.DTO.Product;
using Prism.Mvvm;

namespace Cashier.Main.Models;

/// <summary>
/// Prism's BindableBase supplies RaisePropertyChanged, and its parameterless form takes the calling
/// property's name.
/// </summary>
public class OptionalProducts : BindableBase
{
    private string _id;
    private bool _isSelect;
    private string _optionalName;
    private int _count;
    private int _totalCount;
    private string _groupName;
    private string _groupRule;
    private long _groupNo;
    private bool _isRepeatable;
    private bool _isSelectFull;
    private int _needNumb;
    private decimal _salePrice;
    private ObservableCollection<SubProduct> _subProducts;
    private List<PosProductModelDto> _childProduct;

    public string Id
    {
        get => _id;
        set
        {
            // An ordinal comparison treats two nulls as equal, so setting null over null raises
            // nothing, but switching between null and an empty string does raise a notification.
            if (string.Equals(_id, value, StringComparison.Ordinal))
            {
                return;
            }
            _id = value;
            // This raises a notification for the property "Id", because the parameterless call
            // takes the setter's own property name.
            RaisePropertyChanged();
        }
    }
    
    public bool IsSelect
    {
        get => _isSelect;
        set
        {
            if (_isSelect == value)
            {
                return;
            }
            _isSelect = value;
            RaisePropertyChanged();
        }
    }
    
    public string OptionalName
    {
        get => _optionalName;
        set
        {
            if (string.Equals(_optionalName, value, StringComparison.Ordinal))
            {
                return;
            }
            _optionalName = value;
            RaisePropertyChanged();
        }
    }
    
    public int Count
    {
        get => _count;
        set
        {
            if (_count == value)
            {
                return;
            }
            _count = value;
            RaisePropertyChanged();
        }
    }
    
    public int TotalCount
    {
        get => _totalCount;
        set
        {
            if (_totalCount == value)
            {
                return;
            }
            _totalCount = value;
            RaisePropertyChanged();
        }
    }
    
    public string GroupName
    {
        get => _groupName;
        set
        {
            if (string.Equals(_groupName, value, StringComparison.Ordinal))
            {
                return;
            }
            _groupName = value;
            RaisePropertyChanged();
        }
    }
    
    public string GroupRule
    {
        get => _groupRule;
        set
        {
            if (string.Equals(_groupRule, value, StringComparison.Ordinal))
            {
                return;
            }
            _groupRule = value;
            RaisePropertyChanged();
        }
    }
    
    public long GroupNo
    {
        get => _groupNo;
        set
        {
            if (_groupNo == value)
            {
                return;
            }
            _groupNo = value;
            RaisePropertyChanged();
        }
    }
    
    public bool IsRepeatable
    {
        get => _isRepeatable;
        set
        {
            if (_isRepeatable == value)
            {
                return;
            }
            _isRepeatable = value;
            RaisePropertyChanged();
        }
    }
    
    public bool IsSelectFull
    {
        get => _isSelectFull;
        set
        {
            if (_isSelectFull == value)
            {
                return;
            }
            _isSelectFull = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// 最少需选择
    /// </summary>
    public int NeedNumb
    {
        get => _needNumb;
        set
        {
            if (_needNumb == value)
            {
                return;
            }
            _needNumb = value;
            RaisePropertyChanged();
        }
    }
    
    public decimal SalePrice
    {
        get => _salePrice;
        set
        {
            // Decimal equality ignores scale, so setting 1.00m over 1.0m counts as no change and
            // raises nothing, even though the stored scale stays as it was.
            if (decimal.Equals(_salePrice, value))
            {
                return;
            }
            _salePrice = value;
            RaisePropertyChanged();
        }
    }
    
    /// <summary>
    /// Replacing the collection raises a notification for SubProducts, while adding or removing
    /// items only raises the collection's own CollectionChanged event.
    /// </summary>
    public ObservableCollection<SubProduct> SubProducts
    {
        get => _subProducts;
        set
        {
            // Equals here compares the collection references, so assigning a different instance
            // with the same items still raises, and assigning the same instance does not.
            if (Equals(_subProducts, value))
            {
                return;
            }
            _subProducts = value;
            RaisePropertyChanged();
        }
    }
    
    /// <summary>
    /// A List raises no change events of its own, so bound views see ChildProduct change only when
    /// the whole list is replaced.
    /// </summary>
    public List<PosProductModelDto> ChildProduct
    {
        get => _childProduct;
        set
        {
            if (Equals(_childProduct, value))
            {
                return;
            }
            _childProduct = value;
            RaisePropertyChanged();
        }
    }
}
