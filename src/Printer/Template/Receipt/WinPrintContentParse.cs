/*
 * Renders a list of RowTemplate rows into a receipt image as wide as the printable paper area,
 * saves it as a PNG and returns the file path. Parse computes the printable width, clears a tall
 * white canvas and dispatches each row on its ControlType to a drawing method. All drawing methods
 * share the pointX/pointY cursor: they draw at it and move pointY down by what they used, and
 * multi-cell rows advance pointY only after their last cell. Finally the canvas is cropped to the
 * used height, and the width and height are written back to the printer object.
 */
using BarcodeStandard;
using Cashier.Common.Util;
using NLog;
using Printer.Core;
using Printer.HardwareDevice.Helper;
using Printer.Model;
using Printer.Model.Enums;
using Printer.Template.Enums;
using Printer.Template.Receipt.Template;
using QRCoder;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using FontStyle = Printer.Template.Enums.FontStyle;

namespace Printer.Template.Receipt
{
    public class WinPrintContentParse
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Drawing cursor in bitmap pixels, shared by every drawing method. Column layouts move
        /// pointX right and reset it to 0; rows move pointY down. Parse resets both, and concurrent
        /// Parse calls on one instance would share them.
        /// </summary>
        private int pointX { get; set; }

        private int pointY { get; set; }

        /// <summary>
        /// Pixel gap above and below a separator rule; PrintText adds both to pointY and returns
        /// their sum, 10.
        /// </summary>
        private int _lineTopHeight = 5;

        private int _lineBottonHeight = 5;

        // 打印机DPI (热敏打印机通常为 203 DPI)
        private int dpi = 203;

        // 默认字体
        private const string DefaultFontName = "宋体";
        /// <summary>
        /// Minimum row advance is the font's line height times this factor, so a one-line row gets
        /// extra spacing below it.
        /// </summary>
        private const float LineSpacingFactor = 1.2f;

        // 硬件边距
        private const int HardwareMargin = 9;

        /// <summary>
        /// 计算打印区域宽度 (单位：DPI Units)
        /// 列数经常有变，这里默认打印纸张宽度，因为可以适应所有纸张的不齐整
        /// </summary>
        private int _printableWidth;

        public WinPrintContentParse()
        {
        }

        /// <summary>
        /// Returns the saved PNG path, or null if any drawing step throws; PrintPaperWidth and
        /// PrintPaperHeight are updated only on the success path. Content drawn below 4000 pixels
        /// is lost, since the canvas size is fixed before drawing.
        /// </summary>
        public string Parse(ReceiptPrinterBase printerBase, List<RowTemplate> rowTemplates)
        {
            // 1. 计算纸张在像素(DPI)下的物理宽度
            int mmWidth = printerBase.PaperWidth == PaperWidth.Width58mm ? 58
                        : printerBase.PaperWidth == PaperWidth.Width76mm ? 76
                        : 80;

            // 计算可打印宽度 = (纸张总宽 - 左右打印机硬边距)
            _printableWidth = ConvertMmToPrintDpiValue(dpi, mmWidth) - ConvertMmToPrintDpiValue(dpi, HardwareMargin);

            // 2. 生成打印位图
            // 增加高度，防止内容溢出
            int drawHeight = 4000;

            // Declared outside the try so the finally block can dispose whatever was created
            // before a failure.
            Bitmap bitmap = null;
            Bitmap finalBitmap = null;
            Graphics g = null;
            try
            {
                // 24位真彩色
                bitmap = new Bitmap(_printableWidth, drawHeight, PixelFormat.Format24bppRgb);
                bitmap.SetResolution(dpi, dpi); // 显式设置分辨率，非常关键

                g = Graphics.FromImage(bitmap);
                g.Clear(System.Drawing.Color.White); // 清除背景
                // One-bit grid-fitted text and no smoothing keep glyph and line edges free of grey
                // anti-aliased pixels.
                g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.None;
                g.SmoothingMode = SmoothingMode.None;
                // 3. 执行绘制
                pointX = 0;
                pointY = 0;

                // Rows are drawn strictly in list order because each method starts at the current
                // cursor. A ControlType without a case is skipped without moving the cursor.
                foreach (var item in rowTemplates)
                {
                    switch (item.ControlType)
                    {
                        case ControlType.TwoColums:
                            PrintTwoColumsContent(item, g);
                            break;
                        case ControlType.Single:
                            PrintText(item, pointX, pointY, 0, g, true, _printableWidth);
                            break;
                        case ControlType.Table:
                            PrintTableContent(item, g);
                            break;
                        case ControlType.Rows:
                            PrintRows(item, g);
                            break;
                        case ControlType.BarCode:
                            PrintBarcode(item, g);
                            break;
                        case ControlType.QrCode:
                            PrintQrCode(item, g);
                            break;
                        case ControlType.BitMap:
                            PrintBitmap(item, g);
                            break;
                        case ControlType.MuilColums:
                            PrintMuilColumsContent(item, g);
                            break;
                        case ControlType.TwoColumnMultiRow:
                            PrintTwoColumnMultiRow(item, g);
                            break;
                    }
                }

                // 末尾添加空行
                for (int i = 0; i < printerBase.PaperLines; i++)
                {
                    // Each pass adds one normal-font blank row of trailing space; a PaperLines of
                    // 0 adds none.
                    var emptyTem = BuildEmptyStr(" ");
                    PrintText(emptyTem, pointX, pointY, 0, g, true, _printableWidth);
                }

                // ----------------------------------------------------
                // 裁剪掉多余的空白高度
                // 我们只保留 pointY + 一点点余量 (10)，而不是保留 4000
                // ----------------------------------------------------
                int finalHeight = pointY + 10; // 临时额外增加的空白

                // 防止 pointY 超过 drawHeight (极其罕见的情况)
                if (finalHeight > drawHeight) finalHeight = drawHeight;
                // 防止 pointY 为 0 (空白票据) 导致高度为 0
                if (finalHeight <= 0) finalHeight = 10;

                // 定义裁剪矩形：从(0,0)开始，宽度为可打印宽，高度为实际绘制高
                Rectangle cropRect = new Rectangle(0, 0, _printableWidth, finalHeight);

                // 执行物理裁剪，生成一个新的小的Bitmap
                finalBitmap = bitmap.Clone(cropRect, bitmap.PixelFormat);
                finalBitmap.SetResolution(dpi, dpi); // 确保新位图也有正确的 DPI 信息

                // 更新最终高度
                printerBase.PrintPaperWidth = _printableWidth;
                // Together with PrintPaperWidth above, this is set only after the crop, so a
                // failed Parse leaves earlier values untouched.
                printerBase.PrintPaperHeight = finalHeight;

                // 保存为本地图片文件便于查看打印图片效果
                return SaveBitmapToLocal(finalBitmap, _printableWidth, finalHeight);
            }
            catch (Exception ex)
            {
                // Any exception while drawing ends here, including a row whose Content has the
                // wrong type, so Parse returns null instead of throwing.
                _logger.Error(ex, "生成打印图片失败");
                return null;
            }
            finally
            {
                // Disposing finalBitmap here is fine because its pixels were already written to
                // the PNG file.
                g?.Dispose();
                bitmap?.Dispose();
                finalBitmap?.Dispose();
            }
        }

        /// <summary>
        /// Writes the image under the application's temp\ReceiptPrint folder, creating it when
        /// absent; the file name holds the size and a millisecond timestamp. Errors are logged
        /// rather than thrown, and whatever path had been built by then is returned.
        /// </summary>
        private string SaveBitmapToLocal(Bitmap bitmap, int width, int height)
        {
            string fullPath = "";
            try
            {
                string folderPath = AppDomain.CurrentDomain.BaseDirectory + @"temp\ReceiptPrint\";
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                var fileName = $"ReceiptPrint_{width}x{height}_{DateTime.Now:yyyyMMdd_HHmmss_fff}.png";
                fullPath = Path.Combine(folderPath, fileName);
                bitmap.Save(fullPath, ImageFormat.Png);
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex, "保存标签调试图片失败");
            }

            return fullPath;
        }

        /// <summary>
        /// Draws one text cell at (x, y), or a separator rule, and returns the height used: the
        /// measured text height, the font height, 10 for a rule, or 0 when skipped. printWidth is
        /// the cell width used for wrapping and alignment. pointY moves only when isLastColumn is
        /// true, by the largest of the text height, 1.2 line heights and pointYValue, through which
        /// multi-cell callers pass the tallest earlier cell.
        /// </summary>
        public int PrintText(RowTemplate item, int x, int y, int xOffset, Graphics g, bool isLastColumn = true, int printWidth = 0, int pointYValue = 0)
        {
            if (item.LineStyle == LineStyle.None)
            {
                var fontStyle = System.Drawing.FontStyle.Regular;
                // Every style other than NomalFont is drawn bold; the size comes from
                // Trans3FontSize (23 or 12 pixels), converted to points.
                if (item.FontStyle != FontStyle.NomalFont)
                {
                    fontStyle = System.Drawing.FontStyle.Bold;
                }
                var fontSize = PrintHelper.ConvertFontSizePixelToPound(Trans3FontSize(item.FontStyle));

                var myFont = new System.Drawing.Font(DefaultFontName, (float)fontSize, fontStyle);

                // 计算可用宽度 (总宽 - 当前偏移)
                int availableWidth = _printableWidth - x;
                // A cell whose start x is at or past the right edge is skipped with a warning.
                // Returning 0 leaves pointY and the callers' tallest-cell height unchanged.
                if (availableWidth <= 0 && availableWidth <= printWidth)
                {
                    _logger.Warn($"由于剩余空间不足，本项内容[{item.Content}]将不打印，剩余空间为：{availableWidth}");
                    return 0; // 没有剩余空间可打印
                }

                //使用 Graphics 测量文字高度
                SizeF textSize;
                var isTheWidthAppropriate = false;
                // Measures the text wrapped to printWidth, starting from a 300-pixel-tall box; the
                // out flag is true when more than one line is needed. A null Content throws here.
                textSize = GetTrueHight(item.Content.ToString(), myFont, g, printWidth, 300, out isTheWidthAppropriate);

                // 针对 X 坐标的对齐取舍方案 1: 使用传入的接单打印模式的行宽
                if (printWidth > 0)
                {
                    // Alignment is relative to the cell, so x moves from the cell's left edge by
                    // the free space inside it. Example: a 200-pixel cell at x 100 with 80-pixel
                    // text gives x 160 for Center and 220 for Right; results at or below 0 become
                    // 0.
                    x += TransAlignStyle(item.AlignStyle, printWidth, ((int)Math.Ceiling(textSize.Width)).ToInt(), xOffset);
                    if (x <= 0)
                    {
                        x = 0;
                    }
                }

                // 绘制文字 (使用 RectangleF 进行半自动换行限制，防止出界卡死)
                int rectHeight = 0;
                // Wrapped text is drawn into the measured box so it breaks where it was measured.
                // Single-line text is drawn from a point with no width limit.
                if (isTheWidthAppropriate)
                {
                    g.DrawString(item.Content.ToString(), myFont, new SolidBrush(Color.Black), new RectangleF(x, y, textSize.Width, textSize.Height));
                    rectHeight = textSize.Height.ToInt();
                }
                else
                {
                    g.DrawString(item.Content.ToString(), myFont, new SolidBrush(Color.Black), new Point(x, y));
                    rectHeight = myFont.Height.ToInt();
                }

                // 针对 Y 坐标行距的换行方案 2: 使用传入的接单打印模式的行高
                if (isLastColumn)
                {
                    // 方案 3: 一行数据展示多列，使用最大字体的字号进行行距计算
                    float height = myFont.GetHeight(g);
                    // Example: earlier cells of 20 and 45 pixels pass pointYValue 45, so the row
                    // advances 45 even if this last cell needs only 20.
                    int targetRowHeight = Math.Max(rectHeight, (int)(height * LineSpacingFactor));
                    pointY += Math.Max(targetRowHeight, pointYValue);
                }

                return rectHeight;
            }
            else
            {
                // 绘制分割线
                pointY += _lineTopHeight;
                var pen = new Pen(Brushes.Black, 1);
                pen.DashStyle = DashStyle.Dash;
                g.DrawLine(pen, new Point(pointX, pointY), new Point(_printableWidth, pointY));
                pointY += _lineBottonHeight;
                pen.Dispose();

                return (_lineTopHeight + _lineBottonHeight);
            }
        }

        /// <summary>
        /// Both cells span the full width at the same y, so their alignments (say Left and Right)
        /// place them on one line. Only the second cell's height decides how far pointY moves.
        /// </summary>
        public void PrintTwoColumsContent(RowTemplate data, Graphics g)
        {
            var tuple = data.Content as Tuple<ColumnTemplate, ColumnTemplate>;
            PrintText(ColoumnTemplateConver(tuple.Item1), pointX, pointY,0, g, false, _printableWidth);
            PrintText(ColoumnTemplateConver(tuple.Item2), pointX, pointY, 0, g, true, _printableWidth);
        }

        /// <summary>
        /// Copies only alignment, content, font and line style, which are the only fields PrintText
        /// reads; Percent falls back to the default 100.
        /// </summary>
        public RowTemplate ColoumnTemplateConver(ColumnTemplate column)
        {
            return new RowTemplate
            {
                AlignStyle = column.AlignStyle,
                Content = column.Content,
                FontStyle = column.FontStyle,
                LineStyle = column.LineStyle,
            };
        }

        /// <summary>
        /// Same mapping for a table row, with RowData becoming Content.
        /// </summary>
        public RowTemplate ColoumnTemplateConver(RowPara rowPara)
        {
            return new RowTemplate
            {
                AlignStyle = rowPara.AlignStyle,
                Content = rowPara.RowData,
                FontStyle = rowPara.FontStyle,
                LineStyle = rowPara.LineStyle,
            };
        }

        /// <summary>
        /// Content must be a TableDataTemplate with non-null MultiHeaders and MultiTableDatas; only
        /// these two are drawn, headers first. Each is drawn in the dictionary's enumeration order,
        /// not sorted by key, and TableHeader and TableDatas are not used here.
        /// </summary>
        public void PrintTableContent(RowTemplate data, Graphics g)
        {
            var tableData = data.Content as TableDataTemplate;
            foreach (var item in tableData.MultiHeaders)
            {
                var columnPara = item.Value;
                // A single-template header fills one full-width line; otherwise the entry holds a
                // List<ColumnTemplate> split by ColumnWidth.
                if (columnPara.IsAnLine)
                {
                    var columnTemplate = columnPara.ColumnTemplate as ColumnTemplate;
                    PrintText(ColoumnTemplateConver(columnTemplate), pointX, pointY,0, g, true, _printableWidth);
                }
                else
                {
                    var columns = columnPara.ColumnTemplate as List<ColumnTemplate>;
                    // Each column gets _printableWidth * ColumnWidth / sum, using integer
                    // division. Example: width 400 with ColumnWidths 2, 1, 1 gives 200, 100, 100,
                    // starting at x 0, 200, 300. A sum of 0 throws a divide-by-zero.
                    int allWidth = 0;
                    foreach (var column in columns)
                    {
                        allWidth += column.ColumnWidth;
                    }

                    for (int i = 0; i < columns.Count; i++)
                    {
                        //这一项可占据的宽度
                        int itemWidth = _printableWidth * columns[i].ColumnWidth / allWidth;

                        // Header cells pass no running maximum, so the line advances by the last
                        // cell's height alone.
                        PrintText(ColoumnTemplateConver(columns[i]), pointX, pointY, 0, g, i == columns.Count - 1, itemWidth);
                        pointX += itemWidth; // 按照这个字段的定义的坐标打印
                    }
                    // Returns the cursor to the left edge for the next line.
                    pointX = 0;
                }
            }

            foreach (var item in tableData.MultiTableDatas)
            {
                foreach (var row in item.Value)
                {
                    // Simple rows print RowData as one full-width line; any other type must carry
                    // a List<ColumnTemplate>.
                    if (row.type == DataType.Simple)
                    {
                        PrintText(ColoumnTemplateConver(row), pointX, pointY,0, g, true, _printableWidth);
                    }
                    else
                    {
                        var columns = row.RowData as List<ColumnTemplate>;
                        int allWidth = 0;
                        foreach (var column in columns)
                        {
                            allWidth += column.ColumnWidth;
                        }

                        // Tracks the tallest cell so far and hands it to each next cell, so the
                        // last cell advances pointY by the row's tallest height.
                        int maxHeight = 0;
                        for (int i = 0; i < columns.Count; i++)
                        {
                            //这一项可占据的宽度
                            int itemWidth = _printableWidth * columns[i].ColumnWidth / allWidth;

                            var textHeight = PrintText(ColoumnTemplateConver(columns[i]), pointX, pointY, 0, g, i == columns.Count - 1, itemWidth, maxHeight);
                            maxHeight = Math.Max(maxHeight, textHeight);

                            pointX += itemWidth; // 按照这个字段的定义的坐标打印
                        }
                        pointX = 0;
                    }
                }
            }
        }

        public void PrintRows(RowTemplate data, Graphics g)
        {
            // Content must be a List<string>; each string becomes its own left-aligned,
            // normal-font, full-width line, each moving pointY down.
            List<string> strings = data.Content as List<string>;
            for (int i = 0; i < strings.Count; i++)
            {
                var template = BuildEmptyStr(strings[i]);
                PrintText(template, pointX, pointY, 0, g, true, _printableWidth);
            }
        }

        /// <summary>
        /// Encodes Content as a Code 128 barcode with a text label and writes it as a PNG under
        /// temp\ReceiptPrint with a GUID name. It then reloads that file as a System.Drawing bitmap
        /// to draw it. A null Content draws nothing and leaves the cursor in place.
        /// </summary>
        public void PrintBarcode(RowTemplate data, Graphics g)
        {
            if (data.Content == null)
            {
                return;
            }

            Barcode barcode = new Barcode();
            barcode.IncludeLabel = true;
            // 热敏纸上标签字体 9 像素
            barcode.LabelFont = new SkiaSharp.SKFont(SkiaSharp.SKTypeface.FromFamilyName("Arial"), 9);
            barcode.AlternateLabel = data.Content.ToString();
            // 设置条码高度 (如果需要调整)1mm 约等于 8 像素，增加高度确保扫描清晰
            barcode.Height = ConvertMmToPrintDpiValue(dpi, 8);
            barcode.Width = ConvertMmToPrintDpiValue(dpi, 36);
            switch (data.AlignStyle)
            {
                case AlignStyle.Left:
                    barcode.Alignment = AlignmentPositions.Left;
                    break;
                case AlignStyle.Center:
                    barcode.Alignment = AlignmentPositions.Center;
                    break;
                case AlignStyle.Right:
                    barcode.Alignment = AlignmentPositions.Right;
                    break;
            }

            barcode.ImageFormat = SkiaSharp.SKEncodedImageFormat.Png;
            // 生成图片
            var skBitCode = barcode.Encode(BarcodeStandard.Type.Code128, data.Content.ToString());

            var folderPath = AppDomain.CurrentDomain.BaseDirectory + @"temp\ReceiptPrint\";
            var filePathAndName = $"{folderPath}{Guid.NewGuid()}.png";
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            if (File.Exists(filePathAndName))
            {
                File.Delete(filePathAndName);
            } 
            // 生成文件
            using (FileStream stream = new FileStream(filePathAndName, FileMode.Create, FileAccess.Write))
            {
                skBitCode.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100).SaveTo(stream);
            }

            Bitmap bitmap = new Bitmap(filePathAndName);
            // No imageWidth is passed, so DrawBitImage stretches the barcode to the printable
            // width minus 8 pixels, and scales its height by the printable width over the image
            // width.
            DrawBitImage(g, bitmap, data.AlignStyle);
            bitmap.Dispose();
        }

        /// <summary>
        /// Builds a QR code with error-correction level M at 7 pixels per module and draws it as a
        /// 30 mm square placed by AlignStyle. Empty text draws nothing. A null Content throws
        /// before the try, making Parse return null, while generation errors are logged and the row
        /// skipped.
        /// </summary>
        private void PrintQrCode(RowTemplate data, Graphics g)
        {
            string qrCodeText = data.Content.ToString();
            if (string.IsNullOrEmpty(qrCodeText)) return;

            Bitmap qrBitmap = null;
            try
            {
                int cellPerPixel = 7; // 每个模块像素数
                // 生成二维码图片
                QRCodeGenerator qrGenerator = new QRCodeGenerator();
                QRCodeData qrCodeData = qrGenerator.CreateQrCode(qrCodeText, QRCodeGenerator.ECCLevel.M);

                using (QRCode qrcode = new QRCode(qrCodeData))
                {
                    qrBitmap = qrcode.GetGraphic(cellPerPixel);
                }

                if (qrBitmap != null)
                {
                    DrawBitImage(g, qrBitmap, data.AlignStyle, ConvertMmToPrintDpiValue(dpi, 30)); // 30mm宽
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "生成二维码图片失败，回退到原生指令可能不可用");
            }
            finally
            {
                qrBitmap?.Dispose();
            }
        }

        /// <summary>
        /// Resolves Content through ResourceUtil.BuildOssmapImageUrl to a local path and draws that
        /// image as a 20 mm square, whatever its aspect ratio. An empty reference, an empty result
        /// or a missing file draws nothing and leaves the cursor unchanged.
        /// </summary>
        public void PrintBitmap(RowTemplate data, Graphics g)
        {
            var path = data.Content.ToString();
            if (string.IsNullOrEmpty(path)) return;
            path = ResourceUtil.BuildOssmapImageUrl(path, true);
            if (string.IsNullOrEmpty(path)) return;
            if (!File.Exists(path)) return;
            Bitmap bmp = null;
            Image img = null;
            try
            {
                img = Image.FromFile(path);
                bmp = new Bitmap(img);
                DrawBitImage(g, bmp, data.AlignStyle, ConvertMmToPrintDpiValue(dpi, 20));
                return;
            }
            catch (Exception ex)
            {
                // Load or draw errors are logged and the row is skipped; the rest of the receipt
                // still renders.
                _logger.Error(ex, "打印图片失败");
                return;
            }
            finally
            {
                bmp?.Dispose();
                img?.Dispose();
            }
        }

        /// <summary>
        /// 按照设备格式模式打印位图文件
        /// </summary>
        /// <param name="g"></param>
        /// <param name="bitmap"></param>
        /// <param name="alignStyle"></param>
        /// <param name="imageWidth"></param>
        public void DrawBitImage(Graphics g, Bitmap bitmap, AlignStyle alignStyle, int imageWidth = 0)
        {
            // Without a usable imageWidth, the image fills the printable width less 8 pixels, and
            // its height scales by printable width over bitmap width. Example: a 200x100 image on
            // a 400-pixel width is drawn 392 wide and 200 tall.
            float scale = (float)_printableWidth / bitmap.Width;
            float newHeight = bitmap.Height * scale;
            // 留边 1mm 防止贴边，提升美观
            var newWidth = _printableWidth - 8;
            // An imageWidth between 0 and the printable width is placed by alignment over the
            // whole printable width. Example: a 240-pixel image centred on 400 pixels starts at
            // pointX + 80.
            if (imageWidth < _printableWidth && imageWidth > 0)
            {
                pointX = pointX + TransAlignStyle(alignStyle, _printableWidth, imageWidth);
                newWidth = imageWidth;
                newHeight = imageWidth;//图片长宽一致
            }

            g.DrawImage(bitmap, pointX, pointY, newWidth, newHeight);

            // Sending the cursor to the left edge below the image gives every image a line of its
            // own.
            pointX = 0;
            pointY += newHeight.ToInt();
        }

        /// <summary>
        /// Content must be a List&lt;ColumnTemplate&gt;. Cells are laid out left to right from
        /// pointX at the same y, with widths weighted by Percent, and pointY moves by the tallest
        /// cell after the last one. An empty list draws nothing.
        /// </summary>
        public void PrintMuilColumsContent(RowTemplate data, Graphics g)
        {
            var columns = data.Content as List<ColumnTemplate>;
            int allPercent = 0;
            foreach (var column in columns)
            {
                allPercent += column.Percent;
            }

            // itemWidth holds the previous cell's width, so adding it before recomputing moves
            // past that cell, and the first cell starts at pointX unchanged. Example: width 400
            // with Percents 50, 30, 20 gives widths 200, 120, 80 at x 0, 200, 320. A Percent sum
            // of 0 or less splits the width equally.
            int itemWidth = 0;
            int maxHeight = 0;
            for (int i = 0; i < columns.Count; i++)
            {
                //第一项需要居左打印，保证页面的左右边距
                pointX += itemWidth;
                //这一项可占据的宽度
                itemWidth = allPercent <= 0 ? _printableWidth / columns.Count : _printableWidth * columns[i].Percent / allPercent;

                var textHeight = PrintText(ColoumnTemplateConver(columns[i]), pointX, pointY, 0, g, i == columns.Count - 1, itemWidth, maxHeight);
                maxHeight = Math.Max(maxHeight, textHeight);
            }
            // Returns the cursor to the left edge for the next line.
            pointX = 0;
        }

        /// <summary>
        /// 两列包含多行的打印
        /// </summary>
        /// <param name="data"></param>
        /// <param name="g"></param>
        public void PrintTwoColumnMultiRow(RowTemplate data, Graphics g)
        {
            // Content must be a List of three-template tuples. For each tuple, the first two
            // templates print as one weighted two-cell line, followed by the third template's text
            // on its own full-width line.
            var multiRow = data.Content as List<Tuple<ColumnTemplate, ColumnTemplate, ColumnTemplate>>;
            List<RowTemplate> twoColRows = new List<RowTemplate>();
            List<RowTemplate> orderRows = new List<RowTemplate>();
            for (int i = 0; i < multiRow.Count; i++)
            {
                // The ControlType set on these rows is not read by the methods they are passed to.
                RowTemplate twoColRow = new RowTemplate()
                {
                    ControlType = ControlType.TwoColumnMultiRow,
                    LineStyle = LineStyle.None,
                    Content = new List<ColumnTemplate>()
                    {
                        multiRow[i].Item1,
                        multiRow[i].Item2,
                    }
                };
                twoColRows.Add(twoColRow);
                // Only Item3's Content is carried over, so its alignment, font and line style are
                // not applied.
                RowTemplate orderRow = new RowTemplate()
                {
                    ControlType = ControlType.Single,
                    LineStyle = LineStyle.None,
                    Content = multiRow[i].Item3.Content
                };
                orderRows.Add(orderRow);
            }

            // A second pass prints each two-cell line followed directly by its third-template
            // line.
            for (int i = 0; i < twoColRows.Count; i++)
            {
                PrintMuilColumsContent(twoColRows[i], g);
                // 调用单元格打印
                PrintText(orderRows[i], pointX, pointY,0, g, true, _printableWidth);
            }
        }

        /// <summary>
        /// Pixel size before conversion to points: 23 for the three bold size styles, 12 for every
        /// other style.
        /// </summary>
        public int Trans3FontSize(FontStyle style)
        {
            switch (style)
            {
                case FontStyle.HeightBold:
                case FontStyle.WidthBold:
                case FontStyle.W_H_Bold:
                    return 23;
                default:
                    return 12;
            }
        }

        /// <summary>
        /// 打印图片获取更合理的长宽高度，会避免强制换行
        /// </summary>
        /// <param name="drawString"></param>
        /// <param name="drawFont"></param>
        /// <param name="graphics"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="isTheWidthAppropriate">判断内容可以在一行打印，单位值为1的时候可能会超出纸张长度，不方便判断</param>
        /// <returns></returns>
        private SizeF GetTrueHight(string drawString, Font drawFont, Graphics graphics, int width, int height, out bool isTheWidthAppropriate)
        {
            // Measures inside a box of the given width and height, with character trimming and no
            // clipping. While fewer characters than the string's length fit, it retries with the
            // box 25 pixels taller, so the result covers the whole wrapped text. Example: text
            // needing 340 pixels is measured at 300, then 325, then 350.
            int chars, lines;
            SizeF sizeF = new SizeF(width, height);
            StringFormat stringFormat = new StringFormat(StringFormatFlags.NoClip);
            stringFormat.Trimming = StringTrimming.Character;

            SizeF result = graphics.MeasureString(drawString, drawFont, sizeF, stringFormat, out chars, out lines);
            // 高度不够的时候，增加几行的高度
            if (chars < drawString.Length)
            {
                return GetTrueHight(drawString, drawFont, graphics, width, height = height + 25, out isTheWidthAppropriate);
            }
            isTheWidthAppropriate = lines > 1;
            return result;
        }

        /// <summary>
        /// Returns the x offset of a text inside a span: Center gives half the free space minus
        /// xOffset, Right the whole free space, and Left or unknown styles 0. Example: span 400 and
        /// text 100 give 150 centred and 300 right-aligned; text wider than the span gives a
        /// negative offset.
        /// </summary>
        public int TransAlignStyle(AlignStyle style, int printableWidth, int textWidth, int xOffset = 0)
        {
            int xResult = 0;
            switch (style)
            {
                case AlignStyle.Center:
                    xResult = (printableWidth - textWidth) / 2 - xOffset;
                    break;
                case AlignStyle.Right:
                    xResult = printableWidth - textWidth;
                    break;
                case AlignStyle.Left:
                    break;
                default:
                    break;
            }
            return xResult;
        }

        /// <summary>
        /// Builds a plain Single row for one line of text; with the default single space it
        /// produces a blank line of normal-font height.
        /// </summary>
        public RowTemplate BuildEmptyStr(string content = " ", FontStyle fontStyle = FontStyle.NomalFont, AlignStyle alignStyle = AlignStyle.Left)
        {
            var rowTemplate = new RowTemplate
            {
                AlignStyle = alignStyle,
                ControlType = ControlType.Single,
                Content = content,
                LineStyle = LineStyle.None,
                FontStyle = fontStyle,
                Percent = 100
            };
            return rowTemplate;
        }

        #region 硬件打印机与打印图片的转换
        /// <summary>
        /// 将长度数值（单位：毫米）转换为指定 Dpi 的值
        /// </summary>
        /// <param name="printDpi">打印机 Dpi</param>
        /// <param name="lengthInMm">长度(毫米)</param>
        /// <returns></returns>
        private static int ConvertMmToPrintDpiValue(int printDpi, int lengthInMm)
        {
            // Parse and the barcode, QR code and image sizes all convert millimetres with the 203
            // dpi field through this.
            return PrintHelper.ConvertMmToPrintDpiValue(printDpi, lengthInMm);
        }

        #endregion

    }
}
