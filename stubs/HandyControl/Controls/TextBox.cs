// Stand-in for HandyControl.Controls.TextBox: a WPF TextBox whose template shows InfoElement.Placeholder while empty.
using System.Windows;

namespace HandyControl.Controls;

public class TextBox : System.Windows.Controls.TextBox
{
    static TextBox()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(TextBox), new FrameworkPropertyMetadata(typeof(TextBox)));
    }
}
