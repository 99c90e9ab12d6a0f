/*
 * Publishes the rendered size of the attached Image as two dependency properties so bindings can
 * read its actual width and height. Both stay 0 until the first SizeChanged after attaching, then
 * follow every size change until the behavior detaches.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace Cashier.UIPro.Behavior;

/// <summary>
/// Behavior for handling <see cref="Image"/> commands.
/// </summary>
public class ImageSizeBehavior : Behavior<Image>
{
    #region ImageHeight

    /// <summary>
    /// Written by Image_SizeChanged; assigning it does not resize the image.
    /// </summary>
    public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register(
        nameof(ImageHeight),
        typeof(double),
        typeof(ImageSizeBehavior),
        new PropertyMetadata(0d));

    public double ImageHeight
    {
        get => (double)GetValue(ImageHeightProperty);
        set => SetValue(ImageHeightProperty, value);
    }

    #endregion

    #region ImageWidth

    public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register(
        nameof(ImageWidth),
        typeof(double),
        typeof(ImageSizeBehavior),
        new PropertyMetadata(0d));
 
    public double ImageWidth
    {
        get => (double)GetValue(ImageWidthProperty);
        set => SetValue(ImageWidthProperty, value);
    }

    #endregion

    /// <summary>
    /// Called after the behavior is attached to an <see cref="T:Microsoft.Xaml.Behaviors.IAttachedObject"/>.
    /// </summary>
    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.SizeChanged += Image_SizeChanged;
    }

    /// <summary>
    /// Called just before the behavior is detached from an <see cref="T:Microsoft.Xaml.Behaviors.IAttachedObject"/>.
    /// </summary>
    protected override void OnDetaching()
    {
        base.OnDetaching();
        AssociatedObject.SizeChanged -= Image_SizeChanged;
    }

    private void Image_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Height is written before width, so a handler reacting to ImageHeight still sees the
        // previous ImageWidth.
        ImageHeight = AssociatedObject.ActualHeight;
        ImageWidth = AssociatedObject.ActualWidth;
    }
}
