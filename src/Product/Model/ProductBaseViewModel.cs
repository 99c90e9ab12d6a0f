/*
 * Base class for product view models. It is a Prism BindableBase that adds a tip message and its
 * open flag, plus a Set helper that derived setters call with the calling property's name.
 */
using System;
using System.Runtime.CompilerServices;
using Prism.Mvvm;

namespace Product.Model
{
    public class ProductBaseViewModel : BindableBase
    {
        private bool _isOpen;

        private string _tipText;

        /// <summary>
        /// 提示标识、
        /// </summary>
        public bool IsOpen
        {
            get => _isOpen;
            set
            {
                if (_isOpen == value) return;
                _isOpen = value;
                RaisePropertyChanged(nameof(IsOpen));
            }
        }


        /// <summary>
        /// 提示消息
        /// </summary>
        public string TipText
        {
            get => _tipText;
            set
            {
                if (string.Equals(_tipText, value, StringComparison.Ordinal)) return;
                _tipText = value;
                RaisePropertyChanged(nameof(TipText));
            }
        }

        /// <summary>
        /// Sets the field and raises PropertyChanged when the value changes.
        /// </summary>
        protected bool Set<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // Returns true only when the value changed and PropertyChanged was raised. Because
            // CallerMemberName fills in the name, calling it outside a property setter reports the
            // calling member's name instead.
            return SetProperty(ref storage, value, propertyName);
        }
    }
}
