// Stand-in for WmiLight: only the members this program calls; the work is handed on to System.Management.
using System.Management;

namespace WmiLight
{
    /// <summary>One object returned by a WMI query.</summary>
    public class WmiObject : IDisposable
    {
        private readonly ManagementBaseObject _obj;

        internal WmiObject(ManagementBaseObject obj)
        {
            _obj = obj;
        }

        /// <summary>The property's value converted to T; a null (or absent) value gives default(T).</summary>
        public T GetPropertyValue<T>(string propertyName)
        {
            var value = _obj[propertyName];
            if (value == null) return default;
            if (value is T typed) return typed;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }

        public void Dispose() => _obj.Dispose();
    }
}
