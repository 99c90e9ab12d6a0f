/*
 * A TextBox that carries an extra string Content and a CornerRadius (default 4) as dependency
 * properties, and trims its own text to MaxLengh characters after every change.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.UI.Controls;

public class CustomCornerTextBox : TextBox
{
    public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(string), typeof(CustomCornerTextBox), new PropertyMetadata(""));

    public static readonly DependencyProperty TextBoxCornerRadiusProperty = DependencyProperty.Register("TextBoxCornerRadius", typeof(CornerRadius), typeof(CustomCornerTextBox), new PropertyMetadata(new CornerRadius(4)));

    public CustomCornerTextBox()
    {
        TextChanged += CustomCornerTextBox_TextChanged;
    }

    public string Content
    {
        get => (string) GetValue(ContentProperty);
        set => SetValue(ContentProperty, value);
    }

    public CornerRadius TextBoxCornerRadius
    {
        get => (CornerRadius) GetValue(TextBoxCornerRadiusProperty);
        set => SetValue(TextBoxCornerRadiusProperty, value);
    }

    public int MaxLengh { get; set; } = 2;

    private void CustomCornerTextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Assigning Text raises TextChanged again, but the trimmed text then passes the check.
        // With the default 2, typing "123" leaves "12"; a negative MaxLengh empties the box.
        if (Text.Length > MaxLengh) Text = Text.Substring(0, Math.Max(MaxLengh, 0));
    }
}
