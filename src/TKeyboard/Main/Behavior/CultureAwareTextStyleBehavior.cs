/*
 * Adjusts the font size of the element it is attached to according to the current localization
 * culture: cultures whose name starts with en, id or ms get SpecialFontSize, and all others get
 * DefaultFontSize. Text blocks and text boxes also get wrapping and a maximum width. Language
 * changes arrive through a binding from the behavior's own CurrentCulture property to the Culture
 * of LocalizeDictionary.Instance, and its change callback reapplies the styles. That binding is
 * created on attach, released when the element unloads, recreated on load and released again on
 * detach. Changing any of the four sizing properties reapplies the styles at once, and properties
 * that already carry a binding on the target are not overwritten.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Xaml.Behaviors;
using WPFLocalizeExtension.Engine;

namespace TKeyboard.Main.Behavior
{
    public class CultureAwareTextStyleBehavior : Behavior<FrameworkElement>
    {
        // 添加依赖属性
        public static readonly DependencyProperty DefaultFontSizeProperty =
            DependencyProperty.Register(nameof(DefaultFontSize), typeof(double),
                typeof(CultureAwareTextStyleBehavior), new PropertyMetadata(20.0, OnPropertyChanged));

        /// <summary>
        /// Font size used for the en, id and ms cultures; DefaultFontSize, 20 by default, covers
        /// every other culture.
        /// </summary>
        public static readonly DependencyProperty SpecialFontSizeProperty =
            DependencyProperty.Register(nameof(SpecialFontSize), typeof(double),
                typeof(CultureAwareTextStyleBehavior), new PropertyMetadata(16.0, OnPropertyChanged));

        public static readonly DependencyProperty EnableWrappingProperty =
            DependencyProperty.Register(nameof(EnableWrapping), typeof(bool),
                typeof(CultureAwareTextStyleBehavior), new PropertyMetadata(false, OnPropertyChanged));

        /// <summary>
        /// NaN, the default, means no width limit. Any positive value is written as MaxWidth on a
        /// TextBlock or TextBox and also turns wrapping on even when EnableWrapping is false; zero
        /// or negative values are ignored.
        /// </summary>
        public static readonly DependencyProperty TextContentMaxWidthProperty =
            DependencyProperty.Register(nameof(TextContentMaxWidth), typeof(double),
                typeof(CultureAwareTextStyleBehavior), new PropertyMetadata(double.NaN, OnPropertyChanged));

        /// <summary>
        /// Has no CLR wrapper and is never read by ApplyStyles; it exists only as the target of the
        /// culture binding, so that a culture change fires OnCultureChanged.
        /// </summary>
        public static readonly DependencyProperty CurrentCultureProperty =
            DependencyProperty.Register("CurrentCulture", typeof(CultureInfo),
                typeof(CultureAwareTextStyleBehavior), new PropertyMetadata(null, OnCultureChanged));

        private MultiBinding _cultureMultiBinding;
        /// <summary>
        /// Guards against creating the binding twice; it stays false if creation threw, which lets
        /// the Loaded handler try again.
        /// </summary>
        private bool _bindingsCreated;

        // 属性包装
        public double DefaultFontSize
        {
            get => (double)GetValue(DefaultFontSizeProperty);
            set => SetValue(DefaultFontSizeProperty, value);
        }

        public double SpecialFontSize
        {
            get => (double)GetValue(SpecialFontSizeProperty);
            set => SetValue(SpecialFontSizeProperty, value);
        }

        public bool EnableWrapping
        {
            get => (bool)GetValue(EnableWrappingProperty);
            set => SetValue(EnableWrappingProperty, value);
        }

        public double TextContentMaxWidth
        {
            get => (double)GetValue(TextContentMaxWidthProperty);
            set => SetValue(TextContentMaxWidthProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            // 在主线程上创建绑定
            CreateCultureBinding();

            // 立即应用当前样式
            ApplyStyles();

            // 监听元素加载事件
            AssociatedObject.Loaded += OnElementLoaded;
            AssociatedObject.Unloaded += OnElementUnloaded;
        }

        protected override void OnDetaching()
        {
            // Runs before base.OnDetaching so AssociatedObject is still set when the handlers are
            // removed.
            CleanupResources();
            base.OnDetaching();
        }

        private void CreateCultureBinding()
        {
            if (_bindingsCreated) return;

            // Any failure while building the binding is swallowed; the element then keeps the
            // styles from the last ApplyStyles call and does not react to culture changes until a
            // later Loaded retries.
            try
            {
                // A MultiBinding with a single child; its converter passes the bound value through
                // only when it is a CultureInfo.
                _cultureMultiBinding = new MultiBinding
                {
                    Converter = new CultureChangedConverter(this),
                    NotifyOnSourceUpdated = true
                };

                var binding = new Binding("Culture")
                {
                    Source = LocalizeDictionary.Instance,
                    Mode = BindingMode.OneWay
                };

                _cultureMultiBinding.Bindings.Add(binding);
                // Once set, every change of LocalizeDictionary.Instance.Culture that the binding
                // observes updates CurrentCulture and so runs ApplyStyles.
                BindingOperations.SetBinding(this, CurrentCultureProperty, _cultureMultiBinding);

                _bindingsCreated = true;

            }
            catch (Exception)
            {

            }
        }

        private void CleanupResources()
        {
            if (AssociatedObject != null)
            {
                AssociatedObject.Loaded -= OnElementLoaded;
                AssociatedObject.Unloaded -= OnElementUnloaded;
            }

            ReleaseCultureBinding();
        }

        private void ReleaseCultureBinding()
        {
            if (_bindingsCreated)
            {
                // Clearing the binding returns CurrentCulture to its null default, so
                // OnCultureChanged may run ApplyStyles one more time.
                BindingOperations.ClearBinding(this, CurrentCultureProperty);
                _cultureMultiBinding = null;
                _bindingsCreated = false;
            }
        }

        private void OnElementLoaded(object sender, RoutedEventArgs e)
        {
            if (!_bindingsCreated)
            {
                CreateCultureBinding();
            }
            ApplyStyles();
        }

        /// <summary>
        /// Removes the culture binding, so language changes no longer reach this element after it
        /// unloads. The Loaded handler stays so the binding is recreated when it loads again.
        /// </summary>
        private void OnElementUnloaded(object sender, RoutedEventArgs e)
        {
            ReleaseCultureBinding();
        }

        private static void OnCultureChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is CultureAwareTextStyleBehavior behavior)
            {
                behavior.ApplyStyles();
            }
        }

        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Values set before attach reach this callback with no AssociatedObject; they take
            // effect in the ApplyStyles call in OnAttached.
            if (d is CultureAwareTextStyleBehavior behavior && behavior.AssociatedObject != null)
            {
                behavior.ApplyStyles();
            }
        }

        private void ApplyStyles()
        {
            if (AssociatedObject == null) return;

            // Reads the static LocalizeDictionary.CurrentCulture rather than the bound
            // CurrentCulture value. For example, en-US gives SpecialFontSize (16 by default) and
            // zh-CN gives DefaultFontSize (20 by default).
            double fontSize = IsSpecialLanguage(LocalizeDictionary.CurrentCulture)
                ? SpecialFontSize
                : DefaultFontSize;

            // Example: EnableWrapping false with TextContentMaxWidth 300 gives true; with the
            // default NaN it gives false.
            bool shouldWrap = EnableWrapping ||
                             (!double.IsNaN(TextContentMaxWidth) && TextContentMaxWidth > 0);

            ApplyStylesToControl(AssociatedObject, fontSize, shouldWrap);
        }

        private void ApplyStylesToControl(FrameworkElement element, double fontSize, bool enableWrapping)
        {
            if (element == null) return;

            // Case order matters: Button and Label are content controls but match their own cases
            // first, so only other content controls reach the recursive case.
            switch (element)
            {
                case TextBlock textBlock:
                    ApplySafeProperty(textBlock, TextBlock.FontSizeProperty, fontSize);
                    // Wrapping is always written, so NoWrap replaces a locally set TextWrapping
                    // whenever shouldWrap is false and the property is not bound.
                    ApplySafeProperty(textBlock, TextBlock.TextWrappingProperty,
                        enableWrapping ? TextWrapping.Wrap : TextWrapping.NoWrap);
                    // MaxWidth is only ever set, never reset, so changing TextContentMaxWidth back
                    // to NaN leaves the last width in place.
                    if (!double.IsNaN(TextContentMaxWidth) && TextContentMaxWidth > 0)
                    {
                        ApplySafeProperty(textBlock, TextBlock.MaxWidthProperty, TextContentMaxWidth);
                    }
                    break;

                case TextBox textBox:
                    ApplySafeProperty(textBox, TextBox.FontSizeProperty, fontSize);
                    ApplySafeProperty(textBox, TextBox.TextWrappingProperty,
                        enableWrapping ? TextWrapping.Wrap : TextWrapping.NoWrap);
                    if (!double.IsNaN(TextContentMaxWidth) && TextContentMaxWidth > 0)
                    {
                        ApplySafeProperty(textBox, TextBox.MaxWidthProperty, TextContentMaxWidth);
                    }
                    break;

                // The remaining control types get only the font size; wrapping and width are not
                // applied to them.
                case RichTextBox richTextBox:
                    ApplySafeProperty(richTextBox, RichTextBox.FontSizeProperty, fontSize);
                    break;

                case PasswordBox passwordBox:
                    ApplySafeProperty(passwordBox, PasswordBox.FontSizeProperty, fontSize);
                    break;

                case ComboBox comboBox:
                    ApplySafeProperty(comboBox, ComboBox.FontSizeProperty, fontSize);
                    break;

                case Button button:
                    ApplySafeProperty(button, Button.FontSizeProperty, fontSize);
                    break;

                case Label label:
                    ApplySafeProperty(label, Label.FontSizeProperty, fontSize);
                    break;

                case ListBox listBox:
                    ApplySafeProperty(listBox, ListBox.FontSizeProperty, fontSize);
                    break;

                // A content control hosting another element passes the styles down to that child
                // instead of sizing itself; string or other non-element content falls through to
                // the default case.
                case ContentControl contentControl when contentControl.Content is FrameworkElement childElement:
                    ApplyStylesToControl(childElement, fontSize, enableWrapping);
                    break;

                default:
                    // Elements that no case covers but that have a public writable FontSize
                    // property are set through reflection, without the binding check that
                    // ApplySafeProperty makes. Elements without one are left unchanged, and any
                    // exception is swallowed.
                    try
                    {
                        var fontSizeProperty = element.GetType().GetProperty("FontSize");
                        if (fontSizeProperty != null && fontSizeProperty.CanWrite)
                        {
                            fontSizeProperty.SetValue(element, fontSize);
                        }
                    }
                    catch (Exception)
                    {

                    }
                    break;
            }
        }

        /// <summary>
        /// Writes a local value only when GetBindingExpression finds no binding on the property, so
        /// a data-bound value wins; a written local value takes precedence over style setters and
        /// triggers.
        /// </summary>
        private void ApplySafeProperty<T>(DependencyObject target, DependencyProperty property, T value)
        {
            if (BindingOperations.GetBindingExpression(target, property) == null)
            {
                target.SetValue(property, value);
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree for the first descendant of type T. It also checks
        /// the Content of each ContentPresenter directly before searching below it, and returns
        /// null when parent is null or nothing matches.
        /// </summary>
        private T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null) return null;

            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                if (child != null)
                {
                    if (child is T result)
                        return result;

                    if (child is ContentPresenter presenter)
                    {
                        var content = presenter.Content as T;
                        if (content != null) return content;

                        var childResult = FindVisualChild<T>(presenter);
                        if (childResult != null) return childResult;
                    }

                    var genericResult = FindVisualChild<T>(child);
                    if (genericResult != null) return genericResult;
                }
            }
            return null;
        }

        private static bool IsSpecialLanguage(CultureInfo culture)
        {
            // Matches by name prefix, ignoring case, so en, en-US and ms-MY all count, and a null
            // culture counts as not special.
            if (culture == null) return false;

            return culture.Name.StartsWith("en", StringComparison.OrdinalIgnoreCase) ||
                   culture.Name.StartsWith("id", StringComparison.OrdinalIgnoreCase) ||
                   culture.Name.StartsWith("ms", StringComparison.OrdinalIgnoreCase);
        }
    }


    /// <summary>
    /// Passes the first bound value through when it is a CultureInfo and returns null otherwise,
    /// including for an empty values array.
    /// </summary>
    public class CultureChangedConverter : IMultiValueConverter
    {
        private readonly CultureAwareTextStyleBehavior _behavior;

        public CultureChangedConverter(CultureAwareTextStyleBehavior behavior)
        {
            _behavior = behavior;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length > 0 && values[0] is CultureInfo cultureInfo)
            {
                return cultureInfo;
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
