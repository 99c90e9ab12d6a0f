/*
 * Lets markup give an Image its picture as a plain string path or URI. Each change builds a new
 * BitmapImage for the Image, a null or empty string clears it, and elements that are not an Image
 * are ignored.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Cashier.UIPro.Attach;
/// <summary>
/// 图片拓展类
/// 用于处理图片路径加载
/// </summary>
public class ImageElement
{
    public static readonly DependencyProperty ImageSourceProperty =
    DependencyProperty.RegisterAttached(
        "ImageSource",
        typeof(string),
        typeof(ImageElement),
        new FrameworkPropertyMetadata(null, OnImageSourceChanged));

    public static void SetImageSource(DependencyObject element, string value)
    {
        element.SetValue(ImageSourceProperty, value);
    }

    public static string GetImageSource(DependencyObject element)
    {
        return (string)element.GetValue(ImageSourceProperty);
    }

    private static void OnImageSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is Image image)
        {
            string imageSource = e.NewValue as string;
            if (string.IsNullOrEmpty(imageSource))
            {
                image.Source = null;
            }
            else
            {
                // RelativeOrAbsolute accepts both a relative path and a full URI; a string that is
                // not a valid URI makes the Uri constructor throw inside this callback.
                image.Source = new BitmapImage(new Uri(imageSource, UriKind.RelativeOrAbsolute));
            }
        }
    }
}
