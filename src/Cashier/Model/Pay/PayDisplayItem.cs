/*
 * Holds an id, a display name and an amount for one payment line, and raises PropertyChanged
 * itself for each real change.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cashier.Model.Pay
{
    public class PayDisplayItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Id
        /// </summary>
        private long id;
        /// <summary>
        /// DisplayName
        /// </summary>
        private string displayName;
        /// <summary>
        /// Amount
        /// </summary>
        private decimal amount;

        public event PropertyChangedEventHandler PropertyChanged;

        public long Id
        {
            get => id;
            set
            {
                if (id == value)
                {
                    return;
                }

                id = value;
                OnPropertyChanged(nameof(Id));
            }
        }

        public string DisplayName
        {
            get => displayName;
            set
            {
                // string.Equals without a comparison argument is ordinal and case-sensitive. Two
                // nulls are equal and return early.
                if (string.Equals(displayName, value))
                {
                    return;
                }

                displayName = value;
                OnPropertyChanged(nameof(DisplayName));
            }
        }

        public decimal Amount
        {
            get => amount;
            set
            {
                // decimal == compares values, so 3.0 and 3.00 count as equal and the field keeps
                // its old scale.
                if (amount == value)
                {
                    return;
                }

                amount = value;
                OnPropertyChanged(nameof(Amount));
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The ?. skips the call when nothing is subscribed. The setters pass nameof
            // explicitly, so CallerMemberName supplies the name only when a caller leaves it out.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
