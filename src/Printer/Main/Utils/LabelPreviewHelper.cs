/*
 * Draws a label template onto a WPF Canvas for preview. LabelPreview sizes the canvas in one of
 * two ways: from the ruler scale of 370 pixels per 100 mm, or by fitting the template's aspect
 * ratio into the canvas's current size. It then clears the canvas and sets the background image.
 * Old-format element coordinates are converted from printer dots to canvas pixels, one
 * LabelElement is added per template entry, and the template is stamped as format 2. Finally, if
 * the canvas is wider than maxWidth, it shrinks the canvas with a render transform and resizes the
 * parent to match.
 */
using Cashier.Common.Global;
using Cashier.Common.Util;
using Printer.Template.Models;
using HardwareDevice.Device.printer.Label;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Printer.Main.Models.Printer.Label;
using System;
using Printer.Main.Extensions;
using System.Windows;
using System.Windows.Media;
using System.Security.RightsManagement;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Interop;
using Printer.Model;
using Shared.Language;
using Printer.Template.Enums;
using Printer.Template.Contorl;
using Printer.Main.Template.Models;
using VerticalAlignment = System.Windows.VerticalAlignment;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using System.Drawing.Text;
using Cashier.Common.Enums;
using Single = System.Single;
using Printer.Core.Enums;
using Brush = System.Windows.Media.Brush;
using Brushes = System.Windows.Media.Brushes;
using Point = System.Windows.Point;
using Color = System.Windows.Media.Color;
using Mapster;

namespace Printer.Main.Utils
{
    /// <summary>
    /// 标签预览帮助类
    /// </summary>
    public static class LabelPreviewHelper
    {
        /// <summary>
        /// 标尺长度，单位像素
        /// </summary>
        public const int RulerLengthPixel = 370;

        /// <summary>
        /// 标尺长度，表示10厘米
        /// </summary>
        public const int RulerLengthMm = 100;

        /// <summary>
        /// 标签预览
        /// </summary>
        /// <param name="canvas">画板</param>
        /// <param name="template">标签模板</param>
        /// <param name="maxWidth">canvas 所在容易的最大宽度限制，值为 <= 0 时，表示不限制</param>
        /// <param name="autoResizeToRulerArea">true 表示将 canvas 等比放大到标尺容器大小，否则表示将画板缩放到容器大小</param>
        public static void LabelPreview(Canvas canvas, LabelTemplateModel template, int maxWidth,
            bool autoResizeToRulerArea = true)
        {
            // 标签模板原始宽高
            int templateWidth = template.Width;
            int templateHeight = template.Height;

            int width, height;
            // Ruler mode ignores the canvas's current size. The other mode reads ActualWidth and
            // ActualHeight, so it needs a laid-out canvas; a zero size there falls back to the
            // template's own width and height.
            if (autoResizeToRulerArea)
            {
                // 计算标尺区域展示的标签宽高，保持标签的宽高比
                ComputeLabelShowArea(templateWidth, templateHeight, out width, out height);
            }
            else
            {
                double tempWidth = canvas.ActualWidth;
                double tempHeight = canvas.ActualHeight;
                // 计算画板的真实大小，保持标签的宽高比
                FitToContainerSize(tempWidth, tempHeight, templateWidth, templateHeight,
                    out double actualWidth, out double actualHeight);
                width = actualWidth.ToInt();
                height = actualHeight.ToInt();
            }

            canvas.Children.Clear();
            canvas.Width = width;
            canvas.Height = height;

            // Canvas pixels per printer dot across the width; for example, a 148-pixel canvas for
            // 320 dots gives about 0.46. A non-positive DotWidth yields 0.
            double scaling = template.DotWidth > 0 ? width / (double)template.DotWidth : 0;

            AddBackgroundInternal(canvas, template.ImgPath, width, height);

            // Each element's Position is converted in place before the element is added, because
            // AddLabelElementToCanvas places elements by that Position.
            foreach (var item in template.LabelContents1)
            {
                ConvertToNewCoordinateOnDemand(template, item, width, height);
                bool isBarCode = item.Key.ToLabelPrintKeyType() == LabelPrintKeyType.PBarCode;
                AddLabelElementToCanvas(canvas, (LabelType)template.LabelType, item, true, height, templateHeight, scaling,
                    isBarCode);
            }

            // This must run after the loop. ConvertToNewCoordinateOnDemand converts only while
            // FormatVersion is below 2, and the positions have already been rewritten in place, so
            // a later preview of the same template will not convert them twice.
            SetFormatLatest(template);

            // 如果画板超出最大限制，则对画板进行缩小操作
            // 有些标签设计时宽度过大，所以对其进行缩小操作
            var parent = VisualTreeHelper.GetParent(canvas);
            // Shrinking happens only when the parent is a FrameworkElement and maxWidth is
            // positive; for example, width 370 with maxWidth 300 gives a scale of about 0.81. A
            // RenderTransform does not change the layout size, so the container is sized
            // explicitly to the scaled canvas.
            double value = 1;
            if (parent != null)
            {
                if (parent is System.Windows.FrameworkElement container)
                {
                    if (maxWidth > 0)
                    {
                        if (width > maxWidth)
                        {
                            value = maxWidth * 1.0 / width;
                            ScaleTransform scaleTransform = new ScaleTransform(value, value);
                            canvas.RenderTransform = scaleTransform;
                        }
                        else
                        {
                            // Removes any scale left over from an earlier preview of a wider
                            // template.
                            canvas.RenderTransform = null;
                        }

                        container.Width = canvas.Width * value;
                        container.Height = canvas.Height * value;
                    }
                }
            }
        }

        /// <summary>
        /// 计算标签在画板中的等比大小
        /// </summary>
        /// <param name="paperWidth">标签真实宽度，单位毫米</param>
        /// <param name="paperHeight">标签真实高度，单位毫米</param>
        /// <param name="width">等比缩放后宽度</param>
        /// <param name="height">等比缩放后高度</param>
        public static void ComputeLabelShowArea(int paperWidth, int paperHeight, out int width, out int height)
        {
            // Labels wider than tall take their width from the ruler scale of 3.7 pixels per mm;
            // all other labels take their height from it, and the other side follows the aspect
            // ratio. For example, 40 × 30 gives 148 × 111, and 40 × 50 gives 148 × 185.
            double ratio = paperWidth * 1.0 / paperHeight;
            if (ratio > 1)
            {
                width = (paperWidth * 1.0 / RulerLengthMm * RulerLengthPixel).ToInt();
                height = (paperHeight * 1.0 / paperWidth * width).ToInt();
            }
            else
            {
                height = (paperHeight * 1.0 / RulerLengthMm * RulerLengthPixel).ToInt();
                width = (ratio * height).ToInt();
            }
        }

        /// <summary>
        /// 计算在容器中固定等比缩放后的大小
        /// </summary>
        /// <param name="containerWidth">容器的宽度</param>
        /// <param name="containerHeight">容器的高度</param>
        /// <param name="contentWidth">内容的宽度</param>
        /// <param name="contentHeight">内容的高度</param>
        /// <param name="actualWidth">容器中内容的实际计算宽度</param>
        /// <param name="actualHeight">容器中内容的实际计算高度</param>
        public static void FitToContainerSize(double containerWidth, double containerHeight,
            double contentWidth, double contentHeight, out double actualWidth, out double actualHeight)
        {
            // A container with no positive size, as before layout, leaves the content at its own
            // size.
            if (containerWidth <= 0 || containerHeight <= 0)
            {
                actualWidth = contentWidth;
                actualHeight = contentHeight;
                return;
            }

            // 计算容器和内容的宽高比
            double containerRatio = containerWidth / containerHeight;
            // The content fills whichever container side is tighter. For example, a 300 × 200
            // container (1.5) with 40 × 30 content (1.33) scales by height, giving 200 high and
            // about 266.7 wide.
            double contentRatio = contentWidth / contentHeight;

            // 根据宽高比确定缩放比例
            if (containerRatio > contentRatio)
            {
                // 容器的宽高比大于内容的宽高比，按高度进行缩放
                actualHeight = containerHeight;
                actualWidth = actualHeight / contentHeight * contentWidth;
            }
            else
            {
                // 容器的宽高比小于或等于内容的宽高比，按宽度进行缩放
                actualWidth = containerWidth;
                actualHeight = actualWidth / contentWidth * contentHeight;
            }
        }

        public static void AddBackgroundInternal(Canvas canvas, string path, int width, int height)
        {
            // 标签背景图片
            string backImgUrl = ResourceUtil.BuildOssmapImageUrl(path, false);
            // With no image URL the background is cleared, so a previous template's image does not
            // stay on the canvas.
            if (string.IsNullOrEmpty(backImgUrl))
            {
                canvas.Background = null;
                return;
            }

            BitmapImage bi1 = new BitmapImage(new Uri(backImgUrl));
            // Stretch.Fill stretches the image to the canvas size without keeping its aspect
            // ratio.
            canvas.Background = new ImageBrush(bi1) { Stretch = Stretch.Fill, AlignmentX = AlignmentX.Center, AlignmentY = AlignmentY.Center };
        }

        public static void ConvertToNewCoordinateOnDemand(LabelTemplateModel labelTemplate, TemplateData item, int canvasWidth, int canvasHeight)
        {
            // Templates below format 2 store positions in printer dots, and these are scaled to
            // canvas pixels; for example, x 160 of 320 dots on a 148-pixel canvas becomes 74. An
            // axis whose dot size is not positive keeps its raw value.
            if (labelTemplate.FormatVersion < 2)
            {
                // 标签打印坐标：以标签纸左上角（非白色印刷部分）为原点，单位dpi
                // 预览坐标（old）：宽度 400（对应标签实际物理宽度），高度 300（自动按比例缩放获得，保证不失真），单位像素
                // 预览坐标（new）：宽高不是固定的（可设置），单位像素

                int x = item.Position.X;
                int y = item.Position.Y;
                if (labelTemplate.DotWidth > 0)
                {
                    x = (x * 1.0 / labelTemplate.DotWidth * canvasWidth).ToInt();
                }
                if (labelTemplate.DotHeight > 0)
                {
                    y = (y * 1.0 / labelTemplate.DotHeight * canvasHeight).ToInt();
                }

                item.Position.X = x;
                item.Position.Y = y;
            }
        }

        public static LabelElement AddLabelElementToCanvas(Canvas canvas, LabelType labelType, TemplateData templateElement,
            bool isLoadHistory, double realCanvasHeight, int paperHeight, double scaling, bool isBarCode)
        {
            // The element is built from the template entry with the paper height, the real canvas
            // height and the dot scaling that LabelPreview computed.
            var describeElement = new LabelElement(
                labelType,
                templateElement,
                isLoadHistory,
                paperHeight,
                realCanvasHeight,
                scaling,
                isBarCode)
            {
                parent = canvas,
                Focusable = true
            };

            // Position is already in canvas pixels at this point, so the element is placed with
            // the Canvas attached Left and Top properties; it is returned so callers can keep
            // working with it.
            canvas.Children.Add(describeElement);
            Canvas.SetLeft(describeElement, templateElement.Position.X);
            Canvas.SetTop(describeElement, templateElement.Position.Y);
            return describeElement;
        }

        /// <summary>
        /// Called by LabelPreview after its conversion loop; any later call to
        /// ConvertToNewCoordinateOnDemand on this template leaves positions alone.
        /// </summary>
        public static void SetFormatLatest(LabelTemplateModel template)
        {
            // 不论是否有修改，http 请求都需要标识为最新格式
            template.FormatVersion = 2;
        }
    }
}
