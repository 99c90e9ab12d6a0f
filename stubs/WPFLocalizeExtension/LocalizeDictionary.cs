// Stand-in for WPFLocalizeExtension: only the members this program uses.
using System.ComponentModel;
using System.Globalization;

namespace WPFLocalizeExtension.Engine
{
    /// <summary>
    /// Holds the culture the program shows its texts in. Setting Culture also sets the current
    /// thread's CurrentCulture and CurrentUICulture, as the library does by default, and raises
    /// PropertyChanged("Culture"), which bindings to Instance.Culture follow.
    /// </summary>
    public class LocalizeDictionary : INotifyPropertyChanged
    {
        private static readonly Lazy<LocalizeDictionary> _instance =
            new Lazy<LocalizeDictionary>(() => new LocalizeDictionary(), LazyThreadSafetyMode.ExecutionAndPublication);

        private readonly object _sync = new object();
        private CultureInfo _culture;

        private LocalizeDictionary()
        {
        }

        public static LocalizeDictionary Instance => _instance.Value;

        /// <summary>The culture of Instance.</summary>
        public static CultureInfo CurrentCulture => Instance.Culture;

        /// <summary>The current culture; until one is set, the thread's CurrentUICulture.</summary>
        public CultureInfo Culture
        {
            get
            {
                lock (_sync)
                {
                    return _culture ?? CultureInfo.CurrentUICulture;
                }
            }
            set
            {
                ArgumentNullException.ThrowIfNull(value);
                lock (_sync)
                {
                    if (_culture != null && _culture.Name == value.Name)
                    {
                        return;
                    }
                    _culture = value;
                }

                Thread.CurrentThread.CurrentCulture = value;
                Thread.CurrentThread.CurrentUICulture = value;

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Culture)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
