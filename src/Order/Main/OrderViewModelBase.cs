using System.ComponentModel;
using System.Runtime.CompilerServices;
using Shared.Language;

namespace Order.Main
{
    public class OrderViewModelBase : INotifyPropertyChanged
    {
        public OrderViewModelBase()
        {
        }

        /// <summary>
        /// Raised by OnPropertyChanged and RaisePropertyChanged; PropertyChanged.Fody can also weave
        /// raising into implementing classes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setters can omit the argument.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) =>
            OnPropertyChanged(propertyName);

        /// <summary>
        /// Stores value and raises PropertyChanged only when it differs from the current one;
        /// returns whether it changed.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
