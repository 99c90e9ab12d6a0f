// Stand-in for HandyControl.Tools.ResourceHelper: finds a resource by key in the application, else in the library's theme.
using System.Windows;

namespace HandyControl.Tools;

public static class ResourceHelper
{
    private static ResourceDictionary _theme;

    public static T GetResource<T>(string key)
    {
        if (Application.Current?.TryFindResource(key) is T found) return found;
        _theme ??= new Themes.Theme();
        return _theme[key] is T themed ? themed : default;
    }
}
