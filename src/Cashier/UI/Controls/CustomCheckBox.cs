/*
 * Extends CheckBox with a normal image and a selected image as dependency properties, for a
 * template to bind to, and adds an image width and height as plain doubles.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// 图片文字CheckBox
    /// </summary>
    public class CustomCheckBox : CheckBox
    {
        public CustomCheckBox()
        {
        }

        public static readonly DependencyProperty NomalImageSourceProperty = DependencyProperty.Register("NomalImageSource", typeof(ImageSource), typeof(CustomCheckBox), new PropertyMetadata(null));
        //正常情况下的显示图片
        public ImageSource NomalImageSource
        {
            get { return (ImageSource)GetValue(NomalImageSourceProperty); }
            set { SetValue(NomalImageSourceProperty, value); }
        }


        public static readonly DependencyProperty SelectedImageSourceProperty = DependencyProperty.Register("SelectedImageSource", typeof(ImageSource), typeof(CustomCheckBox), new PropertyMetadata(null));
        //选择情况下的显示图片
        public ImageSource SelectedImageSource
        {
            get { return (ImageSource)GetValue(SelectedImageSourceProperty); }
            set { SetValue(SelectedImageSourceProperty, value); }
        }

        /// <summary>
        /// Plain doubles that start at 0. They raise no change notice, so set them before a
        /// template reads them.
        /// </summary>
        public double ImageWidth { get; set; }


        public double ImageHeight { get; set; }


  
    }
}
