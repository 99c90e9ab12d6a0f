/*
 * A Button whose corner radius, image and icon layout are dependency properties, so a control
 * template can bind to them and styles or bindings can set them. The static constructor sets
 * DefaultStyleKey to ImageButton, so WPF looks up a theme style keyed by this type instead of the
 * plain Button style, and that style supplies the visual tree.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cashier.UI.Controls;

namespace Cashier.UIPro.Controls
{
    public class ImageButton : Button
    {
        /// <summary>
        /// Corners are rounded by 8 unless set otherwise.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            "CornerRadius", typeof(CornerRadius), typeof(ImageButton), new PropertyMetadata(new CornerRadius(8)));

        /// <summary>
        /// No metadata is given, so the image is null until assigned.
        /// </summary>
        public static readonly DependencyProperty NormalImageProperty = DependencyProperty.Register(
            "NormalImage", typeof(ImageSource), typeof(ImageButton));

        /// <summary>
        /// Defaults to IconPosition.None.
        /// </summary>
        public static readonly DependencyProperty IconPositionProperty = DependencyProperty.Register(
            "IconPosition", typeof(IconPosition), typeof(ImageButton), new PropertyMetadata(IconPosition.None));

        /// <summary>
        /// With no metadata, the margin defaults to a zero Thickness and width and height to 0.0.
        /// </summary>
        public static readonly DependencyProperty IconMarginProperty = DependencyProperty.Register(
            "IconMargin", typeof(Thickness), typeof(ImageButton));

        public static readonly DependencyProperty IconWidthProperty = DependencyProperty.Register(
            "IconWidth", typeof(double), typeof(ImageButton));

        public static readonly DependencyProperty IconHeightProperty = DependencyProperty.Register(
            "IconHeight", typeof(double), typeof(ImageButton));

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public ImageSource NormalImage
        {
            get { return (ImageSource)GetValue(NormalImageProperty); }
            set { SetValue(NormalImageProperty, value); }
        }

        public IconPosition IconPosition
        {
            get { return (IconPosition)GetValue(IconPositionProperty); }
            set { SetValue(IconPositionProperty, value); }
        }

        public Thickness IconMargin
        {
            get { return (Thickness)GetValue(IconMarginProperty); }
            set { SetValue(IconMarginProperty, value); }
        }

        public double IconWidth
        {
            get { return (double)GetValue(IconWidthProperty); }
            set { SetValue(IconWidthProperty, value); }
        }

        public double IconHeight
        {
            get { return (double)GetValue(IconHeightProperty); }
            set { SetValue(IconHeightProperty, value); }
        }

        /// <summary>
        /// Without this override the control would render with the inherited Button style.
        /// </summary>
        static ImageButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageButton),
                new FrameworkPropertyMetadata(typeof(ImageButton)));
        }
    }
}
