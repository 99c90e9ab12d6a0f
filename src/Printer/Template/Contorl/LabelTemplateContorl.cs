/*
 * Draws a scaled preview of a label template on a Canvas. Setting either Info or TemplateDatas
 * rebuilds the preview through RefreshTemplate. RefreshTemplate clears the children and reads the
 * "W*H" TemplateSize to size the canvas. It then applies a LayoutTransform scale from
 * CalculateScaleRatio and optionally sets a background image. Finally it adds a LabelElement for
 * each checked content item, first copying in a matching TemplateDatas default value. The clip is
 * a rounded rectangle, reapplied on every size change and after each rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Printer.Main.Extensions;
using Printer.Main.Models.Http.Template.Response;
using Printer.Main.Template.Models;
using Printer.Template.Models;

namespace Printer.Template.Contorl
{
    public class LabelTemplateContorl : Canvas
    {
        private Pen _gridPen;
        private Pen _borderPen;
        private double pixelsPerDip;

        /// <summary>
        /// Both dependency properties register OnInfoChanged, so changing either the template or
        /// its data list rebuilds the whole preview.
        /// </summary>
        public static readonly DependencyProperty InfoProperty =
        DependencyProperty.Register(nameof(Info), typeof(PrintTemplateInfo), typeof(LabelTemplateContorl),
                        new PropertyMetadata(OnInfoChanged));

        public PrintTemplateInfo Info
        {
            get => (PrintTemplateInfo)GetValue(InfoProperty);
            set => SetValue(InfoProperty, value);
        }
        private double _leftmagin = 10;
        private double _linedarsh = 2;
        private double _rowspecing = 5;
        private double _linespecing = 2;
        private double _buttom = 10;

        public static readonly DependencyProperty TemplateDatasProperty =
        DependencyProperty.Register(nameof(TemplateDatas), typeof(List<TemplateDataResp>), typeof(LabelTemplateContorl),
                        new PropertyMetadata(OnInfoChanged));

        public List<TemplateDataResp> TemplateDatas
        {
            get => (List<TemplateDataResp>)GetValue(TemplateDatasProperty);
            set => SetValue(TemplateDatasProperty, value);
        }
        public LabelTemplateContorl()
        {
            pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            CreatePens();
            Background = Brushes.White;
            SizeChanged += OnSizeChanged;
        }
        private void CreatePens()
        {
            // The pen is frozen after its dash style is set, which makes it immutable in WPF and
            // lets it be shared without change notifications.
            _gridPen = new Pen(CovertorBrush("#FFFFFF"), 1);
            _gridPen.DashStyle = new DashStyle(new double[] { 4, 4 }, 0);
            _gridPen.Freeze();
        }
        private SolidColorBrush CovertorBrush(string value)
        {
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(value));
        }
        private static void OnInfoChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is LabelTemplateContorl control)
            {
                control.RefreshTemplate();
            }
        }
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateClip();
        }
        private void UpdateClip()
        {
            // The clip is skipped until layout has given the canvas a positive size, then set to
            // the full area with 1.8 corner radii.
            if (ActualWidth > 0 && ActualHeight > 0)
            {
                Clip = new RectangleGeometry(
                    new Rect(0, 0, ActualWidth, ActualHeight),
                    1.8, 1.8);
            }
        }
        /// <summary>
        /// Fits the paper into a 271 by 180 area shrunk by 0.92, taking the smaller axis ratio and
        /// clamping it to 0.5–7. For example, 40*30 gives 249.32/40 = 6.23 and 165.6/30 = 5.52, so
        /// the result is 5.52. For 100*70 it gives 2.49 and 2.37, so the result is 2.37. A
        /// non-positive dimension returns 1.0.
        /// </summary>
        private  double CalculateScaleRatio(int paperWidth, int paperHeight)
        {
            if (paperWidth <= 0 || paperHeight <= 0)
                return 1.0;

            // 获取目标区域尺寸
            double targetWidth = 271;   // 缩放区域宽度
            double targetHeight = 180;  // 缩放区域高度
            double safetyMargin = 0.92;  // 安全边距

            // 应用安全边距
            double effectiveTargetWidth = targetWidth * safetyMargin;
            double effectiveTargetHeight = targetHeight * safetyMargin;

            // 转换纸张尺寸
            double paperWidthPx = paperWidth * 1;
            double paperHeightPx = paperHeight * 1;

            // 计算宽度和高度的缩放比例
            double widthScale = effectiveTargetWidth / paperWidthPx;
            double heightScale = effectiveTargetHeight / paperHeightPx;

            // 按照最小比例缩放以确保完全适应
            double calculatedRatio = Math.Min(widthScale, heightScale);

            // 设置合理的缩放限制
            double minScale = 0.5;
            double maxScale = 7;

            calculatedRatio = Math.Max(minScale, Math.Min(maxScale, calculatedRatio));

            return Math.Round(calculatedRatio, 2);
        }
        private void RefreshTemplate()
        {
            this.Children.Clear();
            Background = Brushes.White;

            // With no template, a template being created, the literal "自定义" size or no data list,
            // the canvas stays empty with a white background.
            if (Info is null || Info.IsCreate || Info.TemplateSize == "自定义" || TemplateDatas is null)
            {
                return;
            }
            // TemplateSize is split at the first "*". For "40*30", index is 2, width reads "40"
            // and height reads the 2 characters after the star, "30".
            var index = Info.TemplateSize.IndexOf("*");
            var strlast = Info.TemplateSize.Length;
            int width = Info.TemplateSize.Substring(0, index).ToInt();
            int height = Info.TemplateSize.Substring(index + 1, strlast - index - 1).ToInt();

            double labelWidth = 1;
            double labelHeight = 1;
            double templateWidth = width * labelWidth;
            double templateHeight = height * labelHeight;


            // Width and Height stay in unscaled template units, and the LayoutTransform below
            // enlarges the whole canvas, including children positions, during layout.
            this.Width = templateWidth;
            this.Height = templateHeight;
            double Ratio = CalculateScaleRatio(width, height);
            this.LayoutTransform = new ScaleTransform(Ratio, Ratio);
            // The inverse is rounded separately, so a ratio of 5.52 passes 0.18 to each
            // LabelElement.
            double reverseratio = Math.Round(1 / Ratio, 2);
            // Both offsets are zero, so elements are placed exactly at their stored positions.
            double shftX = 0;
            double SetY = 0.0;
            // A background image replaces the white brush set above. If loading fails, the white
            // background stays.
            if (!string.IsNullOrEmpty(Info.BgUrl))
            {
                var imgPath = Cashier.Common.Util.ResourceUtil.BuildOssmapImageUrl(Info.BgUrl);
                LoadBackgroundImage(imgPath, (int)templateWidth, (int)templateHeight);
            }
            if (Info.TemplateContent is not null)
            {
                // Any exception while building elements is caught and ignored. Elements added
                // before it remain on the canvas.
                try
                {
                    var content = Info.TemplateContent;
                    if (content?.Data != null)
                    {
                        foreach (var data in content.Data)
                        {
                            if (data.Checked)
                            {
                                // The first data entry whose AttrKey equals the item key supplies
                                // the content, and only a non-empty DefaultValue overwrites it.
                                // This writes into the shared Info.TemplateContent objects, not
                                // into a copy.
                                var item = TemplateDatas.FirstOrDefault(t => t.AttrKey == data.Key);
                                if (item is not null && !string.IsNullOrEmpty(item.DefaultValue))
                                {
                                    data.Content = item.DefaultValue;
                                }
                                if (data.Key.ToLabelPrintKeyType() == Core.Enums.LabelPrintKeyType.barCode || data.Key.ToLabelPrintKeyType() == Core.Enums.LabelPrintKeyType.PBarCode)
                                {
                                    // For template type 2, barcode items get empty content, which
                                    // makes the check below skip them.
                                    if (Info.TemplateType == 2)
                                    {
                                        data.Content = "";
                                    }
                                }
                                // Because && binds tighter than ||, this adds every non-barcode
                                // item and adds a barcode item only when its content is non-empty.
                                if (data.Key.ToLabelPrintKeyType() != Core.Enums.LabelPrintKeyType.barCode && data.Key.ToLabelPrintKeyType() != Core.Enums.LabelPrintKeyType.PBarCode || !string.IsNullOrEmpty(data.Content))
                                {
                                    // Only PBarCode items are flagged as horizontal text.
                                    bool isHorizontalText = (data.Key.ToLabelPrintKeyType() == Core.Enums.LabelPrintKeyType.PBarCode);
                                    var label = new LabelElement(Cashier.Common.Enums.LabelType.ProductPriceLabel, data, true, height, height, reverseratio, isHorizontalText);
                                    Canvas.SetLeft(label, data.Position.X + shftX);
                                    Canvas.SetTop(label, data.Position.Y + SetY);
                                    Children.Add(label);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                }
            }
            // The clip is reapplied because the Width and Height set above may have changed the
            // size.
            UpdateClip();
            InvalidateVisual();


        }
        /// <summary>
        /// The width and height arguments do not affect the brush. Stretch.Fill sizes the image to
        /// the canvas.
        /// </summary>
        private void LoadBackgroundImage(string imagePath, int width, int height)
        {
            if (string.IsNullOrEmpty(imagePath ))
                return;

            try
            {
                // A path that is not a valid absolute URI makes the Uri constructor throw, and the
                // catch below keeps the current background.
                var largeImageBrush = new ImageBrush(new BitmapImage(new Uri(imagePath)))
                {
                    Stretch = Stretch.Fill,
                    AlignmentX = AlignmentX.Center,
                    AlignmentY = AlignmentY.Center
                };
                Background = largeImageBrush; 
            }
            catch (Exception ex)
            {
              
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
        }
    }
}
