/*
 * Keeps a FrameworkElement's text font size and wrapping in step with the localization culture. A
 * one-way MultiBinding ties the behavior's own CurrentCulture property to
 * LocalizeDictionary.Instance.Culture, and every change to it, or to one of the four style
 * properties, calls ApplyStyles. ApplyStyles picks SpecialFontSize for English, Indonesian and
 * Malay cultures and DefaultFontSize for all others, decides whether text wraps, and writes the
 * result to the element by its control type. The binding is created when the behavior attaches or
 * the element loads, and it is cleared when the element unloads or the behavior detaches. A
 * property that already holds a binding expression is never overwritten.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using WPFLocalizeExtension.Engine;
using System.Globalization;

namespace Shared.Language.Behaviors
{
    public class CultureAwareTextStyleBehavior : Behavior<FrameworkElement>
    {
        #region 依赖属性
        /// <summary>
        /// 默认字体大小
        /// </summary>
        public static readonly DependencyProperty DefaultFontSizeProperty =
            DependencyProperty.Register(
                nameof(DefaultFontSize),
                typeof(double),
                typeof(CultureAwareTextStyleBehavior),
                new PropertyMetadata(20.0, OnPropertyChanged));

        /// <summary>
        /// 特殊语言字体大小
        /// </summary>
        public static readonly DependencyProperty SpecialFontSizeProperty =
            DependencyProperty.Register(
                nameof(SpecialFontSize),
                typeof(double),
                typeof(CultureAwareTextStyleBehavior),
                new PropertyMetadata(16.0, OnPropertyChanged));

        /// <summary>
        /// 是否启用文本换行
        /// </summary>
        public static readonly DependencyProperty EnableWrappingProperty =
            DependencyProperty.Register(
                nameof(EnableWrapping),
                typeof(bool),
                typeof(CultureAwareTextStyleBehavior),
                new PropertyMetadata(false, OnPropertyChanged));

        /// <summary>
        /// 文本内容最大宽度
        /// </summary>
        public static readonly DependencyProperty TextContentMaxWidthProperty =
            DependencyProperty.Register(
                nameof(TextContentMaxWidth),
                typeof(double),
                typeof(CultureAwareTextStyleBehavior),
                new PropertyMetadata(double.NaN, OnPropertyChanged));

        /// <summary>
        /// 当前文化信息
        /// </summary>
        public static readonly DependencyProperty CurrentCultureProperty =
            DependencyProperty.Register(
                "CurrentCulture",
                typeof(CultureInfo),
                typeof(CultureAwareTextStyleBehavior),
                new PropertyMetadata(null, OnCultureChanged));
        #endregion

        #region 属性访问器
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

        /// <summary>
        /// NaN, the default, means no limit. A positive value caps the text control's MaxWidth and
        /// also turns wrapping on, even when EnableWrapping is false.
        /// </summary>
        public double TextContentMaxWidth
        {
            get => (double)GetValue(TextContentMaxWidthProperty);
            set => SetValue(TextContentMaxWidthProperty, value);
        }
        #endregion

        private MultiBinding? _cultureMultiBinding;
        /// <summary>
        /// Stops the culture binding from being created twice; ReleaseCultureBinding resets this
        /// flag together with _cultureMultiBinding.
        /// </summary>
        private bool _bindingsCreated;

        protected override void OnAttached()
        {
            base.OnAttached();

            // The binding is set up first so that CurrentCulture tracks later culture switches.
            // ApplyStyles still runs explicitly afterwards, because OnCultureChanged fires only
            // when the bound value differs from the current one, and it never fires if creating
            // the binding failed.
            CreateCultureBinding();
            ApplyStyles();

            // Pairing Loaded with Unloaded lets the binding follow the element as it leaves the
            // visual tree and comes back.
            AssociatedObject.Loaded += OnElementLoaded;
            AssociatedObject.Unloaded += OnElementUnloaded;
        }

        protected override void OnDetaching()
        {
            // Runs before the base call, while AssociatedObject is still set, so the Loaded and
            // Unloaded handlers can be removed.
            CleanupResources();
            base.OnDetaching();
        }

        private void CreateCultureBinding()
        {
            if (_bindingsCreated) return;

            // Any exception leaves _bindingsCreated false, so the next Loaded event tries again.
            // Meanwhile styles are applied only at attach, on load, or when a style property
            // changes.
            try
            {
                _cultureMultiBinding = new MultiBinding
                {
                    Converter = new CultureChangedConverter(this),
                    NotifyOnSourceUpdated = true
                };

                // Binds to the shared LocalizeDictionary singleton, so one culture switch reaches
                // every attached behavior whose binding is active.
                var cultureBinding = new Binding("Culture")
                {
                    Source = LocalizeDictionary.Instance,
                    Mode = BindingMode.OneWay
                };

                _cultureMultiBinding.Bindings.Add(cultureBinding);
                // The binding target is the behavior itself, which is why its CurrentCulture
                // change callback acts as the culture-switch notification.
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
                // Clearing the binding means the singleton no longer pushes culture changes to
                // this behavior while the element is out of the tree.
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

        private void OnElementUnloaded(object sender, RoutedEventArgs e)
        {
            // Only the binding is released here; Loaded creates it again when the element returns.
            ReleaseCultureBinding();
        }

        /// <summary>
        /// Does not check AssociatedObject here, because ApplyStyles returns early when no element
        /// is attached.
        /// </summary>
        private static void OnCultureChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is CultureAwareTextStyleBehavior behavior)
            {
                behavior.ApplyStyles();
            }
        }

        /// <summary>
        /// Changes made before the behavior is attached are skipped; OnAttached applies the current
        /// values once an element exists.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is CultureAwareTextStyleBehavior behavior && behavior.AssociatedObject != null)
            {
                behavior.ApplyStyles();
            }
        }

        private void ApplyStyles()
        {
            if (AssociatedObject == null) return;

            // Reads the culture straight from LocalizeDictionary.CurrentCulture, so the bound
            // CurrentCulture value only serves as a trigger. With the default sizes, "en-GB" gives
            // 16 and "zh-CN" gives 20.
            double fontSize = IsSpecialLanguage(LocalizeDictionary.CurrentCulture)
                ? SpecialFontSize
                : DefaultFontSize;

            // Example: EnableWrapping false with TextContentMaxWidth 200 gives Wrap;
            // EnableWrapping false with NaN gives NoWrap.
            bool shouldEnableWrapping = EnableWrapping ||
                                      (!double.IsNaN(TextContentMaxWidth) && TextContentMaxWidth > 0);

            ApplyStylesToControl(AssociatedObject, fontSize, shouldEnableWrapping);
        }

        /// <summary>
        /// TextBlock, TextBox and RichTextBox are tested before the general Control branch, because
        /// TextBox and RichTextBox derive from Control and would otherwise never reach their own
        /// branches. RichTextBox only gets the font size.
        /// </summary>
        private void ApplyStylesToControl(FrameworkElement? element, double fontSize, bool enableWrapping)
        {
            if (element == null) return;

            if (element is TextBlock tb)
            {
                ApplySafeProperty(tb, TextBlock.FontSizeProperty, fontSize);
                ApplySafeProperty(tb, TextBlock.TextWrappingProperty,
                    enableWrapping ? TextWrapping.Wrap : TextWrapping.NoWrap);

                // MaxWidth is only written when the limit is positive. Otherwise it is left at its
                // existing value and is not reset.
                if (!double.IsNaN(TextContentMaxWidth) && TextContentMaxWidth > 0)
                {
                    ApplySafeProperty(tb, FrameworkElement.MaxWidthProperty, TextContentMaxWidth);
                }
            }
            else if (element is TextBox tbx)
            {
                ApplySafeProperty(tbx, Control.FontSizeProperty, fontSize);
                ApplySafeProperty(tbx, TextBox.TextWrappingProperty,
                    enableWrapping ? TextWrapping.Wrap : TextWrapping.NoWrap);

                if (!double.IsNaN(TextContentMaxWidth) && TextContentMaxWidth > 0)
                {
                    ApplySafeProperty(tbx, FrameworkElement.MaxWidthProperty, TextContentMaxWidth);
                }
            }
            else if (element is RichTextBox rtb)
            {
                ApplySafeProperty(rtb, Control.FontSizeProperty, fontSize);
            }
            else if (element is Control control)
            {
                ApplySafeProperty(control, Control.FontSizeProperty, fontSize);

                // 查找并更新内部文本控件
                var textBlock = FindVisualChild<TextBlock>(control);
                // Only the first TextBlock found in the template is styled. The recursive call
                // also gives it the wrapping and MaxWidth settings that the outer Control branch
                // does not apply to itself.
                if (textBlock != null)
                {
                    ApplyStylesToControl(textBlock, fontSize, enableWrapping);
                }
            }
        }

        /// <summary>
        /// Skips any property that already has a binding expression, so values bound in XAML take
        /// precedence. Local or default values are overwritten on every ApplyStyles call.
        /// </summary>
        private void ApplySafeProperty<T>(
            DependencyObject target,
            DependencyProperty property,
            T value)
        {
            if (BindingOperations.GetBindingExpression(target, property) == null)
            {
                target.SetValue(property, value);
            }
        }

        /// <summary>
        /// Searches depth-first and returns the first match. At each child it checks the child
        /// itself, then a ContentPresenter's Content object when that is already a T, then the
        /// child's descendants.
        /// </summary>
        private T? FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null) return null;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child == null) continue;

                if (child is T result)
                    return result;

                if (child is ContentPresenter contentPresenter)
                {
                    if (contentPresenter.Content is T cpResult)
                        return cpResult;

                    var found = FindVisualChild<T>(contentPresenter);
                    if (found != null)
                        return found;
                }

                var foundInChild = FindVisualChild<T>(child);
                if (foundInChild != null)
                    return foundInChild;
            }

            return null;
        }

        /// <summary>
        /// Matches by prefix of the culture name, so "en", "en-US", "id-ID" and "ms-MY" all return
        /// true. The invariant culture, whose name is empty, returns false.
        /// </summary>
        private static bool IsSpecialLanguage(CultureInfo? culture)
        {
            if (culture == null)
                return false;

            return culture.Name.StartsWith("en", StringComparison.OrdinalIgnoreCase) ||
                   culture.Name.StartsWith("id", StringComparison.OrdinalIgnoreCase) ||
                   culture.Name.StartsWith("ms", StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Passes the culture through unchanged; its only role is to let the single Culture binding sit
    /// inside a MultiBinding.
    /// </summary>
    public class CultureChangedConverter : IMultiValueConverter
    {
        private readonly CultureAwareTextStyleBehavior _behavior;

        public CultureChangedConverter(CultureAwareTextStyleBehavior behavior)
        {
            _behavior = behavior;
        }

        public object? Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Any first value that is not a CultureInfo, such as an unset value, becomes null.
            if (values.Length > 0 && values[0] is CultureInfo cultureInfo)
            {
                return cultureInfo;
            }
            return null;
        }

        /// <summary>
        /// The binding is one-way, so converting back is never needed.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
