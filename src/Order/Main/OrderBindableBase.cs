/*
 * Gives derived classes one virtual method that raises PropertyChanged, naming the calling member
 * when no property name is passed.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Order.Main
{
    public class OrderBindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
