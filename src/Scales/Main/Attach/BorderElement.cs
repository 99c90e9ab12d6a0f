/*
 * Attached properties that carry border and status settings: a corner radius that inherits down
 * the element tree, an error flag, a border-brush toggle, and loading and success flags. Only two
 * of them run code when they change. Turning IsError on for a TextBox selects all of its text.
 * Turning ShowSuccess on clears ShowLoading on the same element. The other properties only store
 * values, and nothing in this class reacts to them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Scales.Main.Attach;

public class BorderElement
{
    /// <summary>
    /// Registered with Inherits, so a radius set on a container reaches every descendant that has
    /// no value of its own; the default is a zero radius.
    /// </summary>
    public static readonly DependencyProperty CornerRadiusProperty =
        DependencyProperty.RegisterAttached("CornerRadius", typeof(CornerRadius), typeof(BorderElement),
            new FrameworkPropertyMetadata(new CornerRadius(),
                FrameworkPropertyMetadataOptions.Inherits));

    /// <summary>
    /// Defaults to false, and OnIsErrorChanged runs only when the value actually changes.
    /// </summary>
    public static readonly DependencyProperty IsErrorProperty =
        DependencyProperty.RegisterAttached("IsError",
            typeof(bool),
            typeof(BorderElement),
            new PropertyMetadata(false, OnIsErrorChanged));

    /// <summary>
    /// Defaults to true, unlike the other flags, and has no change callback.
    /// </summary>
    public static readonly DependencyProperty ChangeBorderBrushProperty =
        DependencyProperty.RegisterAttached("ChangeBorderBrush",
            typeof(bool),
            typeof(BorderElement),
            new PropertyMetadata(true));

    /// <summary>
    /// Has no callback of its own; OnShowSuccessChanged is the only code here that writes it.
    /// </summary>
    public static readonly DependencyProperty ShowLoadingProperty =
      DependencyProperty.RegisterAttached("ShowLoading",
          typeof(bool),
          typeof(BorderElement),
          new PropertyMetadata(false));

    public static readonly DependencyProperty ShowSuccessProperty =
     DependencyProperty.RegisterAttached("ShowSuccess",
         typeof(bool),
         typeof(BorderElement),
         new PropertyMetadata(false,OnShowSuccessChanged));//同一时刻只显示load，或者显示success ,二者互斥

    public static void SetCornerRadius(DependencyObject element, CornerRadius value)
    {
        element.SetValue(CornerRadiusProperty, value);
    }

    public static CornerRadius GetCornerRadius(DependencyObject element)
    {
        return (CornerRadius)element.GetValue(CornerRadiusProperty);
    }

    /// <summary>
    /// 监测IsError属性值
    /// </summary>
    private static void OnIsErrorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Elements other than TextBox keep the flag but get no behaviour from it.
        if (d is TextBox textbox)
        {
            // A change from false to true selects the text; setting true again while it is already
            // true raises no callback, so the text is not reselected.
            if ((bool)e.NewValue == true)
            {
                textbox.SelectAll();
            }
        }
    }

    public static void SetIsError(DependencyObject element, bool value)
    {
        element.SetValue(IsErrorProperty, value);
    }

    public static bool GetIsError(DependencyObject element)
    {
        return (bool)element.GetValue(IsErrorProperty);
    }

    public static bool GetChangeBorderBrush(DependencyObject obj)
    {
        return (bool)obj.GetValue(ChangeBorderBrushProperty);
    }

    public static void SetChangeBorderBrush(DependencyObject obj, bool value)
    {
        obj.SetValue(ChangeBorderBrushProperty, value);
    }

    public static bool GetShowLoading(DependencyObject obj)
    {
        return (bool)obj.GetValue(ShowLoadingProperty);
    }

    public static void SetShowLoading(DependencyObject obj, bool value)
    {
        obj.SetValue(ShowLoadingProperty, value);

    }


    public static bool GetShowSuccess(DependencyObject obj)
    {
        return (bool)obj.GetValue(ShowSuccessProperty);
    }

    public static void SetShowSuccess(DependencyObject obj, bool value)
    {
        obj.SetValue(ShowSuccessProperty, value);
    }

    /// <summary>
    /// Only ShowSuccess turning on clears ShowLoading. Setting ShowLoading never touches
    /// ShowSuccess, and ShowSuccess turning off leaves ShowLoading unchanged.
    /// </summary>
    private static void OnShowSuccessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if ((bool)e.NewValue == true)
            SetShowLoading(d, false);
    }
}
