/*
 * Turns label templates into TSPL printer command bytes, or draws the same layouts into a 203-dpi
 * PNG preview and returns its path. Each Parse overload emits SIZE, DIRECTION, REFERENCE and GAP,
 * then CLS, then one block per element per column, and ends with PRINT 1,1. Text and barcodes are
 * rasterized to bitmaps and packed into BITMAP commands by Bitmap and
 * ConvertBitmapToMonochromaticColorBytes. Columns sit side by side with a 2 mm gap. The ParseImage
 * overloads use that column layout but draw with GDI+ and also write the paper size back onto the
 * PrinterBaseModel.
 */
using System.IO;
using Cashier.Common.Util;
using Printer.Core.Enums;
using Printer.HardwareDevice.Helper;
using Printer.HardwareDevice.Instruction;
using Printer.Main.Extensions;
using Printer.Main.Template.Label;
using Printer.Main.Template.Receipt.Template;
using Printer.Main.Utils;
using Printer.Model;
using Printer.Model.Enums;
using Printer.Template.Enums;
using Printer.Template.Receipt.Template;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Text;
using System.Text.RegularExpressions;
using FontStyle = Printer.Template.Enums.FontStyle;

namespace Printer.Template.Receipt;

public class LabelContentParse
{
    /// <summary>
    /// Ends each BITMAP command after its raw pixel bytes; the header and the data carry no line
    /// break of their own.
    /// </summary>
    private const string CRLF = "\r\n";
    /// <summary>
    /// Pixels packed into each byte of a monochrome row, which sets widthInBytes in
    /// ConvertBitmapToMonochromaticColorBytes.
    /// </summary>
    private const int ByteWidth = 8;

    /// <summary>标签打印dpi</summary>
    private const int Dpi = 203;

    private readonly IniHelper _iniFile = new();

    #region 字体

    //标签 40*30 长度12  字体大小12  一个中文等于2个字符，一个字符等于一小格
    //标签 40*30 长度12  字体大小14  一个中文等于2个字符，一个字符等于一小格
    //标签 40*30 长度12  字体大小16  一个中文等于2个字符，一个字符等于一小格

    #endregion 字体

    private const int Min = 10;
    /// <summary>
    /// Min is the divisor in both GetContentMaxLenght overloads. Only the values of these constants
    /// are shown here.
    /// </summary>
    private const int Mid = 14;
    private const int Max = 18;
    private const string FontFamily = "";

    /// <summary>
    ///     获取字体条件下可显示最大长度
    /// </summary>
    /// <param name="fontStyle"></param>
    /// <param name="labelWidth"></param>
    /// <returns></returns>
    private int GetContentMaxLenght(FontStyle fontStyle, LabelWidth labelWidth)
    {
        // The budget is in half-width units, as GetContentLenght counts them. For Paper40_30 the
        // normal font gets 40/10*6 = 24. HeightBold goes through decimal, so 40/10*6*2/3 = 16 with
        // no early truncation. WidthBold and W_H_Bold first divide the ints (40/10 = 4) and then
        // halve, 4*6*0.5 = 12.
        var paper = CreateLabelWidth(labelWidth);
        switch (fontStyle)
        {
            case FontStyle.HeightBold: return (int)((decimal)paper.Item1 / Min * 6 * 2 / 3);
            case FontStyle.WidthBold:
            case FontStyle.W_H_Bold: return (int)(paper.Item1 / Min * 6 * 0.5);
            default: return paper.Item1 / Min * 6;
        }
    }

    /// <summary>
    /// Same rules, but the width comes from a double tuple in mm. HeightBold and the default pass
    /// it through ToInt before dividing. WidthBold and W_H_Bold divide the double directly by 10,
    /// so a fraction survives until the final cast.
    /// </summary>
    private int GetContentMaxLenght(FontStyle fontStyle, (double Width, double Height) paper)
    {
        switch (fontStyle)
        {
            case FontStyle.HeightBold: return (int)((decimal)paper.Item1.ToInt() / Min * 6 * 2 / 3);
            case FontStyle.WidthBold:
            case FontStyle.W_H_Bold: return (int)(paper.Item1 / 10 * 6 * 0.5);
            default: return paper.Item1.ToInt() / Min * 6;
        }
    }

    /// <summary>
    ///     根据标签宽度转换
    /// </summary>
    /// <param name="labelWidth"></param>
    /// <returns>标签宽度（20*10=（20，10））</returns>
    public (int Width, int Height) CreateLabelWidth(LabelWidth labelWidth)
    {
        // Maps the paper enum to (width, height) in millimetres. Any value not listed falls back
        // to 40×30, and the table matches CreateActualReat entry for entry.
        switch (labelWidth)
        {
            case LabelWidth.Paper40_30: // x*30
                return (40, 30);

            case LabelWidth.Paper50_30: // x*30
                return (50, 30);

            case LabelWidth.Paper50_40:
                return (50, 40);

            case LabelWidth.Paper40_50:
                return (40, 50);

            case LabelWidth.Paper40_60:
                return (40, 60);

            case LabelWidth.Paper30_50:
                return (30, 50);

            case LabelWidth.Paper40_40:
                return (40, 40);

            case LabelWidth.Paper60_40:
                return (60, 40);

            default:
                return (40, 30);
        }
    }

    /// <summary>
    ///     获取内容长度 中文按2个长度 字母符号按1个长度计算
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    private int GetContentLenght(string str)
    {
        // Tests each UTF-16 unit on its own against the range U+0391 to U+FFE5. Units inside the
        // range weigh 2 and all others weigh 1, so "中a" gives 3 and an empty string gives 0.
        var length = 0;
        var regStr = "^[\\u0391-\\uFFE5]+$"; //是否为中文
        for (var i = 0; i < str.Length; i++)
        {
            if (Regex.IsMatch(str[i].ToString(), regStr))
            {
                length += 2;
            }
            else
            {
                length++;
            }
        }

        return length;
    }

    /// <summary>
    ///     旧的解析逻辑
    /// </summary>
    /// <param name="printerBase"></param>
    /// <param name="rowTemplates"></param>
    /// <returns>指令集</returns>
    public List<byte> OldParse(PrinterBaseModel printerBase, List<LabelPrintContent> rowTemplates)
    {
        // The label size is read from the first template entry only, so every entry is treated as
        // sharing that size.
        var width = (int)rowTemplates.FirstOrDefault().Width;
        var height = (int)rowTemplates.FirstOrDefault().Height;
        var bytes = new List<byte>();
        // The setup commands are encoded in this order and must come before CLS and any drawing. A
        // Forward direction maps to 1 and every other direction maps to 0.
        new List<string>
            {
                TSPL.Size(width, height), //标签纸大小
                TSPL.Direction(printerBase.Direction == PrintDirectionType.Forward ? 1 : 0), //设置条形码的打印方向
                TSPL.Reference(0, 0), //标签原点坐标
                TSPL.Gap(2.0m) //行间距
            }
            .ForEach(item =>
            {
                var value = EncoderHelper.GetBytes(item);
                bytes.AddRange(value);
            });
        var paperWidth = MapMmToDots(Dpi, width); //标签纸打印宽点数
        // This height in dots is what OldPrintText receives as its width limit (totalWidth).
        var paperHeight = MapMmToDots(Dpi, height); //标签纸打印高点数
        // CLS clears the printer's image buffer, so every element command must follow it.
        bytes.AddRange(EncoderHelper.GetBytes(TSPL.Cls())); //清除缓冲区的打印任务
        //非成对计量打印位置
        foreach (var rowTemplate in rowTemplates)
        {
            // PrintHelper.ComputePrintPosition supplies the dot position of this entry on a single
            // label. OldParse adds no column offset because it prints one column.
            var (offsetDotsX, offsetDotsY) =
                PrintHelper.ComputePrintPosition(Dpi, rowTemplate.DotWidth, rowTemplate.DotHeight, width, height, rowTemplate.x, rowTemplate.y);
            var x = 0;
            var y = 0;
            // offsetX stays 0 and is passed through unchanged to the text renderer.
            var offsetX = 0;
            x = offsetDotsX;
            y = offsetDotsY;
            switch (rowTemplate.dataType)
            {
                case DataType.Text:
                    //存放中文字符切割后的集合
                    foreach (var item in OldPrintText(rowTemplate, x, y, offsetX, paperHeight))
                    {
                        bytes.AddRange(item);
                    }
                    // The paired value goes on its own line, 1.4 font heights lower. If
                    // GetFontDots returned 24, ny would be y + 33 after the int cast.
                    if (rowTemplate.IsPaired)
                    {
                        var nx = x;
                        var ny = (int)(y + PrintHelper.GetFontDots(rowTemplate.fontSize) * 1.4);

                        // The second line is built from AdaptClone's result with data replaced by
                        // PairedValue and x/y moved, rather than by editing rowTemplate.
                        var item = rowTemplate.AdaptClone();
                        item.data = rowTemplate.PairedValue;
                        item.x = nx;
                        item.y = ny;
                        foreach (var pairedBytes in OldPrintText(item, nx, ny, offsetX, paperHeight))
                        {
                            bytes.AddRange(pairedBytes);
                        }

                    }
                    break;

                // Unlike Parse, this path sends a TSPL BARCODE text command built by
                // TsplInstruction and encodes it as UTF-8, not as a rasterized image.
                case DataType.BarCode: //条码
                    var result = PrintBarcode(rowTemplate, x, y);
                    var barCodeBytes = Encoding.UTF8.GetBytes(result);
                    bytes.AddRange(barCodeBytes);
                    break;

                case DataType.Bitmap: // 处理位图
                    // data is treated as a file path here. A path that does not exist produces no
                    // bytes and no error.
                    if (File.Exists(rowTemplate.data))
                    {
                        var resultBmp =
                            PrintBitmap(rowTemplate, x, y);
                        foreach (var item in resultBmp)
                        {
                            bytes.AddRange(item);
                        }
                    }

                    break;
            }
        }

        // PRINT 1,1 closes the job. Everything before it only fills the buffer.
        bytes.AddRange(EncoderHelper.GetBytes(TSPL.Print(1, 1)));
        return bytes;
    }

    /// <summary>
    ///     解析方法
    /// </summary>
    /// <param name="printerBase"></param>
    /// <param name="rowTemplates">模板数据</param>
    /// <returns></returns>
    public List<byte> Parse(PrinterBaseModel printerBase, List<List<LabelPrintContent>> rowTemplates)
    {
        // Size comes from the first entry of the first column. Total paper width is columns ×
        // label width plus the 2 mm gaps between them, so two 40 mm labels give 82 mm.
        var width = (int)rowTemplates.FirstOrDefault().FirstOrDefault().Width;
        var height = (int)rowTemplates.FirstOrDefault().FirstOrDefault().Height;
        var printColumn = printerBase.PrintColumn;
        var gapMM = 2; //间距 mm
        var paperWidth = printColumn * width + (printColumn - 1) * gapMM;
        var bytes = new List<byte>();
        new List<string>
            {
                TSPL.Size(paperWidth, height), //标签纸大小
                TSPL.Direction(printerBase.Direction == PrintDirectionType.Forward ? 1 : 0), //设置条形码的打印方向
                TSPL.Reference(0, 0), //标签原点坐标
                TSPL.Gap(gapMM) //行间距
            }
            .ForEach(item =>
            {
                var value = EncoderHelper.GetBytes(item);
                bytes.AddRange(value);
            });

        var paperX = MapMmToDots(Dpi, width); //标签纸打印宽点数
        var paperY = MapMmToDots(Dpi, height); //标签纸打印高点数
        var paperHeight = paperX;
        // CLS has to follow the setup commands and come before any element in any column.
        bytes.AddRange(EncoderHelper.GetBytes(TSPL.Cls())); //清除缓冲区的打印任务
        var tempX = 0;
        var tempY = 0;
        // Fixed dot offsets for four label sizes; every other size gets none. Note that tempY is
        // later added to x and tempX to y.
        if (width == 50 && height == 30)
        {
            tempX = 10;
            tempY = 12;
        }
        else if (width == 69 && height == 38)
        {
            tempX = -25;
        }
        else if (width == 70 && height == 38)
        {
            tempX = -8;
            tempY = 15;
        }
        else if (width == 75 && height == 38)
        {
            tempX = 27;
            tempY = 10;
        }

        // Template lists beyond PrintColumn are ignored. When there are fewer lists than columns,
        // the extra columns stay blank.
        var total = Math.Min(printColumn, rowTemplates.Count); //列数（取列数和模板数的小值）
        for (var col = 0; col < total; col++)
        {
            // Left edge of the column. Column 1 of a 40 mm label starts at 42 mm, which
            // MapMmToDots turns into 336 dots.
            var dxMm = col * (width + gapMM);
            var offsetDotsX = PrintHelper.MapMmToDots(Dpi, dxMm); //偏移X坐标

            // Right edge of the column, passed as the width limit for text. Column 0 of 40 mm
            // gives 40 mm, and column 1 gives 82 mm, which is 656 dots.
            var dyMm = ((col + 1) * width + col * gapMM);
            paperHeight = PrintHelper.MapMmToDots(Dpi, dyMm); //偏移Y坐标

            //非成对计量打印位置
            foreach (var rowTemplate in rowTemplates[col])
            {
                // The position is computed for a single label of width×height; the column's left
                // offset and the size-specific tweaks are added afterwards.
                var (offsetDotsX1, offsetDotsY) = PrintHelper.ComputePrintPosition(Dpi, rowTemplate.DotWidth, rowTemplate.DotHeight,
                    width, height, rowTemplate.x, rowTemplate.y);
                var x = offsetDotsX;
                var offsetY = 0;
                x += offsetDotsX1;
                x += tempY;
                var y = offsetDotsY + tempX;
                switch (rowTemplate.dataType)
                {
                    case DataType.Text:
                        //存放中文字符切割后的集合
                        foreach (var item in PrintText(rowTemplate, x, y, offsetY, paperHeight))
                        {
                            bytes.AddRange(item);
                        }

                        // As in OldParse, the paired value prints 1.4 font heights below the main
                        // text. Here it goes through PrintText, so the entry's rotation applies.
                        if (rowTemplate.IsPaired) {
                            var nx = x;
                            var ny = (int)(y + PrintHelper.GetFontDots(rowTemplate.fontSize) * 1.4);

                            var item = rowTemplate.AdaptClone();
                            item.data = rowTemplate.PairedValue;
                            item.x = nx;
                            item.y = ny;
                            foreach (var result in PrintText(item, nx, ny, offsetY, paperHeight)) {
                                bytes.AddRange(result);
                            }

                        }

                        break;

                    case DataType.BarCode: //条码
                        // Empty barcode data is skipped before rasterizing, so no barcode image is
                        // generated for it.
                        if (!string.IsNullOrEmpty(rowTemplate.data))
                        {
                            foreach (var item in PrintBarcodeByte(rowTemplate, x, y))
                            {
                                bytes.AddRange(item);
                            }
                        }

                        break;

                    case DataType.Bitmap: // 处理位图
                        // Non-existent image paths are skipped silently.
                        if (File.Exists(rowTemplate.data))
                        {
                            foreach (var item in  PrintBitmap(rowTemplate, x, y))
                            {
                                bytes.AddRange(item);
                            }

                        }

                        break;
                }
            }
        }

        // Ends the job after every column has been written.
        bytes.AddRange(EncoderHelper.GetBytes(TSPL.Print(1, 1)));
        return bytes;
    }

    /// <summary>
    /// 分行
    /// </summary>
    /// <param name="printerBase"></param>
    /// <param name="rowTemplates">模板数据</param>
    /// <param name="rect"></param>
    /// <returns></returns>
    public List<byte> Parse(PrinterBaseModel printerBase, List<RowTemplate> rowTemplates, (double Width, double Height) rect)
    {
        // rect is in millimetres as doubles. Unlike the list-of-lists Parse, every column prints
        // the same rowTemplates, so the label is repeated across the paper.
        var (width, height) = rect;
        var bytes = new List<byte>();
        var printColumn = printerBase.PrintColumn;
        double gapMM = 2; //间距 mm
        // For two 40 mm columns this gives 40*2 + 1*2 = 82 mm, which is rounded through ToInt for
        // SIZE.
        var paperWidth = printColumn * width + (printColumn - 1) * gapMM.ToDouble();
        new List<string>
            {
                TSPL.Size(paperWidth.ToInt(), height.ToInt()), //标签纸大小
                TSPL.Direction(printerBase.Direction == PrintDirectionType.Forward ? 1 : 0), //设置条形码的打印方向
                TSPL.Reference(0, 0), //标签原点坐标
                TSPL.Gap(gapMM.ToDecimal()) //行间距
            }
            .ForEach(item =>
            {
                var value = EncoderHelper.GetBytes(item);
                bytes.AddRange(value);
            });

        // CLS must come after the setup commands and before the rows.
        bytes.AddRange(EncoderHelper.GetBytes(TSPL.Cls())); //清除缓冲区的打印任务

        //根据偏移量计算xy轴的值(1mm=8px)
        var offsetY = 5;
        // A 1 mm inset added to each column's left edge. Column 1 of 40 mm starts at 1*(40+2)+1 =
        // 43 mm, or 344 dots at 8 per mm.
        var x = 1;

        //绑定打印模板
        for (var col = 0; col < printColumn; col++)
        {
            //计算X偏移坐标
            var dxMm = col * (width + gapMM) + x;
            var paperX = PrintHelper.MapMmToDots(Dpi, dxMm); //偏移X坐标

            //计算Y偏移坐标
            var dyMm = (col + 1) * width + col * gapMM;
            // The right edge of the column in dots, used as the text width limit. Column 0 of 40
            // mm gives 320.
            var paperHeight = PrintHelper.MapMmToDots(Dpi, dyMm); //偏移Y坐标
            // Restarting lineY for each column makes every column print its rows from the same top
            // offset of 5 dots.
            var lineY = offsetY;

            foreach (var rowTemplate in rowTemplates)
            {
                var originContent = rowTemplate.Content.ToString();
                // Rows with empty content are skipped without moving lineY, so they take no
                // vertical space.
                if (string.IsNullOrEmpty(originContent))
                {
                    continue;
                }

                var fSize = CreateFontSize(rowTemplate.FontStyle);
                // Wrapping uses rect's width, while the multi-column branch below sizes itself
                // from printerBase.LabelWidth.
                var maxLenght = GetContentMaxLenght(rowTemplate.FontStyle, rect);

                // A multi-column row is printed as one line whatever its content, and then lineY
                // advances by one line height.
                if (rowTemplate.ControlType == ControlType.MuilColums)
                {
                    bytes.AddRange(GetMuilColums(rowTemplate, paperX, lineY, printerBase.LabelWidth, paperHeight));
                    // The line step is fSize*Dpi/100 in integer maths: size 12 gives 2436/100 = 24
                    // dots, 16 gives 32 and 20 gives 40.
                    lineY += fSize * Dpi / 100;
                    continue;
                }

                // Long text is split greedily by character weight, and each piece is printed on
                // its own line.
                var splitContents = SplitStringByChar(originContent, maxLenght);
                foreach (var content in splitContents)
                {
                    // Each piece is rendered as a regular, unrotated bitmap, with the column's
                    // right edge passed as totalWidth.
                    foreach (var item in TextViaBitmap(EncoderHelper.Encoding_GB18030, content, paperX, lineY, fSize,
                                 System.Drawing.FontStyle.Regular, 0, Dpi, FontFamily, 0,
                                 paperHeight))
                    {
                        bytes.AddRange(item);
                    }

                    lineY += fSize * Dpi / 100;
                }
            }
        }

        bytes.AddRange(EncoderHelper.GetBytes(TSPL.Print(1, 1)));

        return bytes;
    }

    public string ParseImage(PrinterBaseModel printerBase, List<RowTemplate> rowTemplates, (double Width, double Height) rect)
    {
        // Builds a preview image, not printer commands. The rows repeat in each column as in the
        // matching Parse overload.
        var (width, height) = rect;
        var printColumn = printerBase.PrintColumn;
        var gapMM = 2.0; // 间距 mm
        var paperWidth = printColumn * width + (printColumn - 1) * gapMM.ToDouble();
        // 计算图片尺寸（使用打印分辨率）
        var imageWidth = MapMmToDotsFix(Dpi, paperWidth); // 使用实际打印分辨率
        var imageHeight = MapMmToDotsFix(Dpi, height); // 使用实际打印分辨率
        // The paper size is written back to printerBase at 100 per inch: 40 mm becomes 157 and 30
        // mm becomes 118.
        printerBase.PrintPaperWidth = MapMmToDotsFix(100, paperWidth);
        printerBase.PrintPaperHeight = MapMmToDotsFix(100, height);
        // 创建位图
        using var bitmap = new Bitmap(imageWidth, imageHeight);
        //设置分辨率
        bitmap.SetResolution(203, 203);


        using var g = Graphics.FromImage(bitmap);
        // 清空背景为白色
        g.Clear(Color.White);

        // 根据打印方向调整显示
        if (printerBase.Direction == PrintDirectionType.Reverse)
        {
            // The transform is set before anything is drawn, so every later draw lands rotated
            // 180° about the image's centre.
            g.TranslateTransform(imageWidth, imageHeight);
            g.RotateTransform(180);
        }

        // The same 1 mm left inset per column as in Parse.
        var x = 1;

        // 绑定打印模板
        for (var col = 0; col < printColumn; col++)
        {
            //计算X偏移坐标
            var dxMm = col * (width + gapMM) + x;
            var paperX = PrintHelper.MapMmToDots(Dpi, dxMm); // 偏移X坐标

            //计算Y偏移坐标
            var dyMm = (col + 1) * width + col * gapMM;
            var paperHeight = PrintHelper.MapMmToDots(Dpi, dyMm); // 偏移Y坐标
            // Each column restarts at 2 px from the top.
            var offsetY = 2;


            foreach (var rowTemplate in rowTemplates)
            {
                var originContent = rowTemplate.Content.ToString();
                if (string.IsNullOrEmpty(originContent))
                {
                    continue;
                }

                // Size follows the rows' FontStyle. Only FontStyle.Bold gets a bold face, and text
                // is not wrapped here, unlike Parse.
                var fSize = CreateFontSize(rowTemplate.FontStyle);

                // 设置原点定位到模板左上角
                g.PageUnit = GraphicsUnit.Pixel;

                // 设置高质量渲染
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.TextRenderingHint = TextRenderingHint.AntiAlias;

                // 字体样式设置
                var fontStyle = rowTemplate.FontStyle == FontStyle.Bold
                    ? System.Drawing.FontStyle.Bold
                    : System.Drawing.FontStyle.Regular;

                // 打印分辨率是 203 dpi
                var fontSizePoints = fSize; // 像素直接转为打印机对应的“点”

                // The CreateFontSize value is converted by PrintHelper before it becomes an Arial
                // size.
                var fontSizePoints1 = PrintHelper.ConvertFontSizePixelToPound(fontSizePoints);

                // 创建字体
                var font = new Font("Arial", fontSizePoints1, fontStyle);

                // 绘制文本
                g.DrawString(originContent, font, new SolidBrush(Color.Black),
                    new PointF(paperX, offsetY));

                // Same integer line step as Parse: size 12 moves down 24 px.
                offsetY += fSize * Dpi / 100;
            }
        }

        // 保存图片到本地
        return SaveBitmapToLocal(bitmap, imageWidth, imageHeight);
    }

    /// <summary>
    /// Rounds to the nearest dot. 30 mm is 239.76 at 203 dpi, which gives 240, and 118.11 at 100,
    /// which gives 118. MapMmToDots truncates instead.
    /// </summary>
    public int MapMmToDotsFix(int printDpi, double lengthInMm)
    {
        return (int)Math.Round(lengthInMm / 25.4 * printDpi);
    }

    public string ParseImage(PrinterBaseModel printerBase, List<List<LabelPrintContent>> rowTemplates)
    {
        // The size comes from the first entry of the first column, and the paper width uses the
        // same int formula as the list-of-lists Parse.
        var width = (int)rowTemplates.FirstOrDefault().FirstOrDefault().Width;
        var height = (int)rowTemplates.FirstOrDefault().FirstOrDefault().Height;
        var printColumn = printerBase.PrintColumn;
        var gapMM = 2; //间距 mm
        var paperWidth = printColumn * width + (printColumn - 1) * gapMM;
        // 计算图片尺寸（使用打印分辨率）
        var imageWidth = MapMmToDotsFix(Dpi, paperWidth); // 使用实际打印分辨率
        var imageHeight = MapMmToDotsFix(Dpi, height); // 使用实际打印分辨率
        printerBase.PrintPaperWidth = MapMmToDotsFix(100, paperWidth);
        printerBase.PrintPaperHeight = MapMmToDotsFix(100, height);

        // Sorts the caller's lists in place, including columns that will not be drawn. List.Sort
        // is not stable, so entries with equal keys can change their relative order.
        for (var i = 0; i < rowTemplates.Count; i++)
        {
            // 列内：条码/位图优先；文本压到后面
            rowTemplates[i].Sort((a, b) =>
            {
                // 0=条码/位图，1=普通文本
                var ka = a.dataType == DataType.BarCode || a.dataType == DataType.Bitmap ? 0 : 1;
                // Barcodes and images sort first, so text drawn afterwards lands on top of them.
                var kb = b.dataType == DataType.BarCode || b.dataType == DataType.Bitmap ? 0 : 1;
                return ka.CompareTo(kb);
            });
        }

        // 总列数（取列数和模板数的小值）
        var total = Math.Min(printColumn, rowTemplates.Count);
        // 创建位图
        using var bitmap = new Bitmap(imageWidth, imageHeight);
        //设置分辨率
        bitmap.SetResolution(203, 203);

        using var g = Graphics.FromImage(bitmap);
        // 清空背景为白色
        g.Clear(Color.White);

        // 根据打印方向调整显示
        if (printerBase.Direction == PrintDirectionType.Reverse)
        {
            // Set before any drawing so the whole label is flipped 180°.
            g.TranslateTransform(imageWidth, imageHeight);
            g.RotateTransform(180);
        }

        // 绑定打印模板
        for (var col = 0; col < total; col++)
        {
            // Unlike the RowTemplate preview, there is no 1 mm inset; column 1 of 40 mm starts at
            // 42 mm, or 336 px.
            var dxMm = col * (width + gapMM);
            var offsetDotsX = PrintHelper.MapMmToDots(Dpi, dxMm); //偏移X坐标


            // 绘制列内的所有元素
            foreach (var rowTemplate in rowTemplates[col])
            {
                // Template positions are scaled from the DotWidth/DotHeight design space to one
                // label's width and the image height. For example, x=160 with DotWidth 320 on a
                // 40 mm label (320 dots) gives 160, plus the column offset.
                var x = (int)(rowTemplate.x / (float)rowTemplate.DotWidth * MapMmToDotsFix(Dpi, width)) + offsetDotsX.ToInt();
                // y is scaled to the whole image height, with no column term because columns only
                // differ horizontally.
                var y = (int)(rowTemplate.y / (float)rowTemplate.DotHeight * imageHeight);

                switch (rowTemplate.dataType)
                {
                    case DataType.Text:
                        // The paired line is drawn only if the main text had horizontal room. It
                        // is placed one font height lower, without the 1.4 factor that Parse uses.
                        if (PrintTextImage(rowTemplate, x, y, 0, g, imageWidth, out var pairedNewSize))
                        {
                            if (rowTemplate.IsPaired)
                            {
                                var nx = x;
                                var ny = y + PrintHelper.GetFontDots(rowTemplate.fontSize);

                                var item = rowTemplate.AdaptClone();
                                item.data = rowTemplate.PairedValue;
                                item.x = nx;
                                item.y = ny;
                                PrintTextImage(item, nx, ny, 0, g, imageWidth, out var originalSize);
                            }
                        }

                        break;

                    case DataType.BarCode:
                        // The barcode is stretched to the height set in millimetres and the width
                        // kept by the aspect ratio.
                        PrintBarcodeImage(rowTemplate, x, y, g);
                        break;

                    case DataType.Bitmap:
                        PrintBitmapImage(rowTemplate, x, y, g);
                        break;
                }
            }
        }

        // 保存图片到
        return SaveBitmapToLocal(bitmap, imageWidth, imageHeight);
    }

    /// <summary>
    /// Writes under BaseDirectory\temp\LabelPrint\. The directory is created on demand, and the
    /// millisecond timestamp in the name keeps repeated calls apart.
    /// </summary>
    private string SaveBitmapToLocal(Bitmap bitmap, int width, int height)
    {
        var fileName = "";
        try
        {
            // 保存到程序目录的 temp\LabelPrint 文件夹
            var basePath = AppDomain.CurrentDomain.BaseDirectory;
            var imagesPath = Path.Combine(basePath, "temp" + "\\" + "LabelPrint" + "\\");

            if (!Directory.Exists(imagesPath))
            {
                Directory.CreateDirectory(imagesPath);
            }

            fileName = $"Label_{width}x{height}_{DateTime.Now:yyyyMMdd_HHmmss_fff}.png";
            fileName = Path.Combine(imagesPath, fileName);

            bitmap.Save(fileName, ImageFormat.Png);
        }
        catch (Exception ex)
        {
            // Failures are logged, not thrown. The caller then gets whatever fileName held at that
            // moment, which may point to a file that was never written.
            NLog.LogManager.GetCurrentClassLogger().Error(ex, "保存标签调试图片失败");
        }


        return fileName;
    }

    /// <summary>
    ///     打印位图到图片
    /// </summary>
    /// <param name="item"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="g"></param>
    private void PrintBitmapImage(LabelPrintContent item, int x, int y, Graphics g)
    {
        // A path that does not exist is skipped. Load or draw exceptions are swallowed, leaving
        // that area blank.
        if (!File.Exists(item.data))
        {
            return;
        }

        try
        {
            var bitmap = Image.FromFile(item.data);
            DrawImageWithTransform(item, x, y, g, bitmap);
        }
        catch (Exception)
        {
        }
    }

    // 绘制图片
    private static void DrawImageWithTransformNew(LabelPrintContent item, int x, int y, Graphics g, Image bitmap,
        int actualHeight, int actualWidth)
    {
        // 保存图形状态
        var state = g.Save();
        // Wrapping the draw in Save/Restore keeps this element's translate and rotate from
        // affecting later elements on the same Graphics.
        try
        {
            // 设置渲染方式
            g.InterpolationMode = InterpolationMode.NearestNeighbor;
            // Nearest-neighbour sampling with half-pixel offset keeps scaled barcode bars
            // hard-edged instead of blurred.
            g.PixelOffsetMode = PixelOffsetMode.Half;
            g.SmoothingMode = SmoothingMode.None;

            // 根据需求调整坐标
            if (item.roateAngle > 0)
            {
                // Only positive angles rotate, and they turn the image about its top-left corner
                // at (x, y). Zero or negative angles take the unrotated branch.
                g.TranslateTransform(x, y); // 平移到旋转点
                g.RotateTransform(item.roateAngle);

                // 绘制图片
                var oldInterpolation = g.InterpolationMode;
                var oldSmoothing = g.SmoothingMode;

                // 针对缩放图片优化渲染质量
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                g.SmoothingMode = SmoothingMode.None;

                // 绘制图片（此时修改过坐标系）
                g.DrawImage(bitmap, 0, 0, actualWidth, actualHeight);

                // 恢复设置
                g.InterpolationMode = oldInterpolation;
                g.SmoothingMode = oldSmoothing;
            }
            else
            {
                // 无旋转的情况

                // 绘制图片
                var oldInterpolation = g.InterpolationMode;
                var oldSmoothing = g.SmoothingMode;

                // 针对缩放图片优化渲染质量
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                g.SmoothingMode = SmoothingMode.None;

                // 创建目标矩形
                var destRect = new Rectangle(x, y, actualWidth, actualHeight);

                // 绘制图片
                g.DrawImage(bitmap, destRect);

                // 恢复设置
                g.InterpolationMode = oldInterpolation;
                g.SmoothingMode = oldSmoothing;
            }
        }
        finally
        {
            // 恢复图形状态
            g.Restore(state);
        }
    }

    // 辅助方法：绘制带变换的图片
    private static void DrawImageWithTransform(LabelPrintContent item, int x, int y, Graphics g, Image bitmap)
    {
        // 保存原有的渲染设置
        var oldInterpolation = g.InterpolationMode;
        // The interpolation, pixel offset and smoothing settings are saved by hand here because no
        // Graphics state is pushed. They are restored after drawing.
        var oldPixelOffset = g.PixelOffsetMode;
        var oldSmoothing = g.SmoothingMode;

        // 针对缩放图片优化渲染质量
        g.InterpolationMode = InterpolationMode.NearestNeighbor;
        g.PixelOffsetMode = PixelOffsetMode.Half;
        g.SmoothingMode = SmoothingMode.None;
        // 根据需求调整坐标
        var isRotate = item.roateAngle > 0;
        int logicalX = 0;
        int logicalY = 0;
        // Rotation is done on the image's pixels with RotateFlip, which changes the Image passed
        // in, not on the Graphics.
        if (isRotate)
        {
            // 保留旋转前的宽高
            var originalWidth = bitmap.Width;
            var originalHeight = bitmap.Height;

            // 旋转图片
            switch (item.roateAngle)
            {
                case 90:
                    bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    // After 90°, the image is moved left by its old height. A 100×40 image at
                    // (300, 50) becomes 40×100 and is drawn at (260, 50).
                    logicalX = x-originalHeight;
                    logicalY = y;
                    break;

                case 180:
                    bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    // After 180°, the image is moved back by its full width and height, so its far
                    // corner lands at (x, y).
                    logicalX = x-originalWidth;
                    logicalY = y-originalHeight;
                        break;

                case 270:
                    bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    logicalX = x;
                    // After 270°, only y shifts, by the old width.
                    logicalY = y-originalWidth;
                        break;

            }

            // Clamping keeps a rotated image from starting past the left or top edge of the
            // canvas.
            if (logicalX < 0)
            {
                logicalX = 0;
            }
            if (logicalY < 0)
            {
                logicalY = 0;
            }
        }
        else
        {
            logicalX = x;
            logicalY = y;
        }


        // 绘制图片
        g.DrawImage(bitmap, logicalX, logicalY);


        // 恢复设置
        g.InterpolationMode = oldInterpolation;
        g.PixelOffsetMode = oldPixelOffset;
        g.SmoothingMode = oldSmoothing;
    }

    /// <summary>
    ///     打印条码到图片
    /// </summary>
    /// <param name="item"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="g">画布</param>
    private void PrintBarcodeImage(LabelPrintContent item, int x, int y, Graphics g)
    {
        // 生成条形码
        var barCodeHeight = MapMmToDotsFix(Dpi, item.barCodeHeight);

        // 查询二维码状态
        var isQRCode = item.key.ToLabelPrintKeyType() == LabelPrintKeyType.barCode;
        // 生成条形码-跟旋转无关，都是横着生成的
        var barcodeBitmap = BarcodeUtil.GeneratePixelBarcode(item.data, barCodeHeight, isQRCode, true, 2.0f);

        // 计算条码尺寸
        var aspectRatio = (double)barcodeBitmap.Width / barcodeBitmap.Height;

        // QR output gets 12 extra pixels of height. The width follows the aspect ratio: an 80 px
        // non-QR code generated at 200×50 becomes 320 wide.
        var heigth = barCodeHeight + (isQRCode ? 12 : 0);
        var actualHeight = heigth;
        var actualWidth = (actualHeight * aspectRatio).ToInt();

        DrawImageWithTransformNew(item, x, y, g, barcodeBitmap, actualHeight, actualWidth);
    }

    public static Bitmap ResizeBitmapForBarcode(Bitmap source, int width, int height)
    {
        // The caller owns the returned bitmap. The background is cleared to white, and the source
        // is scaled with nearest-neighbour so bar edges stay sharp.
        var result = new Bitmap(width, height);
        using var g = Graphics.FromImage(result);
        g.Clear(Color.White);
        g.InterpolationMode = InterpolationMode.NearestNeighbor; // 条码专用插值
        g.PixelOffsetMode = PixelOffsetMode.Half; // 像素对齐

        // 使用DrawImage绘制而不是DrawImageUnscaled
        g.DrawImage(source, 0, 0, width, height);

        return result;
    }

    private bool PrintTextImage(LabelPrintContent item, int x, int y, int v, Graphics g, int width, out SizeF textSize)
    {
        // 设置原点定位到模板左上角
        g.PageUnit = GraphicsUnit.Pixel;

        // 设置渲染方式
        g.SmoothingMode = SmoothingMode.None;
        // One bit per pixel with grid fitting gives glyphs without grey edges, which suits a
        // monochrome print.
        g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;

        // 字体字号样式设置
        var fontStyle = item.fontSizeStyle == FontStyle.Bold
            ? System.Drawing.FontStyle.Bold
            : System.Drawing.FontStyle.Regular;

        // 打印分辨率是 203 dpi
        var fontSizePoints = item.fontSize; // 像素直接转为打印机对应的“点”
        var fontSizePoints1 = PrintHelper.ConvertFontSizePixelToPound(fontSizePoints);


        // 适当考虑高值会超出标签
        var scaleFactor = (192f / Dpi);
        var effectiveFont = fontSizePoints1 * scaleFactor;

        // 创建字体
        var font = new Font("Arial", fontSizePoints1, fontStyle, GraphicsUnit.Point);
        //先算一次文本存储在多少行，宽度位置不会超过临界值
        if (!MeasureText(item, x, 0, g, font, width, out var charactersFitted, out textSize))
        {
            return false;
        }

        var content = item.data;
        // 绘制文本
        var isRotate = item.roateAngle > 0;
        GraphicsState originalState = null;
        if (isRotate)
        {
            // 保存当前状态
            originalState = g.Save();
            // Translate, rotate and translate back turn the text about its own top-left corner,
            // not about the canvas origin.
            var centerX = x; // 文本左边界作为旋转中心
            var centerY = y; // 文本顶边作为旋转中心
            // 绘制文本
            g.TranslateTransform(centerX, centerY);
            g.RotateTransform(item.roateAngle);
            g.TranslateTransform(-centerX, -centerY);
        }


        g.DrawString(content, font, new SolidBrush(Color.Black),
            new PointF(x, y));
        if (isRotate)
        {
            // State is saved and restored only when rotating, so unrotated text leaves the
            // transform as it was.
            g.Restore(originalState);
        }

        return true;
    }

    private bool MeasureText(LabelPrintContent item, int x, int xOffset, Graphics g, Font font, int width,
        out int charactersFitted, out SizeF textSize)
    {
        var offsetDotsX = width;
        // The room left is width minus (x - xOffset). With width 656 and x 600 that is 56 px. Zero
        // or less means no room.
        var maxWidth = offsetDotsX - (x - xOffset);
        var content = item.data;
        if (maxWidth <= 0)
        {
            textSize = SizeF.Empty;
            charactersFitted = 0;
            return false;
        }

        // NoWrap with character trimming measures a single line within maxWidth and a 300 px
        // height.
        var format = new StringFormat(StringFormatFlags.NoWrap)
        {
            Trimming = StringTrimming.Character
        };
        var size = new SizeF(maxWidth, 300); // 预留足够高度
        // Returns true whenever there is any room, even if only part of the text fits.
        // charactersFitted and textSize report how much did.
        textSize = g.MeasureString(content, font, size, format, out charactersFitted, out var linesFilled);
        return true;
    }

    public List<byte[]> OldPrintText(LabelPrintContent item, int x, int y, int offsetDotsX, int width)
    {
        // The content rule: with no PairedValue, data alone. When paired, data alone, since the
        // caller prints the pair on its own line. Otherwise both on one line, so "Price" and "9.9"
        // give "Price:9.9".
        var content = "";
        if (string.IsNullOrEmpty(item.PairedValue))
        {
            content = item.data;
        }
        else
        {
            if (item.IsPaired)
            {
                content = $"{item.data}";
            }
            else
            {
                content = $"{item.data}:{item.PairedValue}";
            }
        }

        // Rotation is fixed at 0 on this old path, and the bitmap comes from
        // OldGenerateTextBitmap.
        return OldTextViaBitmap(EncoderHelper.Encoding_GB18030,
            content, x, y,
            item.fontSize, System.Drawing.FontStyle.Regular, 0,
            Dpi, FontFamily, 0, width);
    }

    public List<byte[]> OldTextViaBitmap(
        Encoding instructionEncoding,
        string text,
        int x, int y,
        int fontSize,
        System.Drawing.FontStyle fontStyle,
        int rotate,
        int printerDpi,
        string windowsFontName,
        int offsetX,
        int totalWidth)
    {
        // Empty text yields an empty list, so callers append nothing.
        if (string.IsNullOrEmpty(text))
        {
            return new List<byte[]>();
        }

        Bitmap bitmap = null;
        try
        {
            // x and y are passed by ref so the generator can adjust them. The adjusted values are
            // what the BITMAP command uses.
            bitmap = PrintHelper.OldGenerateTextBitmap(text, ref x, ref y, fontSize, fontStyle, rotate, printerDpi,
                windowsFontName, offsetX,
                totalWidth);
            return Bitmap(instructionEncoding, bitmap, x, y);
        }
        finally
        {
            // The bitmap is disposed only after Bitmap has read it into bytes.
            bitmap?.Dispose();
        }
    }


    public List<byte[]> PrintText(LabelPrintContent item, int x, int y, int offsetDotsX, int width)
    {
        // Same content rule as OldPrintText, but the entry's roateAngle is passed through and
        // GenerateTextBitmap is used.
        var content = "";
        if (string.IsNullOrEmpty(item.PairedValue))
        {
            content = item.data;
        }
        else
        {
            if (item.IsPaired)
            {
                content = $"{item.data}";
            }
            else
            {
                content = $"{item.data}:{item.PairedValue}";
            }
        }

        return TextViaBitmap(EncoderHelper.Encoding_GB18030,
            content, x, y,
            item.fontSize, System.Drawing.FontStyle.Regular, item.roateAngle,
            Dpi, FontFamily, 0, width);
    }


    public string PrintBarcode(LabelPrintContent item, int x, int y)
    {
        // Returns TSPL text, not bytes. barCodeHeight is passed as given, with rotation and Dpi.
        return TsplInstruction.Barcode(item.data, x, y, item.barCodeHeight, item.roateAngle, Dpi);
    }

    public List<byte[]> PrintBarcodeByte(LabelPrintContent item, int x, int y)
    {
        // 生成条形码
        var printY = PrintHelper.MapMmToDots(Dpi, item.barCodeHeight);

        // 查询二维码状态
        var isQRCode = item.key.ToLabelPrintKeyType() == LabelPrintKeyType.barCode;
        // 生成条形码-跟旋转无关，都是横着生成的
        var barcodeBitmap = BarcodeUtil.GeneratePixelBarcode(item.data, 50, isQRCode, true, 2.0f);

        // 计算条码尺寸
        var aspectRatio = (double)barcodeBitmap.Width / barcodeBitmap.Height;

        // QR output gets 12 extra dots and others get 2. A 10 mm non-QR code is 82 tall, and with
        // a 4:1 ratio it is 328 wide.
        var heigth = printY + (isQRCode ? 12 : 2);
        var actualHeight = heigth;
        var actualWidth = (actualHeight * aspectRatio).ToInt();
        // 根据实际尺寸调整位图大小
        var resizedBitmap = ResizeBitmapForBarcode(barcodeBitmap, actualWidth, actualHeight);


        // 旋转图片
        var oxx = x;
        var oyy = y;
        var wxx = resizedBitmap.Width;
        var wyy = resizedBitmap.Height;
        // The offsets keep the rotated barcode's far corner at (x, y). After 270 degrees only y
        // shifts, as in the preview.
        switch (item.roateAngle)
        {
            case 90:
                resizedBitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                // For example, a 328×82 barcode at (400, 100) rotated 90° is placed at (318, 100).
                x = oxx-wyy;
                y = oyy;
                break;

            case 180:
                resizedBitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                x = oxx-wxx;
                y = oyy-wyy;
                break;

            case 270:
                resizedBitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                x = oxx;
                y = oyy-wxx;
                break;
        }

        // Clamping keeps the BITMAP position from going negative.
        if (x < 0)
        {
            x = 0;
        }
        if (y < 0)
        {
            y = 0;
        }

        // Bitmap reads the size after rotation, so a 90° barcode reports its rotated width and
        // height.
        return Bitmap(EncoderHelper.Encoding_GB18030, resizedBitmap,
            x, y);
    }

    public List<byte[]> PrintBitmap(LabelPrintContent item, int x, int y)
    {
        Bitmap bitmap = null;
        try
        {
            //bmp等未知类型图片
            bitmap = new Bitmap(item.data);

            var converter = new ImageFormatConverter();
            var imgType = converter.ConvertToString(bitmap.RawFormat);
            List<byte[]> result;
            if ((ImageFormat)converter.ConvertFromString(imgType) == ImageFormat.Bmp)
            {
                result = TsplInstruction.Bmp(EncoderHelper.Encoding_GB18030, item.data, x, y);
            }
            else
            {
                result = TsplInstruction.Bitmap(EncoderHelper.Encoding_GB18030,
                    bitmap, x, y);
            }

            return result;
        }
        finally
        {
            // Disposed in finally, so the file handle is released even when conversion throws.
            bitmap?.Dispose();
        }
    }

    /// <summary>
    /// 根据 LabelWidth 枚举值创建 (宽度, 高度) 元组。
    /// </summary>
    /// <param name="labelWidth">标签尺寸的枚举值。</param>
    /// <returns>两个整数组成的元组 (Width, Height)。</returns>
    public (int Width, int Height) CreateActualReat(LabelWidth labelWidth)
    {
        // Same size table and 40×30 fallback as CreateLabelWidth.
        switch (labelWidth)
        {
            // 规则: {number1}_{number2} 表示尺寸为 (number1, number2) 毫米
            case LabelWidth.Paper40_30:
                return (40, 30);

            case LabelWidth.Paper50_30:
                return (50, 30);

            case LabelWidth.Paper50_40:
                return (50, 40);

            case LabelWidth.Paper40_50:
                return (40, 50);

            case LabelWidth.Paper40_60:
                return (40, 60);

            case LabelWidth.Paper30_50:
                return (30, 50);

            case LabelWidth.Paper40_40:
                return (40, 40);

            case LabelWidth.Paper60_40:
                return (60, 40);

            default:
                return (40, 30); // 保持原有的默认值
        }
    }

    /// <summary>
    ///     获取多列容器
    /// </summary>
    /// <param name="row"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="labelWidth"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    private List<byte> GetMuilColums(RowTemplate row, int x, int y, LabelWidth labelWidth, int height)
    {
        var result = new List<byte>();
        var nextX = x;
        // row.Content is read as a list of column templates. Left-aligned columns flow from x, and
        // each moves nextX by size × character count.
        foreach (var item in row.Content as List<ColumnTemplate>)
        {
            var size = CreateFontSize(item.FontStyle);
            // Right-aligned columns are placed from the row's start x, not nextX, and do not
            // advance nextX. Empty right-aligned content is skipped.
            if (item.AlignStyle == AlignStyle.Right)
            {
                var content = item.Content.ToString();
                // Right-aligned text takes its x from the column start x plus the normal-font
                // limit times 12, minus size times char count, plus 5 below. On a 40 mm label, 5
                // chars at size 12 start 288 - 60 + 5 = 233 dots past x.
                if (!string.IsNullOrEmpty(content))
                {
                    //如果靠右 将这一列单据码转成最大值-计算之前列已用宽度 得出x轴xin值
                    var nx = GetContentMaxLenght(FontStyle.NomalFont, labelWidth) * 12 -
                             size * content.Length;

                    var maxLenght = GetContentMaxLenght(item.FontStyle, labelWidth);

                    content.PadLeft(maxLenght);
                    foreach (var top in TextViaBitmap(EncoderHelper.Encoding_GB18030, content, x + nx + 5,
                                 y, size, System.Drawing.FontStyle.Regular, 0, Dpi,
                                 FontFamily, 0, height))
                    {
                        result.AddRange(top);
                    }
                }
            }
            else
            {
                foreach (var top in TextViaBitmap(EncoderHelper.Encoding_GB18030,
                             item.Content.ToString(), nextX, y,
                             size, System.Drawing.FontStyle.Regular, 0, Dpi,
                             FontFamily, 0, height))
                {
                    result.AddRange(top);
                }

                // "Qty" at size 12 moves the next column 36 dots to the right. Empty content
                // prints nothing and moves nothing.
                nextX += size * item.Content.ToString().Length;
            }
        }

        return result;
    }

    /// <summary>
    ///     将文本按宽度切割成字符串
    /// </summary>
    /// <param name="text">原文本</param>
    /// <param name="maxLenght">文本最大值</param>
    /// <returns>字符串List</returns>
    private List<string> SplitStringByChar(string text, int maxLenght)
    {
        var list = new List<string>();
        // Text that already fits comes back as a one-element list. Empty text comes back as a list
        // holding that empty string.
        if (GetContentLenght(text) <= maxLenght)
        {
            list.Add(text);
        }
        else
        {
            var regStr = "^[\\u0391-\\uFFE5]+$"; //是否为中文
            var length = 0;
            list.Add("");
            for (var i = 0; i < text.Length; i++)
            {
                if (Regex.IsMatch(text[i].ToString(), regStr))
                {
                    length += 2;
                }
                else
                {
                    length++;
                }

                // A greedy fill: characters join the current line until the running weight would
                // pass maxLenght. With maxLenght 4, "ab中文" gives "ab中" and then "文".
                if (length <= maxLenght)
                {
                    var index = list.Count - 1; //获取最后一行下标
                    var str = list[index];
                    list[index] = str + text[i];
                }
                else
                {
                    if (Regex.IsMatch(text[i].ToString(), regStr))
                    {
                        // The new line starts with the character that overflowed, so the weight
                        // restarts at that character's own weight.
                        length = 2;
                    }
                    else
                    {
                        length = 1;
                    }

                    list.Add(text[i].ToString()); //新增一行
                }
            }
        }

        return list;
    }

    /// <summary>
    ///     根据label宽度生成标签纸的宽、高值
    /// </summary>
    /// <param name="labelWidth"></param>
    /// <returns>根据Dpi*25.4*长度 得出的值与点数相关的值</returns>
    public (int Width, int Height) CreateReat(LabelWidth labelWidth)
    {
        // Sizes in dots, using 8 per mm, so Paper40_30 gives (320, 240).
        switch (labelWidth)
        {
            case LabelWidth.Paper40_30:
                return (MapMmToDots(Dpi, 40), MapMmToDots(Dpi, 30));

            case LabelWidth.Paper50_30:
                return (MapMmToDots(Dpi, 50), MapMmToDots(Dpi, 30));

            case LabelWidth.Paper50_40:
                return (MapMmToDots(Dpi, 50), MapMmToDots(Dpi, 40));

            case LabelWidth.Paper40_50:
                return (MapMmToDots(Dpi, 40), MapMmToDots(Dpi, 50));

            case LabelWidth.Paper40_60:
                return (MapMmToDots(Dpi, 40), MapMmToDots(Dpi, 60));

            case LabelWidth.Paper30_50:
                return (MapMmToDots(Dpi, 30), MapMmToDots(Dpi, 50));

            case LabelWidth.Paper40_40:
                return (MapMmToDots(Dpi, 40), MapMmToDots(Dpi, 40));

            case LabelWidth.Paper60_40:
                return (MapMmToDots(Dpi, 60), MapMmToDots(Dpi, 40));

            default:
                return (MapMmToDots(Dpi, 30), MapMmToDots(Dpi, 40));
        }
    }

    /// <summary>
    ///     根据枚举设置字体大小
    /// </summary>
    /// <param name="fontStyle"></param>
    /// <returns></returns>
    public int CreateFontSize(FontStyle fontStyle)
    {
        // NomalFont, WidthBold and any unlisted style give 12, HeightBold gives 16, and W_H_Bold
        // and Bold give 20. The result serves both as the text size and in the line step.
        switch (fontStyle)
        {
            case FontStyle.NomalFont:
                return 12;

            case FontStyle.WidthBold: // 宽度
                return 12;

            case FontStyle.HeightBold: // 高度
                return 16;

            case FontStyle.W_H_Bold:
                return 20;

            case FontStyle.Bold:
                return 20;

            default:
                return 12;
        }
    }

    /// <summary>
    /// At Dpi (203) this uses 8 dots per mm, at 300 it uses 12, at 600 it uses 24, and for any
    /// other value it uses dpi/25.4, as PrintHelper.MapMmToDots does. The product is truncated,
    /// so 40 mm at Dpi gives 320 dots, the same as MapMmToDotsFix.
    /// </summary>
    public int MapMmToDots(int printDpi, double lengthInMm)
    {
        double dotsPer1Mm;
        if (printDpi == Dpi)
            dotsPer1Mm = 8; // 203dpi 用此标准
        else if (printDpi == 300)
            dotsPer1Mm = 12; // 300dpi 用此标准
        else if (printDpi == 600)
            dotsPer1Mm = 24; // 600dpi 用此标准
        else
            dotsPer1Mm = printDpi / 25.4; // 其余 dpi 按道理计算值，精度有限
        // The cast truncates, so 0.9 mm at 8 per mm gives 7 dots.
        return (int)(lengthInMm * dotsPer1Mm);
    }

    public List<byte[]> TextViaBitmap(
        Encoding instructionEncoding,
        string text,
        int x, int y,
        int fontSize,
        System.Drawing.FontStyle fontStyle,
        int rotate,
        int printerDpi,
        string windowsFontName,
        int offsetX,
        int totalWidth)
    {
        // Empty text returns an empty list before any bitmap is made.
        if (string.IsNullOrEmpty(text))
        {
            return new List<byte[]>();
        }

        Bitmap bitmap = null;
        try
        {
            // As in the old path, x and y may be adjusted by the generator, and those values are
            // written into the command.
            bitmap = PrintHelper.GenerateTextBitmap(text, ref x, ref y, fontSize, fontStyle, rotate, printerDpi,
                windowsFontName, offsetX,
                totalWidth);
            return Bitmap(instructionEncoding, bitmap, x, y);
        }
        finally
        {
            bitmap?.Dispose();
        }
    }

    /// <summary>
    ///     将位图转换成 TSPL 指令以用于打印机的逆变换打印
    /// </summary>
    /// <remarks>
    ///     TSC二进制位图的左右两侧宽度必须为8的整数倍，不满8位的空位用0填充。
    ///     生成格式 BITMAP x,y,width_in_bytes,height,mode,data... 无结尾回车换行
    ///     <para>
    ///         mode
    ///         <br />
    ///         0：OVERWRITE，覆盖模式。
    ///         <br />
    ///         1：OR，当打印数据与底图发生重叠时，若两者均为空白，则该处打印为空白，否则为黑色。
    ///         <br />
    ///         2：XOR，当打印数据与底图发生重叠时，若两者不同，则该处打印为黑色，否则为空白。
    ///         <br />
    ///         3：DEFAULT，若设定为黑色，打印数据部分不能覆盖底图，空白数据可覆盖底图。
    ///         <br />
    ///         4：COMPLEMENT，反转打印。
    ///     </para>
    /// </remarks>
    /// <param name="instructionEncoding"></param>
    /// <param name="bitmap"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public List<byte[]> Bitmap(Encoding instructionEncoding, Bitmap bitmap, int x, int y)
    {
        // The command is three parts appended in order: the text header with the byte width and
        // pixel height, the raw rows, then CRLF. A 20×24 image gives "BITMAP x,y,3,24,0," and 72
        // bytes.
        ConvertBitmapToMonochromaticColorBytes(bitmap, false, out var widthInBytes, out var bytes);
        return new List<byte[]>
        {
            instructionEncoding.GetBytes($"BITMAP {x},{y},{widthInBytes},{bitmap.Height},0,"),
            bytes,
            instructionEncoding.GetBytes(CRLF)
        };
    }

    public void ConvertBitmapToMonochromaticColorBytes(
        Bitmap bitmap,
        bool bitPrintMarkedWithOne,
        out int widthInBytes,
        out byte[] bytes)
    {
        //将像素宽度字节少于1字节填补为一个字节的宽度；
        //如果图像的像素宽度为9像素，那么widthInBytes等于2；
        //如果图像的像素宽度为176像素，那么widthInBytes等于22。
        widthInBytes = (int)Math.Ceiling(bitmap.Width / (double)ByteWidth);

        //计算总共字节数
        var totoalBytes = widthInBytes * bitmap.Height;

        //创建并初始化字节数组
        bytes = new byte[totoalBytes];
        // Bytes are written row by row, widthInBytes per row. indexOf ends exactly at the array's
        // length.
        var indexOf = 0; //indexOf 用以指向字节数组的位置

        //确定颜色数组警戒值：用来确定图像某个像素位置为黑色还是白色，
        //小于该值为黑，大于为白，该值域为 0-255。
        var alertValue = 180;

        string markedValue;
        string unMarkedValue;
        // With false, as Bitmap passes, dark pixels become 0 bits and light pixels or padding
        // become 1 bits.
        if (bitPrintMarkedWithOne)
        {
            markedValue = "1";
            unMarkedValue = "0";
        }
        else
        {
            markedValue = "0";
            unMarkedValue = "1";
        }

        for (var y = 0; y < bitmap.Height; y++)
        {
            for (var i = 0; i < widthInBytes; i++)
            {
                // The leading "0" makes a 9-digit binary string, which does not change the value.
                // Two dark pixels and six light ones with false give "000111111", which is 63.
                var sb = new StringBuilder("0");
                for (var j = 0; j < 8; j++)
                {
                    var x = i * 8 + j;
                    var t = y;
                    // Bits past the image width, in the last byte of a row, are filled with the
                    // unmarked value.
                    if (x >= bitmap.Width)
                    {
                        sb.Append(unMarkedValue);
                        continue;
                    }

                    // GetPixel is called once per pixel, and only RGB decides the bit.
                    var curColor = bitmap.GetPixel(x, t);
                    if (curColor.R + curColor.G + curColor.B > alertValue * 3)
                    {
                        sb.Append(unMarkedValue);
                    }
                    else
                    {
                        sb.Append(markedValue);
                    }
                }

                var result = Convert.ToByte(sb.ToString(), 2);
                bytes[indexOf++] = result;
            }
        }
    }
}
