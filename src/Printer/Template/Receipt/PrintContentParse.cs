/*
 * Turns a list of receipt row templates into an ordered list of PrintContent entries for an
 * ESC/POS receipt printer, and builds the entries that open the cash drawer. Parse works out the
 * characters per line from the paper width and sends each row to the builder for its ControlType.
 * It then adds blank feed lines and an optional cut command. Text rows become strings of font and
 * alignment commands plus text laid out by StringParse at widths derived from that line length.
 * Barcode and QR rows are rendered to GUID-named PNG files under the application's
 * temp\ReceiptPrint folder and referenced by path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BarcodeStandard;
using System.IO;
using System.Linq;
using System.Text;
using Printer.Model;
using Printer.Template.Receipt.Template;
using QRCoder;
using SkiaSharp;
using Spire.Barcode;
using Type = BarcodeStandard.Type;
using Mapster;
using Cashier.Common.Util;
using NLog;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using Dapper;

namespace Printer.Template.Receipt
{
    /// <summary>
    /// 打印内容解析类
    /// </summary>
    public class PrintContentParse
    {
        #region 基本方法
        /// <summary>
        /// 文件路径缓存
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> _fileCache = new ConcurrentDictionary<string, string>();

        private const char Space = ' ';
        #endregion

        /// <summary>
        /// 解析打印模版
        /// </summary>
        /// <param name="printerBase"></param>
        /// <param name="rowTemplates"></param>
        /// <returns></returns>
        public List<PrintContent> Parse(ReceiptPrinterBase printerBase, List<RowTemplate> rowTemplates)
        {
            // Characters per printed line: 32 for 58 mm paper, 40 for 76 mm paper, and 48 for any
            // other width. Every text builder below lays out its columns against this value.
            int MaxLength=printerBase.PaperWidth== Model.Enums.PaperWidth.Width58mm?32: printerBase.PaperWidth == Model.Enums.PaperWidth.Width76mm? 40: 48;
            List<PrintContent> printContents = new List<PrintContent>();
            PrintContent content = null;
            // An exception from a row is logged and only that row is left out. The other rows,
            // and the feed lines and cut below, are still added.
            foreach (var item in rowTemplates)
            {
                try
                {
                    // A ControlType with no case here adds nothing for its row. A null result, as
                    // empty barcode or QR data gives, also leaves the row out.
                    switch (item.ControlType)
                    {
                        case Printer.Template.Enums.ControlType.TwoColums:
                            content = GetTwoColumsPrintContent(item, MaxLength);
                            if (content != null)
                                printContents.Add(content);
                            break;
                        case Printer.Template.Enums.ControlType.Single:
                            content = GetSignle(item, MaxLength);
                            if (content != null)
                                printContents.Add(content);
                            break;
                        case Printer.Template.Enums.ControlType.Table:
                            content = GetTableContent(item);
                            if (content != null)
                                printContents.Add(content);
                            break;
                        case Printer.Template.Enums.ControlType.Rows:
                            content = GetRow(item, MaxLength);
                            if (content != null)
                                printContents.Add(content);
                            break;
                        case Printer.Template.Enums.ControlType.BarCode:
                            content = GetBarCodeContent(item);
                            if (content != null)
                                printContents.Add(content);
                            break;
                        case Printer.Template.Enums.ControlType.QrCode:
                            content = GetQrCodeContent(item);
                            if (content != null)
                                printContents.Add(content);
                            break;
                        case Printer.Template.Enums.ControlType.BitMap:
                            content = GetBitmap(item,printerBase.PaperWidth);
                            if (content != null)
                                printContents.Add(content);
                            break;
                        case Printer.Template.Enums.ControlType.MuilColums:
                            content = GetMultiColumsPrintContent(item, MaxLength);
                            if (content != null)
                                printContents.Add(content);
                            break;
                        case Printer.Template.Enums.ControlType.TwoColumnMultiRow:
                            content = GetTwoColumsMultiRowPrintContent(item, MaxLength);
                            if (content != null)
                                printContents.Add(content);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    LogManager.GetCurrentClassLogger().Error(ex, "解析打印行失败");
                }
            }
            // Adds PaperLines blank entries after the body, each a single space and a newline. A
            // count of zero or less adds none.
            for (int i = 0; i < printerBase.PaperLines; i++)
            {
                PrintContent enter = new PrintContent();
                enter.Format = Printer.Template.Enums.RowFormat.Line;
                enter.Content = new StringBuilder().AppendLine(" ");
                enter.AlignStyle = Printer.Template.Enums.AlignStyle.Left;
                enter.FontStyle = Printer.Template.Enums.FontStyle.NomalFont;
                enter.BitmapFile = string.Empty;
                printContents.Add(enter);
            }

            
            // The cut entry comes last, after the feed lines. A CutWay other than Hemisection or
            // FullCut adds no cut entry at all.
            if (printerBase.CutWay == Printer.Model.Enums.CutWay.Hemisection)
            {
                PrintContent cutPaper = new PrintContent
                {
                    Format = Printer.Template.Enums.RowFormat.Line,
                    Content = new StringBuilder(Command.EscPosInstruction.PartialCut())  //half cut
                };
                printContents.Add(cutPaper);
            }
            else if (printerBase.CutWay == Printer.Model.Enums.CutWay.FullCut)
            {
                PrintContent cutPaper = new PrintContent
                {
                    Format = Printer.Template.Enums.RowFormat.Line,
                    Content = new StringBuilder(Command.EscPosInstruction.FullCut())
                };
                printContents.Add(cutPaper);
            }
           

            return printContents;
        }

        /// <summary>
        /// 打开钱箱
        /// </summary>
        /// <returns></returns>
        public List<PrintContent> BuildOpenCashBoxContent()
        {
            // Queues the two cash drawer commands in this order, the Pin5 variant second, each as
            // its own Line entry. This list gets no feed lines and no cut.
            var printContents = new List<PrintContent>();

            printContents.Add(new PrintContent
            {
                Format = Printer.Template.Enums.RowFormat.Line,
                Content = new StringBuilder(Command.EscPosCommand.ParseEscPosCommand(Command.EscPosCommand.CashboxCommand))
            });
            printContents.Add(new PrintContent
            {
                Format = Printer.Template.Enums.RowFormat.Line,
                Content = new StringBuilder(Command.EscPosCommand.ParseEscPosCommand(Command.EscPosCommand.CashboxCommandPin5))
            });


            return printContents;
        }

        private PrintContent GetBarCodeContent(RowTemplate data)
        {
            // A null Content yields null, so Parse leaves the row out.
            if (data.Content==null)
            {
                return null;
            }

            // The image is 360 wide and 120 high and includes a label of the content text in 18 pt
            // Arial. An AlignStyle other than Left, Center or Right keeps the library's default
            // alignment.
            Barcode barcode = new Barcode();
            barcode.IncludeLabel = true;
            barcode.LabelFont = new SKFont(SKTypeface.FromFamilyName("Arial"), 18);
            barcode.AlternateLabel = data.Content.ToString();//替换掉原本的文字
            barcode.Height = 120;
            barcode.Width = 360;

            //字体对齐方式 LabelPosition是指设置文字
            switch (data.AlignStyle)
            {
                case Printer.Template.Enums.AlignStyle.Left:
                    barcode.Alignment = AlignmentPositions.Left;
                    break;
                case Printer.Template.Enums.AlignStyle.Center:
                    barcode.Alignment = AlignmentPositions.Center;
                    break;
                case Printer.Template.Enums.AlignStyle.Right:
                    barcode.Alignment = AlignmentPositions.Right;
                    break;
            }
           
            barcode.ImageFormat = SKEncodedImageFormat.Png;

            // The same text that forms the label is encoded as Code 128.
            var CodeImg = barcode.Encode(Type.Code128, data.Content.ToString());

            // Each barcode gets a new GUID-named PNG under the application base directory, so the
            // file of one receipt does not overwrite that of another.
            var bitmapFilePath = AppDomain.CurrentDomain.BaseDirectory + $"temp\\ReceiptPrint\\";
            var filePath = $"{bitmapFilePath}{Guid.NewGuid()}.png";

            if (!Directory.Exists(bitmapFilePath))
                Directory.CreateDirectory(bitmapFilePath);

            if (File.Exists(filePath))
                File.Delete(filePath);
            using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                // The PNG is encoded at quality 100. A null encoding result returns null, so Parse
                // omits the row.
                var pngData = CodeImg.Encode(SKEncodedImageFormat.Png, 100);
                if (pngData == null) return null;
                pngData.SaveTo(fs);
            }

            // Barcode rows use the Barcode format, which sets them apart from the Bitmap format
            // used for QR codes and images.
            return new PrintContent()
            {
                Format = Printer.Template.Enums.RowFormat.Barcode,
                BitmapFile = filePath,
                AlignStyle = data.AlignStyle,
                FontStyle = data.FontStyle
            };
        }

        private PrintContent GetQrCodeContent(RowTemplate data)
        {
            // Content.ToString() runs outside the try, so a null Content throws here and is logged
            // by Parse's catch instead. An empty string returns null.
            var qrCodeData = data.Content.ToString();
            
            if (string.IsNullOrEmpty(qrCodeData)) return null;

            try
            {
                // Error correction level M. The image uses 7 pixels per module, and the true
                // argument draws the quiet zone border.
                var qrCode = new QRCodeGenerator().CreateQrCode(qrCodeData, QRCodeGenerator.ECCLevel.M);

                var pngByteQRCode = new PngByteQRCode(qrCode);
                var sacle = 7;
                var qrCodeImage = pngByteQRCode.GetGraphic(sacle, true);

                // QR images go in a QrCode subfolder of the barcode folder, each under a new GUID
                // name.
                var tempdir = AppDomain.CurrentDomain.BaseDirectory + $"temp\\ReceiptPrint\\QrCode\\";

                //新增图片文件夹
                if (!Directory.Exists(tempdir))
                {
                    Directory.CreateDirectory(tempdir);
                }
                var fileName = $"{Guid.NewGuid()}.png";
               
                var filePath = Path.Combine(tempdir, fileName);
                
                File.WriteAllBytes(filePath, qrCodeImage);

                return new PrintContent()
                {
                    Format = Printer.Template.Enums.RowFormat.Bitmap,
                    BitmapFile = filePath,
                    AlignStyle = data.AlignStyle,
                    FontStyle = data.FontStyle
                };
            }
            catch (Exception ex)
            {
                // A failure while generating or writing the QR image is logged here and returns
                // null, so Parse omits the row without reaching its own catch.
                LogManager.GetCurrentClassLogger().Error(ex, "生成二维码图片失败，回退到原生指令可能不可用");
                return null;
            }
        }       

        /// <summary>
        /// 解析表格数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private PrintContent GetTableContent(RowTemplate data)
        {
            PrintContent content = new PrintContent();
            //解析多行表头
            StringBuilder sb = new StringBuilder();
            // Content must be a TableDataTemplate. Any other type makes this null, and the loop
            // below then throws, which Parse logs.
            TableDataTemplate tableDataTemplate = data.Content as TableDataTemplate;
            string rowString = "";
            // Headers are written first, then data rows. Each header entry becomes exactly one
            // text line.
            foreach (var item in tableDataTemplate.MultiHeaders)
            {
                var columnPara = item.Value;
                //如果显示为横线
                if (columnPara.IsAnLine)
                {
                    // A ruled-line header holds a single ColumnTemplate, which is formatted alone
                    // at its own ColumnWidth.
                    ColumnTemplate columnTemplate = columnPara.ColumnTemplate as ColumnTemplate;
                    rowString = StringParse.ReplaceArgs(columnTemplate.Content,
                                                        columnTemplate.ColumnWidth,
                                                        columnTemplate.AlignStyle,
                                                        columnTemplate.FontStyle,
                                                        columnTemplate.LineStyle);
                    sb.AppendLine(rowString);
                }
                else
                {
                    // Otherwise each column is formatted by ReplaceArgs at its ColumnWidth, and
                    // the results are joined with no separator, so the widths alone fix the column
                    // positions.
                    List<ColumnTemplate> columnTemplates = columnPara.ColumnTemplate as List<ColumnTemplate>;
                    rowString = "";
                    foreach (var column in columnTemplates)
                    {
                        rowString += StringParse.ReplaceArgs(column.Content,
                                                             column.ColumnWidth,
                                                             column.AlignStyle,
                                                             column.FontStyle,
                                                             column.LineStyle);
                    }
                    sb.AppendLine(rowString);
                }
            }
            foreach (var multiTableData in tableDataTemplate.MultiTableDatas)
            {
                var rowParas = multiTableData.Value;
                //解析数据
                rowString = "";
                foreach (var rowPara in rowParas)
                {
                    // A Simple row carries one string at rowPara.Width. A null or empty string
                    // adds no line at all, whereas a column row always adds one.
                    if (rowPara.type == Printer.Template.Enums.DataType.Simple)
                    {
                        string rowData = rowPara.RowData as string;
                        if (!string.IsNullOrEmpty(rowData))
                        {
                            rowString = StringParse.ReplaceArgs(rowData,
                                                                rowPara.Width,
                                                                rowPara.AlignStyle,
                                                                rowPara.FontStyle,
                                                                rowPara.LineStyle);
                            sb.AppendLine(rowString);
                        }
                    }
                    else
                    {
                        rowString = "";
                        // Any other row type carries a column list, which is joined into one line
                        // the same way as a header.
                        List<ColumnTemplate> columnTemplates = rowPara.RowData as List<ColumnTemplate>;
                        foreach (var column in columnTemplates)
                        {
                            rowString += StringParse.ReplaceArgs(column.Content,
                                                                 column.ColumnWidth,
                                                                 column.AlignStyle,
                                                                 column.FontStyle,
                                                                 column.LineStyle);
                        }
                        sb.AppendLine(rowString);
                    }
                }
            }
            // Tables get no font or alignment commands; the text is emitted exactly as built.
            content.Format = Printer.Template.Enums.RowFormat.Line;
            content.Content = sb;
            return content;

        }

        /// <summary>
        /// 获取单列数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="MaxLength">区间内最大打印位置</param>
        /// <returns></returns>
        private PrintContent GetSignle(RowTemplate data, int MaxLength)
        {
            // Builds one text line at the full MaxLength: the font command, then the alignment
            // command, then the text. The row's AlignStyle is used both as a printer command and
            // as the ReplaceArgs argument.
            PrintContent content = new PrintContent()
            {
                Format = Printer.Template.Enums.RowFormat.Line,
                FontStyle = data.FontStyle,
                AlignStyle = data.AlignStyle
            };
            StringBuilder sb_content = new StringBuilder();
            sb_content.Append(Command.EscPosCommand.ParseFontStyle(data.FontStyle));
            sb_content.Append(AddAlignStyleCommand(data.AlignStyle));
            sb_content.AppendLine(StringParse.ReplaceArgs(data.Content.ToString(), MaxLength, data.AlignStyle, data.FontStyle, data.LineStyle));
            content.Content = sb_content;
            return content;
        }

        /// <summary>
        /// 添加对齐打印内容
        /// </summary>
        /// <param name="alignStyle"></param>
        /// <returns></returns>
        private string AddAlignStyleCommand(Printer.Template.Enums.AlignStyle alignStyle)
        {
            string command = "";
            // An AlignStyle other than Left, Center or Right returns an empty string, so no
            // alignment command is sent.
            switch (alignStyle)
            {
                case Printer.Template.Enums.AlignStyle.Left:
                    command = Command.EscPosCommand.ParseEscPosCommand(Command.EscPosCommand.AlignLeftCommand);
                    break;
                case Printer.Template.Enums.AlignStyle.Center:
                    command = Command.EscPosCommand.ParseEscPosCommand(Command.EscPosCommand.AlignCenterCommand);
                    break;
                case Printer.Template.Enums.AlignStyle.Right:
                    command = Command.EscPosCommand.ParseEscPosCommand(Command.EscPosCommand.AlignRightCommand);
                    break;
            }
            return command;
        }

        /// <summary>
        /// 解析一行文字，如果一行文字长度超出打印行最大长度，则自动换行
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private PrintContent GetRow(RowTemplate data, int MaxLength)
        {
            PrintContent content = new PrintContent();

            content.Format = Printer.Template.Enums.RowFormat.Line;
            StringBuilder sb_content = new StringBuilder();

            // Content must be a List<string>. Each string is formatted at MaxLength and ends its
            // own line. The font command is sent once before all the lines, and unlike GetSignle
            // no alignment command is sent.
            List<string> texts = data.Content as List<string>;

            sb_content.Append(Command.EscPosCommand.ParseFontStyle(data.FontStyle));
            foreach (var text in texts)
            {
                sb_content.AppendLine(StringParse.ReplaceArgs(text, MaxLength, data.AlignStyle, data.FontStyle, data.LineStyle));
            }
            content.Content = sb_content;
            return content;
        }
        /// <summary>
        /// 获取图片打印内容
        /// </summary>
        /// <returns></returns>
        private PrintContent GetBitmap(RowTemplate data, Model.Enums.PaperWidth PagerType)
        {
            // The row content and true are passed to ResourceUtil.BuildOssmapImageUrl, and its
            // result is used as the bitmap path as it stands. No file is written here.
            var bitmapFile=ResourceUtil.BuildOssmapImageUrl(data.Content.ToString(), true);
            return new PrintContent()
            {
                Format = Printer.Template.Enums.RowFormat.Bitmap,
                BitmapFile = bitmapFile,
                AlignStyle = data.AlignStyle,
                FontStyle = data.FontStyle
            };
        }
        /// <summary>
        /// 获取多列打印内容
        /// </summary>
        /// <param name="data"></param>
        /// <param name="MaxLength">区间内最大打印位置</param>
        /// <returns></returns>
        private PrintContent GetMultiColumsPrintContent(RowTemplate data, int MaxLength)
        {
            PrintContent content = new PrintContent()
            {
                Format = Printer.Template.Enums.RowFormat.Line
            };
            StringBuilder sb = new StringBuilder();
            // Alignment is forced to Left whatever the row's AlignStyle. Each column's own
            // AlignStyle is instead passed to ReplaceArgs inside its width.
            sb.Append(Command.EscPosCommand.ParseFontStyle(data.FontStyle));
            sb.Append(AddAlignStyleCommand(Printer.Template.Enums.AlignStyle.Left));

            //获取每列内容为多行打印的情况
            List<ColumnTemplate> columns = data.Content as List<ColumnTemplate>;
            // A null or empty column list leaves only the two commands and the closing newline.
            if (columns != null && columns.Count > 0)
            {
                sb = GetLineBreak(columns, sb, MaxLength);
            }

            // GetLineBreak does not end its last line, so the newline here does.
            sb.AppendLine();
            content.Content = sb;
            return content;
        }

        /// <param name="columns">单行列对象</param>
        /// <param name="sb">整个模版打印内容</param>
        /// <param name="MaxLength">区间内最大打印位置</param>
        /// <returns></returns>
        private StringBuilder GetLineBreak(List<ColumnTemplate> columns, StringBuilder sb, int MaxLength)
        {
            // Writes one printed line across all columns, then recurses on the text that did not
            // fit. For example, MaxLength 32 with columns at 50 and 50 percent gives widths 16 and
            // 16. If the first column measures 20, its head prints on line one and its rest on
            // line two. The second column fit on line one, so on line two it prints as empty
            // content at width 16, which keeps the column positions.
            var index = 0;
            var ColNextData = new List<ColumnTemplate>();
            foreach (var i in columns)
            {
                //基准参数
                var isNotEnd = !(index == columns.Count - 1);
                // Integer division truncates: 32 * 33 / 100 gives 10. Percentages that sum to 100
                // can therefore leave a few character positions unused at the end of the line.
                int colLength = MaxLength * i.Percent / 100;
                // Width is measured with the column's font style, so it can differ from the
                // string's Length.
                int textLength = StringParse.GetLength(i.Content, i.FontStyle);

                if (colLength >= textLength)
                {
                    sb.Append(StringParse.ReplaceArgs(i.Content, colLength, i.AlignStyle, i.FontStyle, i.LineStyle, isNotEnd));

                    // Mapster copies the column, so clearing Content does not change the caller's
                    // template. The blank copy keeps this column's slot on continuation lines.
                    ColumnTemplate cols = TypeAdapter.Adapt<ColumnTemplate>(i);
                    cols.Content = "";
                    ColNextData.Add(cols);
                }
                else
                {
                    //在这进行分割拿开头、结尾   取头
                    int breakIndex = StringParse.CaptureLineBreak(i.Content, i.FontStyle, colLength);
                    string headText = i.Content.Substring(0, breakIndex);
                    string overflowText = i.Content.Substring(breakIndex);//多余的字

                    sb.Append(StringParse.ReplaceArgs(headText, colLength, i.AlignStyle, i.FontStyle, i.LineStyle, isNotEnd));

                    ColumnTemplate cols = TypeAdapter.Adapt<ColumnTemplate>(i);
                    cols.Content = overflowText;
                    ColNextData.Add(cols);
                }

                index += 1;
            }

            // Recursion stops only once every carried column is empty. The line break between
            // passes is added here.
            if (ColNextData.Count(a => !string.IsNullOrEmpty(a.Content)) > 0)
            {
                sb.AppendLine();
                // sb is the same builder that was passed in, so the recursive call appends in
                // place and returns that same object.
                sb = GetLineBreak(ColNextData, sb, MaxLength);
            }

            return sb;
        }


        /// <summary>
        /// 获取两列打印内容
        /// </summary>
        /// <param name="data"></param>
        /// <param name="MaxLength">区间内最大打印位置</param>
        /// <returns></returns>
        private PrintContent GetTwoColumsPrintContent(RowTemplate data, int MaxLength)
        {
            PrintContent result = new PrintContent()
            {
                Format = Printer.Template.Enums.RowFormat.Line
            };
            // Content must be a Tuple of two ColumnTemplate values. Percent is not used here.
            var colums = data.Content as Tuple<ColumnTemplate, ColumnTemplate>;

            StringBuilder sb = new StringBuilder();
            var text = "";
            //固定列宽

            var len1 = StringParse.GetLength(colums.Item1.Content.ToString(), colums.Item1.FontStyle);
            // The first column is formatted at exactly its measured width, and the second column
            // gets the remainder. For example, at MaxLength 32 a first column measuring 6 leaves
            // 26 for the second.
            text = StringParse.ReplaceArgs(colums.Item1.Content.ToString(), len1, colums.Item1.AlignStyle, colums.Item1.FontStyle, colums.Item1.LineStyle, false);

            text += StringParse.ReplaceArgs(colums.Item2.Content.ToString(), MaxLength - len1, colums.Item2.AlignStyle, colums.Item2.FontStyle, colums.Item2.LineStyle, false);

            sb.AppendLine($"{text}");

            result.Content = sb;
            return result;
        }

        /// <summary>
        /// 获取双列多行打印内容
        /// </summary>
        /// <param name="data"></param>
        /// <param name="MaxLength">区间内最大打印位置</param>
        /// <returns></returns>
        private PrintContent GetTwoColumsMultiRowPrintContent(RowTemplate data, int MaxLength)
        {
            PrintContent result = new PrintContent();
            result.Format = Printer.Template.Enums.RowFormat.Line;
            // Content must be a list of three-column tuples. Each tuple produces two printed
            // lines.
            var colums = data.Content as List<Tuple<ColumnTemplate, ColumnTemplate, ColumnTemplate>>;

            StringBuilder sb = new StringBuilder();
            string text = "";
            int len1 = MaxLength;
            foreach (var item in colums)
            {
                len1 = StringParse.GetLength(item.Item1.Content.ToString(), item.Item1.FontStyle);//第一列打印的长度
                var maxColwidth = MaxLength * item.Item1.Percent / 100;
                // When the first column measures wider than its Percent share, it takes a line of
                // its own at its measured width. The next line then holds the third column at its
                // Percent share, followed by the second column at MaxLength minus the third
                // column's measured width, so the third column comes first on that line.
                if (len1 > maxColwidth)
                {
                    text = StringParse.ReplaceArgs(item.Item1.Content.ToString(), len1, item.Item1.AlignStyle, item.Item1.FontStyle, item.Item1.LineStyle, false);
                    sb.AppendLine($"{text}");
                    maxColwidth = MaxLength * item.Item3.Percent / 100;
                    text = StringParse.ReplaceArgs(item.Item3.Content.ToString(), maxColwidth, item.Item3.AlignStyle, item.Item3.FontStyle, item.Item3.LineStyle, false);
                    var len2 = StringParse.GetLength(item.Item3.Content.ToString(), item.Item3.FontStyle);
                    var freeLength = MaxLength - len2;
                    text += StringParse.ReplaceArgs(item.Item2.Content.ToString(), freeLength, item.Item2.AlignStyle, item.Item2.FontStyle, item.Item2.LineStyle, false);
                }
                else
                {
                    // Otherwise line one is the first column at its Percent share followed by the
                    // second column at MaxLength minus the first column's measured width, and line
                    // two is the third column alone. For example, MaxLength 48 with Percent 50 and
                    // a first column measuring 10 gives widths of 24 and 38.
                    text = StringParse.ReplaceArgs(item.Item1.Content.ToString(), maxColwidth, item.Item1.AlignStyle, item.Item1.FontStyle, item.Item1.LineStyle, false);
                    var freeLength = MaxLength - len1;
                    text += StringParse.ReplaceArgs(item.Item2.Content.ToString(), freeLength, item.Item2.AlignStyle, item.Item2.FontStyle, item.Item2.LineStyle, false);
                    text += "\n";
                    maxColwidth = MaxLength * item.Item3.Percent / 100;
                    text += StringParse.ReplaceArgs(item.Item3.Content.ToString(), maxColwidth, item.Item3.AlignStyle, item.Item3.FontStyle, item.Item3.LineStyle, false);
                }
                // Each tuple's text ends with one AppendLine, which uses Environment.NewLine.
                // Inside the else branch the two lines are joined by a bare \n instead.
                sb.AppendLine($"{text}");
            }
            result.Content = sb;

            return result;
        }
    }
}
