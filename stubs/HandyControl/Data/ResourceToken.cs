// Stand-in for HandyControl.Data.ResourceToken: keys of the resources the stand-in theme (Themes/Theme.xaml) defines.
namespace HandyControl.Data;

public static class ResourceToken
{
    /// <summary>Style of HandyControl.Controls.TextBox (looked up by key in the parts' code).</summary>
    public const string TextBoxExtendBaseStyle = nameof(TextBoxExtendBaseStyle);
}
