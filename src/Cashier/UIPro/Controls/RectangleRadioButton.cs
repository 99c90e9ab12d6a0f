/*
 * Defines a radio button used as a rectangular tab, adding values a style can bind to. These are
 * tab text and font size, brushes for the chosen and unchosen states, a command, an optional image
 * with its size and visibility, a shortcut label with its own font size, and two more strings.
 * Unlike the other custom buttons here, it does not override the default style key, so without an
 * applied style it looks like a plain RadioButton. It has no change callbacks, so nothing in the
 * class runs TabSwitchCommand or switches between the brushes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.UIPro.Controls
{
    public class RectangleRadioButton : RadioButton
    {
        public static readonly DependencyProperty TabContentProperty =
            DependencyProperty.Register("TabContent", typeof(string), typeof(RectangleRadioButton), new PropertyMetadata(string.Empty));

        public string TabContent
        {
            get => (string)GetValue(TabContentProperty);
            set => SetValue(TabContentProperty, value);
        }

        /// <summary>
        /// The default brush comes from ThemeBrushLocator.GetMainBrush once, when the static fields
        /// initialize, and is shared by every instance that keeps the default. Later changes to
        /// what that method returns do not reach it.
        /// </summary>
        public static readonly DependencyProperty ChooseContentBrushProperty =
            DependencyProperty.Register("ChooseContentBrush", typeof(SolidColorBrush), typeof(RectangleRadioButton), new PropertyMetadata(ThemeBrushLocator.GetMainBrush()));

        public SolidColorBrush ChooseContentBrush
        {
            get => (SolidColorBrush)GetValue(ChooseContentBrushProperty);
            set => SetValue(ChooseContentBrushProperty, value);
        }

        /// <summary>
        /// "#666666" is parsed into a Color once at registration, and that single brush is the
        /// default for all instances.
        /// </summary>
        public static readonly DependencyProperty NotChooseContentBrushProperty =
            DependencyProperty.Register("NotChooseContentBrush", typeof(SolidColorBrush), typeof(RectangleRadioButton), new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#666666"))));

        public SolidColorBrush NotChooseContentBrush
        {
            get => (SolidColorBrush)GetValue(NotChooseContentBrushProperty);
            set => SetValue(NotChooseContentBrushProperty, value);
        }

        /// <summary>
        /// Only stored; nothing in this class executes it.
        /// </summary>
        public static readonly DependencyProperty TabSwitchCommandProperty =
            DependencyProperty.Register("TabSwitchCommand", typeof(ICommand), typeof(RectangleRadioButton), new PropertyMetadata(null));

        public ICommand TabSwitchCommand
        {
            get => (ICommand)GetValue(TabSwitchCommandProperty);
            set => SetValue(TabSwitchCommandProperty, value);
        }

        /// <summary>
        /// An int defaulting to 18, while the shortcut label has its own ShortcutFontSize
        /// defaulting to 14.
        /// </summary>
        public static readonly DependencyProperty TabFontsizeProperty =
            DependencyProperty.Register("TabFontsize", typeof(int), typeof(RectangleRadioButton), new PropertyMetadata(18));

        public int TabFontsize
        {
            get => (int)GetValue(TabFontsizeProperty);
            set => SetValue(TabFontsizeProperty, value);
        }

        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(RectangleRadioButton), new PropertyMetadata(null));

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        /// <summary>
        /// Both image sizes default to 0 until set.
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty =
            DependencyProperty.Register("ImageWidth", typeof(double), typeof(RectangleRadioButton), new PropertyMetadata(0d));

        public double ImageWidth
        {
            get => (double)GetValue(ImageWidthProperty);
            set => SetValue(ImageWidthProperty, value);
        }

        public static readonly DependencyProperty ImageHeightProperty =
            DependencyProperty.Register("ImageHeight", typeof(double), typeof(RectangleRadioButton), new PropertyMetadata(0d));

        public double ImageHeight
        {
            get => (double)GetValue(ImageHeightProperty);
            set => SetValue(ImageHeightProperty, value);
        }

        /// <summary>
        /// Typed as Visibility, so callers can choose Visible, Hidden or Collapsed directly. It
        /// defaults to Visible whether or not ImageSource is set.
        /// </summary>
        public static readonly DependencyProperty ShowImageProperty =
            DependencyProperty.Register("ShowImage", typeof(Visibility), typeof(RectangleRadioButton), new PropertyMetadata(Visibility.Visible));

        public Visibility ShowImage
        {
            get => (Visibility)GetValue(ShowImageProperty);
            set => SetValue(ShowImageProperty, value);
        }

        public static readonly DependencyProperty ShortcutKeyProperty =
            DependencyProperty.Register("ShortcutKey", typeof(string), typeof(RectangleRadioButton), new PropertyMetadata(""));

        public string ShortcutKey
        {
            get => (string)GetValue(ShortcutKeyProperty);
            set => SetValue(ShortcutKeyProperty, value);
        }

        public static readonly DependencyProperty ShortcutFontSizeProperty =
            DependencyProperty.Register("ShortcutFontSize", typeof(int), typeof(RectangleRadioButton), new PropertyMetadata(14));

        public int ShortcutFontSize
        {
            get => (int)GetValue(ShortcutFontSizeProperty);
            set => SetValue(ShortcutFontSizeProperty, value);
        }
        
        /// <summary>
        /// Defaults to an empty string rather than null, so bindings and string checks see "" until
        /// a value is assigned.
        /// </summary>
        public static readonly DependencyProperty AmtextProperty =
            DependencyProperty.Register("Amtext", typeof(string), typeof(RectangleRadioButton), new PropertyMetadata(""));

        public string Amtext
        {
            get => (string)GetValue(AmtextProperty);
            set => SetValue(AmtextProperty, value);
        }
        
        /// <summary>
        /// Also defaults to an empty string, and like every property here, changing it triggers
        /// nothing in the class.
        /// </summary>
        public static readonly DependencyProperty TagTextProperty =
            DependencyProperty.Register("TagText", typeof(string), typeof(RectangleRadioButton), new PropertyMetadata(""));

        public string TagText
        {
            get => (string)GetValue(TagTextProperty);
            set => SetValue(TagTextProperty, value);
        }
    }
}
