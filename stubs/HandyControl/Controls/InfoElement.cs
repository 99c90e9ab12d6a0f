// Stand-in for HandyControl.Controls.InfoElement: the attached Placeholder property the views set on text boxes.
using System.Windows;

namespace HandyControl.Controls;

public class InfoElement
{
    /// <summary>Hint text shown by the HandyControl text box templates while the box is empty.</summary>
    public static readonly DependencyProperty PlaceholderProperty = DependencyProperty.RegisterAttached(
        "Placeholder", typeof(string), typeof(InfoElement), new FrameworkPropertyMetadata(null));

    public static void SetPlaceholder(DependencyObject element, string value) => element.SetValue(PlaceholderProperty, value);
}
