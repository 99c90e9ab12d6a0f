/*
 * Turns a list of row templates into the markup a cloud receipt printer takes: one <row> per
 * template, then optional paper-feed rows and a cut row. GenerateXmlTemplate maps the paper width
 * to a line width in characters and hands each template to a handler picked by its control type.
 * Handlers append <text>, <qrcode> or <brcode> elements into the shared StringBuilder inside a
 * <row> the caller opened and will close; handlers printing several lines put "</row><row>"
 * between them. Column handlers size columns the same way: fixed width, else percent of the line,
 * at least 1, then shrunk right to left by AdjustTotalWidth.
 */
using Printer.Template.Enums;
using Printer.Template.Receipt.Template;
using Printer.Model.Enums;
using System.Text;
using Printer.Model;

namespace Printer.Template.Helper
{
    public static class CloudPrinterTemplate
    {

        #region generate XmlTemplate

        /// <summary>
        /// 生成云打印机XML模板
        /// </summary>
        /// <param name="printerBase"></param>
        /// <param name="rowTemplates"></param>
        public static string GenerateXmlTemplate(ReceiptPrinterBase printerBase, List<RowTemplate> rowTemplates)
        {


            // A missing printer configuration is an error, whereas a null or empty row list
            // returns an empty string with no paper feed and no cut row.
            if (printerBase == null)
            {
                throw new ArgumentNullException(nameof(printerBase), "打印机配置不能为空");
            }

            if (rowTemplates == null || !rowTemplates.Any())
            {
                return string.Empty;
            }

            StringBuilder builder = new();
            // Line width in characters is 32, 40 or 48 by paper width, with 32 for any other
            // value; every width, length and percent below is measured against it.
            int swm = GetMaxLength(printerBase);
            // 打印机给的宽度不足
            int lgdw = Math.Max(swm, 1);
            int lh = 0;

            foreach (var t in rowTemplates)
            {
                lh++;

                // A QR row gets an extra full-width empty row before it, so each QR template
                // produces two rows, even when its content is empty and the QR row itself stays
                // blank.
                if (t != null && t.ControlType == ControlType.QrCode)
                {
                    builder.Append($"<row><text length='{lgdw}'></text></row>");
                }

                builder.Append("<row>");

                // A null entry still yields an empty <row></row> pair, so the output keeps one row
                // per list entry.
                if (t == null)
                {
                    builder.Append("</row>");
                    continue;
                }

                // 1. 处理一级分割线（直接生成全宽度分割线，忽略子列）
                if (t.LineStyle != LineStyle.None && t.ControlType == ControlType.Single)
                {
                    // Only single text rows reach this line, so a line style cannot replace the
                    // payload of QR, bar code, bitmap, table, multi-column or blank-rows rows;
                    // blank rows draw their own line style.
                    HandleRowLevelLine(builder, t, swm, 1);
                    builder.Append("</row>");
                    continue;
                }

                // 2. 根据控件类型分发处理方法
                switch (t.ControlType)
                {
                    case ControlType.Single:
                        HandleSingleType(builder, t, swm, 1);
                        break;
                    // Exactly two columns go to the two-column handler. Any other count goes to
                    // the multi-column handler, and so does a null list when Content is not a
                    // List<ColumnTemplate>; on null or empty that handler returns at once and the
                    // row stays empty.
                    case ControlType.MuilColums:
                        List<ColumnTemplate> muil = t.Content as List<ColumnTemplate>;
                        if (muil?.Count == 2)
                        {
                            HandleTwoColumnsType(builder, t, swm, 1, muil);
                        }
                        else
                        {
                            HandleMultiColumnsType(builder, t, swm, 1, muil);
                        }

                        break;
                    case ControlType.QrCode:
                        HandleQrCodeType(builder, t, swm);
                        break;
                    case ControlType.BarCode:
                        HandleBarCodeType(builder, t);
                        break;
                    case ControlType.Rows:
                        HandleEmptyRowsType(builder, t, swm, 1);
                        break;
                    case ControlType.Table:
                        HandleTableType(builder, t, swm, 1);
                        break;
                    case ControlType.TwoColumnMultiRow:
                        HandleTwoColumnMultiRowType(builder, t, swm, 1);
                        break;

                }
                // Control types without a case here, such as BitMap, reach this line with nothing
                // appended and print as an empty row; the multi-line handlers rely on this tag to
                // close their last sub-row.
                builder.Append("</row>");
            }

            // Feed rows and then the cut row are appended after all content rows, in that order.
            AddPaperFeed(builder, printerBase.PaperLines, swm, 1);

            // 添加切纸指令
            AddCutCommand(builder, printerBase.CutWay);

            return builder.ToString();
        }

        /// <summary>
        /// 判断是否为特殊控件类型
        /// </summary>
        /// <param name="controlType"></param>
        /// <returns></returns>
        private static bool IsSpecialControlType(ControlType controlType)
        {
            // True only for QrCode, BarCode and BitMap; the list is built anew on each call.
            var specialTypes = new List<ControlType>
            {
                ControlType.QrCode,
                ControlType.BarCode,
                ControlType.BitMap
            };
            return specialTypes.Contains(controlType);
        }

        /// <summary>
        /// 处理3列及以上列携带的情况
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="template"></param>
        /// <param name="maxLength"></param>
        /// <param name="minLength"></param>
        /// <param name="multiColContent"></param>
        private static void HandleMultiColumnsType(StringBuilder builder, RowTemplate template, int maxLength, int minLength, List<ColumnTemplate> multiColContent)
        {

            // A null or empty column list appends nothing, so the caller's row stays empty.
            if (multiColContent == null || !multiColContent.Any())
            {
                return;
            }

            // Exactly three columns always get a 50/25/25 split, written back into the caller's
            // ColumnTemplate objects. It takes effect only for columns whose ColumnWidth is 0 or
            // less, since a fixed width wins below.
            if (multiColContent.Count == 3)
            {
                multiColContent[0].Percent = 50;
                multiColContent[1].Percent = 25;
                multiColContent[2].Percent = 25;
            }

            // 计算各列宽度
            var colWidths = multiColContent.Select(col =>
            {
                // 固定宽度优先，其次是占比
                int width = col.ColumnWidth > 0
                    ? col.ColumnWidth
                    : CalculateWidthByPercent(col.Percent, maxLength);
                // A percent outside 1..100 yields 0 from CalculateWidthByPercent, which this
                // minimum raises to 1.
                return Math.Max(width, minLength);
            }).ToList();

            // 调整总宽度
            AdjustTotalWidth(colWidths, maxLength, minLength);

            // The last column is widened or narrowed to whatever the others leave, so the row
            // totals exactly maxLength. Example at 48 with widths 20, 10, 10: the loop keeps 20
            // and 10, then sets the last to 48 - 30 = 18.
            int currentCol = 0;
            for (int i = 0; i < colWidths.Count; i++)
            {
                if (i == colWidths.Count - 1)
                {
                    // 计算剩余宽度
                    colWidths[i] = maxLength - currentCol;
                }
                currentCol += colWidths[i];
            }

            // 处理并添加各列
            for (int i = 0; i < multiColContent.Count; i++)
            {
                var col = multiColContent[i];
                int colWidth = colWidths[i];
                string colText = ProcessColumnContent(col, colWidth);

                // 构建列属性
                var attrs = new StringBuilder();
                attrs.Append($" length='{colWidth}'");

                // Left alignment and normal font are the defaults, so those attributes are left
                // out.
                if (col.AlignStyle != AlignStyle.Left)
                {
                    attrs.Append($" alignment='{(int)col.AlignStyle}'");
                }

                if (col.FontStyle != FontStyle.NomalFont)
                {
                    attrs.Append($" size='{ToFontStyle(col.FontStyle)}'");
                }



                builder.Append($"<text {attrs}>{colText}</text>");
            }
        }


        /// <summary>
        /// 处理单列类型（普通文本行或带长度的文本行）
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="template"></param>
        /// <param name="maxLength"></param>
        /// <param name="minLength"></param>
        private static void HandleSingleType(StringBuilder builder, RowTemplate template, int maxLength, int minLength)
        {

            // A ColumnTemplate payload takes its width (fixed, else the full line) and its
            // alignment from the column, but its size from the row's FontStyle.
            // ProcessColumnContent truncates the text or replaces it with a divider.
            if (template.Content is ColumnTemplate colTemplate)
            {
                // 计算宽度（固定宽度优先，否则用占满）
                int width = colTemplate.ColumnWidth > 0 ? colTemplate.ColumnWidth : maxLength;
                width = Math.Max(width, minLength);

                string content = ProcessColumnContent(colTemplate, width);
                var attrs = new StringBuilder();
                attrs.Append($" length='{width}'");
                if (colTemplate.AlignStyle != AlignStyle.Left)
                {
                    attrs.Append($" alignment='{(int)colTemplate.AlignStyle}'");
                }
                // Size is written for every single row, including normal font as 0, unlike the
                // column handlers, which omit it.
                attrs.Append($" size='{ToFontStyle(template.FontStyle)}'");
                builder.Append($"<text{attrs}>{content}</text>");
            }
            else
            {

                // 处理纯文本（单列直接占满宽度）
                string text = template.Content?.ToString()?.Trim() ?? "";
                // Any other payload is printed via ToString and trimmed but not truncated, so text
                // longer than the line goes out unchanged.
                int maxWidth = Math.Max(maxLength, minLength);

                // 构建属性（纯文本也支持对齐和字号）
                var attrs = new StringBuilder();
                attrs.Append($" length='{maxWidth}'");
                if (template.AlignStyle != AlignStyle.Left)
                {
                    attrs.Append($" alignment='{(int)template.AlignStyle}'");
                }
                attrs.Append($" size='{ToFontStyle(template.FontStyle)}'");


                builder.Append($"<text{attrs}>{text}</text>");
            }
        }

        /// <summary>
        /// NomalFont maps to 0, W_H_Bold and HeightBold map to 1, and WidthBold or any other value maps to 2.
        /// </summary>
        private static int ToFontStyle(FontStyle font)
        {
            int charsetSize = font switch
            {
                FontStyle.NomalFont => 0, // 1=普通字体，与小票打印机通讯协议数值相反lol
                FontStyle.W_H_Bold => 1,
                FontStyle.HeightBold => 1,
                FontStyle.WidthBold => 2,
                _ => 2
            };
            return charsetSize;
        }

        /// <summary>
        /// 处理空白行类型（用于生成多空行）
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="template"></param>
        /// <param name="maxLength"></param>
        /// <param name="minLength"></param>
        private static void HandleEmptyRowsType(StringBuilder builder, RowTemplate template, int maxLength, int minLength)
        {
            // Percent为1时输出行内容
            int percent = template.Percent;

            // The count comes from Content only when it is a boxed int; anything else, and any
            // value below 1, gives one row.
            int rowCount = template.Content is int count ? Math.Max(1, count) : 1;
            // 确保最小长度
            int width = Math.Max(maxLength, minLength);

            // 生成指定数量的空行
            for (int i = 0; i < rowCount; i++)
            {
                // 多行时每行添加row包裹
                if (i > 0)
                {
                    // The caller opened the first <row> and closes the last, so the loop only adds
                    // the tags between rows. Example with Content 3:
                    // text</row><row>text</row><row>text, which the outer tags turn into three
                    // rows.
                    builder.Append("<row>");
                }

                // 空行内容：支持分割线样式（如果LineStyle不为None）
                if (percent == 1)
                {

                    // Only a Percent of 1 writes a text element, holding a divider when LineStyle
                    // is set and empty text otherwise; any other Percent leaves each generated row
                    // empty.
                    string lineContent = template.LineStyle != LineStyle.None
                        ? GenerateLineContent(template.LineStyle, width, "")
                        : "";
                    builder.Append($"<text length='{width}' alignment='1'>{lineContent}</text>");
                }

                // 非最后一行时闭合row标签
                if (i < rowCount - 1)
                {
                    builder.Append("</row>");
                }
            }
        }

        /// <summary>
        /// 处理一级分割线（直接生成全宽度分割线，忽略子列）
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="template"></param>
        /// <param name="maxLength"></param>
        /// <param name="minLength"></param>
        private static void HandleRowLevelLine(StringBuilder builder, RowTemplate template, int maxLength, int minLength)
        {
            // The row's Content becomes the label set into the middle of the divider; null gives a
            // plain full-width line.
            string rowContent = template.Content == null ? "" : template.Content.ToString();
            int totalWidth = Math.Max(maxLength, minLength);
            string lineContent = GenerateLineContent(template.LineStyle, totalWidth, rowContent); // 分割线内容

            // 构建属性（对齐、字号从父行读取）
            var attrs = new StringBuilder();
            attrs.Append($" length='{totalWidth}'");

            // 优先使用父行对齐，无则默认居中
            AlignStyle finalAlign = (template.AlignStyle != AlignStyle.Left)
                ? template.AlignStyle
                : AlignStyle.Center;
            // Left alignment is replaced by Center, so a row-level divider is never written left
            // aligned.
            attrs.Append($" alignment='{(int)finalAlign}'");

            // 优先使用父行字号
            if (template.FontStyle != FontStyle.NomalFont)
            {
                attrs.Append($" size='{ToFontStyle(template.FontStyle)}'");
            }

            builder.Append($"<text{attrs}>{lineContent}</text>");
        }

        /// <summary>
        /// 生成分割线内容
        /// </summary>
        /// <param name="lineStyle"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        private static string GenerateLineContent(LineStyle lineStyle,
            int length, string content = "")
        {
            // No style or a non-positive length gives an empty string.
            if (lineStyle == LineStyle.None || length <= 0)
            {
                return string.Empty;
            }

            // Styles not listed fall back to '-'.
            char lineChar = lineStyle switch
            {
                LineStyle.MiddleLine => '-',
                LineStyle.DoubleLine => '=',
                LineStyle.StarLine => '*',
                LineStyle.WellLine => '#',
                LineStyle.PlusLine => '+',
                LineStyle.UnderLine => '_',
                _ => '-'
            };

            string lineBody = new string(lineChar, Math.Max(length, 1));
            if (!string.IsNullOrEmpty(content))
            {
                // With a label, each side gets length*3/8 characters, at least 1, so the total is
                // 2*(length*3/8) + 2 + label length. Example at 32: 12 characters, space, label,
                // space, 12 characters, i.e. 26 plus the label's length.
                lineBody = new string(lineChar, Math.Max((length * 3 / 8), 1)) + " " + content + " " + new string(lineChar, Math.Max((length * 3 / 8), 1));
            }

            return lineBody;
        }

        /// <summary>
        /// 处理列内容（分割线或普通内容）
        /// </summary>
        /// <param name="column"></param>
        /// <param name="colWidth"></param>
        /// <returns></returns>
        private static string ProcessColumnContent(ColumnTemplate column, int colWidth)
        {
            // 二级分割线
            if (column.LineStyle != LineStyle.None)
            {
                // A column line style replaces the column's text completely with a divider exactly
                // as wide as the column.
                return GenerateLineContent(column.LineStyle, colWidth, "");
            }

            // 普通文本内容
            string content = column.Content?.Trim() ?? "";
            // Width is counted in UTF-16 chars of the trimmed text; longer text is cut at colWidth
            // with no wrap or marker.
            if (content.Length > colWidth)
            {
                // 不超出宽度，单行影响不大
                content = content.Substring(0, colWidth);
            }
            return content;
        }

        /// <summary>
        /// 调整总宽度（确保所有列加起来不超过最大宽度）
        /// </summary>
        /// <param name="widths"></param>
        /// <param name="maxLength"></param>
        /// <param name="minLength"></param>
        private static void AdjustTotalWidth(List<int> widths, int maxLength, int minLength)
        {
            // 先确保每个列不小于最小宽度
            for (int i = 0; i < widths.Count; i++)
            {
                // Widths are changed in place in the caller's list.
                widths[i] = Math.Max(widths[i], minLength);
            }

            // 计算总宽度
            int totalWidth = widths.Sum();
            if (totalWidth <= maxLength)
            {
                return; // 总宽度符合要求，直接返回
            }

            // 总宽度超标，从末列开始缩小
            int exceed = totalWidth - maxLength;
            // Each column, from the right, gives up at most what it has above minLength. Example
            // at max 48, min 1 with 30, 20, 10: exceed is 12, the last shrinks by 9 to 1 and the
            // middle by 3 to 17, giving 30, 17, 1.
            for (int i = widths.Count - 1; exceed > 0 && i >= 0; i--)
            {
                // 从右往左缩小宽度，直到总宽度符合要求
                int reduce = Math.Min(exceed, widths[i] - minLength);
                widths[i] -= reduce;
                exceed -= reduce;
            }

            // 如果仍超标（所有列已达最小宽度），全部设为最小宽度
            if (exceed > 0)
            {
                // Reached only when every column is already at minLength and the sum still exceeds
                // maxLength, so the widths stay at minLength and their total stays above
                // maxLength.
                for (int i = 0; i < widths.Count; i++)
                {
                    widths[i] = minLength;
                }
            }
        }

        /// <summary>
        /// 根据占比计算宽度（未设置宽度时用）
        /// </summary>
        /// <param name="percent"></param>
        /// <param name="maxLength"></param>
        /// <returns></returns>
        private static int CalculateWidthByPercent(int percent, int maxLength)
        {
            // Percents outside 1..100 return 0, and callers then apply their minimum.
            if (percent <= 0 || percent > 100)
            {
                return 0;
            }
            // Math.Round rounds to the nearest integer, sending .5 to the even neighbour; example:
            // 33 percent of 40 is 13.2, giving 13.
            return (int)Math.Round(maxLength * percent / 100.0);
        }

        /// <summary>
        /// 添加走纸
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="feedLines"></param>
        /// <param name="maxLength"></param>
        /// <param name="minLength"></param>
        private static void AddPaperFeed(StringBuilder builder, int feedLines, int maxLength, int minLength)
        {
            // Zero or negative feed counts add nothing.
            if (feedLines <= 0)
            {
                return;
            }

            int width = Math.Max(maxLength, minLength);
            for (int i = 0; i < feedLines; i++)
            {
                // Each feed row is a full-width text element holding one ideographic space
                // (U+3000) at size 0.
                builder.Append($"<row><text length='{width}' size='0'>\u3000</text></row>");
            }
        }

        /// <summary>
        /// 根据模板所传内容生成二维码
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="template"></param>
        /// <param name="maxLength"></param>
        private static void HandleQrCodeType(StringBuilder builder, RowTemplate template, int maxLength)
        {
            string content = template.Content?.ToString()?.Trim() ?? "";
            // Empty or whitespace content appends nothing, which leaves both this row and the
            // spacer row before it blank.
            if (string.IsNullOrEmpty(content))
            {
                return;
            }

            builder.Append($"<qrcode>{content}</qrcode>");
        }


        /// <summary>
        /// 生成打印条码
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="template"></param>
        private static void HandleBarCodeType(StringBuilder builder, RowTemplate template)
        {
            string codeNum = template.Content?.ToString()?.Trim() ?? "";
            if (string.IsNullOrEmpty(codeNum))
            {
                return;
            }

            // Unlike the text elements, alignment is always written here, Left included, as the
            // enum's integer value.
            builder.Append($"<brcode alignment='{(int)(template.AlignStyle)}'>{codeNum}</brcode>");
        }

        /// <summary>
        /// 双列携带（采用大长度为比例计算）
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="template"></param>
        /// <param name="maxLength"></param>
        /// <param name="minLength"></param>
        /// <param name="twoCols"></param>
        private static void HandleTwoColumnsType(StringBuilder builder, RowTemplate template, int maxLength, int minLength, List<ColumnTemplate> twoCols)
        {

            // This guard repeats the caller's count check; anything other than exactly two columns
            // appends nothing.
            if (twoCols != null && twoCols.Count == 2)
            {
                var colWidths = twoCols.Select(col =>
                {
                    int width = col.ColumnWidth > 0
                        ? col.ColumnWidth
                        : CalculateWidthByPercent(col.Percent, maxLength);

                    return Math.Max(width, minLength);
                }).ToList();

                // 调整总宽度
                AdjustTotalWidth(colWidths, maxLength, minLength);


                // Unlike the multi-column handler, the last column is not stretched to fill the
                // line, so the two widths may sum to less than maxLength. Example at 48 with 50
                // and 25 percent: widths 24 and 12, leaving 12 characters unused.
                for (int i = 0; i < twoCols.Count; i++)
                {
                    var col = twoCols[i];
                    int colWidth = colWidths[i];
                    string colText = ProcessColumnContent(col, colWidth);

   

                    var attrs = new StringBuilder();
                    attrs.Append($" length='{colWidth}'");
                    // Alignment is always written here, even for Left.
                    attrs.Append($" alignment='{(int)col.AlignStyle}'");

                    if (col.FontStyle != FontStyle.NomalFont)
                    {
                        attrs.Append($" size='{ToFontStyle(col.FontStyle)}'");
                    }

                    builder.Append($"<text{attrs}>{colText}</text>");
                }
                return;
            }

        }





        /// <summary>
        /// 获取单行最大宽度(无换行时)
        /// </summary>
        /// <param name="printerBase"></param>
        /// <returns></returns>
        private static int GetMaxLength(ReceiptPrinterBase printerBase)
        {
            // 根据纸张尺寸计算最大宽度
            int maxLength = printerBase.PaperWidth switch
            {
                PaperWidth.Width58mm => 32,
                PaperWidth.Width76mm => 40,
                PaperWidth.Width80mm => 48,
                _ => 32
            };

            return maxLength;
        }


        /// <summary>
        /// 添加切纸指令
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="cutWay"></param>
        private static void AddCutCommand(StringBuilder builder, CutWay cutWay)
        {
            // Any CutWay other than None writes the same <cut> row; the specific value is not
            // passed on.
            if (cutWay == CutWay.None)
            {
                return;
            }

            builder.Append($"<row><cut></cut></row>");
        }

        /// <summary>
        /// 处理表格类型（多行多列的表格，二维列表）
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="template"></param>
        /// <param name="maxLength"></param>
        /// <param name="minCellLength"></param>
        private static void HandleTableType(StringBuilder builder, RowTemplate template, int maxLength, int minCellLength)
        {
            // 从Content获取多行多列内容（List<ColumnTemplate>的列表）
            var tableRows = template.Content as List<List<ColumnTemplate>>;
            // Content must be exactly a List<List<ColumnTemplate>>; any other type, null or an
            // empty list appends nothing.
            if (tableRows == null || !tableRows.Any())
            {
                return;
            }

            // 遍历每一行（每个List<ColumnTemplate>代表一行）
            for (int rowIdx = 0; rowIdx < tableRows.Count; rowIdx++)
            {
                var rowColumns = tableRows[rowIdx];
                // A null or empty inner list writes nothing, not even the row break that would
                // follow it.
                if (rowColumns == null || !rowColumns.Any())
                {
                    continue;
                }

                // 计算当前行各列宽度（复用现有列宽度计算逻辑）
                var colWidths = rowColumns.Select(col =>
                {
                    int width = col.ColumnWidth > 0
                        ? col.ColumnWidth
                        : CalculateWidthByPercent(col.Percent, maxLength);
                    return Math.Max(width, minCellLength);
                }).ToList();

                // 调整总宽度（确保不超过最大行长）
                AdjustTotalWidth(colWidths, maxLength, minCellLength);

                // Widths are computed for each table row on its own, and the last column is not
                // stretched. Columns line up across rows only when every row's columns carry the
                // same widths or percents.
                for (int colIdx = 0; colIdx < rowColumns.Count; colIdx++)
                {
                    var col = rowColumns[colIdx];
                    int colWidth = colWidths[colIdx];
                    string colText = ProcessColumnContent(col, colWidth);

                    // 构建列属性（复用现有属性构建逻辑）
                    var attrs = new StringBuilder();
                    attrs.Append($" length='{colWidth}'");

                    if (col.AlignStyle != AlignStyle.Left)
                    {
                        attrs.Append($" alignment='{(int)col.AlignStyle}'");
                    }

                    if (col.FontStyle != FontStyle.NomalFont)
                    {
                        attrs.Append($" size='{ToFontStyle(col.FontStyle)}'");
                    }

                    builder.Append($"<text{attrs}>{colText}</text>");
                }

                // The break closes this printed row and opens the next; the caller's closing tag
                // ends the last one.
                if (rowIdx < tableRows.Count - 1)
                {
                    builder.Append("</row><row>");
                }
            }
        }

        /// <summary>
        /// Prints each tuple in Content as one two-column line, using the same width rules as the
        /// other column handlers. Content must be exactly a List&lt;Tuple&lt;ColumnTemplate,
        /// ColumnTemplate&gt;&gt;; any other type, null or an empty list appends nothing.
        /// </summary>
        private static void HandleTwoColumnMultiRowType(StringBuilder builder, RowTemplate template, int maxLength, int minCellLength)
        {
            // 从Content获取嵌套元组列表（对应前端twoColumnMultiRow）
            var multiRowContent = template.Content as List<Tuple<ColumnTemplate, ColumnTemplate>>;
            if (multiRowContent == null || !multiRowContent.Any())
            {
                return;
            }

            // 遍历每一对双列（每个元组对应前端的一条数组，如["a","b"]、["c","d"]）
            for (int rowIdx = 0; rowIdx < multiRowContent.Count; rowIdx++)
            {
                var currentCols = multiRowContent[rowIdx];
                // A pair with either item null is skipped, row break included.
                if (currentCols.Item1 == null || currentCols.Item2 == null)
                {
                    continue;
                }

                // 复用原有两列宽度计算逻辑（保证格式统一）
                var twoCols = new List<ColumnTemplate> { currentCols.Item1, currentCols.Item2 };
                var colWidths = twoCols.Select(col =>
                {
                    int width = col.ColumnWidth > 0
                        ? col.ColumnWidth
                        : CalculateWidthByPercent(col.Percent, maxLength);
                    return Math.Max(width, minCellLength);
                }).ToList();

                // 调整总宽度（确保不超过最大行长，和单行双列一致）
                AdjustTotalWidth(colWidths, maxLength, minCellLength);

                for (int colIdx = 0; colIdx < twoCols.Count; colIdx++)
                {
                    var col = twoCols[colIdx];
                    int colWidth = colWidths[colIdx];
                    string colText = ProcessColumnContent(col, colWidth);

                    var attrs = new StringBuilder();
                    attrs.Append($" length='{colWidth}'");

                    if (col.AlignStyle != AlignStyle.Left)
                    {
                        attrs.Append($" alignment='{(int)col.AlignStyle}'");
                    }

                    if (col.FontStyle != FontStyle.NomalFont)
                    {
                        attrs.Append($" size='{ToFontStyle(col.FontStyle)}'");
                    }

                    builder.Append($"<text{attrs}>{colText}</text>");
                }

              
                // Row breaks go only between pairs; the caller closes the last row.
                if (rowIdx < multiRowContent.Count - 1)
                {
                    builder.Append("</row><row>");
                }
            }
        }



        #endregion
    }

}
