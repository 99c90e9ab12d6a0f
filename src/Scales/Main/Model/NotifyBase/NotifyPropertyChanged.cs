/*
 * Base for bindable models: a subclass calls OnPropertyChanged with a property name, and
 * PropertyChanged is raised only when something has subscribed.
 */
using System.ComponentModel;

namespace Scales.Main.Model.NotifyBase
{
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
