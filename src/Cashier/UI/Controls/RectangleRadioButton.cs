/*
 * Makes a RadioButton subclass for a tab-style switch button. Its tab text, chosen and unchosen
 * text brushes, switch command, font size, optional image and shortcut key are dependency
 * properties. All the registrations sit at the top, and the CLR wrappers below only forward to
 * GetValue and SetValue, so markup, styles and bindings work through the registered names. The two
 * default brushes are created once, when the type is first used.
 */
using Cashier.Common.Util;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// 开单切台按钮
    /// </summary>
    public class RectangleRadioButton : RadioButton
    {
        /// <summary>
        /// 说明
        /// </summary>
        public static readonly DependencyProperty TabContentProperty = DependencyProperty.Register("TabContent", typeof(string), typeof(RectangleRadioButton), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 切换台按钮字体颜色
        /// </summary>
        public static readonly DependencyProperty ChooseContentBrushProperty = DependencyProperty.Register("ChooseContentBrush", typeof(SolidColorBrush), typeof(RectangleRadioButton), new PropertyMetadata(ResourceUtil.GetMainBrush()));

        /// <summary>
        /// 切换台按钮未选择字体颜色
        /// </summary>
        public static readonly DependencyProperty NotChooseContentBrushProperty = DependencyProperty.Register("NotChooseContentBrush", typeof(SolidColorBrush), typeof(RectangleRadioButton), new PropertyMetadata(new SolidColorBrush((Color)(ColorConverter.ConvertFromString("#666666")))));

        /// <summary>
        /// 打开切台界面命令
        /// </summary>
        public static readonly DependencyProperty TabSwitchCommandProperty = DependencyProperty.Register("TabSwitchCommand", typeof(ICommand), typeof(RectangleRadioButton), new PropertyMetadata(null));

        /// <summary>
        /// 按钮字体大小
        /// </summary>
        public static readonly DependencyProperty TabFontsizeProperty = DependencyProperty.Register("TabFontsize", typeof(int), typeof(RectangleRadioButton), new PropertyMetadata(18));

        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(RectangleRadioButton), new PropertyMetadata(null));

        /// <summary>
        /// The width and height default to 0.0, written as doubles to match the double
        /// registrations.
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth", typeof(double), typeof(RectangleRadioButton), new PropertyMetadata(0.0));

        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight", typeof(double), typeof(RectangleRadioButton), new PropertyMetadata(0.0));


        /// <summary>
        /// Defaults to Visible regardless of ImageSource; nothing here hides it when no image is
        /// set.
        /// </summary>
        public static readonly DependencyProperty ShowImageProperty = DependencyProperty.Register("ShowImage", typeof(Visibility), typeof(RectangleRadioButton), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// 快捷键值
        /// </summary>
        public static readonly DependencyProperty ShortcutKeyProperty = DependencyProperty.Register("ShortcutKey", typeof(string), typeof(RectangleRadioButton), new PropertyMetadata(""));
        /// <summary>
        /// The default 14 is an int, the same value as the shortcut font size on CustomButton and
        /// HotKeyRadioButton.
        /// </summary>
        public static readonly DependencyProperty ShortcutFontSizeProperty = DependencyProperty.Register("ShortcutFontSize", typeof(int), typeof(RectangleRadioButton), new PropertyMetadata(14));

        #region 属性

        public string TabContent
        {
            get { return (string)GetValue(TabContentProperty); }
            set { SetValue(TabContentProperty, value); }
        }

        /// <summary>
        /// The default comes from ResourceUtil.GetMainBrush, evaluated once in the static field
        /// initializer. That single brush object is the default for every RectangleRadioButton, and
        /// GetMainBrush is not called again for later instances.
        /// </summary>
        public SolidColorBrush ChooseContentBrush
        {
            get { return (SolidColorBrush)GetValue(ChooseContentBrushProperty); }
            set { SetValue(ChooseContentBrushProperty, value); }
        }


        /// <summary>
        /// The default is one shared solid brush parsed from the hex string #666666, a grey.
        /// ColorConverter.ConvertFromString returns object, hence the cast to Color.
        /// </summary>
        public SolidColorBrush NotChooseContentBrush
        {
            get { return (SolidColorBrush)GetValue(NotChooseContentBrushProperty); }
            set { SetValue(NotChooseContentBrushProperty, value); }
        }

        /// <summary>
        /// Null by default and separate from RadioButton's own Command property. Nothing here
        /// executes it, so it takes effect only where a template or a caller invokes it.
        /// </summary>
        public ICommand TabSwitchCommand
        {
            get { return (ICommand)GetValue(TabSwitchCommandProperty); }
            set { SetValue(TabSwitchCommandProperty, value); }
        }

        /// <summary>
        /// Defaults to 18, an int that matches the registration.
        /// </summary>
        public int TabFontsize
        {
            get { return (int)GetValue(TabFontsizeProperty); }
            set { SetValue(TabFontsizeProperty, value); }
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public double ImageWidth
        {
            get { return (double)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        public double ImageHeight
        {
            get { return (double)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

        public Visibility ShowImage
        {
            get { return (Visibility)GetValue(ShowImageProperty); }
            set { SetValue(ShowImageProperty, value); }
        }


        /// <summary>
        /// 快捷键值
        /// </summary>
        public string ShortcutKey
        {
            get { return (string)GetValue(ShortcutKeyProperty); }
            set { SetValue(ShortcutKeyProperty, value); }
        }

        /// <summary>
        /// 快捷键字体大小
        /// </summary>
        public int ShortcutFontSize
        {
            get { return (int)GetValue(ShortcutFontSizeProperty); }
            set { SetValue(ShortcutFontSizeProperty, value); }
        }

        #endregion
    }
}
