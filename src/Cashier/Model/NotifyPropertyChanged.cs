/*
 * Base class that raises INotifyPropertyChanged; through CallerMemberName a setter can omit the
 * name, and with no subscribers the null-conditional call does nothing.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cashier.Model
{
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
