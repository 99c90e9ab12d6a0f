/*
 * Models one selectable add-on item inside an OptionalProducts group, using the same change-only
 * setter pattern as the group. Two display flags, IsShowAddPrice and IsShowNumber, are computed
 * from other properties. The setters of those inputs raise notifications for the flags as well,
 * because the flags have no setters of their own.
 */
using System;
using Prism.Mvvm;

namespace Cashier.Main.Models;

public class SubProduct : BindableBase
{
    private string _id;
    /// <summary>
    /// Starts as a fresh, empty group rather than null, so reading members of Parent before the
    /// real group is assigned gives default values instead of throwing.
    /// </summary>
    private OptionalProducts _parent = new OptionalProducts();
    private bool _isSelect;
    private long _groupNo;
    private bool _isRepeatable;
    private string _overSellFlag;
    private decimal _count;
    private decimal _salePrice;
    private long _productId;
    private string _name;
    private decimal _addPrice;
    private decimal _number;
    private string _specName;
    private bool _canClickReduce;
    private bool _isWeight;
    private long _unitId;
    private string _unitName;
    private decimal _stockQty;
    private long _slaveSpecId;
    private int _productType;

    /// <summary>
    /// 测试唯一键
    /// </summary>
    public string Id
    {
        get => _id;
        set
        {
            if (string.Equals(_id, value, StringComparison.Ordinal))
            {
                return;
            }
            _id = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// 所属组
    /// </summary>
    public OptionalProducts Parent
    {
        get => _parent;
        set
        {
            // Equals compares references, so assigning the real group over the placeholder raises
            // a notification even if their contents match.
            if (Equals(_parent, value))
            {
                return;
            }
            _parent = value;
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

    /// <summary>
    /// The lower-case name is part of the public binding surface as it stands, so any binding or
    /// serializer that refers to it must use the same spelling.
    /// </summary>
    public string overSellFlag
    {
        get => _overSellFlag;
        set
        {
            if (string.Equals(_overSellFlag, value, StringComparison.Ordinal))
            {
                return;
            }
            _overSellFlag = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// 加料的个数
    /// </summary>
    public decimal Count
    {
        get => _count;
        set
        {
            // Decimal equality ignores scale; for example, changing 2.0m to 2.00m raises no
            // notification.
            if (decimal.Equals(_count, value))
            {
                return;
            }

            _count = value;
            RaisePropertyChanged();
        }
    }

    public decimal SalePrice
    {
        get => _salePrice;
        set
        {
            if (decimal.Equals(_salePrice, value))
            {
                return;
            }
            _salePrice = value;
            RaisePropertyChanged();
        }
    }

    public long ProductId
    {
        get => _productId;
        set
        {
            if (_productId == value)
            {
                return;
            }
            _productId = value;
            RaisePropertyChanged();
        }
    }

    public string Name
    {
        get => _name;
        set
        {
            if (string.Equals(_name, value, StringComparison.Ordinal))
            {
                return;
            }
            _name = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// 加价金额
    /// </summary>
    public decimal AddPrice
    {
        get => _addPrice;
        set
        {
            if (decimal.Equals(_addPrice, value))
            {
                return;
            }
            _addPrice = value;
            // The flag notification comes before the property's own notification, and both are
            // raised on every real change to the price.
            RaisePropertyChanged(nameof(IsShowAddPrice));
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// True only when the price is strictly positive; for example, 0 or -1 gives false and 0.5
    /// gives true.
    /// </summary>
    public bool IsShowAddPrice => AddPrice > 0;

    /// <summary>
    /// 选择数量
    /// </summary>
    public decimal Number
    {
        get => _number;
        set
        {
            if (decimal.Equals(_number, value))
            {
                return;
            }

            _number = value;
            // IsShowNumber depends on Number, so it must be raised here, or a bound badge would
            // keep showing its old state.
            RaisePropertyChanged(nameof(IsShowNumber));
            RaisePropertyChanged();
        }
    }


    /// <summary>
    /// True only for quantities above one on items that are not weighed; for example, Number 2 with
    /// IsWeight false gives true, 1 gives false, and 1.5 on a weighed item gives false.
    /// </summary>
    public bool IsShowNumber => Number > 1 && !IsWeight;

    public string SpecName
    {
        get => _specName;
        set
        {
            if (string.Equals(_specName, value, StringComparison.Ordinal))
            {
                return;
            }
            _specName = value;
            RaisePropertyChanged();
        }
    }

    public bool CanClickReduce
    {
        get => _canClickReduce;
        set
        {
            if (_canClickReduce == value)
            {
                return;
            }
            _canClickReduce = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Starts as true, while _canClickReduce starts as false, so a new item allows an increase but
    /// not a decrease until one of these flags is set.
    /// </summary>
    private bool _canClickIncrease = true;

    public bool CanClickIncrease
    {
        get => _canClickIncrease;
        set
        {
            if (_canClickIncrease == value)
            {
                return;
            }
            _canClickIncrease = value;
            RaisePropertyChanged();
        }
    }

    public bool IsWeight
    {
        get => _isWeight;
        set
        {
            if (_isWeight == value)
            {
                return;
            }
            _isWeight = value;
            // IsWeight is the other input to IsShowNumber, so toggling it must also refresh that
            // flag.
            RaisePropertyChanged(nameof(IsShowNumber));
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// 单位id
    /// </summary>
    public long UnitId
    {
        get => _unitId;
        set
        {
            if (_unitId == value)
            {
                return;
            }
            _unitId = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// 单位
    /// </summary>
    public string UnitName
    {
        get => _unitName;
        set
        {
            if (string.Equals(_unitName, value, StringComparison.Ordinal))
            {
                return;
            }
            _unitName = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// 加料库存
    /// </summary>
    public decimal StockQty
    {
        get => _stockQty;
        set
        {
            if (decimal.Equals(_stockQty, value))
            {
                return;
            }
            _stockQty = value;
            RaisePropertyChanged();
        }
    }

    public long SlaveSpecId
    {
        get => _slaveSpecId;
        set
        {
            if (_slaveSpecId == value)
            {
                return;
            }
            _slaveSpecId = value;
            RaisePropertyChanged();
        }
    }

    public int ProductType
    {
        get => _productType;
        set
        {
            if (_productType == value)
            {
                return;
            }
            _productType = value;
            RaisePropertyChanged();
        }
    }
}
