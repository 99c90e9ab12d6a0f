/*
 * Builds a label preview on a WPF canvas from a saved template. LabelPreview sizes the canvas
 * either on the ruler scale (100 mm to 370 px) or to fit the canvas's current size. It then sets
 * the background image, converts old-format element coordinates to canvas pixels, and adds one
 * LabelElement per template element. Finally it marks the template as format 2, and when the
 * canvas is wider than maxWidth it shrinks the canvas with a scale transform and sizes the parent
 * to match.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cashier.Common.Enums;
using Cashier.Common.Helper;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.Helper.Graphic;
using Cashier.Model;
using Bitmap = System.Drawing.Bitmap;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;

namespace Cashier.Assests
{
    /// <summary>
    /// 标签预览帮助类
    /// </summary>
    public static class LabelPreviewHelper
    {
        public const int RulerLengthPixel = 370;//标签预览区域的长度，对应到实际长度100毫米，比例是约等于3.7，1个毫米^2是3.7个像素点
        public const int RulerLengthMm = 100; 
        
        public static void LabelPreview(Canvas canvas, LabelTemplateModel template, int maxWidth, bool autoResizeToRulerArea = true)
        {
            //标签预览区域的大小
            int width = template.Width; //标签尺寸宽度
            int height = template.Height; //标签尺寸高度

            //折算到标签预览模块画布
            if (autoResizeToRulerArea)
            {
                ComputeLabelShowArea(width, height, out width, out height);
            }
            else
            {
                // ActualWidth and ActualHeight are 0 before the first layout pass; in that case
                // FitToContainerSize returns the template size as it is.
                FitToContainerSize(canvas.ActualWidth, canvas.ActualHeight, width,  height, out  var fittedWidth, out  var fittedHeight);
                width = fittedWidth.ToInt();
                height = fittedHeight.ToInt();
            }

            // Elements from any earlier preview are removed before the new ones are added.
            canvas.Children.Clear();

            canvas.Width = width;
            canvas.Height = height;
            // Maps template dots to canvas pixels; for example, a 370 px canvas with DotWidth 740
            // gives 0.5. A DotWidth of 0 gives 0, which turns off image resizing.
            var scaling = template.DotWidth > 0 ? (double)width / template.DotWidth : 0;

            //加载背景图片
            AddBackgroundInternal(canvas, template.ImgPath, width, height);
            //加载标签元素
            foreach (var item in template.LabelContents)
            {
                // Must run before the element is placed, because AddLabelElementToCanvas uses X
                // and Y directly as canvas pixels.
                ConvertToNewCoordinateOnDemand(template, item, width, height);

                // Passes the canvas height in pixels and the paper height in mm. Barcode sizing
                // divides the first by the second.
                AddLabelElementToCanvas(canvas, (LabelType)template.LabelType, item, true, height, template.Height, scaling);
            }

            // Once the template is marked format 2, a later call on the same template skips the
            // coordinate conversion.
            SetFormatLatest(template);
            //当标签预览宽度大于指定宽度时，压缩。
            var parent = VisualTreeHelper.GetParent(canvas);
            double ratio = 1;
            if (parent != null)
                if (parent is FrameworkElement parentElement && maxWidth > 0)
                {
                    if (width > maxWidth)
                    {
                        // Example: a canvas width of 740 with maxWidth 370 gives a ratio of 0.5.
                        ratio = (maxWidth*1.0 / width);
                        ScaleTransform scaleTransform = new ScaleTransform(ratio, ratio);
                        canvas.RenderTransform = scaleTransform;
                    }
                    else
                    {
                        canvas.RenderTransform = null;
                    }
                    // The parent takes the scaled size, because RenderTransform does not change
                    // the size used for layout. The parent is resized only when it is a
                    // FrameworkElement and maxWidth is positive.
                    parentElement.Width = canvas.Width * ratio;
                    parentElement.Height = canvas.Height * ratio;
                }
        }

        /// <summary>
        /// 1，折算出实际打印的纸张尺寸到标签预览模板画布的大小
        /// </summary>
        public static void ComputeLabelShowArea(int paperWidth, int paperHeight, out int width, out int height)
        {
            // Example: 60×40 mm gives a ratio of 1.5, so width is 60/100×370 = 222 px and height
            // is 40/60×222 = 148 px. Otherwise the height follows the ruler, so 40×60 mm gives a
            // height of 222 and a width of 148. Square paper takes the second branch.
            double ratio = paperWidth * 1.0 / paperHeight; //宽高比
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

        /// <param name="contentWidth">假设contentWidth的长度大于contentHeight的长度</param>
        public static void FitToContainerSize(double containerWidth, double containerHeight, double contentWidth, double contentHeight, out double actualWidth, out double actualHeight)
        {
            if (containerWidth <= 0 || containerHeight <= 0) //容器无法接受，直接填充全上
            {
                actualWidth = contentWidth;
                actualHeight = contentHeight;
                return;
            }
            double containerRatio = containerWidth / containerHeight;
            double ratio = contentWidth / contentHeight;
            // When the container is relatively wider than the content, height is the limit. For
            // example, a 400×200 container with 300×300 content gives 200×200. Otherwise width is
            // the limit.
            if (containerRatio > ratio)
            {
                actualHeight = containerHeight;
                actualWidth = actualHeight / contentHeight * contentWidth;
            }
            else
            {
                actualWidth = containerWidth;
                actualHeight = actualWidth / contentWidth * contentHeight;
            }
        }
        public static void AddBackgroundInternal(Canvas canvas, string path, int width, int height)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                canvas.Background = null;
                return;
            }
            // The image is scaled to the canvas size. A null, empty or missing path clears any
            // earlier background.
            ImageSource img = CommonHelper.BitmapToBitmapSource(new Bitmap(path), width, height);
            canvas.Background = new ImageBrush { ImageSource = img };
        }

        /// <summary>
        /// Changes the item in place. For example, X = 400 with DotWidth 800 on a 370 px canvas
        /// gives 185. A zero DotWidth or DotHeight leaves that axis unchanged.
        /// </summary>
        public static void ConvertToNewCoordinateOnDemand(LabelTemplateModel labelTemplate, LabelTemplateElement item, int canvasWidth, int canvasHeight)
        {
            //根据当前标签模板的格式版本号，老模板应该按照纸张实际尺寸的点数做坐标换算
            if (labelTemplate.FormatVersion < 2)
            {
                int x = item.X;
                int y = item.Y;

                if (labelTemplate.DotWidth > 0)
                {
                    x = (x * 1.0 / labelTemplate.DotWidth * canvasWidth).ToInt();
                }
                if (labelTemplate.DotHeight > 0)
                {
                    y = (y * 1.0 / labelTemplate.DotHeight * canvasHeight).ToInt();
                }
                item.X = x;
                item.Y = y;
            }
        }

        /// <summary>
        /// 每个格式化元素都是一个LabelElement
        /// </summary>
        /// <returns>返回添加后的标签元素控件</returns>
        public static LabelElement AddLabelElementToCanvas(Canvas canvas,LabelType labelType,LabelTemplateElement templateElement, bool isLoadHistory, double realCanvasHeight, int paperHeight, double scaling)
        {
            //当isLoadHistory为false的时候，内部会创建一个空的自定义文本框
            LabelElement uiElement = new LabelElement(labelType,templateElement, isLoadHistory,paperHeight,realCanvasHeight, scaling)
            {
                parent = canvas,
                Focusable = true
            };

            // The element is added first and then positioned through the Canvas attached
            // properties.
            canvas.Children.Add(uiElement);
            // The stored X and Y are already canvas pixels and give the canvas position
            // directly.
            Canvas.SetLeft(uiElement, templateElement.X);
            Canvas.SetTop(uiElement, templateElement.Y);

            return uiElement;
        }
        /// <summary>
        /// 设置最新的格式化标签
        /// </summary>
        /// <param name="template"></param>
        public static void SetFormatLatest(LabelTemplateModel template)
        {
            template.FormatVersion = 2;
        }
    }
}
