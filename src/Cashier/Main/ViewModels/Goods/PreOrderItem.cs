/*
 * Holds one display row of an earlier order: product name, shown quantity and unit, unit price,
 * line amount and a refund flag. PreOrderViewModel.SetOrderItems creates and fills these rows.
 * Each setter compares the new value with the stored one and raises PropertyChanged only when they
 * differ, so bound views refresh only for real changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using PropertyChanged;

namespace Cashier.Main.ViewModels.Goods
{
    public class PreOrderItem : INotifyPropertyChanged
    {
        private bool _isRefund;

        /// <summary>
        /// True for a row that stands for refunded goods: either a fully refunded product or the
        /// extra refund row that SetOrderItems adds for a partial refund.
        /// </summary>
        public bool IsRefund
        {
            get => _isRefund;
            set
            {
                if (_isRefund == value)
                {
                    return;
                }

                _isRefund = value;
                OnPropertyChanged();
            }
        }

        private string _productName;

        public string ProductName
        {
            get => _productName;
            set
            {
                // The comparison is ordinal, so a change in letter case alone counts as a new
                // value and raises a notification.
                if (string.Equals(_productName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _productName = value;
                OnPropertyChanged();
            }
        }




        private decimal _showQuantity;

        public decimal ShowQuantity
        {
            get => _showQuantity;
            set
            {
                // decimal.Equals compares numeric value, so setting 2.00 over 2.0 raises nothing.
                if (decimal.Equals(_showQuantity, value))
                {
                    return;
                }

                _showQuantity = value;
                OnPropertyChanged();
            }
        }

        private string _unitName;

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
                OnPropertyChanged();
            }
        }

        private bool _showUnit;

        /// <summary>
        /// SetOrderItems sets this to true only for weighed products, whose quantity is shown in
        /// the configured weighing unit.
        /// </summary>
        public bool ShowUnit
        {
            get => _showUnit;
            set
            {
                if (_showUnit == value)
                {
                    return;
                }

                _showUnit = value;
                OnPropertyChanged();
            }
        }


        private decimal _money;

        public decimal Money
        {
            get => _money;
            set
            {
                if (decimal.Equals(_money, value))
                {
                    return;
                }

                _money = value;
                OnPropertyChanged();
            }
        }


        private decimal _price;

        public decimal Price
        {
            get => _price;
            set
            {
                if (decimal.Equals(_price, value))
                {
                    return;
                }

                _price = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName fills propertyName with the calling property's name, so the setters
            // pass no argument. The null-conditional call skips the invoke when there are no
            // subscribers.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
