/*
 * Extends Button with bindable display values for a product tile: image sources, product name,
 * price, currency sign, unit, discount text, counters, shortcut text and layout hints. The class
 * only holds values, and the applied template draws them by binding to the dependency properties.
 * Some members are plain CLR auto-properties rather than dependency properties. They can be set in
 * XAML or code, but they cannot be binding targets, style setters or animation targets, and
 * changing them raises no notification. The constructor makes the button non-focusable with a
 * transparent background, and ImageMargin is an inheritable attached property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Scales.Main.Controls
{
    /// <summary>
    /// Each registered name string matches its wrapper property, which XAML relies on to map a
    /// property name to its dependency property.
    /// </summary>
    public class CustomButton : Button
    {
        /// <summary>
        /// 普通图标资源
        /// </summary>
        public static readonly DependencyProperty NomalImageSourceProperty =
            DependencyProperty.Register("NomalImageSource",
                typeof(ImageSource),
                typeof(CustomButton),
                new PropertyMetadata(null));

        /// <summary>
        /// Null by default. Bindings and styles call SetValue directly rather than this wrapper, so
        /// any logic added to the accessors would not run for them.
        /// </summary>
        public ImageSource NomalImageSource
        {
            get => (ImageSource)GetValue(NomalImageSourceProperty);
            set => SetValue(NomalImageSourceProperty, value);
        }

        /// <summary>
        /// 点击后的图标资源
        /// </summary>
        public ImageSource SelectedImageSource { get; set; }

        /// <summary>
        /// 统计 数量
        /// </summary>
        public static readonly DependencyProperty CountProperty =
            DependencyProperty.Register("Count",
                typeof(int),
                typeof(CustomButton),
                new PropertyMetadata(0));

        /// <summary>
        /// An int counter that defaults to 0. It is separate from StatisCount, which is a string
        /// that defaults to empty.
        /// </summary>
        public int Count
        {
            get => (int)GetValue(CountProperty);
            set => SetValue(CountProperty, value);
        }

        /// <summary>
        /// 边框圆角   
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius",
                typeof(CornerRadius),
                typeof(CustomButton));

        /// <summary>
        /// Registered without metadata, so its default is a CornerRadius of zero on every corner
        /// until a style or caller sets one.
        /// </summary>
        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        public static readonly DependencyProperty ProductNameProperty =
            DependencyProperty.Register("ProductName",
                typeof(string),
                typeof(CustomButton),
                new PropertyMetadata(""));

        public string ProductName
        {
            get => (string)GetValue(ProductNameProperty);
            set => SetValue(ProductNameProperty, value);
        }

        /// <summary>
        /// 商品价格
        /// </summary>
        public static readonly DependencyProperty ProductPriceProperty =
            DependencyProperty.Register("ProductPrice",
                typeof(decimal),
                typeof(CustomButton),
                new PropertyMetadata(decimal.Zero));

        /// <summary>
        /// Defaults to decimal.Zero. Registration rejects a default whose type differs from the
        /// property type, so a plain 0 literal there would fail when the class is initialized.
        /// </summary>
        public decimal ProductPrice
        {
            get => (decimal)GetValue(ProductPriceProperty);
            set => SetValue(ProductPriceProperty, value);
        }

        /// <summary>
        /// 商品货币
        /// </summary>
        public static readonly DependencyProperty MoneySignProperty =
            DependencyProperty.Register("MoneySign",
                typeof(string),
                typeof(CustomButton),
                new PropertyMetadata("￥"));

        /// <summary>
        /// Plain text kept apart from ProductPrice, so the price stays a decimal and combining the
        /// two is up to the template.
        /// </summary>
        public string MoneySign
        {
            get => (string)GetValue(MoneySignProperty);
            set => SetValue(MoneySignProperty, value);
        }

        /// <summary>
        /// 商品单位
        /// </summary>
        public static readonly DependencyProperty ProductUnitProperty =
            DependencyProperty.Register("ProductUnit",
                typeof(string),
                typeof(CustomButton),
                new PropertyMetadata("千克"));

        /// <summary>
        /// Like MoneySign, this is plain text with no link to ProductPrice.
        /// </summary>
        public string ProductUnit
        {
            get => (string)GetValue(ProductUnitProperty);
            set => SetValue(ProductUnitProperty, value);
        }

        /// <summary>
        /// 折扣信息（特价、买一送一、买三件送一件）
        /// </summary>
        public static readonly DependencyProperty ProductDisCountInfoProperty =
            DependencyProperty.Register("ProductDisCountInfo",
                typeof(string),
                typeof(CustomButton),
                new PropertyMetadata(""));

        public string ProductDisCountInfo
        {
            get => (string)GetValue(ProductDisCountInfoProperty);
            set => SetValue(ProductDisCountInfoProperty, value);
        }

        /// <summary>
        /// 提示
        /// </summary>
        public static readonly DependencyProperty TipVisibilityProperty =
            DependencyProperty.Register("TipVisibility",
                typeof(Visibility),
                typeof(CustomButton),
                new PropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// Starts Hidden rather than Collapsed, so an element bound to it keeps its layout space
        /// while it is invisible.
        /// </summary>
        public Visibility TipVisibility
        {
            get => (Visibility)GetValue(TipVisibilityProperty);
            set => SetValue(TipVisibilityProperty, value);
        }
        /// <summary>
        /// 自定义边框
        /// </summary>
        public static readonly DependencyProperty CustomBorderBrushProperty =
            DependencyProperty.Register("CustomBorderBrush",
                typeof(Brush),
                typeof(CustomButton),
                new PropertyMetadata(null));

        /// <summary>
        /// Null by default, so it yields no brush until one is supplied.
        /// </summary>
        public Brush CustomBorderBrush
        {
            get => (Brush)GetValue(CustomBorderBrushProperty);
            set => SetValue(CustomBorderBrushProperty, value);
        }

        /// <summary>
        /// 边框背景
        /// </summary>
        public Brush BorderBackground { get; set; }

        /// <summary>
        /// 统计的数量
        /// </summary>
        public static readonly DependencyProperty StatisCountProperty =
            DependencyProperty.Register("StatisCount",
                typeof(string),
                typeof(CustomButton),
                new PropertyMetadata(""));

        public string StatisCount
        {
            get => (string)GetValue(StatisCountProperty);
            set => SetValue(StatisCountProperty, value);
        }

        /// <summary>
        /// 统计的备注
        /// </summary>
        public static readonly DependencyProperty StatisComentProperty =
            DependencyProperty.Register("StatisComent",
                typeof(string),
                typeof(CustomButton),
                new PropertyMetadata(""));

        public string StatisComent
        {
            get => (string)GetValue(StatisComentProperty);
            set => SetValue(StatisComentProperty, value);
        }


        /// <summary>
        /// 快捷键文本
        /// </summary>
        public static readonly DependencyProperty ShortcutKeyProperty =
            DependencyProperty.Register("ShortcutKey",
                typeof(string),
                typeof(CustomButton),
                new PropertyMetadata(""));

        public string ShortcutKey
        {
            get => (string)GetValue(ShortcutKeyProperty);
            set => SetValue(ShortcutKeyProperty, value);
        }

        /// <summary>
        /// 快捷键文本字体大小
        /// </summary>
        public static readonly DependencyProperty ShortcutFontSizeProperty =
            DependencyProperty.Register("ShortcutFontSize",
                typeof(int),
                typeof(CustomButton),
                new PropertyMetadata(14));

        public int ShortcutFontSize
        {
            get => (int)GetValue(ShortcutFontSizeProperty);
            set => SetValue(ShortcutFontSizeProperty, value);
        }

        /// <summary>
        /// 商品信息宽度比
        /// </summary>
        public static readonly DependencyProperty TextWidthProperty =
            DependencyProperty.Register("TextWidth",
                typeof(double),
                typeof(CustomButton),
                new PropertyMetadata(1d));

        /// <summary>
        /// The default is written as 1d so the boxed default is a double, as the registration
        /// requires.
        /// </summary>
        public double TextWidth
        {
            get => (double)GetValue(TextWidthProperty);
            set => SetValue(TextWidthProperty, value);
        }

        /// <summary>
        /// 商品信息（产品名称、产品价格、折扣）排序方向
        /// </summary>
        public static readonly DependencyProperty TextOrientationProperty =
            DependencyProperty.Register("TextOrientation",
                typeof(Orientation),
                typeof(CustomButton),
                new PropertyMetadata(Orientation.Horizontal));

        public Orientation TextOrientation
        {
            get => (Orientation)GetValue(TextOrientationProperty);
            set => SetValue(TextOrientationProperty, value);
        }

        public CustomButton()
        {
            // Keeps a click from moving keyboard focus onto the button.
            Focusable = false;
            // Setting Background here creates a local value, which outranks style setters and
            // triggers for Background. A style therefore cannot replace this transparent brush
            // that way.
            Background = new SolidColorBrush(Colors.Transparent);
        }

        /// <summary>
        /// Plain auto-properties with defaults 40 and 28. TemplateBinding needs a dependency
        /// property, so a template must read these through a TemplatedParent binding, and later
        /// changes are not pushed to it.
        /// </summary>
        public int ImageWidth { get; set; } = 40;
        public int ImageHeight { get; set; } = 28;


        /// <summary>
        /// 图片的margin
        /// </summary>
        public static readonly DependencyProperty ImageMarginProperty =
                             DependencyProperty.RegisterAttached("ImageMargin",
                             typeof(Thickness),
                             typeof(CustomButton),
                             new FrameworkPropertyMetadata(default(Thickness),
                             FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Attached with the Inherits flag, so a margin set on a container flows down to
        /// descendants that have no value of their own. The default is a zero Thickness.
        /// </summary>
        public static void SetImageMargin(DependencyObject element, Thickness value)
        {
            element.SetValue(ImageMarginProperty, value);
        }
        /// <summary>
        /// Returns the inherited value when the element has none of its own, and a zero Thickness
        /// when no ancestor set one either.
        /// </summary>
        public static Thickness GetImageMargin(DependencyObject element)
        {
            return (Thickness)element.GetValue(ImageMarginProperty);
        }

        /// <summary>
        /// 正常前景
        /// </summary>
        public Brush NomalForground { get; set; }

        /// <summary>
        /// A plain CLR property, like NomalForground, TextMargin, NomalBackground and
        /// PressedBackground. None has a default, so the brushes start null and TextMargin starts
        /// as a zero Thickness.
        /// </summary>
        public Brush PressedForground { get; set; }



        /// <summary>
        /// 产品名称Margin
        /// </summary>
        public Thickness TextMargin { get; set; }

        /// <summary>
        /// 按钮的背景色
        /// </summary>
        public Brush NomalBackground { get; set; }

        /// <summary>
        /// 按钮点击后的背景
        /// </summary>
        public Brush PressedBackground { get; set; }

    }
}
