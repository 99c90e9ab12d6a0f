/*
 * Renders an editable preview of a receipt template on a WPF element. When Info and TemplateDatas
 * are both set and the template type is 1, OnRender calls DrawingCheckedOut, which runs each
 * section drawer in a fixed top-to-bottom order and passes a shared y offset by ref. Each drawer
 * looks up its template entry and sample data, draws text or images, and records a
 * TemplateTextArea band from the section's start y to its end y. After rendering, the band list
 * goes to InfoCommand. Mouse clicks hit-test those bands and report the band through
 * CheckedCommand, with IsShow cleared when the click lands on the close-icon corner.
 */
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Util;
using Infrastructure;
using Infrastructure.Enums;
using Printer.Core.Enums;
using Printer.Main.Extensions;
using Printer.Main.Models.Http.Template.Request;
using Printer.Main.Models.Http.Template.Response;
using Printer.Main.Template.Models;
using Printer.Main.Utils;
using Printer.Template.Models;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TemplateData = Printer.Main.Template.Models.TemplateData;
using TemplateDataResp = Printer.Main.Models.Http.Template.Response.TemplateDataResp;
using BitmapFrame = System.Windows.Media.Imaging.BitmapFrame;


namespace Printer.Template.Contorl
{

    /// <summary>
    /// The layout math uses Width rather than ActualWidth, so the element expects an explicit
    /// Width. With WPF's default NaN width, every computed x coordinate would be NaN.
    /// </summary>
    public class TemplateContorl : FrameworkElement
    {
        /// <summary>
        /// Uses the same callback as TemplateDatas, so changing either property requests a redraw,
        /// but only once Info is non-null.
        /// </summary>
        public static readonly DependencyProperty InfoProperty = DependencyProperty.Register("Info", typeof(PrintTemplateInfo), typeof(TemplateContorl), new PropertyMetadata(OnInfoChanged));

        /// <summary>
        /// Holds sample values for each attribute key. Fields holding lists, such as product names
        /// or prices, are comma-separated strings with one entry per product row.
        /// </summary>
        public static readonly DependencyProperty TemplateDatasProperty = DependencyProperty.Register("TemplateDatas", typeof(List<TemplateDataResp>), typeof(TemplateContorl), new PropertyMetadata(OnInfoChanged));

        /// <summary>
        /// Runs at the end of each successful render with the freshly rebuilt band list.
        /// </summary>
        public static readonly DependencyProperty InfoCommandProperty = DependencyProperty.Register("InfoCommand", typeof(ICommand), typeof(TemplateContorl), new PropertyMetadata(null));

        /// <summary>
        /// Runs on a click inside a band, with the band's IsShow set to show whether the close
        /// corner was hit.
        /// </summary>
        public static readonly DependencyProperty CheckedCommandProperty = DependencyProperty.Register("CheckedCommand", typeof(ICommand), typeof(TemplateContorl), new PropertyMetadata(null));

        /// <summary>
        /// Gray pen with a 5-on/3-off dash, used for the separator lines drawn by CreateLine.
        /// </summary>
        Pen Pen;
        /// <summary>
        /// Blue dashed border pen for the highlight rectangle that CreateArea draws around a
        /// selected section.
        /// </summary>
        Pen dashedPen;

        /// <summary>
        /// Is cleared and refilled in section order on every render. OnMouseDown reads it, and the
        /// same list instance is handed to InfoCommand, so a holder of that reference sees it
        /// change on the next render.
        /// </summary>
        List<TemplateTextArea> textAreas = new();

        /// <summary>
        /// Horizontal inset on both sides. Region rectangles span from 10 to Width - 10, and most
        /// text starts at a literal x of 10.
        /// </summary>
        private readonly double _leftmagin = 10;
        private readonly double _linedarsh = 2;
        /// <summary>
        /// Vertical gap added after almost every drawn row, image or separator.
        /// </summary>
        private readonly double _rowspecing = 5;
        /// <summary>
        /// Offset of a separator line below the current y. CreateLine advances y by this value plus
        /// the row spacing, so 7 in total.
        /// </summary>
        private readonly double _linespecing = 2;
        /// <summary>
        /// Used both as the first section's starting y and as the padding added under the last row
        /// when the control's Height is set.
        /// </summary>
        private readonly double _buttom = 10;

        /// <summary>
        /// Captured once in the constructor. Every FormattedText uses it, so text measurement
        /// follows the DPI read at construction time.
        /// </summary>
        double pixelsPerDip;

        /// <summary>
        /// Both pens are built up front because every render uses them.
        /// </summary>
        public TemplateContorl()
        {
            pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;

            CreatePen();
        }

        /// <summary>
        /// Both pens are frozen after setup, which makes them immutable and lets WPF reuse them
        /// across renders without change tracking.
        /// </summary>
        public void CreatePen()
        {
            Pen = new Pen(CovertorBrush("#999999"), 1);
            Pen.DashStyle = new DashStyle { Dashes = new DoubleCollection { 5, 3 } };
            Pen.Freeze();

            dashedPen = new Pen(CovertorBrush("#157CF6"), 1);
            dashedPen.DashStyle = new DashStyle(new[] { 4.0, 4.0 }, 0);  // 4.0表示虚线的长度和间隔
            dashedPen.Freeze();
        }

        public PrintTemplateInfo Info
        {
            get { return (PrintTemplateInfo)GetValue(InfoProperty); }
            set { SetValue(InfoProperty, value); }
        }

        public List<TemplateDataResp> TemplateDatas
        {
            get { return (List<TemplateDataResp>)GetValue(TemplateDatasProperty); }
            set { SetValue(TemplateDatasProperty, value); }
        }

        public ICommand InfoCommand
        {
            get { return (ICommand)GetValue(InfoCommandProperty); }
            set { SetValue(InfoCommandProperty, value); }
        }

        public ICommand CheckedCommand
        {
            get { return (ICommand)GetValue(CheckedCommandProperty); }
            set { SetValue(CheckedCommandProperty, value); }
        }

        /// <summary>
        /// Only invalidates the visual. If TemplateDatas arrives before Info, nothing is redrawn
        /// until Info is also set.
        /// </summary>
        private static void OnInfoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TemplateContorl control = d as TemplateContorl;

            if (control != null && control.Info != null)
            {
                control.InvalidateVisual();
            }
        }

        /// <summary>
        /// Redraws from scratch each time. The band list is reset first, so after an early return
        /// no stale bands remain for hit-testing.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // A transparent fill over the whole surface makes every point hit-testable in WPF, so
            // OnMouseDown also fires on blank gaps between drawn items.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(0, 0, ActualWidth, ActualHeight));
            // Cleared before the early returns, so an Info still in creation or missing data
            // leaves an empty band list.
            textAreas.Clear();
            if (Info == null || Info.IsCreate)
                return;
            if (TemplateDatas == null)
                return;
            // Only template type 1 with content is drawn. Other types still reach InfoCommand
            // below, but with an empty list.
            if (Info.TemplateType == 1 && Info.TemplateContent != null && Info.TemplateContent.Data != null)
            {
                DrawingCheckedOut(drawingContext);
            }

            // Publishes the bands after drawing, so listeners receive start and end y values that
            // match what is on screen.
            InfoCommand?.Execute(textAreas);
        }

        /// <summary>
        /// Finds the first band whose vertical span strictly contains the click. A point exactly on
        /// a band boundary matches no band.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            var localPoint = e.GetPosition(this);

            foreach (var item in textAreas)
            {
                // Bands are stacked without overlap because each section starts where the previous
                // one ended, so at most one band matches.
                if (localPoint.Y > item.StartPoint && localPoint.Y < item.EndPoint)
                {
                    // The corner test covers the last 30 DIPs of width and the first 30 DIPs of
                    // the band. The close icon sits at ActualWidth - 25 to ActualWidth - 10 and at
                    // the band top plus 15, so the test covers the icon with a margin. For
                    // example, with ActualWidth 300, a click at x 285 and at band start plus 10
                    // counts as a close.
                    if (localPoint.X > ActualWidth - 30 && localPoint.Y < item.StartPoint + 30)
                    {
                        item.IsShow = false;
                        CheckedCommand?.Execute(item);
                    }
                    else
                    {
                        item.IsShow = true;
                        CheckedCommand?.Execute(item);
                    }

                    // Stops after the first matching band, so each click raises CheckedCommand at
                    // most once.
                    break;
                }
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Draws the receipt sections in a fixed order. Each call reads y and moves it past
        /// whatever it drew, so reordering these lines reorders the sections and their bands.
        /// Sections that are unchecked or lack data leave y unchanged.
        /// </summary>
        private void DrawingCheckedOut(DrawingContext drawingContext)
        {
            // Starts at the same 10-DIP value that is used as the bottom padding.
            double yPosition = _buttom;
            CreateTicketHeaderImage(drawingContext, ref yPosition);
            CreateStore(drawingContext, ref yPosition);
            CreateDocumentType(drawingContext, ref yPosition);
            CreateLine(drawingContext, ref yPosition);
            CreateTicketHeaderInfo(drawingContext, ref yPosition);
            CreateProductList(drawingContext, ref yPosition);
            CreateCheckoutInfo(drawingContext, ref yPosition);
            CreateActualPrice(drawingContext, ref yPosition);
            CreatePaymentMethod(drawingContext, ref yPosition);
            CreateLine(drawingContext, ref yPosition);
            CreateMemberInfo(drawingContext, ref yPosition);
            CreateReceiptFooterInfo(drawingContext, ref yPosition);
            // 二维码（限制宽度和高度）
            CreateQrCode(drawingContext, ref yPosition);
            CreateReceiptFooterImage(drawingContext, ref yPosition);
            CreatePrintTime(drawingContext, ref yPosition);

            // Sizes the element to the drawn content plus 10 DIPs of padding, so the surrounding
            // layout can scroll or stretch to fit the preview.
            Height = yPosition + _buttom;
        }

        /// <summary>
        /// Draws a full-width separator 2 DIPs below y and advances y by 7. With y at 40, the line
        /// is drawn at 42 and the next section starts at 47.
        /// </summary>
        private void CreateLine(DrawingContext drawingContext, ref double yPosition)
        {
            drawingContext.DrawLine(Pen, new Point(_leftmagin, yPosition + _linespecing), new(Width - _leftmagin, yPosition + _linespecing));
            yPosition += _rowspecing + _linespecing;
        }

        /// <summary>
        /// 绘制小票抬头的图片
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="yPosition"></param>
        private void CreateTicketHeaderImage(DrawingContext drawingContext, ref double yPosition)
        {
            // The image and its on/off state come from the template entry itself. No sample data
            // row is consulted.
            var tem = CreateTem(PrintKeyType.TicketHeaderImage);

            if (tem != null && tem.Checked && !string.IsNullOrEmpty(tem.Content))
            {
                TemplateTextArea item = new();
                item.StartPoint = yPosition;

                // If no URL can be built, the method returns before the band is added, so the
                // section gets no clickable area and y is unchanged.
                var filePath = ResourceUtil.BuildOssmapImageUrl(tem.Content, true);
                if (string.IsNullOrEmpty(filePath)) return;
                var height = 68;
                var width = height;
                BitmapImage bitmapImage = new(new Uri(filePath));

                // The highlight region spans the full inner width even though the image itself is
                // only 68 DIPs wide.
                var rect = new Rect(_leftmagin, yPosition, Width - _leftmagin * 2, height);

                CreateArea(drawingContext, tem, rect);

                // Centers a fixed 68 by 68 image inside the inner width. With Width 300, x = 10 +
                // (280 - 68) / 2 = 116.
                drawingContext.DrawImage(bitmapImage, new Rect(_leftmagin + (Width - _leftmagin * 2 - width) / 2, yPosition, width, height));

                CreateClose(drawingContext, tem, rect);

                // Advances by the image height plus spacing, 73 DIPs in total.
                yPosition += height + _rowspecing;



                item.TicketType = tem.Key.ToPrintKeyType();

                item.EndPoint = yPosition;
                textAreas.Add(item);
            }
        }

        /// <summary>
        /// 绘制二维码
        /// </summary>
        private void CreateQrCode(DrawingContext drawingContext, ref double yPosition)
        {
            var tem = CreateTem(PrintKeyType.ReceiptFooterQrCode);

            // The QR section is skipped entirely, separator included, when the global code is
            // empty.
            if (tem == null || !tem.Checked || string.IsNullOrEmpty(Global.ShuffleCode))
                return;

            // The separator is drawn before the band starts, so it is not part of the QR section's
            // clickable area.
            CreateLine(drawingContext, ref yPosition);

            TemplateTextArea item = new();
            item.StartPoint = yPosition;

            // Encodes the configured store URL followed by the global code.
            var bitmap = QrCoderHelper.GenerateQRCode(ApplicationConfig.Store_Url + Global.ShuffleCode);
            var createText = CreateText(tem.Content, tem.FontStyle.FontSize);
            // The region covers the 100-DIP square plus the caption height when the entry has
            // caption content. CreateText returns null on empty content, and then no caption
            // height is added.
            double qrCodeWidth = _qrCodeWidth;
            if (createText != null)
                qrCodeWidth += createText.Height;
            var rect = new Rect(_leftmagin, yPosition, Width - _leftmagin * 2, qrCodeWidth);
            CreateArea(drawingContext, tem, rect);

            // Centers the square horizontally. With Width 300, the square starts at x 100.
            drawingContext.DrawImage(bitmap, new Rect(Width / 2 - _qrCodeWidth / 2, yPosition, _qrCodeWidth, _qrCodeWidth));

            CreateClose(drawingContext, tem, rect);
            yPosition += _qrCodeWidth + _rowspecing;

            // The caption, if any, is drawn centered under the square, and the band grows to
            // include it.
            if (createText != null)
            {
                drawingContext.DrawText(createText, new(CalculateCenter(createText), yPosition));
                yPosition += createText.Height + _rowspecing;
            }

            item.TicketType = tem.Key.ToPrintKeyType();

            item.EndPoint = yPosition;
            textAreas.Add(item);
        }

        /// <summary>
        /// 绘制小票页脚的图片
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="yPosition"></param>
        private void CreateReceiptFooterImage(DrawingContext drawingContext, ref double yPosition)
        {
            var tem = CreateTem(PrintKeyType.ReceiptFooterImage);

            if (tem != null && tem.Checked && !string.IsNullOrEmpty(tem.Content))
            {
                TemplateTextArea item = new();
                item.StartPoint = yPosition;

                var filePath = ResourceUtil.BuildOssmapImageUrl(tem.Content, true);
                if (string.IsNullOrEmpty(filePath)) return;

                var height = 68;
                var width = height;
                BitmapImage bitmapImage = new(new Uri(filePath));

                var rect = new Rect(_leftmagin, yPosition, Width - _leftmagin * 2, height);
                CreateArea(drawingContext, tem, rect);

                drawingContext.DrawImage(bitmapImage, new Rect(_leftmagin + (Width - _leftmagin * 2 - width) / 2, yPosition, width, height));

                CreateClose(drawingContext, tem, rect);
                yPosition += height + _rowspecing;

                item.TicketType = tem.Key.ToPrintKeyType();

                item.EndPoint = yPosition;
                textAreas.Add(item);
            }
        }

        /// <summary>
        /// 绘制店铺名
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="yPosition"></param>
        private void CreateStore(DrawingContext drawingContext, ref double yPosition)
        {
            // The shop name is read from the global user info, not from TemplateDatas. The
            // template entry only controls whether the name is shown and its font size.
            var tem = CreateTem(PrintKeyType.StoreName);

            if (tem != null && tem.Checked)
            {
                TemplateTextArea item = new();
                item.StartPoint = yPosition;

                // The region height equals the text's measured height, which grows if the name
                // wraps past Width - 20.
                var createText = CreateText(Global.UserInfo.user_info.storeName, tem.FontStyle.FontSize);
                var rect = new Rect(_leftmagin, yPosition, Width - _leftmagin * 2, createText.Height);
                CreateArea(drawingContext, tem, rect);

                drawingContext.DrawText(createText, new(CalculateCenter(createText), yPosition));
                CreateClose(drawingContext, tem, rect);
                yPosition += createText.Height + _rowspecing;

                item.TicketType = tem.Key.ToPrintKeyType();

                item.EndPoint = yPosition;
                textAreas.Add(item);
            }
        }

        /// <summary>
        /// 绘制小票类型
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="yPosition"></param>
        private void CreateDocumentType(DrawingContext drawingContext, ref double yPosition)
        {
            var tem = CreateTem(PrintKeyType.DocumentType);

            var resp = CreateTemplateData(PrintKeyType.DocumentType);

            // Requires sample data with a non-empty value. Without it, the section is skipped and
            // no band is recorded.
            if (tem != null && tem.Checked && !string.IsNullOrEmpty(resp?.DefaultValue))
            {
                TemplateTextArea item = new();
                item.StartPoint = yPosition;

                var createText = CreateText(resp.DefaultValue, tem.FontStyle.FontSize);
                var rect = new Rect(_leftmagin, yPosition, Width - _leftmagin * 2, createText.Height);
                CreateArea(drawingContext, tem, rect);

                drawingContext.DrawText(createText, new(CalculateCenter(createText), yPosition));

                CreateClose(drawingContext, tem, rect);
                yPosition += createText.Height + _rowspecing;

                item.TicketType = tem.Key.ToPrintKeyType();
                item.EndPoint = yPosition;
                textAreas.Add(item);
            }
        }

        /// <summary>
        /// 绘制小票头部
        /// </summary>
        /// <param name="drawingContext"></param>
        private void CreateTicketHeaderInfo(DrawingContext drawingContext, ref double yPosition)
        {
            var tem = CreateTem(PrintKeyType.TicketHeaderInfo);

            if (tem != null && tem.Checked)
            {
                // The region is sized as the row height times the number of checked blocks plus
                // one, which roughly covers the rows and their spacing. With 3 checked blocks and
                // 16-DIP rows, the box is 64 DIPs high, and the rows consume 3 × (16 + 5) = 63.
                var count = tem.Blocks.Where(a => a.Checked).Count() + 1;
                TemplateTextArea item = new();
                item.StartPoint = yPosition;

                Rect rect = new Rect();
                bool isAreaPending = true;

                foreach (var block in tem.Blocks)
                {
                    if (block.Checked)
                    {
                        var resp = CreateTemplateData(block.Key.ToPrintKeyType());
                        // Each row is the block name, a full-width colon, and the sample value. A
                        // missing data row leaves just the name and the colon.
                        var createText = CreateText(block.Name + "：" + resp?.DefaultValue, tem.FontStyle.FontSize);

                        if (isAreaPending)
                        {
                            isAreaPending = false;
                            // The region is drawn only when the first checked block is reached,
                            // using that row's height for every row. If no block is checked, rect
                            // keeps its default value when passed to CreateClose.
                            rect = new(_leftmagin, item.StartPoint, Width - _leftmagin * 2, createText.Height * count);
                            CreateArea(drawingContext, tem, rect);
                        }

                        // Rows are left-aligned at x 10, the same as the inset.
                        drawingContext.DrawText(createText, new(10, yPosition));

                        yPosition += createText.Height + _rowspecing;
                    }
                }
                // The band closes before the trailing separator, so the separator falls between
                // this band and the next.
                CreateClose(drawingContext, tem, rect);

                item.TicketType = tem.Key.ToPrintKeyType();

                item.EndPoint = yPosition;
                textAreas.Add(item);
                CreateLine(drawingContext, ref yPosition);
            }
        }

        /// <summary>
        /// Builds a serial number string. With StartIndex above 1, the value is parsed as a number,
        /// values below 1 become 1, and the result is shifted by StartIndex - 1. For value "7",
        /// StartIndex 100 and FlowPlace 5, that gives 7 + 99 = 106, which becomes "00106".
        /// </summary>
        private string BuildFlowNo(string value, int StartIndex, int FlowPlace)
        {
            string fNo = value;

            // With StartIndex 0 or 1, the input string is kept as is, and only padding may apply.
            if (StartIndex > 1)
            {
                int nNo = value.ToInt();
                if (nNo < 1) nNo = 1;

                fNo = (nNo + StartIndex - 1).ToString();
            }

            if (FlowPlace > 1)
            {
                // PadLeft only lengthens strings. A number already longer than FlowPlace is
                // returned unchanged.
                fNo = fNo.PadLeft(FlowPlace, '0');
            }

            return fNo;
        }

        /// <summary>
        /// 绘制商品列表
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="yPosition"></param>
        private void CreateProductList(DrawingContext drawingContext, ref double yPosition)
        {
            // Looks up the first product entry, whereas CreateTem returns the last match. The two
            // lookups differ only if the template holds more than one product entry.
            var tem = Info.TemplateContent.Data.Find(t => t.Key.ToPrintKeyType() == PrintKeyType.Product);

            if (tem == null || !tem.Checked)
                return;

            var productNameData = CreateTemplateData(PrintKeyType.ProductName);
            var oriPriceData = CreateTemplateData(PrintKeyType.OriPrice);
            var salePriceData = CreateTemplateData(PrintKeyType.SalePrice);
            var quantityData = CreateTemplateData(PrintKeyType.Quantity);
            var subTotalData = CreateTemplateData(PrintKeyType.SubTotal);
            var detailContentData = CreateTemplateData(PrintKeyType.DetailContent);

            // === 动态生成表头文字 ===
            // 表头配置优化
            string headerProduct = productNameData?.AttrName ?? Strings.商品;
            // Each column header falls back to a localized default when its sample data row is
            // absent.
            string headerOriginPrice = oriPriceData?.AttrName ?? Strings.Print_Receipt_OriPrice;
            string headerSalePrice = salePriceData?.AttrName ?? Strings.Print_Receipt_SalePrice;
            string headerQuantity = quantityData?.AttrName ?? Strings.Quantity_Weight;
            string headerSubTotal = subTotalData?.AttrName ?? Strings.Print_Receipt_SubTotal;

            // 获取商品数据
            if (productNameData == null || string.IsNullOrEmpty(productNameData.DefaultValue)) return;

            string[] lines;
            string[] originPrices;
            string[] prices;
            string[] quantityParts;
            string[] quantityUnits;
            // Each list is split on commas with empty entries dropped, so values pair with product
            // names by their position after the empty entries are removed.
            string[] subTotals = subTotalData?.DefaultValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries) ?? Array.Empty<string>();
            lines = productNameData.DefaultValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            originPrices = oriPriceData?.DefaultValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries) ?? Array.Empty<string>();
            prices = salePriceData?.DefaultValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries) ?? Array.Empty<string>();
            quantityParts = quantityData?.DefaultValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries) ?? Array.Empty<string>();
            quantityUnits = detailContentData?.DefaultValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries) ?? Array.Empty<string>();
            // The number of product names decides the row count. Shorter lists fall back to
            // per-row defaults further down.
            int count = lines.Length;

            if (count == 0) return;

            // === 判断列显示逻辑 ===
            bool isExtraColumns = tem.Blocks.Any(b => b.Checked && b.Key.ToPrintKeyType() == PrintKeyType.DetailContent);
            // Column visibility comes from the checked blocks of the product entry, not from
            // whether sample data exists.
            bool showOriginPrice = tem.Blocks.Any(b => b.Checked && b.Key.ToPrintKeyType() == PrintKeyType.OriPrice);
            bool showPrice = tem.Blocks.Any(b => b.Checked && b.Key.ToPrintKeyType() == PrintKeyType.SalePrice);
            // When any price column is shown, every product uses the two-line layout: the name on
            // one line, then prices, quantity and subtotal on the next.
            bool originAndpriceBool = showOriginPrice || showPrice;

            // === 表头绘制（单行） ===
            FormattedText? headerText = null;
            // 构建表头（根据配置决定显示）
            if (!originAndpriceBool)
            {
                headerText = CreateText(
                    $"{headerProduct}",           // 商品名
                    tem.FontStyle.FontSize
                );
            }
            else
            {
                if (showOriginPrice)
                {
                    headerText = CreateText(
                        $"{headerProduct}/{headerOriginPrice}",
                        tem.FontStyle.FontSize
                    );
                }
                else
                {
                    headerText = CreateText(
                    $"{headerProduct}/{headerSalePrice}",
                    tem.FontStyle.FontSize
                    );
                }
            }



            // 计算表头总高度
            double totalHeight = 0;

            // This measuring pass has to mirror DrawProductRow, because the highlight box is drawn
            // at this height before the rows. Changing one without the other makes the box
            // disagree with the content.
            if (headerText != null)
                totalHeight += headerText.Height + _rowspecing;
            // 原价和售价高度
            for (int i = 0; i < count; i++)
            {
                // Measures the wrapped name text, since CreateText caps width at Width - 20.
                var createText = CreateText(lines[i], tem.FontStyle.FontSize);
                if (createText == null)
                    continue;

                // 若显示原价和售价 = (原价高度 + 售价高度) + 5
                if (originAndpriceBool)
                {
                    // Matches the two-line price layout in DrawProductRow: the name height, then
                    // the same height again plus 5 for the price line.
                    totalHeight += createText.Height * 2 + 5;
                }
                else
                {
                    // Without price columns, a name wider than 40% of Width goes on its own line.
                    // With Width 300, a name wider than 120 DIPs takes 2 × height + 10, and a
                    // shorter one takes height + 5.
                    double columnWidth1 = Width * 0.4;
                    bool is40Way = createText.Width > columnWidth1;
                    // 长度大于40，则计算为两行
                    totalHeight += is40Way ? createText.Height * 2 + _rowspecing + 5 : createText.Height + 5;
                }



            }

            // Nothing is drawn and no band is recorded when no row could be measured.
            if (totalHeight <= 0) return;

            TemplateTextArea item = new() { StartPoint = yPosition };

            // 更新区域框高度
            var rect = new Rect(_leftmagin, yPosition, Width - _leftmagin * 2, totalHeight);
            // The highlight and close icon are drawn before the text, so they sit underneath it.
            CreateArea(drawingContext, tem, rect);
            CreateClose(drawingContext, tem, rect);

            // 绘制表头行
            double currentY = yPosition;

            // [动态布局关键]
            double quantityColumnX;
            // 如果显示原价和售价为true，则固定数量的列x为190，否则按照40%计算
            if (originAndpriceBool)
            {
                // With price columns shown, quantity sits at a fixed x of 190, to the right of the
                // original price at 10 and the sale price at 110.
                quantityColumnX = 190;
            }
            else
            {
                // 列宽40%
                double columnWidth = Width * 0.4;

                // 售价列和数量列间距
                double spacing = Width - _leftmagin * 2 - columnWidth;

                // 数量列X位置（列宽的中间45%为间距，相当于售价列向右2刻）
                quantityColumnX = _leftmagin + columnWidth + spacing * 0.45;
            }


            // The header row places the product label at 10. With both prices shown, the sale
            // label goes at 110 and quantity at the fixed column. Otherwise the quantity label is
            // centered. The subtotal label is always right-aligned.
            if (headerText != null)
            {
                // 绘制表头（直接使用可用宽度）
                drawingContext.DrawText(headerText, new Point(10, currentY));
                // 绘制数量和金额等
                // 显示原价和售价
                if (showOriginPrice && showPrice)
                {
                    // 售价
                    var headerText2 = CreateText(
                        $"{headerSalePrice}",
                        tem.FontStyle.FontSize
                    );
                    // The sale price label is a separate header only when both price columns show.
                    // With one price, that price is already joined to the product label by a
                    // slash.
                    if (headerText2 != null)
                        drawingContext.DrawText(headerText2, new Point(110, currentY));
                    // === 计算数量列的起始位置（左对齐）===
                    var headerText3 = CreateText(
                    $"{headerQuantity}",
                    tem.FontStyle.FontSize
                    );
                    if (headerText3 != null)
                        drawingContext.DrawText(headerText3, new Point(quantityColumnX, currentY));
                }
                else
                {
                    var headerText3 = CreateText(
                    $"{headerQuantity}",
                    tem.FontStyle.FontSize
                    );
                    if (headerText3 != null)
                        drawingContext.DrawText(headerText3, new Point(CalculateCenter(headerText3), currentY));
                }


                // 绘制小计
                var subText = CreateText(
                    $"{headerSubTotal}",
                    tem.FontStyle.FontSize
                    );
                if (subText != null)
                    drawingContext.DrawText(subText, new Point(CalculateRight(subText), currentY));
                // Advances by the product header's height, matching the header height counted in
                // the measuring pass.
                currentY += headerText.Height + _rowspecing;
            }




            // === 创建每行商品 ===
            for (int i = 0; i < count; i++)
            {
                // Missing entries default to "0" for money columns and "1" for quantity.
                string product = lines[i];
                string original = i < originPrices.Length ? originPrices[i] : "0";
                string price = i < prices.Length ? prices[i] : "0";
                string quantity = i < quantityParts.Length ? quantityParts[i] : "1";
                string subTotal = i < subTotals.Length ? subTotals[i] : "0";

                // When the detail-content block is checked, that row's unit is appended straight
                // to the quantity, so "2" and "kg" become "2kg".
                if (isExtraColumns && i < quantityUnits.Length)
                {
                    quantity += quantityUnits[i];
                }

                // Each call moves currentY past the row it drew, so rows stack in order.
                DrawProductRow(
                drawingContext,
                ref currentY,
                tem,
                (product, original, price, quantity, subTotal),
                originAndpriceBool,
                showOriginPrice,
                showPrice,
                quantityColumnX
                );
            }

            // The shared y is updated only after all rows are drawn. The band then ends before the
            // trailing separator.
            yPosition = currentY;

            item.TicketType = tem.Key.ToPrintKeyType();
            item.EndPoint = yPosition;

            textAreas.Add(item);

            CreateLine(drawingContext, ref yPosition);
        }

        /// <summary>
        /// Draws one product row in one of two layouts, chosen by whether any price column is
        /// shown. The y advance in each branch matches the height that CreateProductList reserves
        /// for that row.
        /// </summary>
        private void DrawProductRow(
            DrawingContext drawingContext,
            ref double yPosition,
            TemplateData tem,
            (string Product, string Original, string Price, string Quantity, string SubTotal) tuple, bool originAndpriceBool,
            bool showOriginPrice,
            bool showPrice,
            double quantityColumnX)
        {
            // ============================= 逻辑 1 ===========================
            // 显示原价。显示售价时：使用向下换行模式。
            if (originAndpriceBool)
            {
                // 更新主要行高度为 (商品行 + 对应原价/售价行   高度(用于同一行展示)）
                var productText = CreateText(tuple.Product,
                    tem.FontStyle.FontSize);
                if (productText != null)
                {
                    // First line: the product name at the left inset.
                    drawingContext.DrawText(productText, new Point(10, yPosition));
                    yPosition += productText.Height;
                    // 处于第二行才有的属性
                    double currentX = 10;

                    // Original price sits at x 10 on the second line. If it is shown, the next
                    // value shifts 100 DIPs right, to 110.
                    if (showOriginPrice)
                    {
                        var originText = CreateText(tuple.Original,
                        tem.FontStyle.FontSize);
                        if (originText != null)
                        {
                            drawingContext.DrawText(originText, new Point(currentX, yPosition));
                            currentX += 100;
                        }
                    }

                    // The sale price goes at 110 after an original price, or at 10 when it is the
                    // only price shown.
                    if (showPrice)
                    {
                        var priceText = CreateText(tuple.Price,
                            tem.FontStyle.FontSize);
                        if (priceText != null)
                        {
                            drawingContext.DrawText(priceText, new Point(currentX, yPosition));
                            currentX = 190;
                        }
                    }
                    else
                    {
                        currentX = quantityColumnX;

                    }

                    // 数量
                    var quantityText = CreateText(tuple.Quantity,
                        tem.FontStyle.FontSize);
                    // Quantity uses the fixed column only when both prices occupy the left side.
                    // With a single price, it is centered across the row.
                    if (showOriginPrice && showPrice)
                    {
                        if (quantityText != null)
                        {
                            drawingContext.DrawText(quantityText, new Point(quantityColumnX, yPosition));
                        }
                    }
                    else
                    {
                        if (quantityText != null)
                        {
                            drawingContext.DrawText(quantityText, new Point(CalculateCenter(quantityText), yPosition));
                        }
                    }


                    // 小计
                    var subTotalText = CreateText(tuple.SubTotal,
                        tem.FontStyle.FontSize);
                    {
                        if (subTotalText != null)
                        {
                            drawingContext.DrawText(subTotalText, new Point(CalculateRight(subTotalText), yPosition));
                        }
                    }

                    // The second line and its spacing use the name's height, giving 2 × height + 5
                    // per row in total.
                    yPosition += (productText.Height + _rowspecing);
                }


            }
            // ============================= 逻辑 2 ===========================
            else
            {
                // 判断商品是否超出40%
                var productText = CreateText(tuple.Product, tem.FontStyle.FontSize);
                var quantityText = CreateText(tuple.Quantity, tem.FontStyle.FontSize);
                var subText = CreateText(tuple.SubTotal, tem.FontStyle.FontSize);

                if (productText == null)
                    return;

                // Without prices, the name column is 40% of Width, 120 DIPs when Width is 300.
                // Wider names push quantity and subtotal to the next line.
                double columnWidth = Width * 0.4;

                // 更新主要行高度为（商品行 + 数量 等属性行高度（用于不同行进行展示）
                // ** 超出40%
                if (productText.Width > columnWidth)
                {
                    // The name gets its own line plus spacing, then quantity (centered) and
                    // subtotal (right-aligned) go on the line below.
                    drawingContext.DrawText(productText, new Point(10, yPosition));
                    yPosition += productText.Height + _rowspecing;
                    // 绘制数量
                    if (quantityText != null)
                    {
                        drawingContext.DrawText(quantityText, new Point(CalculateCenter(quantityText), yPosition));
                    }
                    // 小计
                    if (subText != null)
                    {
                        drawingContext.DrawText(subText, new Point(CalculateRight(subText), yPosition));
                    }

                    yPosition += productText.Height + 5;
                }
                // ** 没有超出40%
                else
                {
                    // Name, quantity and subtotal share one line and advance by height + 5.
                    drawingContext.DrawText(productText, new Point(10, yPosition));
                    // 绘制数量
                    if (quantityText != null)
                    {
                        drawingContext.DrawText(quantityText, new Point(CalculateCenter(quantityText), yPosition));
                    }
                    // 小计
                    if (subText != null)
                    {
                        drawingContext.DrawText(subText, new Point(CalculateRight(subText), yPosition));
                    }
                    yPosition += productText.Height + 5;
                }
            }
        }

        /// <summary>
        /// 绘制商品列表
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="yPosition"></param>
        private void CreateProuduct(DrawingContext drawingContext, ref double yPosition, (string product, string original, string price, string num, string sumPrice) tuple)
        {
            // Draws a single product row using fixed x positions of 10, 110 and 210 and a
            // right-aligned last column, with its own band for that row.
            var tem = CreateTem(PrintKeyType.Product);

            if (tem == null)
                return;

            TemplateTextArea item = new();
            item.StartPoint = yPosition;

            // When every block is checked, all four values go on a second line under the name, and
            // the region is two rows high.
            if ((tem.Blocks.Count == tem.Blocks.Where(a => a.Checked).Count()))
            {
                var createText = CreateText(tuple.product, tem.FontStyle.FontSize);
                var originalText = CreateText(tuple.original, tem.FontStyle.FontSize);
                var priceText = CreateText(tuple.price, tem.FontStyle.FontSize);
                var numText = CreateText(tuple.num, tem.FontStyle.FontSize);
                var sumPriceText = CreateText(tuple.sumPrice, tem.FontStyle.FontSize);
                var rect = new Rect(_leftmagin, yPosition, Width - _leftmagin * 2, createText.Height * 2);
                CreateArea(drawingContext, tem, rect);


                drawingContext.DrawText(createText, new(10, yPosition));
                yPosition += createText.Height;
                drawingContext.DrawText(originalText, new(10, yPosition));
                drawingContext.DrawText(priceText, new(110, yPosition));
                drawingContext.DrawText(numText, new(210, yPosition));
                drawingContext.DrawText(sumPriceText, new(CalculateRight(sumPriceText), yPosition));

                CreateClose(drawingContext, tem, rect);
                yPosition += createText.Height + 5;
            }
            else
            {
                FormattedText? blockText = null;

                // With only some blocks checked, a single price column is shown. If both original
                // and sale are checked, the one later in block order wins.
                foreach (var block in tem.Blocks)
                {
                    if (block.Checked)
                    {
                        if (block.Key.ToPrintKeyType() == PrintKeyType.OriPrice)
                        {
                            blockText = CreateText(tuple.original, tem.FontStyle.FontSize);
                        }
                        if (block.Key.ToPrintKeyType() == PrintKeyType.SalePrice)
                        {
                            blockText = CreateText(tuple.price, tem.FontStyle.FontSize);
                        }
                    }
                }

                var oneText = tuple.product ?? string.Empty;
                var twoText = CreateText(tuple.num ?? string.Empty, tem.FontStyle.FontSize);
                var threeText = CreateText(tuple.sumPrice ?? string.Empty, tem.FontStyle.FontSize);

                var nameMaxWidth = Width * 0.4;
                var createOne = CreateText(oneText, tem.FontStyle.FontSize);

                // A name wider than 40% of Width pushes the price, quantity and total onto the
                // next line, and the region grows from two to three row heights.
                var isOrverCol = createOne.Width > nameMaxWidth;

                var rect = new Rect(_leftmagin, yPosition, Width - _leftmagin * 2, createOne.Height * (isOrverCol ? 3 : 2));
                CreateArea(drawingContext, tem, rect);

                if (isOrverCol)
                {
                    drawingContext.DrawText(createOne, new(10, yPosition));

                    yPosition += createOne.Height + _rowspecing;

                    if (blockText != null)
                    {
                        drawingContext.DrawText(blockText, new(110, yPosition));
                    }


                    drawingContext.DrawText(twoText, new(210, yPosition));
                    drawingContext.DrawText(threeText, new(CalculateRight(threeText), yPosition));

                    yPosition += createOne.Height + 5;
                }
                else
                {
                    drawingContext.DrawText(createOne, new(10, yPosition));
                    if (blockText != null)
                    {
                        drawingContext.DrawText(blockText, new(110, yPosition));
                    }
                    drawingContext.DrawText(twoText, new(210, yPosition));
                    drawingContext.DrawText(threeText, new(CalculateRight(threeText), yPosition));

                    CreateClose(drawingContext, tem, rect);

                    yPosition += createOne.Height + 5;
                }
            }

            item.TicketType = tem.Key.ToPrintKeyType();

            item.EndPoint = yPosition;
            textAreas.Add(item);
        }

        /// <summary>
        /// 绘制结算信息
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="yPosition"></param>
        private void CreateCheckoutInfo(DrawingContext drawingContext, ref double yPosition)
        {
            // Draws label-value rows: the block name at the left, the sample value right-aligned.
            var tem = CreateTem(PrintKeyType.CheckoutInfo);

            if (tem != null && tem.Checked)
            {
                // The region is the first label's height times the checked count plus one, the
                // same estimate used for the header info.
                var count = tem.Blocks.Where(a => a.Checked).Count() + 1;
                TemplateTextArea item = new();
                item.StartPoint = yPosition;

                Rect rect = new Rect();
                bool isAreaPending = true;

                foreach (var block in tem.Blocks)
                {
                    if (block.Checked)
                    {
                        var resp = CreateTemplateData(block.Key.ToPrintKeyType());
                        var leftText = CreateText(block.Name, tem.FontStyle.FontSize);

                        if (isAreaPending)
                        {
                            isAreaPending = false;
                            // Sized from the first checked label, at the band's start y.
                            rect = new(_leftmagin, item.StartPoint, Width - _leftmagin * 2, leftText.Height * count);
                            CreateArea(drawingContext, tem, rect);
                        }

                        drawingContext.DrawText(leftText, new(10, yPosition));

                        // A missing data row or empty value makes CreateText return null, so only
                        // the label is drawn on that row.
                        var rightText = CreateText(resp?.DefaultValue, tem.FontStyle.FontSize);

                        if (rightText != null)
                            drawingContext.DrawText(rightText, new(CalculateRight(rightText), yPosition));

                        yPosition += leftText.Height + _rowspecing;
                    }
                }
                CreateClose(drawingContext, tem, rect);

                item.TicketType = tem.Key.ToPrintKeyType();

                item.EndPoint = yPosition;

                textAreas.Add(item);
            }
        }

        /// <summary>
        /// 绘制实收
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="yPosition"></param>
        private void CreateActualPrice(DrawingContext drawingContext, ref double yPosition)
        {
            // A single row: the entry's own name as the label, and the received amount from sample
            // data on the right.
            var tem = CreateTem(PrintKeyType.CheckoutReceived);

            var resp = CreateTemplateData(PrintKeyType.CheckoutReceived);

            if (tem != null && tem.Checked)
            {
                TemplateTextArea item = new();
                item.StartPoint = yPosition;

                // The region height is one label height, with spacing added only to y.
                var leftText = CreateText(tem.Name, tem.FontStyle.FontSize);
                var rect = new Rect(_leftmagin, yPosition, Width - _leftmagin * 2, leftText.Height);
                CreateArea(drawingContext, tem, rect);

                drawingContext.DrawText(leftText, new(10, yPosition));

                var rightText = CreateText(resp?.DefaultValue, tem.FontStyle.FontSize);

                if (rightText != null)
                    drawingContext.DrawText(rightText, new(CalculateRight(rightText), yPosition));

                CreateClose(drawingContext, tem, rect);

                yPosition += leftText.Height + _rowspecing;

                item.TicketType = tem.Key.ToPrintKeyType();
                item.EndPoint = yPosition;
                textAreas.Add(item);
            }
        }

        /// <summary>
        /// 绘制支付方式
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="yPosition"></param>
        private void CreatePaymentMethod(DrawingContext drawingContext, ref double yPosition)
        {
            var tem = CreateTem(PrintKeyType.PaymentMethod);

            var paymentData = CreateTemplateData(PrintKeyType.PaymentMethod);

            // Drawn only when sample payment data has a non-empty value.
            if (tem != null && tem.Checked && !string.IsNullOrEmpty(paymentData.DefaultValue))
            {
                TemplateTextArea item = new();
                item.StartPoint = yPosition;

                // The value is a comma-separated list of name:amount pairs. For example,
                // "Cash:10.00,Card:5.00" yields two rows.
                var paymentEntries = paymentData.DefaultValue.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                // Row height is taken from a fixed sample string, so every payment row advances by
                // the same step whatever its content.
                var createText = CreateText("示例", tem.FontStyle.FontSize);

                double ypoint = createText.Height + _rowspecing;

                // The region is the step times the entry count, with at least one step so the box
                // has a height.
                var count = paymentEntries.Length == 0 ? 1 : paymentEntries.Length;
                var rect = new Rect(_leftmagin, yPosition, Width - _leftmagin * 2, ypoint * (count));
                CreateArea(drawingContext, tem, rect);
                foreach (var c in paymentEntries)
                {

                    // 解析支付方式和金额
                    var parts = c.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                    // Defaults for entries that do not split cleanly. An entry of ":" splits into
                    // no parts and shows the localized unknown-payment label with "0.00".
                    string paymentMode = "--" + Shared.Language.Helper.LocalizationHelper.GetStringByValue("未知支付", "zh-CN");
                    string amount = "0.00";

                    // "Card:5.00" yields "--Card" on the left and "5.00" on the right. "Card"
                    // alone yields "--Card" with the default "0.00".
                    if (parts.Length >= 2)
                    {
                        paymentMode = "--" + parts[0].Trim();
                        amount = parts[1].Trim();
                    }
                    else if (parts.Length == 1)
                    {
                        paymentMode = "--" + parts[0].Trim();
                    }

                    var leftText = CreateText(paymentMode, tem.FontStyle.FontSize);

                    if (leftText != null)
                    {
                        drawingContext.DrawText(leftText, new(10, yPosition));
                    }

                    var rightText = CreateText(amount, tem.FontStyle.FontSize);

                    if (rightText != null)
                    {
                        drawingContext.DrawText(rightText, new(CalculateRight(rightText), yPosition));
                    }

                    // Advances by the fixed step, not by each row's measured text height.
                    yPosition += ypoint;
                }

                CreateClose(drawingContext, tem, rect);
                item.TicketType = tem.Key.ToPrintKeyType();
                item.EndPoint = yPosition;
                textAreas.Add(item);
            }
        }

        /// <summary>
        /// 绘制会员信息
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="yPosition"></param>
        private void CreateMemberInfo(DrawingContext drawingContext, ref double yPosition)
        {
            // Label-value rows like the checkout info, followed by a separator outside the band.
            var tem = CreateTem(PrintKeyType.MemberInfo);

            if (tem != null && tem.Checked)
            {
                // Reserves two extra row heights beyond the checked count, unlike the plus-one
                // estimate in the other label-value sections.
                var count = tem.Blocks.Where(a => a.Checked).Count() + 2;
                TemplateTextArea item = new();
                item.StartPoint = yPosition;

                Rect rect = new Rect();
                bool isAreaPending = true;

                foreach (var block in tem.Blocks)
                {
                    if (block.Checked)
                    {
                        var leftText = CreateText(block.Name, tem.FontStyle.FontSize);
                        var resp = CreateTemplateData(block.Key.ToPrintKeyType());

                        if (isAreaPending)
                        {
                            isAreaPending = false;
                            // Starts at the current y, which equals the band's start, because no
                            // row has been drawn yet.
                            rect = new(_leftmagin, yPosition, Width - _leftmagin * 2, leftText.Height * count);
                            CreateArea(drawingContext, tem, rect);
                        }

                        drawingContext.DrawText(leftText, new(10, yPosition));

                        var rightText = CreateText(resp?.DefaultValue, tem.FontStyle.FontSize);

                        if (rightText != null)
                            drawingContext.DrawText(rightText, new(CalculateRight(rightText), yPosition));

                        yPosition += leftText.Height + _rowspecing;
                    }
                }

                CreateClose(drawingContext, tem, rect);
                item.TicketType = tem.Key.ToPrintKeyType();
                item.EndPoint = yPosition;
                textAreas.Add(item);
                // The separator is added after the band ends, so it is not clickable as part of
                // member info.
                CreateLine(drawingContext, ref yPosition);
            }
        }

        /// <summary>
        /// 绘制底部信息
        /// </summary>
        /// <param name="drawingContext"></param>
        private void CreateReceiptFooterInfo(DrawingContext drawingContext, ref double yPosition)
        {
            // Works in two passes over the checked blocks. The first pass sums heights to size the
            // highlight box, and the second draws. Both passes must branch the same way.
            var tem = CreateTem(PrintKeyType.ReceiptFooterInfo);

            if (tem == null || !tem.Checked)
                return;

            // Blocks whose keys match none of the branches below add no height and draw nothing.
            double totalHeight = 0;
            // Materialized once so both passes walk the same checked blocks in the same order.
            var templates = tem.Blocks.Where(b => b.Checked).ToList();

            foreach (var block in templates)
            {
                var resp = CreateTemplateData(block.Key.ToPrintKeyType());
                FormattedText? text = null;

                // 地址处理
                if (block.Key.ToPrintKeyType() == PrintKeyType.ReceiptFooterStoreAddress)
                {
                    // The address comes from the global store address, prefixed with a localized
                    // label, not from the block's sample data.
                    text = CreateText(Strings.Mem_Register_Address + Global.StoreAddress, tem.FontStyle.FontSize);
                }
                // 热线处理
                else if (block.Key.ToPrintKeyType() == PrintKeyType.ReceiptFooterHotline)
                {
                    // The hotline number comes from the block's own content. An empty content
                    // still produces the label and colon.
                    text = CreateText(Strings.Print_Receipt_PhoneNum + "：" + block.Content, tem.FontStyle.FontSize);
                }
                // 自定义文本处理
                else if (block.Key.ToPrintKeyType() == PrintKeyType.ReceiptFooterCustomText && !string.IsNullOrEmpty(block.Content))
                {
                    // Custom text is used only when non-empty. It is center-aligned inside the
                    // Width - 20 wrap box.
                    text = CreateText(block.Content, tem.FontStyle.FontSize, TextAlignment.Center);
                }
                // 条码高度计算
                else if (block.Key.ToPrintKeyType() == PrintKeyType.ReceiptFooterCustomBarCode)
                {
                    // The barcode falls back to the order number's sample value when the block's
                    // own data row is missing or empty.
                    var barcodeData = CreateTemplateData(PrintKeyType.OrderNo);
                    // Reserves 50 DIPs plus spacing for the barcode. The drawing pass instead
                    // advances by the bitmap's actual height, so the box and the content can
                    // differ.
                    string codeValue = string.IsNullOrEmpty(resp?.DefaultValue) ? barcodeData.DefaultValue : resp.DefaultValue;

                    if (!string.IsNullOrEmpty(codeValue))
                    {
                        // 条码高度 = 50 + 行间距
                        totalHeight += 50 + _rowspecing;
                        continue;
                    }
                }

                // 累加文本高度（包括自定义文本）
                if (text != null)
                    totalHeight += text.Height + _rowspecing;
            }

            // The section has no band when none of its blocks produced content.
            if (totalHeight <= 0) return;

            // 创建区域框
            TemplateTextArea item = new() { StartPoint = yPosition };
            // The region starts at the section's top and uses the height summed in the first pass.
            var rect = new Rect(_leftmagin, yPosition, Width - _leftmagin * 2, totalHeight);
            CreateArea(drawingContext, tem, rect);

            // 开始绘制内容
            double currentY = yPosition;
            // Second pass: draws each block centered and advances currentY by what it actually
            // drew.
            foreach (var block in templates)
            {
                var resp = CreateTemplateData(block.Key.ToPrintKeyType());

                // 地址绘制
                if (block.Key.ToPrintKeyType() == PrintKeyType.ReceiptFooterStoreAddress)
                {
                    var addressText = CreateText(Strings.Mem_Register_Address + Global.StoreAddress, tem.FontStyle.FontSize);
                    if (addressText != null)
                    {
                        drawingContext.DrawText(addressText, new Point(CalculateCenter(addressText), currentY));
                        currentY += addressText.Height + _rowspecing;
                    }
                }
                // 热线绘制
                else if (block.Key.ToPrintKeyType() == PrintKeyType.ReceiptFooterHotline)
                {
                    var hotlineText = CreateText(Strings.Print_Receipt_PhoneNum + "：" + block.Content, tem.FontStyle.FontSize);
                    if (hotlineText != null)
                    {
                        drawingContext.DrawText(hotlineText, new Point(CalculateCenter(hotlineText), currentY));
                        currentY += hotlineText.Height + _rowspecing;
                    }
                }
                // 自定义文本绘制
                else if (block.Key.ToPrintKeyType() == PrintKeyType.ReceiptFooterCustomText && !string.IsNullOrEmpty(block.Content))
                {
                    var customText = CreateText(block.Content, tem.FontStyle.FontSize, TextAlignment.Center);
                    if (customText != null)
                    {
                        // Drawn at the inset rather than at a computed center. The text's own
                        // center alignment within the Width - 20 box centers it on the control.
                        drawingContext.DrawText(customText, new Point(_leftmagin, currentY));
                        currentY += customText.Height + _rowspecing;
                    }
                }
                // 条码绘制
                else if (block.Key.ToPrintKeyType() == PrintKeyType.ReceiptFooterCustomBarCode)
                {
                    var barcodeData = CreateTemplateData(PrintKeyType.OrderNo);
                    // Same fallback to the order number as in the measuring pass.
                    string codeValue = string.IsNullOrEmpty(resp?.DefaultValue) ? barcodeData.DefaultValue : resp.DefaultValue;

                    if (!string.IsNullOrEmpty(codeValue))
                    {
                        // Generates a barcode image for the value. Nothing is drawn when the
                        // helper returns null.
                        var qrcodeBitmap = BarcodeUtil.GeneratePixelBarcodeBitmapImage(codeValue, 40, true);
                        if (qrcodeBitmap != null)
                        {
                            double imageX = Width / 2 - qrcodeBitmap.Width / 2.0; // 水平居中
                            drawingContext.DrawImage(qrcodeBitmap, new Rect(imageX, currentY, qrcodeBitmap.Width, qrcodeBitmap.Height));
                            // Advances by the bitmap's real height plus spacing.
                            currentY += qrcodeBitmap.Height + _rowspecing; // 更新Y位置
                        }
                    }
                }
            }

            CreateClose(drawingContext, tem, rect);
            // The shared y jumps to where drawing actually ended, not to the start plus the
            // estimated height.
            yPosition = currentY; // 更新绘制结束位置
            item.TicketType = tem.Key.ToPrintKeyType();
            item.EndPoint = yPosition;
            textAreas.Add(item);
        }

        /// <summary>
        /// 绘制打印时间
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="yPosition"></param>
        private void CreatePrintTime(DrawingContext drawingContext, ref double yPosition)
        {
            // Size code 0 means 12-point text. The timestamp is the local time of each render. The
            // print time records no band, so it cannot be clicked or highlighted.
            var text = CreateText($"{Strings.打印时间} ：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), 0);
            drawingContext.DrawText(text, new(CalculateCenter(text), yPosition));
            yPosition += text.Height + _rowspecing;
        }

        #region func
        /// <summary>
        /// Returns the last template entry whose key maps to the requested type, or null when none
        /// matches. Callers check the result for null before use.
        /// </summary>
        private TemplateData CreateTem(Printer.Core.Enums.PrintKeyType keyType)
        {
            // The cast assumes Info holds the template info model, and reads its content list
            // directly.
            var tem = ((Printer.Template.Models.PrintTemplateInfo)Info).TemplateContent.Data.LastOrDefault(t => t.Key.ToPrintKeyType() == keyType);

            return tem;
        }

        /// <summary>
        /// TemplateDatas is non-null whenever rendering reaches the section drawers, because
        /// OnRender returns early otherwise.
        /// </summary>
        private TemplateDataResp CreateTemplateData(Printer.Core.Enums.PrintKeyType keyType)
        {
            // The last matching data row wins. The result is null when no row matches.
            var resp = TemplateDatas.LastOrDefault(t => t.AttrKey.ToPrintKeyType() == keyType);

            return resp;
        }

        /// <summary>
        /// Builds the text objects every section measures and draws. The size code maps 0 to 12, 1
        /// to 16, and any other value to 20. Text is Arial in #333333, wrapped at Width - 20.
        /// </summary>
        private FormattedText? CreateText(string line, int size, TextAlignment textAlignment = TextAlignment.Left)
        {
            // Null or empty input returns null. That is how callers skip optional values and why
            // they null-check the result.
            if (string.IsNullOrEmpty(line)) return null;

            Typeface typeface = new Typeface("Arial");

            SolidColorBrush solid = CovertorBrush("#333333");

            // The wrap width ties Height to content. A long string wraps onto more lines, and its
            // Height grows accordingly.
            if (size == 0)
            {
                return new FormattedText(line, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, 12, solid, null, pixelsPerDip)
                { MaxTextWidth = Width - 20, TextAlignment = textAlignment };
            }
            else if (size == 1)
            {
                return new FormattedText(line, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, 16, solid, null, pixelsPerDip)
                { MaxTextWidth = Width - 20, TextAlignment = textAlignment };
            }
            else
            {
                return new FormattedText(line, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, 20, solid, null, pixelsPerDip)
                { MaxTextWidth = Width - 20, TextAlignment = textAlignment };
            }
        }

        /// <summary>
        /// Parses a color string such as "#157CF6" into a new brush on every call. ColorConverter
        /// throws when the string is not a recognized color.
        /// </summary>
        private SolidColorBrush CovertorBrush(string value)
        {
            // The result of ConvertFromString is unboxed to Color, which requires a color string.
            SolidColorBrush solidColor = new((Color)ColorConverter.ConvertFromString(value));

            return solidColor;
        }



        /// <summary>
        /// Left x that centers the text on the full Width. A text 80 DIPs wide in Width 300 starts
        /// at 110.
        /// </summary>
        private double CalculateCenter(FormattedText formatted)
        {
            return Width / 2 - formatted.Width / 2;
        }

        /// <summary>
        /// Left x that right-aligns the text to the inset. Width 300 and text 80 wide gives 210.
        /// </summary>
        private double CalculateRight(FormattedText formatted)
        {
            return Width - formatted.Width - _leftmagin;
        }

        /// <summary>
        /// Right alignment shifted 100 DIPs further left. Width 300 and text 80 wide gives 110.
        /// </summary>
        private double CalculateProuductCenter(FormattedText formatted)
        {
            return Width - formatted.Width - _leftmagin - 100.0;
        }

        /// <summary>
        /// IsChecked marks the selected section and only controls this highlight. It is separate
        /// from Checked, which decides whether the section is drawn at all.
        /// </summary>
        private void CreateArea(DrawingContext drawingContext, TemplateData tem, Rect rect)
        {
            if (tem.IsChecked)
            {
                drawingContext.DrawRectangle(CovertorBrush("#ecf8ff"), dashedPen, rect);
            }
        }

        /// <summary>
        /// The close icon appears only on a selected, required section. Its position uses
        /// ActualWidth, while the regions use Width.
        /// </summary>
        private void CreateClose(DrawingContext drawingContext, TemplateData tem, Rect rect)
        {
            if (tem.IsChecked && tem.Required)
            {
                var filePath = "pack://application:,,,/Cashier;component/OemResources/Images/Print/close.png";
                BitmapImage bitmapImage = new(new Uri(filePath));

                // A 15 by 15 icon at the region's top, 10 DIPs in from the right edge. With
                // ActualWidth 300, it spans x 275 to 290, inside the 30-DIP corner that
                // OnMouseDown treats as a close click.
                var deleteRect = new Rect(ActualWidth - 15 - _leftmagin, rect.Y, 15, 15);

                drawingContext.DrawImage(bitmapImage, deleteRect);

            }
        }

        #endregion
          /// <summary>
          /// Side length of the square QR image in DIPs. It is also the base height of the QR
          /// section's region.
          /// </summary>
          private readonly double _qrCodeWidth = 100;
    }
}
