/*
 * Holds the bindable state of one option picker: a title, the collection of selectable options,
 * their total price and count, and the text of the confirm button. Each setter returns early when
 * the new value equals the stored one, and otherwise raises a change notice through Prism's
 * BindableBase so bound views refresh.
 */
using System;
using System.Collections.ObjectModel;
using Prism.Mvvm;

namespace Cashier.Main.Models
{
    /// <summary>
    /// 套餐特殊选项表Model
    /// </summary>
    public class OptionProductsModel : BindableBase
    {
        private string? _title;
        /// <summary>
        /// 口味标题
        /// </summary>
        public string? Title
        {
            get
            {
                return _title;
            }
            set
            {
                // The ordinal comparison is case-sensitive, so changing "Mild" to "mild" still
                // notifies. Two nulls count as equal and return early.
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }

                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        private ObservableCollection<OptionalProducts>? _optionalProducts;
        /// <summary>
        /// 某套餐的特殊选项
        /// </summary>
        public ObservableCollection<OptionalProducts>? OptionalProducts
        {
            get { return _optionalProducts; }
            set
            {
                // ObservableCollection does not override Equals, so this compares references. A
                // new collection with the same items still notifies. Adding or removing items
                // never passes through this setter, and views learn of those changes only from the
                // collection's own events.
                if (object.Equals(_optionalProducts, value))
                {
                    return;
                }

                _optionalProducts = value;
                OnPropertyChanged(nameof(OptionalProducts));
            }
        }

        private decimal _totalPrice;
        /// <summary>
        /// 商品选项总金额
        /// </summary>
        public decimal TotalPrice
        {
            get
            {
                return _totalPrice;
            }
            set
            {
                // Decimal equality compares numeric value and ignores scale, so replacing 12.5m
                // with 12.50m raises nothing.
                if (decimal.Equals(_totalPrice, value))
                {
                    return;
                }

                _totalPrice = value;
                OnPropertyChanged(nameof(TotalPrice));
            }
        }
        private int _optionTotalCount;
        /// <summary>
        /// 商品选项个数
        /// </summary>
        public int OptionToTalCount
        {
            get { return _optionTotalCount; }
            set
            {
                if (_optionTotalCount == value)
                {
                    return;
                }

                // SetProperty assigns the field and raises the notice under the calling member's
                // name, OptionToTalCount.
                SetProperty(ref _optionTotalCount, value);
            }
        }

        private string? _oKBtnText;
        public string? OKBtnText
        {
            get { return _oKBtnText; }
            set
            {
                if (string.Equals(_oKBtnText, value, StringComparison.Ordinal)) return;
                // The ordinal check above returns before SetProperty for an identical string.
                // Otherwise SetProperty stores the value and notifies under OKBtnText.
                SetProperty(ref _oKBtnText, value);
            }
        }
    }
}
