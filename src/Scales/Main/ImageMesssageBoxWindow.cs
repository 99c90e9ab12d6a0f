/*
 * Modal message window that is its own DataContext, so its bindings read the caption, OK-button
 * text and image dependency properties, with defaults for the first two. The OK and cancel
 * handlers set DialogResult, which ends ShowDialog; the close handler closes without setting
 * DialogResult. DResult records the button used: true for OK, false for cancel, null for close.
 */
using Infrastructure.NotifyBase;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Scales.Main
{
    public partial class ImageMesssageBoxWindow : Window
    {
        public ImageMesssageBoxWindow()
        {
            InitializeComponent();
            // Bindings resolve against this window's own properties rather than an external view
            // model.
            this.DataContext = this;
        }


        /// <summary>
        /// The OK button text defaults to "确定" when no value is set.
        /// </summary>
        public static readonly DependencyProperty IMBOkContentProperty =
                                    DependencyProperty.Register("IMBOkContent", typeof(string), typeof(ImageMesssageBoxWindow),
                                    new PropertyMetadata("确定"));

        /// <summary>
        /// MessageBox OK按钮的Content
        /// </summary>
        public string IMBOkContent
        {
            get { return (string)GetValue(IMBOkContentProperty); }
            set { SetValue(IMBOkContentProperty, value); }
        }


        /// <summary>
        /// The caption defaults to "提示" when no value is set.
        /// </summary>
        public static readonly DependencyProperty IMBCaptionProperty =
                                    DependencyProperty.Register("IMBCaption", typeof(string), typeof(ImageMesssageBoxWindow),
                                    new PropertyMetadata("提示"));

        public string IMBCaption
        {
            get { return (string)GetValue(IMBCaptionProperty); }
            set { SetValue(IMBCaptionProperty, value); }
        }


        /// <summary>
        /// No image by default.
        /// </summary>
        public static readonly DependencyProperty IMBImageSourceProperty =
            DependencyProperty.Register("IMBImageSource", typeof(ImageSource), typeof(ImageMesssageBoxWindow), new PropertyMetadata(null));



        public ImageSource IMBImageSource
        {
            get { return (ImageSource)GetValue(IMBImageSourceProperty); }
            set { SetValue(IMBImageSourceProperty, value); }
        }

        /// <summary>
        /// Separate from DialogResult: it records which button was used, including null for the
        /// close button.
        /// </summary>
        public bool? DResult { get; set; } = null;
        /// <summary>
        /// 窗口关闭点击事件
        /// </summary>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            DResult = null;
            this.Close();

        }
        /// <summary>
        /// OK按钮
        /// </summary>
        private void OKClick(object sender, RoutedEventArgs e)
        {
            DResult = true;
            // Setting DialogResult on a modal window closes it and becomes ShowDialog's return
            // value.
            this.DialogResult = true;
        }
        /// <summary>
        /// 取消按钮
        /// </summary>
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            DResult = false;
            this.DialogResult = false;
        }
    }

}
