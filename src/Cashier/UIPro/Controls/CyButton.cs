/*
 * Defines a button whose look comes from a theme style keyed to its own type, and which exposes
 * values that style can bind to. These are a ButtonType with four enum members, a corner radius
 * defaulting to 8, a path geometry with a 16 by 16 default size, an image source, a separate
 * enabled flag defaulting to true, and a shortcut key string defaulting to empty. No property has
 * a change callback, so the class adds no behaviour of its own beyond registering them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cashier.UIPro.Controls
{
    public class CyButton : Button
    {
        public static readonly DependencyProperty ButtonTypeProperty =
            DependencyProperty.Register("ButtonType", typeof(CyButtonType), typeof(CyButton),
                new PropertyMetadata(CyButtonType.Default));

        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(CyButton),
                new PropertyMetadata(new CornerRadius(8.0)));

        /// <summary>
        /// Registered with no metadata, so PathData is null until something sets or binds it.
        /// </summary>
        public static readonly DependencyProperty PathDataProperty =
            DependencyProperty.Register("PathData", typeof(Geometry), typeof(CyButton));

        public static readonly DependencyProperty PathWidthProperty =
             DependencyProperty.Register("PathWidth", typeof(double), typeof(CyButton),
                 new FrameworkPropertyMetadata(16.0));

        public static readonly DependencyProperty PathHeightProperty =
             DependencyProperty.Register("PathHeight", typeof(double), typeof(CyButton),
                 new FrameworkPropertyMetadata(16.0));

        public static readonly DependencyProperty ImageSourceProperty =
             DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(CyButton),
                 new FrameworkPropertyMetadata(default(ImageSource)));

        /// <summary>
        /// Independent of the built-in IsEnabled. Setting it to false does not by itself stop
        /// clicks or a bound command, because nothing in this class reads it.
        /// </summary>
        public static readonly DependencyProperty IsCustomEnabledProperty =
            DependencyProperty.Register("IsCustomEnabled", typeof(bool), typeof(CyButton),
                new PropertyMetadata(true));

        /// <summary>
        /// Defaults to an empty string rather than null, so the style sees "" until a key is
        /// assigned.
        /// </summary>
        public static readonly DependencyProperty ShortcutKeyProperty =
            DependencyProperty.Register("ShortcutKey", typeof(string), typeof(CyButton), new PropertyMetadata(""));

        public bool IsCustomEnabled
        {
            get => (bool) GetValue(IsCustomEnabledProperty);
            set => SetValue(IsCustomEnabledProperty, value);
        }

        public CyButtonType ButtonType
        {
            get => (CyButtonType) GetValue(ButtonTypeProperty);
            set => SetValue(ButtonTypeProperty, value);
        }

        public CornerRadius CornerRadius
        {
            get => (CornerRadius) GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// 获取或设置路径数据。
        /// </summary>
        public Geometry PathData
        {
            get => (Geometry) GetValue(PathDataProperty);
            set => SetValue(PathDataProperty, value);
        }

        public double PathWidth
        {
            get => (double) GetValue(PathWidthProperty);
            set => SetValue(PathWidthProperty, value);
        }

        public double PathHeight
        {
            get => (double) GetValue(PathHeightProperty);
            set => SetValue(PathHeightProperty, value);
        }

        public ImageSource ImageSource
        {
            get => (ImageSource) GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        public string ShortcutKey
        {
            get => (string)GetValue(ShortcutKeyProperty);
            set => SetValue(ShortcutKeyProperty, value);
        }
        
        /// <summary>
        /// Points the default style key at CyButton, so WPF looks up a style for this type in the
        /// theme resources instead of the Button one.
        /// </summary>
        static CyButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CyButton),
                new FrameworkPropertyMetadata(typeof(CyButton)));
        }

        /// <summary>
        /// Nested inside CyButton, so outside code names it CyButton.CyButtonType. Default is the
        /// first member and also the registered default of ButtonType.
        /// </summary>
        public enum CyButtonType
        {
            Default,
            Text,
            Icon,
            Image
        }
    }
}
