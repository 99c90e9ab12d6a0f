/*
 * Holds a count, an amount and a quantity as bindable properties. Each setter returns early when
 * the new value equals the stored one; otherwise it stores the value and calls OnPropertyChanged
 * with the property's name. As a result, OnPropertyChanged runs only on a real change.
 */
using Cashier.Infrastructure.Model;

namespace Cashier.Model
{
    public class CountModel : BaseModel
    {
        private int count;
        private decimal amount;
        private decimal quantity;

        public int Count
        {
            get => count;
            set
            {
                if (count == value) return;
                count = value;
                OnPropertyChanged(nameof(Count));
            }
        }
        public decimal Amount
        {
            get => amount;
            set
            {
                if (amount == value) return;
                amount = value;
                OnPropertyChanged(nameof(Amount));
            }
        }
        public decimal Quantity
        {
            get => quantity;
            set
            {
                if (quantity == value) return;
                quantity = value;
                OnPropertyChanged(nameof(Quantity));
            }
        }
    }
}
