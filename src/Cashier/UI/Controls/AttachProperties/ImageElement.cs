/*
 * Lets XAML set an Image's source as a string. The change callback turns a non-empty value into a
 * BitmapImage built from a relative or absolute Uri, and clears the source for a null or empty
 * value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cashier.UI.Controls.AttachProperties
{
    public class ImageElement
    {
        /// <summary>
        /// 图片来源
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.RegisterAttached("ImageSource", typeof(string), typeof(ImageElement),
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
            // Elements that are not Images store the value but get no source.
            if (d is Image image)
            {
                var imageSource = e.NewValue as string;
                if (string.IsNullOrEmpty(imageSource))
                {
                    image.Source = null;
                }
                else
                {
                    // The Uri constructor throws UriFormatException for a string it cannot read as
                    // a URI, and that exception is raised from the property change.
                    image.Source = new BitmapImage(new System.Uri(imageSource, System.UriKind.RelativeOrAbsolute));
                }
            }
        }
    }
}
