/*
 * Sets font size, and optionally wrapping and a maximum width, on the attached element so its text
 * scales with the UI language without changing layout code. A MultiBinding ties the private
 * CurrentCulture property to LocalizeDictionary.Instance.Culture. Each change of that culture, or
 * of any of the four style properties, calls ApplyStyles, which picks a size from the current
 * culture and pushes it onto the element. The binding is created on attach, released on Unloaded
 * and recreated on Loaded, and _bindingsCreated prevents a second creation. Properties that
 * already carry a binding are left alone, and for general controls the first TextBlock in the
 * visual tree is styled as well.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using WPFLocalizeExtension.Engine;

namespace Product.Controls.Behavior
{
    /// <summary>
    /// 多语言文本字体大小样式行为
    /// 在不修改现有布局的情况下动态调整不同语言下所有文本控件的字体大小
    /// </summary>
    public class CultureAwareTextStyleBehavior : Microsoft.Xaml.Behaviors.Behavior<FrameworkElement>
    {
        #region 依赖属性

        /// <summary>
        /// 默认语言的字体大小（避免与WPF的BaseFontSize冲突）
        /// </summary>
        public double DefaultFontSize
        {
            get => (double)GetValue(DefaultFontSizeProperty);
            set => SetValue(DefaultFontSizeProperty, value);
        }
        /// <summary>
        /// Default is 20. Like the other three style properties, a change reapplies styles at once,
        /// but only while the behavior is attached.
        /// </summary>
        public static readonly DependencyProperty DefaultFontSizeProperty =
            DependencyProperty.Register("DefaultFontSize", typeof(double), typeof(CultureAwareTextStyleBehavior),
                new PropertyMetadata(20.0, OnPropertyChanged));

        /// <summary>
        /// 特殊语言（英文、印尼文、马来文等）的字体大小
        /// </summary>
        public double SpecialFontSize
        {
            get => (double)GetValue(SpecialFontSizeProperty);
            set => SetValue(SpecialFontSizeProperty, value);
        }
        /// <summary>
        /// Default is 16. It is used when the current culture name begins with en, id or ms (see
        /// IsSpecialLanguage).
        /// </summary>
        public static readonly DependencyProperty SpecialFontSizeProperty =
            DependencyProperty.Register("SpecialFontSize", typeof(double), typeof(CultureAwareTextStyleBehavior),
                new PropertyMetadata(16.0, OnPropertyChanged));

        /// <summary>
        /// 是否启用文本换行
        /// 注意：换行可能会改变布局，建议谨慎使用
        /// </summary>
        public bool EnableWrapping
        {
            get => (bool)GetValue(EnableWrappingProperty);
            set => SetValue(EnableWrappingProperty, value);
        }
        /// <summary>
        /// When this is false, wrapping can still be turned on by a positive TextContentMaxWidth;
        /// see ApplyStyles.
        /// </summary>
        public static readonly DependencyProperty EnableWrappingProperty =
            DependencyProperty.Register("EnableWrapping", typeof(bool), typeof(CultureAwareTextStyleBehavior),
                new PropertyMetadata(false, OnPropertyChanged));

        /// <summary>
        /// 文本内容最大宽度
        /// 当EnableWrapping为true时，控制文本换行的最大宽度
        /// </summary>
        public double TextContentMaxWidth
        {
            get => (double)GetValue(TextContentMaxWidthProperty);
            set => SetValue(TextContentMaxWidthProperty, value);
        }
        /// <summary>
        /// The NaN default means no limit. Only values above zero are applied as MaxWidth, and such
        /// a value also forces wrapping on.
        /// </summary>
        public static readonly DependencyProperty TextContentMaxWidthProperty =
            DependencyProperty.Register("TextContentMaxWidth", typeof(double), typeof(CultureAwareTextStyleBehavior),
                new PropertyMetadata(double.NaN, OnPropertyChanged));

        /// <summary>
        /// 当前选中的语言
        /// 用于触发样式重新计算
        /// </summary>
        public static readonly DependencyProperty CurrentCultureProperty =
            DependencyProperty.Register("CurrentCulture", typeof(CultureInfo), typeof(CultureAwareTextStyleBehavior),
                new PropertyMetadata(null, OnCultureChanged));

        #endregion

        #region 私有字段

        /// <summary>
        /// Holds the binding only between CreateCultureBinding and ReleaseCultureBinding; it is set
        /// back to null on release.
        /// </summary>
        private MultiBinding _cultureMultiBinding;
        /// <summary>
        /// Guards against creating the culture binding twice. It stays false if creation throws, so
        /// the next Loaded tries again.
        /// </summary>
        private bool _bindingsCreated = false;

        #endregion

        #region 行为重写方法

        /// <summary>
        /// 属性附加时调用
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            // Styles are applied right away so the element has its size before the first layout;
            // the Loaded handler applies them again later.
            CreateCultureBinding();
            ApplyStyles();

            // 监听元素加载完成
            AssociatedObject.Loaded += OnElementLoaded;
            // Loaded restores what Unloaded releases, so an element moved in and out of the tree
            // keeps following language changes while it is shown.
            AssociatedObject.Unloaded += OnElementUnloaded;
        }

        /// <summary>
        /// 属性分离时调用
        /// </summary>
        protected override void OnDetaching()
        {
            // Runs before base.OnDetaching, while AssociatedObject is still set, so the Loaded and
            // Unloaded handlers can still be removed from it.
            CleanupResources();
            base.OnDetaching();
        }

        #endregion

        #region 私有方法 - 事件处理

        /// <summary>
        /// 创建语言变化的MultiBinding - 修复native code exception
        /// </summary>
        private void CreateCultureBinding()
        {
            // Repeated calls from OnAttached and OnElementLoaded do nothing while a binding is
            // active.
            if (_bindingsCreated) return;

            try
            {
                // 创建多重绑定
                _cultureMultiBinding = new MultiBinding
                {
                    Converter = new CultureChangedConverter(this),
                    NotifyOnSourceUpdated = true
                };

                // 添加对WPFLocalize Culture的绑定
                Binding cultureBinding = new Binding("Culture")
                {
                    Source = LocalizeDictionary.Instance,
                    Mode = BindingMode.OneWay
                };
                // This single child binding reads LocalizeDictionary.Instance.Culture. The
                // converter passes that value through to CurrentCulture, whose change callback
                // triggers ApplyStyles.
                _cultureMultiBinding.Bindings.Add(cultureBinding);

                // 绑定到DependencyProperty
                BindingOperations.SetBinding(this, CurrentCultureProperty, _cultureMultiBinding);
                // Set only after SetBinding returns, so a failure anywhere above leaves the flag
                // false.
                _bindingsCreated = true;
            }
            catch (Exception)
            {
                // 静默处理异常，避免native code exception
            }
        }

        /// <summary>
        /// 清理资源
        /// </summary>
        private void CleanupResources()
        {
            // AssociatedObject can already be null here; in that case only the binding is
            // released.
            if (AssociatedObject != null)
            {
                AssociatedObject.Loaded -= OnElementLoaded;
                AssociatedObject.Unloaded -= OnElementUnloaded;
            }

            // 清理绑定
            ReleaseCultureBinding();
        }

        private void ReleaseCultureBinding()
        {
            if (_bindingsCreated)
            {
                // From here on, culture changes no longer reach the behavior until
                // CreateCultureBinding runs again.
                BindingOperations.ClearBinding(this, CurrentCultureProperty);
                _cultureMultiBinding = null;
                _bindingsCreated = false;
            }
        }

        /// <summary>
        /// 元素加载完成
        /// </summary>
        private void OnElementLoaded(object sender, RoutedEventArgs e)
        {
            if (!_bindingsCreated)
            {
                CreateCultureBinding();
            }
            // Reapplying on every Loaded picks up any culture change made while the element was
            // unloaded. For templated controls it also reaches template TextBlocks that may not
            // have existed at attach time.
            ApplyStyles();
        }

        /// <summary>
        /// 元素卸载
        /// </summary>
        private void OnElementUnloaded(object sender, RoutedEventArgs e)
        {
            // Only the binding is released here; Loaded creates it again when the element returns.
            ReleaseCultureBinding();
        }

        /// <summary>
        /// 语言改变时
        /// </summary>
        private static void OnCultureChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Reacts to any change of the bound culture, including a change to null. The new value
            // itself is not read, because ApplyStyles queries LocalizeDictionary.CurrentCulture
            // directly.
            if (d is CultureAwareTextStyleBehavior behavior)
            {
                behavior.ApplyStyles();
            }
        }

        /// <summary>
        /// 样式属性改变时（字体大小、换行等）
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The AssociatedObject check skips values set in XAML before the behavior is attached;
            // OnAttached applies them later.
            if (d is CultureAwareTextStyleBehavior behavior && behavior.AssociatedObject != null)
            {
                behavior.ApplyStyles();
            }
        }

        #endregion

        #region 私有方法 - 样式应用

        /// <summary>
        /// 应用样式到关联的对象
        /// </summary>
        private void ApplyStyles()
        {
            if (AssociatedObject == null) return;

            // Example: with default sizes, culture en-US gives 16 and zh-CN gives 20. A null
            // culture counts as not special and gets DefaultFontSize.
            double fontSize = IsSpecialLanguage(LocalizeDictionary.CurrentCulture) ? SpecialFontSize : DefaultFontSize;

            // 判断是否应该启用换行
            // EnableWrapping为true 或者 设置了最大宽度时启用换行
            bool shouldEnableWrapping = EnableWrapping || (!double.IsNaN(TextContentMaxWidth) && TextContentMaxWidth > 0);

            // 应用字体大小和换行设置
            ApplyStylesToControl(AssociatedObject, fontSize, shouldEnableWrapping);
        }

        /// <summary>
        /// 应用样式到控件 - 修复DateTimePicker样式设置问题
        /// </summary>
        private void ApplyStylesToControl(FrameworkElement element, double fontSize, bool enableWrapping)
        {
            // Branch order matters: TextBox and RichTextBox derive from Control and would
            // otherwise fall into the generic branch. TextBlock is not a Control, so it needs its
            // own branch.
            if (element == null) return;

            // 处理TextBlock - 最高优先级，直接应用
            if (element is TextBlock textBlock)
            {
                ApplySafeProperty(textBlock, TextBlock.FontSizeProperty, fontSize);
                // NoWrap is written explicitly when wrapping is off, replacing any unbound
                // wrapping value the element had.
                ApplySafeProperty(textBlock, TextBlock.TextWrappingProperty, enableWrapping ? TextWrapping.Wrap : TextWrapping.NoWrap);

                // 设置最大宽度以控制换行
                if (!double.IsNaN(TextContentMaxWidth) && TextContentMaxWidth > 0)
                {
                    // Without a positive maximum, the element's existing MaxWidth is kept, not
                    // reset.
                    ApplySafeProperty(textBlock, TextBlock.MaxWidthProperty, TextContentMaxWidth);
                }
            }
            // 处理TextBox - 设置字体大小和换行
            else if (element is TextBox textBox)
            {
                ApplySafeProperty(textBox, TextBox.FontSizeProperty, fontSize);
                ApplySafeProperty(textBox, TextBox.TextWrappingProperty, enableWrapping ? TextWrapping.Wrap : TextWrapping.NoWrap);

                // 设置最大宽度以控制换行
                if (!double.IsNaN(TextContentMaxWidth) && TextContentMaxWidth > 0)
                {
                    ApplySafeProperty(textBox, TextBox.MaxWidthProperty, TextContentMaxWidth);
                }
            }
            // 处理RichTextBox
            else if (element is RichTextBox richTextBox)
            {
                // Only the font size is set here; wrapping and MaxWidth are not applied to
                // RichTextBox.
                ApplySafeProperty(richTextBox, RichTextBox.FontSizeProperty, fontSize);
            }
            // 处理其他Control（如DateTimePicker）- 同时处理模板中的第一个TextBlock
            else if (element is Control control)
            {
                ApplySafeProperty(control, Control.FontSizeProperty, fontSize);

                // Only the first TextBlock found depth-first is styled. It is absent until the
                // template has been applied, which is one reason Loaded reapplies styles.
                var templateTextBlock = FindVisualChild<TextBlock>(control);
                if (templateTextBlock != null)
                {
                    // Recursing through ApplyStylesToControl gives that TextBlock the same
                    // wrapping and MaxWidth rules as a directly attached TextBlock.
                    ApplyStylesToControl(templateTextBlock, fontSize, enableWrapping);
                }
            }
        }

        /// <summary>
        /// 安全地应用属性值，避免与现有绑定冲突
        /// </summary>
        private void ApplySafeProperty<T>(DependencyObject target, DependencyProperty property, T value)
        {
            // A property already driven by a Binding is skipped, so the bound value wins and the
            // computed value is dropped for that property. Otherwise the value becomes a local
            // value, which outranks style setters and inherited values.
            var bindingExpression = BindingOperations.GetBindingExpression(target, property);

            // 如果没有绑定，则设置值
            if (bindingExpression == null)
            {
                // 直接设置值，让WPF自动判断优先级
                // WPF依赖属性系统会自动处理样式、本地值、默认值的优先级
                target.SetValue(property, value);
            }
        }

        /// <summary>
        /// 递归查找可视化子元素
        /// </summary>
        private T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null) return null;

            // Depth-first search in child order. The first match anywhere in the subtree is
            // returned, and null is returned when there is none.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                // A ContentPresenter's Content is checked before its visual children, so a
                // TextBlock placed as Content is found even if the presenter has not generated
                // visuals for it.
                if (child != null)
                {
                    // 直接类型匹配
                    if (child is T directMatch)
                        return directMatch;

                    // ContentPresenter需要特殊处理
                    if (child is ContentPresenter contentPresenter)
                    {
                        // 检查ContentPresenter的Content
                        if (contentPresenter.Content is T contentMatch)
                            return contentMatch;

                        // 递归搜索ContentPresenter内部
                        var contentChild = FindVisualChild<T>(contentPresenter);
                        if (contentChild != null)
                            return contentChild;
                    }

                    // 继续搜索子元素
                    var foundChild = FindVisualChild<T>(child);
                    if (foundChild != null)
                        return foundChild;
                }
            }
            return null;
        }

        #endregion

        #region 辅助方法

        /// <summary>
        /// 判断是否为特殊语言（英文、印尼文、马来文）
        /// </summary>
        private static bool IsSpecialLanguage(CultureInfo culture)
        {
            if (culture == null) return false;

            // Case-insensitive prefix match on the culture name: en, en-US, id-ID and ms-MY all
            // match, as does any other name starting with those letters. The invariant culture,
            // whose name is empty, does not match.
            return culture.Name.StartsWith("en", StringComparison.OrdinalIgnoreCase) ||
                   culture.Name.StartsWith("id", StringComparison.OrdinalIgnoreCase) ||
                   culture.Name.StartsWith("ms", StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }

    /// <summary>
    /// 语言变化转换器（用于MultiBinding）
    /// </summary>
    public class CultureChangedConverter : System.Windows.Data.IMultiValueConverter
    {
        private readonly CultureAwareTextStyleBehavior _behavior;

        public CultureChangedConverter(CultureAwareTextStyleBehavior behavior)
        {
            _behavior = behavior;
        }

        /// <summary>
        /// The MultiBinding has one child, so values[0] is the culture from LocalizeDictionary.
        /// Anything that is not a CultureInfo, such as an unset value before the source resolves,
        /// becomes null.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // 返回第一个值作为CurrentCulture
            return values.Length > 0 && values[0] is CultureInfo ? values[0] as CultureInfo : null;
        }

        /// <summary>
        /// The culture binding is one-way, so converting back is never requested.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
