/*
 * Makes a Button subclass that carries the display data for a cashier tile: a normal image, a
 * product name, a price, a unit and a currency sign, counts, statistic text, a shortcut key,
 * coupon icons and layout sizes. Most values are dependency properties registered against
 * CustomButton, so a style, a template or a binding can read and set them and is told when they
 * change. The rest are plain auto-properties: they hold a value but raise no change notice and
 * cannot be binding targets. The constructor makes each instance non-focusable and transparent. An
 * inherited attached ImageMargin lets a margin set on any ancestor flow down to the elements
 * beneath it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// /常规按钮，主推商品按钮，次要功能按钮
    /// </summary>
    public class CustomButton : Button
    {
        //正常情况下的显示图片
        public static readonly DependencyProperty NomalImageSourceProperty = DependencyProperty.Register("NomalImageSource", typeof(ImageSource), typeof(CustomButton), new PropertyMetadata(null));

        //正常情况下的显示图片
        public ImageSource NomalImageSource
        {
            get { return (ImageSource)GetValue(NomalImageSourceProperty); }
            set { SetValue(NomalImageSourceProperty, value); }
        }
      

        //选择情况下的显示图片
        public ImageSource SelectedImageSource
        {
            // A plain auto-property, unlike NomalImageSource. A binding cannot target it, and a
            // template bound to it sees only the value present when the binding first reads it.
            get;
            set;
        }

        public int Count
        {
            get { return (int)GetValue(CountProperty); }
            set { SetValue(CountProperty, value); }
        }
        /// <summary>
        /// The default 0 is boxed as an int. A metadata default must match the registered type
        /// exactly, or Register throws when the class is first used.
        /// </summary>
        public static readonly DependencyProperty CountProperty = DependencyProperty.Register("Count", typeof(int), typeof(CustomButton), new PropertyMetadata(0));


        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        /// <summary>
        /// Registered with no metadata, so the default is a CornerRadius of zero on all four
        /// corners.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(CustomButton));

        /// <summary>
        /// Both values are set as local values, which outrank style setters and triggers in WPF
        /// precedence. A style that sets Background or Focusable on this button therefore has no
        /// effect unless the local value is cleared or overwritten. Because the button is not
        /// focusable, a click does not pull keyboard focus from the element that holds it.
        /// </summary>
        public CustomButton()
        {
            this.Focusable = false;
            Background = new SolidColorBrush(Colors.Transparent);
        }

        public string ProductName
        {
            get { return (string)GetValue(ProductNameProperty); }
            set { SetValue(ProductNameProperty, value); }
        }
        public static readonly DependencyProperty ProductNameProperty = DependencyProperty.Register("ProductName", typeof(string), typeof(CustomButton), new PropertyMetadata(""));


        public decimal ProductPrice
        {
            get { return (decimal)GetValue(ProductPriceProperty); }
            set { SetValue(ProductPriceProperty, value); }
        }
        /// <summary>
        /// The default is decimal.Zero rather than 0, because an int default would not match the
        /// decimal property type and registration would throw.
        /// </summary>
        public static readonly DependencyProperty ProductPriceProperty = DependencyProperty.Register("ProductPrice", typeof(decimal), typeof(CustomButton), new PropertyMetadata(decimal.Zero));


        public string MoneySign
        {
            get { return (string)GetValue(MoneySignProperty); }
            set { SetValue(MoneySignProperty, value); }
        }
        /// <summary>
        /// Defaults to the yuan sign. ProductPrice stays a number, and the sign is a separate value
        /// used only for display.
        /// </summary>
        public static readonly DependencyProperty MoneySignProperty = DependencyProperty.Register("MoneySign", typeof(string), typeof(CustomButton), new PropertyMetadata("￥"));

        public string ProductUnit
        {
            get { return (string)GetValue(ProductUnitProperty); }
            set { SetValue(ProductUnitProperty, value); }
        }
        /// <summary>
        /// The default unit string 千克 applies to any button that does not set ProductUnit.
        /// </summary>
        public static readonly DependencyProperty ProductUnitProperty = DependencyProperty.Register("ProductUnit", typeof(string), typeof(CustomButton), new PropertyMetadata("千克"));


        public string ProductDisCountInfo
        {
            get { return (string)GetValue(ProductDisCountInfoProperty); }
            set { SetValue(ProductDisCountInfoProperty, value); }
        }
        public static readonly DependencyProperty ProductDisCountInfoProperty = DependencyProperty.Register("ProductDisCountInfo", typeof(string), typeof(CustomButton), new PropertyMetadata(""));

        public Visibility TipVisibility
        {
            get { return (Visibility)GetValue(TipVisibilityProperty); }
            set { SetValue(TipVisibilityProperty, value); }
        }
        /// <summary>
        /// Collapsed by default, so the tip appears only where a caller or a style sets it to
        /// Visible.
        /// </summary>
        public static readonly DependencyProperty TipVisibilityProperty = DependencyProperty.Register("TipVisibility", typeof(Visibility), typeof(CustomButton), new PropertyMetadata(Visibility.Collapsed));

        public Brush CustomBorderBrush
        {
            get { return (Brush)GetValue(CustomBorderBrushProperty); }
            set { SetValue(CustomBorderBrushProperty, value); }
        }
        public static readonly DependencyProperty CustomBorderBrushProperty = DependencyProperty.Register("CustomBorderBrush", typeof(Brush), typeof(CustomButton), new PropertyMetadata(null));

        /// <summary>
        /// Plain properties with initial values 40 and 28. Changing them after a template has read
        /// them raises no notice, so the new value is not picked up.
        /// </summary>
        public int ImageWidth { get; set; } = 40;

        public int ImageHeight { get; set; } = 28;

        public Brush BorderBackground { get; set; }

        /// <summary>
        /// Held as a string rather than a number, so whatever text the caller formats is shown as
        /// is. The default is empty.
        /// </summary>
        public string StatisCount
        {
            get { return (string)GetValue(StatisCountProperty); }
            set { SetValue(StatisCountProperty, value); }
        }
        public static readonly DependencyProperty StatisCountProperty = DependencyProperty.Register("StatisCount", typeof(string), typeof(CustomButton), new PropertyMetadata(""));


        public string StatisComent
        {
            get { return (string)GetValue(StatisComentProperty); }
            set { SetValue(StatisComentProperty, value); }
        }
        public static readonly DependencyProperty StatisComentProperty = DependencyProperty.Register("StatisComent", typeof(string), typeof(CustomButton), new PropertyMetadata(""));

        //快捷键值
        public string ShortcutKey
        {
            get { return (string)GetValue(ShortcutKeyProperty); }
            set { SetValue(ShortcutKeyProperty, value); }
        }
        public static readonly DependencyProperty ShortcutKeyProperty = DependencyProperty.Register("ShortcutKey", typeof(string), typeof(CustomButton), new PropertyMetadata(""));

        public int ShortcutFontSize
        {
            get { return (int)GetValue(ShortcutFontSizeProperty); }
            set { SetValue(ShortcutFontSizeProperty, value); }
        }
        /// <summary>
        /// The default 14 is an int literal, which matches the int registration.
        /// </summary>
        public static readonly DependencyProperty ShortcutFontSizeProperty = DependencyProperty.Register("ShortcutFontSize", typeof(int), typeof(CustomButton), new PropertyMetadata(14));


        public double TextWidth
        {
            get { return (double)GetValue(TextWidthProperty); }
            set { SetValue(TextWidthProperty, value); }
        }
        /// <summary>
        /// The default must be written as the double 1.0. A plain 1 would be boxed as an int and
        /// rejected at registration.
        /// </summary>
        public static readonly DependencyProperty TextWidthProperty = DependencyProperty.Register("TextWidth", typeof(double), typeof(CustomButton), new PropertyMetadata(1.0));

        public Orientation TextOrientation
        {
            get { return (Orientation)GetValue(TextOrientationProperty); }
            set { SetValue(TextOrientationProperty, value); }
        }
        public static readonly DependencyProperty TextOrientationProperty = DependencyProperty.Register("TextOrientation", typeof(Orientation), typeof(CustomButton), new PropertyMetadata(Orientation.Horizontal));


        //优惠券图标集合
        public System.Collections.ObjectModel.ObservableCollection<ImageSource> CouponIconSources
        {
            get { return (System.Collections.ObjectModel.ObservableCollection<ImageSource>)GetValue(CouponIconSourcesProperty); }
            set { SetValue(CouponIconSourcesProperty, value); }
        }
        /// <summary>
        /// The default is null rather than a new collection, because a reference default in
        /// metadata would be one object shared by every CustomButton. A caller must assign its own
        /// collection before adding icons.
        /// </summary>
        public static readonly DependencyProperty CouponIconSourcesProperty = DependencyProperty.Register("CouponIconSources", typeof(System.Collections.ObjectModel.ObservableCollection<ImageSource>), typeof(CustomButton), new PropertyMetadata(null));



        //获取或设置一个 System.Windows.Thickness 值，该值表示子元素之间的距离。
        // Set/Get static DependencyProperty
        public static readonly DependencyProperty ImageMarginProperty = DependencyProperty.RegisterAttached("ImageMargin", typeof(Thickness), typeof(CustomButton), new FrameworkPropertyMetadata(new Thickness(), FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// This static accessor pair lets XAML set CustomButton.ImageMargin on any element. Because
        /// the metadata has Inherits, the value propagates to descendants in the element tree
        /// unless a descendant sets its own. The default is a zero Thickness.
        /// </summary>
        public static void SetImageMargin(DependencyObject element, Thickness value)
        {
            element.SetValue(ImageMarginProperty, value);
        }

        public static Thickness GetImageMargin(DependencyObject element)
        {
            return (Thickness)element.GetValue(ImageMarginProperty);
        }

        /// <summary>
        /// //正常情况下的前景色
        /// </summary>
        public Brush NomalForground { get; set; }

        /// <summary>
        /// //按下情况下的前景色
        /// </summary>
        public Brush PressedForground { get; set; }

        /// <summary>
        /// 文字与图片的间距
        /// </summary>
        public Thickness TextMargin { get; set; }

        /// <summary>
        /// //正常情况下的背景色
        /// </summary>
        public Brush NomalBackground { get; set; }

        /// <summary>
        /// //按下情况下的背景色
        /// </summary>
        public Brush PressedBackground { get; set; }

    }
}
