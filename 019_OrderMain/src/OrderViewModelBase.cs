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
    }
}
