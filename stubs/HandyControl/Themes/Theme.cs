// Stand-in for HandyControl.Themes.Theme: the library's styles as a ResourceDictionary to merge into App.xaml.
using System.Windows;

namespace HandyControl.Themes;

public class Theme : ResourceDictionary
{
    public Theme()
    {
        MergedDictionaries.Add(new ResourceDictionary
        {
            Source = new Uri("pack://application:,,,/HandyControl;component/Themes/Theme.xaml", UriKind.Absolute)
        });
    }
}
