/*
 * A minimal INotifyPropertyChanged base that also marks its subclasses as IBaseModel so they can
 * travel on SendMessageEvent.
 */
using Cashier.Core.Interface;
using System.ComponentModel;

namespace Cashier.Core.ViewModel
{
    public class BaseNotificationObject : INotifyPropertyChanged, IBaseModel
    {
        public event PropertyChangedEventHandler? PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            // When no handler is attached, invoking the null event would throw
            // NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
