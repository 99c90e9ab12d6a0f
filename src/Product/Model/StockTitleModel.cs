/*
 * Describes one stock table header entry and notifies a WPF view by implementing
 * INotifyPropertyChanged itself rather than through a Prism base. Each setter returns early when
 * the value is unchanged, with ordinal comparison for Name. As a result, PropertyChanged fires
 * only on a real change and carries the property's name. All notifications pass through
 * OnPropertyChanged, which a subclass can also call.
 */
using Product.Infrastructure.Enums;
using System;
using System.ComponentModel;

namespace Product.Model
{
    public class StockTitleModel : INotifyPropertyChanged
    {
        private StockTitleEmun _stockTitle;
        private string _name;
        private bool _check;
        private bool _warningCount;
        private bool _isRaduis;

        /// <summary>
        /// Null until a view or caller subscribes; raising with no subscribers is a no-op because
        /// of the null-conditional call.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public StockTitleEmun StockTitle
        {
            get => _stockTitle;
            set
            {
                if (_stockTitle == value) return;
                _stockTitle = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(StockTitle)));
            }
        }

        /// <summary>
        /// 表头名字
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Name)));
            }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool Check
        {
            get => _check;
            set
            {
                if (_check == value) return;
                _check = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Check)));
            }
        }

        /// <summary>
        /// 是否关心库存预警
        /// </summary>
        public bool WarningCount
        {
            get => _warningCount;
            set
            {
                if (_warningCount == value) return;
                _warningCount = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(WarningCount)));
            }
        }

        /// <summary>
        /// 是否为金额
        /// </summary>
        public bool IsRaduis
        {
            get => _isRaduis;
            set
            {
                if (_isRaduis == value) return;
                _isRaduis = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsRaduis)));
            }
        }

        /// <summary>
        /// Protected so that derived types can raise changes for their own properties; it sends the
        /// event from this instance with the given arguments.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
