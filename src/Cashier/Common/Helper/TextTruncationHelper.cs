/*
 * Decides whether a text element's content is wider than its rendered width, so tooltips show only
 * when text is cut off. TextBlock and TextBox are measured by summing per-character advance widths
 * from a GlyphTypeface. Those typefaces are cached per Typeface in a static, thread-safe
 * dictionary. Other ContentControls get a coarser check that only tests whether content exists.
 * GetDisplayText provides the text to put in such a tooltip.
 */
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cashier.Common.Helper
{
    /// <summary>
    /// 检测文本是否因空间不足而被截断（省略号 "…"）
    /// 
    /// 工作原理：
    /// 1. 从WPF获取文本渲染属性（字体、大小、粗体/斜体等）
    /// 2. 通过Typeface → GlyphTypeface → AdvanceWidths计算文本宽度
    /// 3. 对比实际显示宽度与所需宽度来判断是否截断
    /// 
    /// 适用场景：
    /// - ListView/DataGrid行列标题的悬浮提示
    /// - 长文本UI组件的状态检测
    /// - 单元格级别的工具提示支持
    /// 
    /// 性能优化：
    /// - 内部使用ConcurrentDictionary缓存GlyphTypeface对象
    /// - 每个字体组合只创建一次，后续计算直接使用缓存
    /// </summary>
    public static class TextTruncationHelper
    {
        // 字体缓存，避免频繁创建
        private static readonly ConcurrentDictionary<Typeface, GlyphTypeface> _glyphCache = new();

        /// <summary>
        /// 判断文本是否被截断
        ///
        /// 适用场景：
        /// - ListView/GridView列标题悬浮提示
        /// - DataGrid单元格级悬浮提示
        /// - 长文本UI组件状态检测
        ///
        /// 算法流程：
        /// 1. 获取文本渲染属性（字体/大小/粗体等）和实际显示宽度
        /// 2. 通过WPF GlyphTypeface测量所需宽度
        /// 3. 所需宽度 > 实际宽度 = 建议提示展示，反之无需展示
        /// </summary>
        /// <param name="element">要检测的UI元素（支持TextBlock/TextBox/ContentControl等）</param>
        /// <returns>true表示被截断（悬浮提示应该显示），false表示未截断（无需显示提示）</returns>
        public static bool IsTextTrimmed(UIElement? element)
        {
            // A null element counts as not trimmed.
            if (element == null) return false;
            
            // 提取文本内容
            string? text = null;
            double fontSize = 0;
            Typeface? typeface = null;
            double displayWidth = 0;

            if (element is TextBlock textBlock)
            {
                // A TextBlock whose TextTrimming is None never reports trimming, whatever its
                // width.
                if (string.IsNullOrEmpty(textBlock.Text) ||
                    textBlock.TextTrimming == TextTrimming.None)
                    return false;

                text = textBlock.Text;
                fontSize = textBlock.FontSize;
                typeface = new Typeface(
                    textBlock.FontFamily,
                    textBlock.FontStyle,
                    textBlock.FontWeight,
                    textBlock.FontStretch);
                // ActualWidth is zero before layout, which the width check below turns into false.
                displayWidth = textBlock.ActualWidth;
            }
            else if (element is TextBox textBox)
            {
                // TextBox has no TextTrimming check; only empty text returns early.
                if (string.IsNullOrEmpty(textBox.Text))
                    return false;

                text = textBox.Text;
                fontSize = textBox.FontSize;
                typeface = new Typeface(
                    textBox.FontFamily,
                    textBox.FontStyle,
                    textBox.FontWeight,
                    textBox.FontStretch);
                // TextBox ActualWidth includes its border and padding, so the text is compared
                // against the whole control width.
                displayWidth = textBox.ActualWidth;
            }
            else
            {
                // 其他控件类型的fallback检测
                return FallbackCheck(element);
            }

            // 如果控件宽度为0，无法判断
            if (displayWidth <= 0)
                return false;

            // 从缓存获取或创建GlyphTypeface
            if (!_glyphCache.TryGetValue(typeface, out GlyphTypeface? glyphTypeface))
            {
                // A new Typeface is built on every call, so cache reuse depends on Typeface
                // equality over family, style, weight and stretch. A typeface with no
                // GlyphTypeface cannot be measured and reports false. If two threads race, TryAdd
                // keeps one entry and the other instance is used only once.
                if (!typeface.TryGetGlyphTypeface(out glyphTypeface))
                    return false;

                // 加入缓存
                _glyphCache.TryAdd(typeface, glyphTypeface);
            }

            // 测量文本的完整宽度
            double textWidth = 0;
            // Iterates UTF-16 code units, so a character outside the basic plane is looked up as
            // two surrogate halves.
            foreach (char c in text)
            {
                // Characters missing from the font's map add nothing to the width, and no kerning
                // or letter spacing is applied.
                if (glyphTypeface.CharacterToGlyphMap.TryGetValue((int)c, out ushort glyphIndex))
                {
                    // Advance widths are in em units, so multiplying by the font size gives
                    // device-independent units. Example: ten glyphs of 0.5 em at size 14 measure
                    // 70, which counts as trimmed against an ActualWidth of 60.
                    textWidth += glyphTypeface.AdvanceWidths[glyphIndex] * fontSize;
                }
            }

            // 如果文本宽度超过显示宽度，则判定为trimmed
            // - 显示宽度 < 文本宽度 → 提示显示（IsTrimmed = True）
            // - 显示宽度 ≥ 文本宽度 → 提示隐藏（IsTrimmed = False）
            return textWidth > displayWidth;
        }

        /// <summary>
        /// 对其他控件类型的fallback检测
        /// </summary>
        private static bool FallbackCheck(UIElement element)
        {
            if (element is ContentControl contentControl)
            {
                // Nothing is measured here: any non-null content counts as trimmed, so the tooltip
                // shows for every such control that has content.
                return contentControl.Content != null;
            }
            // Elements that are neither text nor content controls never report trimming.
            return false;
        }

        /// <summary>
        /// 获取UI元素的显示文本
        /// TextBlock.Text、TextBox.Text 或 ContentControl.Content
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static string? GetDisplayText(UIElement element)
        {
            if (element is TextBlock textBlock)
                return textBlock.Text;
            
            if (element is TextBox textBox)
                return textBox.Text;
            
            // Label is a ContentControl, so the next branch would give the same result; null
            // content becomes an empty string in both.
            if (element is Label label)
                return label.Content?.ToString() ?? "";
            
            if (element is ContentControl contentControl)
                return contentControl.Content?.ToString() ?? "";
            
            // Null marks an element type with no readable text, as opposed to empty text.
            return null;
        }
    }
}
