/*
 * Represents one row of a quick price adjustment, pairing a product and spec with a display index,
 * a name, an original price and a new price. Each setter stores the value and calls the inherited
 * OnPropertyChanged only when it differs from the held one.
 */
using Cashier.Infrastructure.Model;
using Shared.Language;
using System;

namespace Cashier.Model
{
    /// <summary>
    /// 快捷调价输入实体类
    /// </summary>
    public class QuickModifyPrieModel : BaseModel
    {

        /// <summary>
        /// Starts at 0, so assigning 0 counts as unchanged and raises nothing; this holds for every
        /// numeric field here.
        /// </summary>
        int _index;

        /// <summary>
        /// 序号
        /// </summary>
        public int index
        {
            get { return _index; }
            set
            {
                if (_index == value)
                    return;

                _index = value;
                OnPropertyChanged(nameof(index));
            }
        }


        string _pname;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string pname
        {
            get { return _pname; }
            set
            {
                // Uses an ordinal comparison that accepts nulls; null and an empty string count as
                // different values.
                if (string.Equals(_pname, value))
                    return;

                _pname = value;
                OnPropertyChanged(nameof(pname));
            }
        }

        decimal _oriPrice;
        /// <summary>
        /// 原始价格
        /// </summary>
        public decimal oriPrice
        {
            get { return _oriPrice; }
            set
            {
                if (_oriPrice == value)
                    return;

                _oriPrice = value;
                OnPropertyChanged(nameof(oriPrice));
            }
        }

        /// <summary>
        /// Independent of oriPrice: neither setter reads or writes the other, so any difference
        /// between them is left to callers.
        /// </summary>
        decimal _price;
        /// <summary>
        /// 价格
        /// </summary>
        public decimal price
        {
            get { return _price; }
            set
            {
                if (_price == value)
                    return;

                _price = value;
                OnPropertyChanged(nameof(price));
            }
        }

        long _productId;
        /// <summary>
        /// 商品ID
        /// </summary>
        public long productId
        {
            get { return _productId; }
            set
            {
                // The identity fields use the same compare-then-notify pattern, and a change of
                // productId does not reset specId.
                if (_productId == value)
                    return;

                _productId = value;
                OnPropertyChanged(nameof(productId));
            }
        }

        long _specId;
        /// <summary>
        /// 商品规格ID
        /// </summary>
        public long specId
        {
            get { return _specId; }
            set
            {
                if (_specId == value)
                    return;

                _specId = value;
                OnPropertyChanged(nameof(specId));
            }
        }


    }
}
