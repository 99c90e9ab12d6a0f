/*
 * A Grid whose row and column definitions are rebuilt from properties: RowCount and ColumnCount
 * give how many, and RowHeights and ColumnWidths give comma-separated sizes reused in a cycle.
 * LayoutDefinition packs all four into one string; parsing it sets those properties and then
 * rebuilds. Any change to the four properties also rebuilds through OnDimensionChanged, with
 * _isUpdating guarding against nested rebuilds. Existing definitions are always cleared first, so
 * definitions added elsewhere do not survive a rebuild.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TKeyboard.Main.Control
{
    /// <summary>
    /// 自定义的DynamicGrid类，实现了动态的行和列定义
    /// </summary>
    public class DynamicGrid : Grid
    {
        // 新的字符串定义
        public string LayoutDefinition
        {
            get { return (string)GetValue(LayoutDefinitionProperty); }
            set { SetValue(LayoutDefinitionProperty, value); }
        }

        /// <summary>
        /// The defaults here, "Rows:1;Cols:1" and "*", do not raise the change callbacks, so a grid
        /// with no property set has no definitions of its own until one is assigned.
        /// </summary>
        public static readonly DependencyProperty LayoutDefinitionProperty =
            DependencyProperty.Register("LayoutDefinition", typeof(string), typeof(DynamicGrid),
                new PropertyMetadata("Rows:1;Cols:1", OnLayoutDefinitionChanged));

        private static void OnLayoutDefinitionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DynamicGrid grid && e.NewValue is string definition)
            {
                grid.ParseLayoutDefinition(definition);
            }
        }

        private void ParseLayoutDefinition(string definition)
        {
            // For example, "Rows:2; Cols:3;ColWidths:Auto,*" sets RowCount to 2, ColumnCount to 3
            // and ColumnWidths to "Auto,*". Keys are trimmed and matched case-insensitively. Parts
            // without exactly one colon and unknown keys are skipped, and keys not given keep
            // their values. A non-integer row or column count makes int.Parse throw.
            var parts = definition.Split(';');

            foreach (var part in parts)
            {
                var keyValue = part.Split(':');
                if (keyValue.Length == 2)
                {
                    string key = keyValue[0].Trim().ToLower();
                    string value = keyValue[1];

                    switch (key)
                    {
                        case "rows":
                            // Each assignment that changes a value triggers OnDimensionChanged and
                            // its own rebuild, before the final rebuild below.
                            RowCount = int.Parse(value);
                            break;
                        case "cols":
                            ColumnCount = int.Parse(value);
                            break;
                        case "rowheights":
                            RowHeights = value;
                            break;
                        case "colwidths":
                            ColumnWidths = value;
                            break;
                    }
                }
            }

            // Rebuilds even when no parsed value differed from the current one, since an unchanged
            // value raises no change callback.
            UpdateDefinitions();
        }

        // 表示行数的依赖属性
        public int RowCount
        {
            get { return (int)GetValue(RowCountProperty); }
            set { SetValue(RowCountProperty, value); }
        }

        // 使用依赖属性以支持 WPF 的数据绑定和样式设置
        public static readonly DependencyProperty RowCountProperty =
            DependencyProperty.Register("RowCount", typeof(int), typeof(DynamicGrid), new PropertyMetadata(1, OnDimensionChanged));

        // 表示列数的依赖属性
        public int ColumnCount
        {
            get { return (int)GetValue(ColumnCountProperty); }
            set { SetValue(ColumnCountProperty, value); }
        }

        // 使用依赖属性以支持 WPF 的数据绑定和样式设置
        public static readonly DependencyProperty ColumnCountProperty =
            DependencyProperty.Register("ColumnCount", typeof(int), typeof(DynamicGrid), new PropertyMetadata(1, OnDimensionChanged));



        /// <summary>
        /// Set while a rebuild runs, so a property change raised during it does not start another
        /// rebuild.
        /// </summary>
        private bool _isUpdating;
        public string RowHeights
        {
            get { return (string)GetValue(RowHeightsProperty); }
            set { SetValue(RowHeightsProperty, value); }
        }

        public static readonly DependencyProperty RowHeightsProperty =
            DependencyProperty.Register("RowHeights", typeof(string), typeof(DynamicGrid),
                new PropertyMetadata("*", OnDimensionChanged));

        public string ColumnWidths
        {
            get { return (string)GetValue(ColumnWidthsProperty); }
            set { SetValue(ColumnWidthsProperty, value); }
        }

        public static readonly DependencyProperty ColumnWidthsProperty =
            DependencyProperty.Register("ColumnWidths", typeof(string), typeof(DynamicGrid),
                new PropertyMetadata("*", OnDimensionChanged));

        // 更新后的属性改变回调
        private static void OnDimensionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DynamicGrid grid && !grid._isUpdating)
            {
                grid._isUpdating = true;
                grid.UpdateDefinitions();
                grid._isUpdating = false;
            }
        }

        // 更新行和列的定义
        private void UpdateDefinitions()
        {
            // 清空现有的定义
            RowDefinitions.Clear();
            ColumnDefinitions.Clear();

            // 定义行
            var rowHeights = ParseGridLengths(RowHeights, RowCount);
            // A RowCount of 0 adds no rows, leaving the grid with no row definitions.
            for (int i = 0; i < RowCount; i++)
            {
                // Sizes repeat by index modulo their count: with RowHeights "Auto,*" and RowCount
                // 5, the rows get Auto, *, Auto, *, Auto.
                RowDefinitions.Add(new RowDefinition { Height = rowHeights[i % rowHeights.Length] });
            }

            // 定义列
            var columnWidths = ParseGridLengths(ColumnWidths, ColumnCount);
            for (int i = 0; i < ColumnCount; i++)
            {
                ColumnDefinitions.Add(new ColumnDefinition { Width = columnWidths[i % columnWidths.Length] });
            }
        }

        // 解析GridLength字符串或返回默认值
        private GridLength[] ParseGridLengths(string definitions, int defaultCount)
        {
            // Null or blank text yields defaultCount star sizes; otherwise the count is the number
            // of comma-separated entries, independent of the row or column count.
            if (string.IsNullOrWhiteSpace(definitions))
                return Enumerable.Repeat(new GridLength(1, GridUnitType.Star), defaultCount).ToArray();

            // Every entry must convert; an empty entry, as in "Auto,,*", reaches double.Parse and
            // throws.
            return definitions.Split(',').Select(s => s.Trim()).Select(ConvertToGridLength).ToArray();
        }

        // 将字符串转换为GridLength对象
        private GridLength ConvertToGridLength(string value)
        {
            // "auto" in any case is Auto. "*" is 1*, "2.5*" is 2.5 star, and a bare number is
            // pixels. double.Parse uses the invariant culture, so the decimal separator is a dot.
            if (value.Equals("Auto", StringComparison.OrdinalIgnoreCase))
                return GridLength.Auto;

            if (value.EndsWith("*"))
            {
                string numberPart = value.TrimEnd('*');
                // TrimEnd drops every trailing star, so "2**" also gives 2 star; "*" alone leaves
                // nothing and gives 1 star.
                return string.IsNullOrEmpty(numberPart) ? new GridLength(1, GridUnitType.Star) : new GridLength(double.Parse(numberPart, CultureInfo.InvariantCulture), GridUnitType.Star);
            }

            return new GridLength(double.Parse(value, CultureInfo.InvariantCulture));
        }
    }

}
