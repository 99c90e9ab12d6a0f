// Stand-in for Prism (Prism.Core): only the members this program calls.
using System.Collections;

namespace Prism.Common
{
    /// <summary>
    /// Key/value list behind NavigationParameters and DialogParameters. Keys compare ordinally and
    /// may repeat (the first match wins); GetValue converts the stored value to the asked type.
    /// </summary>
    public abstract class ParametersBase : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        protected ParametersBase()
        {
        }

        /// <summary>Reads "key=value&amp;key2=value2" (an optional leading '?'), unescaping keys and values.</summary>
        protected ParametersBase(string query)
        {
            if (string.IsNullOrWhiteSpace(query)) return;
            string text = query.StartsWith("?", StringComparison.Ordinal) ? query.Substring(1) : query;
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0) continue;
                int equals = pair.IndexOf('=');
                if (equals < 0)
                    Add(Uri.UnescapeDataString(pair), string.Empty);
                else
                    Add(Uri.UnescapeDataString(pair.Substring(0, equals)), Uri.UnescapeDataString(pair.Substring(equals + 1)));
            }
        }

        /// <summary>The first value stored under the key, or null.</summary>
        public object this[string key]
        {
            get
            {
                foreach (KeyValuePair<string, object> entry in _entries)
                {
                    if (string.Equals(entry.Key, key, StringComparison.Ordinal)) return entry.Value;
                }
                return null;
            }
        }

        public int Count => _entries.Count;

        public void Add(string key, object value)
        {
            _entries.Add(new KeyValuePair<string, object>(key, value));
        }

        public bool ContainsKey(string key) => _entries.Any(e => string.Equals(e.Key, key, StringComparison.Ordinal));

        /// <summary>
        /// The first value under the key converted to T; default(T) when the key is absent.
        /// Throws InvalidCastException when the value cannot be converted.
        /// </summary>
        public T GetValue<T>(string key)
        {
            foreach (KeyValuePair<string, object> entry in _entries)
            {
                if (!string.Equals(entry.Key, key, StringComparison.Ordinal)) continue;
                if (TryConvert(entry.Value, typeof(T), out object value)) return (T)value;
                throw new InvalidCastException($"Unable to convert the value of Type '{entry.Value.GetType().FullName}' to '{typeof(T).FullName}' for the key '{key}' ");
            }
            return default;
        }

        /// <summary>True with the value when an entry under the key holds a non-null value convertible to T.</summary>
        public bool TryGetValue<T>(string key, out T value)
        {
            foreach (KeyValuePair<string, object> entry in _entries)
            {
                if (string.Equals(entry.Key, key, StringComparison.Ordinal)
                    && TryConvert(entry.Value, typeof(T), out object converted) && converted is T typed)
                {
                    value = typed;
                    return true;
                }
            }
            value = default;
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private static bool TryConvert(object stored, Type type, out object value)
        {
            value = type.IsValueType ? Activator.CreateInstance(type) : null;
            if (stored == null) return true;
            Type storedType = stored.GetType();
            if (storedType == type || type.IsAssignableFrom(storedType))
            {
                value = stored;
                return true;
            }
            if (type.IsEnum)
            {
                string text = stored.ToString();
                if (Enum.IsDefined(type, text))
                {
                    value = Enum.Parse(type, text);
                    return true;
                }
                if (int.TryParse(text, out int number))
                {
                    value = Enum.ToObject(type, number);
                    return true;
                }
            }
            if (typeof(IConvertible).IsAssignableFrom(type))
            {
                value = Convert.ChangeType(stored, type, System.Globalization.CultureInfo.CurrentCulture);
                return true;
            }
            return false;
        }
    }
}
