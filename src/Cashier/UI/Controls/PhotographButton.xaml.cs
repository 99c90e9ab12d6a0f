/*
 * Clickable image tile that reports clicks through a command carrying its current image.
 * ImageSource, ImgName and Index are dependency properties, so markup can set or bind them. A
 * mouse press handled by TextBlock_MouseDown runs DelectedCommand with the ImageSource value as
 * its parameter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// PhotographButton.xaml 的交互逻辑
    /// </summary>
    public partial class PhotographButton : UserControl
    {
        /// <summary>
        /// 委托并绑定点击事件
        /// </summary>
        public ICommand DelectedCommand
        {
            get { return (ICommand)GetValue(DelectedCommandProperty); }
            set { SetValue(DelectedCommandProperty, value); }
        }
        /// <summary>
        /// Registered with a null default, so a command has to be assigned before the tile's click
        /// handler runs it.
        /// </summary>
        public static readonly DependencyProperty DelectedCommandProperty =
         DependencyProperty.Register("DelectedCommand", typeof(ICommand), typeof(PhotographButton), new PropertyMetadata(null));


        /// <summary>
        /// 图片路径
        /// </summary>
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
        /// <summary>
        /// The change callback registered here has an empty body, so changing ImageSource triggers
        /// no extra work in this class. The default value is null.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(PhotographButton), new PropertyMetadata(OnImageSourceChanged));

        /// <summary>
        /// 图片名称
        /// </summary>
        public string ImgName
        {
            get { return (string)GetValue(ImgNameProperty); }
            set { SetValue(ImgNameProperty, value); }
        }

        public static readonly DependencyProperty ImgNameProperty =
            DependencyProperty.Register("ImgName", typeof(string), typeof(PhotographButton));


        private static void OnImageSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// 摄像头下标
        /// </summary>
        public int Index
        {
            get { return (int)GetValue(IndexProperty); }
            set { SetValue(IndexProperty, value); }
        }

        /// <summary>
        /// Defaults to 0 and is only stored; no code in this class reads it.
        /// </summary>
        public static readonly DependencyProperty IndexProperty =
            DependencyProperty.Register("Index", typeof(int), typeof(PhotographButton), new PropertyMetadata(0));

        /// <summary>
        /// 构造
        /// </summary>
        public PhotographButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 点击按钮
        /// </summary>
        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The parameter is the ImageSource object itself, not ImgName or Index. A command
            // shared by several tiles therefore receives the image, which is null if none was set.
            DelectedCommand.Execute(this.ImageSource);
        }
    }
}
