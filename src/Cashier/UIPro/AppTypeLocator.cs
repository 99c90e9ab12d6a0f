/*
 * Holds one shared, app-wide current app type string that bindings can observe through
 * PropertyChanged.
 */
using System.ComponentModel;

namespace Cashier.UIPro;

public class AppTypeLocator : INotifyPropertyChanged
{
    public static AppTypeLocator Instance { get; } = new AppTypeLocator();

    private string _curAppType = string.Empty;

    public string CurAppType
    {
        get => _curAppType;
        set
        {
            // Assigning the same value raises no notification, and the value starts as an empty
            // string.
            if (_curAppType == value)
                return;

            _curAppType = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.CurAppType)));
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;
}
