using System.Windows;

// The controls that set DefaultStyleKey to their own type find their default styles in this assembly's
// Themes/Generic.xaml; there are no per-theme dictionaries.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
