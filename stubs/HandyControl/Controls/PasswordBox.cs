// Stand-in for HandyControl.Controls.PasswordBox: a Control wrapping a real WPF PasswordBox (PART_PasswordBox in its template).
using System.Windows;
using System.Windows.Controls;

namespace HandyControl.Controls;

[TemplatePart(Name = ElementPasswordBox, Type = typeof(System.Windows.Controls.PasswordBox))]
public class PasswordBox : Control
{
    private const string ElementPasswordBox = "PART_PasswordBox";

    private string _password = string.Empty;

    static PasswordBox()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(PasswordBox), new FrameworkPropertyMetadata(typeof(PasswordBox)));
        // Focus goes to the inner box; its GotFocus/LostFocus and command events bubble up to this control.
        FocusableProperty.OverrideMetadata(typeof(PasswordBox), new FrameworkPropertyMetadata(false));
        IsTabStopProperty.OverrideMetadata(typeof(PasswordBox), new FrameworkPropertyMetadata(false));
    }

    /// <summary>The inner WPF PasswordBox, once the template is applied.</summary>
    public System.Windows.Controls.PasswordBox ActualPasswordBox { get; private set; }

    /// <summary>The typed password (kept until the template is applied, then read from the inner box).</summary>
    public string Password
    {
        get => ActualPasswordBox != null ? ActualPasswordBox.Password : _password;
        set
        {
            _password = value ?? string.Empty;
            if (ActualPasswordBox != null) ActualPasswordBox.Password = _password;
        }
    }

    public static readonly DependencyProperty ShowEyeButtonProperty = DependencyProperty.Register(
        nameof(ShowEyeButton), typeof(bool), typeof(PasswordBox), new PropertyMetadata(false));

    /// <summary>Whether the template shows the button that reveals the password.</summary>
    public bool ShowEyeButton
    {
        get => (bool)GetValue(ShowEyeButtonProperty);
        set => SetValue(ShowEyeButtonProperty, value);
    }

    /// <summary>Clears the password.</summary>
    public void Clear() => Password = string.Empty;

    public override void OnApplyTemplate()
    {
        if (ActualPasswordBox != null) _password = ActualPasswordBox.Password;
        base.OnApplyTemplate();
        ActualPasswordBox = GetTemplateChild(ElementPasswordBox) as System.Windows.Controls.PasswordBox;
        if (ActualPasswordBox != null) ActualPasswordBox.Password = _password;
    }
}
