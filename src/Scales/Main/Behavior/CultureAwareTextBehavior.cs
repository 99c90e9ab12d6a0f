/*
 * Sizes and wraps an attached TextBlock according to the current localization culture.
 * AdjustTextProperties picks the font size from two dependency properties: SpecialFontSize when
 * LocalizationHelper.IsSpecialLanguage matches LocalizeDictionary's culture, and DefaultFontSize
 * otherwise. EnableWrapping chooses between Wrap and NoWrap. The adjustment runs when the behavior
 * attaches, again when the TextBlock raises Loaded, and whenever any of the three properties
 * changes while a TextBlock is attached.
 */
using System;
using System.Windows.Controls; 
using System.Windows;
using Microsoft.Xaml.Behaviors;
using Scales.Main.Common;
using WPFLocalizeExtension.Engine;

namespace Scales.Main.Behavior
{
    public class CultureAwareTextBehavior : Microsoft.Xaml.Behaviors.Behavior<TextBlock>
    {
 
        /// <summary>
        /// Default 20.0. This size is used for every culture that IsSpecialLanguage does not match;
        /// for example, "zh-CN" gives 20.
        /// </summary>
        public static readonly DependencyProperty DefaultFontSizeProperty =
            DependencyProperty.Register("DefaultFontSize", typeof(double), typeof(CultureAwareTextBehavior),
                new PropertyMetadata(20.0, OnTextPropertyChanged));

        public double DefaultFontSize
        {
            get { return (double)GetValue(DefaultFontSizeProperty); }
            set { SetValue(DefaultFontSizeProperty, value); }
        }


        /// <summary>
        /// Default 16.0. This size is used when the culture name starts with en, id or ms, so
        /// "en-US" gives 16.
        /// </summary>
        public static readonly DependencyProperty SpecialFontSizeProperty =
            DependencyProperty.Register("SpecialFontSize", typeof(double), typeof(CultureAwareTextBehavior),
                new PropertyMetadata(16.0, OnTextPropertyChanged));

        public double SpecialFontSize
        {
            get { return (double)GetValue(SpecialFontSizeProperty); }
            set { SetValue(SpecialFontSizeProperty, value); }
        }

        public static readonly DependencyProperty EnableWrappingProperty =
            DependencyProperty.Register("EnableWrapping", typeof(bool), typeof(CultureAwareTextBehavior),
                new PropertyMetadata(false, OnTextPropertyChanged));

        public bool EnableWrapping
        {
            get { return (bool)GetValue(EnableWrappingProperty); }
            set { SetValue(EnableWrappingProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Loaded runs the adjustment again, so the culture and property values are read once
            // more at load time and not only at attach.
            AssociatedObject.Loaded += OnTextBlockLoaded;
            AdjustTextProperties();
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject != null)
            {
                AssociatedObject.Loaded -= OnTextBlockLoaded;
            }
            base.OnDetaching();
        }

        private void OnTextBlockLoaded(object sender, RoutedEventArgs e)
        {
            AdjustTextProperties();
        }

        private void OnCultureChanged(object sender, EventArgs e)
        {
            AdjustTextProperties();
        }

        /// <summary>
        /// Values set before the behavior attaches find no AssociatedObject and are skipped here;
        /// OnAttached then applies them in one pass.
        /// </summary>
        private static void OnTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is CultureAwareTextBehavior behavior && behavior.AssociatedObject != null)
            {
                behavior.AdjustTextProperties();
            }
        }

        private void AdjustTextProperties()
        {
            if (AssociatedObject == null)
                return;

            // 根据语言设置文本属性 
            var sizetype = LocalizationHelper.IsSpecialLanguage(LocalizeDictionary.Instance.Culture);

            double currentSize = sizetype ? SpecialFontSize : DefaultFontSize;
            AssociatedObject.FontSize = currentSize;
            AssociatedObject.TextWrapping = EnableWrapping ? TextWrapping.Wrap : TextWrapping.NoWrap;
        }
    }
}
