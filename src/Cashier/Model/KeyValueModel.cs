/*
 * Holds a key and a value as bindable properties. The key is passed through LocalizationHelper
 * with the zh-CN culture before it is stored.
 */
using System;

using Cashier.Infrastructure.Model;

using Shared.Language.Helper;
namespace Cashier.Model
{
    public class KeyValueModel : BaseModel
    {
        private string? key;
        private string _value;

        public string? Key
        {
            get => key;
            set
            {
                // This check compares the incoming text with the stored, converted key, not with
                // the raw value that was last assigned.
                if (string.Equals(key, value)) return;
                key = LocalizationHelper.GetStringByValue(value!, "zh-CN");
                OnPropertyChanged(nameof(Key));
            }
        }
        public string value
        {
            get => _value;
            set
            {
                if (string.Equals(_value, value)) return;
                _value = value;
                OnPropertyChanged(nameof(value));
            }
        }
    }
}
