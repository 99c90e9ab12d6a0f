using Prism.Mvvm;
using System.Runtime.CompilerServices;

namespace Cashier.Infrastructure.Model
{
    /// <summary>
    /// Shared base that gives models Prism's property change notification.
    /// </summary>
    public class BaseModel : BindableBase
    {
        /// <summary>
        /// Stores the value and raises PropertyChanged only when it differs from the field.
        /// </summary>
        protected bool SetAndNotifyWhenChanged<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            return SetProperty(ref field, value, propertyName);
        }
    }
}
