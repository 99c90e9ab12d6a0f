/*
 * Pairs an integer index with a name as bindable properties whose setters call OnPropertyChanged
 * only when the value changes.
 */
using System;

using Cashier.Infrastructure.Model;

namespace Cashier.Model
{
    public class IdNameModel : BaseModel
    {
        private int _index;
        private string _name;

        public int Index
        {
            get => _index;
            set
            {
                if (_index == value) return;
                _index = value;
                OnPropertyChanged(nameof(Index));
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                // string.Equals is ordinal and null-safe. Since _name starts as null, assigning
                // null before any name is set never calls OnPropertyChanged.
                if (string.Equals(_name, value)) return;
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
    }
}
