/*
 * Minimal INotifyPropertyChanged base class. Derived classes call OnPropertyChanged with a
 * property name, and PropertyChanged is raised only when a handler is attached.
 */
namespace Infrastructure.NotifyBase
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
