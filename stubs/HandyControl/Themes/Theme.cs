// Stand-in for HandyControl.Themes.Theme: the parts import its namespace; App.xaml merges Themes/Theme.xaml by its URI instead.
using System.Windows;

namespace HandyControl.Themes;

public class Theme : ResourceDictionary
{
}
