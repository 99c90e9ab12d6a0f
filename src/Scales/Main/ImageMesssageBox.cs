/*
 * Shows ImageMesssageBoxWindow modally with the given caption, OK text and image. It returns true
 * only when the dialog result is true; false or null both give false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;
namespace Scales.Main
{
    public static class ImageMesssageBox
    {
        public static bool Show(string caption, string okcontent,ImageSource imagesource)
        {

            var box = new ImageMesssageBoxWindow
            {
                IMBCaption = caption,
                IMBOkContent = okcontent,
                IMBImageSource = imagesource
            };
            return box.ShowDialog().GetValueOrDefault();
        }
    }
}
