/*
 * A WPF canvas that draws one element of a label template on the design surface from a
 * TemplateData record and a scaling factor. The constructor parses the record's Type and builds
 * one of four things: an image background, a barcode Image, a wrapped TextBlock, or a custom text
 * that switches between a TextBox in edit mode and a TextBlock in view mode. Image and barcode
 * elements also get the dashed rectBorder frame that IsChecked shows or hides. The public setters
 * update the visual and the backing TemplateData together, so the record keeps matching what is
 * drawn.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Helper;
using Cashier.Common.Util;
using Cashier.Common.Validation;
using Infrastructure;
using NLog.Config;
using Printer.Main.Enums;
using Printer.Main.Template.Models;
using Printer.Main.Utils;
using Printer.Template.Helper;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Printer.Template.Contorl
{
    public partial class LabelElement : Canvas
    {

	    /// <summary>
	    /// Static, so one handler serves every instance; it is invoked with the element when a
	    /// custom text is left empty as it loses focus.
	    /// </summary>
	    public static Action<LabelElement> RemoveThisAction;

        private bool isChecked = false;

        public Canvas parent { get; set; }

        /// <summary>
        /// Dashed selection frame built by AddBorder; only image and barcode elements call
        /// AddBorder, so it stays null for text and custom elements.
        /// </summary>
        public System.Windows.Shapes.Rectangle rectBorder;

        private Brush brush = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#434343"));

        /// <summary>
        /// Set for text elements and for view-mode custom elements; the font setters return early
        /// while it is null.
        /// </summary>
        private TextBlock _textBlock { get; set; }

        public string Text
        {
            get
            {
                // The first child is a TextBox only while a custom element is in edit mode;
                // otherwise the text comes from the TextBlock, or is empty when there is none.
                if (Children[0] is TextBox textBox)
                {
                    return textBox.Text;
                }
                else
                {
                    return _textBlock?.Text ?? "";
                }
            }
        }

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                // Collapsed rather than Hidden, so the frame takes no layout space while
                // unchecked.
                if (value)
                {
                    rectBorder.Visibility = Visibility.Visible;
                }
                else
                {
                    rectBorder.Visibility = Visibility.Collapsed;
                }
            }
        }

        public TemplateData LabelTemplateElement { get; set; }
        public string FontName { get; set; }

        public int FontSize { get; set; }
        public string strFontWeight { get; set; }
        public System.Windows.Media.RotateTransform rotateTransform { get; set; }

        public int BarCodeHeight { get; set; }
        public string BarCodeContent { get; set; }
        public bool IsShowBarCode { get; set; }

        public bool IsShowLabelName { get; set; }

        public bool Layout { get; set; }
        #region 构造方法

        public LabelElement() { }

        public LabelElement(LabelType labelType, TemplateData templateElement, bool isLoad, int paperHegihtInMm, double canvasHeight, double scaling, bool isBarCode)
        {
            // The font family is set here and not read from the template; SetFontName can change
            // it later.
            FontName = "宋体";
            FontSize = templateElement.FontStyle.FontSize;
            LabelTemplateElement = templateElement;
            strFontWeight = templateElement.FontStyle.FontWeight;
            IsShowLabelName = templateElement.IsShowLabel;
            Layout = templateElement.Layout;
            // These fields must be stored before the switch, because the builders it calls read
            // _scaling through GetScaledValue, GetScaledDValue and AddBorder.
            _paperHegihtInMm = paperHegihtInMm;
            _canvasHeight = canvasHeight;
            _labelType = labelType;
            _scaling = scaling;
            IsShowBarCode = isBarCode;
            // Type holds the ElementType number as a string, which Enum.TryParse accepts; if
            // parsing fails, elementType keeps the enum's default value.
            Enum.TryParse(LabelTemplateElement.Type, out ElementType elementType);
            switch (elementType)
            {
                case ElementType.Image:
                    AddImage(templateElement);
                    break;
                case ElementType.BarCode:
                    AddBarCode(templateElement, paperHegihtInMm, canvasHeight);
                    break;
                case ElementType.Text:
                    string text;
                    // With the name shown, Layout picks one line or two: Name "Price" and Content
                    // "9.90" give "Price：9.90", or "Price" and "9.90" separated by \r\n.
                    if (templateElement.IsShowLabel)
                    {
                        if (templateElement.Layout)
                        {
                            text = $"{templateElement.Name}：{templateElement.Content}";
                        }
                        else
                        {
                            text = $"{templateElement.Name}\r\n{templateElement.Content}";
                        }
                    }
                    else
                    {
                        text = templateElement.Content;

                    }

                    AddTextBox(text);
                    break;
                case ElementType.Custom:
                    AddCustom(templateElement, isLoad);
                    break;
                default:
                    break;
            }
            // A RenderTransform does not change the element's layout size, and it rotates about
            // the top-left corner because RenderTransformOrigin keeps its default; RoateTransform
            // later edits this same instance.
            rotateTransform = new RotateTransform
            {
                Angle = templateElement.Angle
            };
            RenderTransform = rotateTransform;
            FocusVisualStyle = null;


        }

        private void AddImage(TemplateData labelTemplate)
        {
            // A missing file leaves the element with no background, no size and no border.
            if (!System.IO.File.Exists(labelTemplate.Content))
            {
                return;
            }
            int w = GetScaledValue(labelTemplate.Size.Width);
            int h = GetScaledValue(labelTemplate.Size.Height);
            // Resizing happens only when both scaled sides are positive, e.g. 100x50 at scaling
            // 1.5 becomes 150x75; otherwise the bitmap's own pixel size is used.
            var isResize = w > 0 && h > 0;

            // The bitmap is disposed when the using block ends, so it is converted to a
            // BitmapSource inside the block.
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(labelTemplate.Content))
            {
                if (isResize)
                {
                    var resized = ImageUtil.ResizeBitmap(bitmap, w, h);

                    this.Background = new ImageBrush(CommonHelper.BitmapToBitmapSource(resized));
                    Width = w;
                    Height = h;
                }
                else
                {
                    this.Background = new ImageBrush(CommonHelper.BitmapToBitmapSource(bitmap));
                    Width = bitmap.Width;
                    Height = bitmap.Height;
                }


            }

            // AddBorder copies Width and Height into the frame, so it must run after they are set.
            AddBorder();
        }

        private int GetScaledValue(int originalValue)
        {
            return (originalValue * _scaling).ToInt();
        }

        private double GetScaledDValue(double originalValue)
        {
            // Adds 0.5 to the scaled value and keeps the fraction, so a font size of 12 at scaling
            // 1.5 becomes 18.5.
            return (originalValue * _scaling) + 0.5;
        }




        private void AddBarCode(TemplateData labelTemplate, int paperHeightInMm, double canvasHeight)
        {
            BarCodeHeight = labelTemplate.BarCodeHeight;
            BarCodeContent = labelTemplate.Content;

            // The Image starts at zero size; ResizeBarcode gives it its real size and source.
            Image img = new Image { Height = 0, Width = 0 };
            Children.Add(img);
            // The frame must exist before ResizeBarcode runs, because that method resizes it
            // alongside the image.
            AddBorder();
            ResizeBarcode(img, rectBorder, labelTemplate.BarCodeHeight, paperHeightInMm, canvasHeight);
        }

        /// <summary>
        /// 添加文本框
        /// </summary>
        private void AddTextBox(string text)
        {
            _textBlock = AddTextBlock(text, 1, 1);
            // During construction this is the call that applies the weight: the SetFontWeight call
            // inside AddTextBlock returns early because _textBlock is still null at that point.
            SetFontWeight(strFontWeight);
        }

        public void SetTextBox(bool isShowLabelName)
        {
            // Only text elements are changed; the enum value is turned into the numeric string
            // form that Type holds before comparing.
            if (LabelTemplateElement.Type != ((int)ElementType.Text).ToInt().ToString())
            {
                return;
            }

            string text;
            if (isShowLabelName)
            {
                if (Layout)
                {
                    text = $"{LabelTemplateElement.Name}：{LabelTemplateElement.Content}";
                }
                else
                {
                    text = $"{LabelTemplateElement.Name}\r\n{LabelTemplateElement.Content}";
                }
            }
            else
            {
                text = LabelTemplateElement.Content;
            }

            // The flag is kept on both the element and its TemplateData, so a later
            // SetLayoutTextBox and a saved template both see the new choice.
            IsShowLabelName = isShowLabelName;
            LabelTemplateElement.IsShowLabel = isShowLabelName;
            _textBlock.Text = text;
        }

        public void SetLayoutTextBox(bool layout)
        {
            if (LabelTemplateElement.Type != ((int)ElementType.Text).ToInt().ToString())
            {
                return;
            }

            string text;

            // Layout only matters while the name is shown; without the name, the content alone is
            // displayed under either layout.
            if (IsShowLabelName)
            {

                if (layout)
                {
                    text = $"{LabelTemplateElement.Name}：{LabelTemplateElement.Content}";
                }
                else
                {
                    text = $"{LabelTemplateElement.Name}\r\n{LabelTemplateElement.Content}";
                }
            }
            else
            {
                text = LabelTemplateElement.Content;
            }

            Layout = layout;
            LabelTemplateElement.Layout = layout;
            _textBlock.Text = text;
        }

        private TextBlock AddTextBlock(string text, double left, double top)
        {
            // A LineHeight equal to the scaled font size, with BlockLineHeight, makes every
            // wrapped line exactly that tall.
            var txtBlock = new TextBlock
            {
                Text = text ?? "",
                FontSize = GetScaledDValue(FontSize),
                LineHeight = GetScaledDValue(FontSize),
                LineStackingStrategy = LineStackingStrategy.BlockLineHeight,
                Foreground = brush,
                TextWrapping = TextWrapping.Wrap,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
            };
            SetFontName(txtBlock);
            SetFontWeight(strFontWeight);
            // Text elements have no fixed Width or Height, so the element takes the text's
            // measured size through FitToText.
            txtBlock.SizeChanged += TextBlock_SizeChanged;
            Children.Add(txtBlock);
            Canvas.SetLeft(txtBlock, 0);
            Canvas.SetTop(txtBlock, 0);

            return txtBlock;
        }
        /// <summary>
        /// 文字大小变化时，元素和虚线框随之调整
        /// </summary>
        private void TextBlock_SizeChanged(object sender, SizeChangedEventArgs e) => FitToText(e.NewSize);

        private void CustomTextBox_SizeChanged(object sender, SizeChangedEventArgs e) => FitToText(e.NewSize);

        private void FitToText(Size size)
        {
            // The child's new size is copied onto the element, and onto rectBorder when one
            // exists.
            Width = size.Width;
            Height = size.Height;
            if (rectBorder != null)
            {
                rectBorder.Width = Width;
                rectBorder.Height = Height;
            }
        }

        private void SetFontName(Control control)
        {
            if (!string.IsNullOrEmpty(FontName))
            {
                control.FontFamily = new System.Windows.Media.FontFamily(FontName);
            }
        }

        /// <summary>
        /// TextBlock derives from FrameworkElement, not Control, so it needs its own overload to
        /// set FontFamily.
        /// </summary>
        private void SetFontName(TextBlock control)
        {
            if (!string.IsNullOrEmpty(FontName))
            {
                control.FontFamily = new System.Windows.Media.FontFamily(FontName);
            }
        }

        #region 自定义文本

        public void EnterViewMode()
        {
            // Does nothing unless a custom element is in edit mode, which is when its first child
            // is the TextBox.
            if (Children[0] is not TextBox textBox)
            {
                return;
            }

            SwitchCustomToViewMode(textBox);
        }

        private void AddCustom(TemplateData labelTemplate, bool isLoad)
        {
            // A loaded template shows its stored text in view mode; a newly added custom element
            // opens as an empty TextBox ready for typing.
            if (isLoad)
            {
                AddCustomInViewMode(labelTemplate?.Content ?? "");
            }
            else
            {
                AddCustomInEditMode();
            }
            // The handler is attached to the element itself, so it survives the child swaps
            // between the two modes.
            MouseLeftButtonDown += Element_MouseLeftButtonDown;
        }

        private void SwitchCustomToEditMode()
        {
            // The text is read before Children.Clear removes the TextBlock.
            var text = _textBlock?.Text ?? "";
            Children.Clear();
            _textBlock = null;
            AddCustomInEditMode(text);
        }

        void AddCustomInEditMode(string text = "")
        {
            var textBox = new TextBox
            {
                BorderThickness = new Thickness(1),
                BorderBrush = brush,
                Focusable = true,
                Text = text,
                FontSize = GetScaledDValue(FontSize)
            };
            SetFontName(textBox);
            // The minimum size keeps an empty box from collapsing to zero size.
            textBox.MinWidth = 40;
            textBox.MinHeight = 10;
            textBox.SizeChanged += CustomTextBox_SizeChanged;
            textBox.KeyDown += CustomTextBox_KeyDown;
            Children.Add(textBox);
            textBox.Focus();
            textBox.LostFocus += CustomTextBox_LostFocus;
            if (!string.IsNullOrEmpty(textBox.Text))
            {
                // Puts the caret after the existing text instead of selecting it.
                textBox.Select(textBox.Text.Length, 0);
            }
            // This flag is read by the LostFocus, KeyDown and click handlers and by
            // SwitchCustomToViewMode.
            _isCustomInEditMode = true;
        }

        private void CustomTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Focus that moves to something else inside this element does not count as leaving it.
            if (IsKeyboardFocusWithin)
            {
                return;
            }
            if (s_logger.IsDebugEnabled)
            {
                s_logger.Debug("CustomTextBox_LostFocus");
            }
            // Ignores the event once the element is back in view mode, for example after Enter has
            // already switched it.
            if (!_isCustomInEditMode || sender is not TextBox textBox)
            {
                return;
            }
            // When the text is emptied, the TextBox is removed and the host is asked, through
            // RemoveThisAction, to drop the whole element.
            if (string.IsNullOrEmpty(textBox.Text))
            {
                Children.Remove(textBox);
                RemoveThisAction?.Invoke(this);
                return;
            }
            SwitchCustomToViewMode(textBox);
        }

        void AddCustomInViewMode(string text)
        {
            // Unlike AddTextBlock, no wrapping is set, so the element grows to the width of the
            // custom text.
            _textBlock = new TextBlock
            {
                Text = text ?? "",
                FontSize = GetScaledDValue(FontSize),
                LineHeight = GetScaledDValue(FontSize),
                LineStackingStrategy = LineStackingStrategy.BlockLineHeight,
                Foreground = brush,
                Padding = new Thickness(0),
                Margin = new Thickness(0)
            };
            SetFontName(_textBlock);
            _textBlock.SizeChanged += TextBlock_SizeChanged;
            Children.Add(_textBlock);
            Canvas.SetLeft(_textBlock, 0);
            Canvas.SetTop(_textBlock, 0);
            // Called after _textBlock is assigned, so the stored weight is applied to the new
            // block.
            SetFontWeight(strFontWeight);
            _isCustomInEditMode = false;
        }

        /// <summary>
        /// Holds DateTime.MinValue until the first click, so the first click can never count as a
        /// double click.
        /// </summary>
        private DateTime _lastClickTime;

        private void Element_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_isCustomInEditMode)
            {
                if (s_logger.IsDebugEnabled)
                {
                    s_logger.Debug("自定义标签当前处于编辑模式，不响应双击事件");
                }

                return;
            }

            // Two clicks at most 500 ms apart open edit mode: clicks at 0 and 320 ms switch,
            // clicks at 0 and 700 ms do not.
            var now = DateTime.Now;
            double elapsedMilliseconds = (now - _lastClickTime).TotalMilliseconds;

            if (s_logger.IsDebugEnabled)
            {
                s_logger.Debug($"鼠标单击间隔{elapsedMilliseconds}ms");
            }

            if (elapsedMilliseconds <= 500)
            {
                SwitchCustomToEditMode();
            }

            // Updated on every click in view mode, so each click is measured from the one before
            // it.
            _lastClickTime = now;
        }

        private void CustomTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter commits the typed text and returns the element to view mode.
                SwitchCustomToViewMode(sender as TextBox);
            }
        }

        public void SwitchCustomToViewMode(TextBox textBox)
        {
            // Returns outside edit mode, so when both Enter and the following LostFocus call this,
            // only the first call runs.
            if (!_isCustomInEditMode)
            {
                return;
            }
            var text = textBox.Text;
            // Clearing removes the TextBox; AddCustomInViewMode then adds the TextBlock and resets
            // the edit flag.
            Children.Clear();
            AddCustomInViewMode(text);
        }

        private bool _isCustomInEditMode;

        #endregion 自定义文本

        /// <summary>
        /// 添加虚线框
        /// </summary>
        private void AddBorder()
        {
            // Corner radius and stroke thickness grow with scaling: at scaling 1.5 they are 3 and
            // 2.25.
            var cornerRadius = Math.Round(2 * _scaling, 2);
            // One unit of dash and one unit of gap, measured in multiples of the stroke thickness
            // as WPF dash arrays are.
            var strokeDashArray = new List<double>
			{
				1,
				1
			};

            // A non-null Fill makes the whole interior hit-testable in WPF, not only the dashed
            // outline, so the SizeAll cursor shows across the frame.
            rectBorder = new System.Windows.Shapes.Rectangle
            {
                Width = Width,
                Height = Height,
                Margin = new Thickness(0),
                StrokeDashArray = new System.Windows.Media.DoubleCollection(strokeDashArray),
                StrokeThickness = Math.Round(1 * _scaling * 1.5, 2),
                Stroke = brush,
                RadiusX = cornerRadius,
                RadiusY = cornerRadius,
                Visibility = Visibility.Collapsed,
                SnapsToDevicePixels = true,
                Fill = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#01000000")),
                Cursor = Cursors.SizeAll
            };
            Children.Add(rectBorder);
        }

        private readonly int _paperHegihtInMm;
        private readonly double _canvasHeight;
        private readonly LabelType _labelType;
        /// <summary>
        /// Multiplier from template units to canvas units, read by GetScaledValue, GetScaledDValue,
        /// AddBorder and ResizeBarcode.
        /// </summary>
        private double _scaling;
        #endregion 构造方法

        #region 去掉左右侧菜单 设置 设置字体以及大小

        /// <summary>
        /// 设置名称
        /// </summary>
        /// <param name="fontName"></param>
        public void SetFontName(string fontName)
        {
            // With no TextBlock the name is not stored either, so image, barcode and edit-mode
            // custom elements keep their font name.
            if (_textBlock == null)
            {
                return;
            }

            FontName = fontName;
            if (!string.IsNullOrEmpty(fontName))
            {
                _textBlock.FontFamily = new System.Windows.Media.FontFamily(fontName);
            }
        }

        /// <summary>
        /// 设置字体大小
        /// </summary>
        /// <param name="strFontSize"></param>
        public void SetFontSize(string strFontSize)
        {
            if (_textBlock == null)
            {
                return;
            }
            // Strips a "px" suffix before converting. The stored size is unscaled, and the
            // displayed size goes through GetScaledDValue, e.g. 14 at scaling 1 shows as 14.5.
            FontSize = strFontSize.Replace("px", "").ToInt();
            _textBlock.FontSize = GetScaledDValue(FontSize);
            _textBlock.LineHeight = GetScaledDValue(FontSize);
            LabelTemplateElement.FontStyle.FontSize = FontSize;
        }

        private double GetShowFontSize(double fontSize)
        {
            return fontSize;
        }

        public void SetFontWeight(string fontWeightString)
        {
            if (_textBlock == null)
            {
                return;
            }
            // The converter takes WPF weight names such as Bold or Normal.
            var fontWeightConvert = new System.Windows.FontWeightConverter();
            var fontWeight = (System.Windows.FontWeight)fontWeightConvert.ConvertFromString(fontWeightString);
            _textBlock.FontWeight = fontWeight;
            // The weight is stored only after the conversion returns, so if it fails the element
            // and the template keep the previous weight.
            strFontWeight = fontWeightString;
            LabelTemplateElement.FontStyle.FontWeight = fontWeightString;
        }
        #endregion 去掉左右侧菜单 设置 设置字体以及大小

        #region 单独修改一些配置 不在保存goods 中 转动，二维码点击高 条码高 自定义内容显示
        public void RoateTransform(int angle)
        {
            // Changes the transform assigned in the constructor in place, so the visual updates
            // without a new transform.
            rotateTransform.Angle = angle;
            this.LabelTemplateElement.Angle = angle;


        }

        public void SetCustomText(string text)
        {
            if (_textBlock == null)
            {
                return;
            }
            _textBlock.Text = text;
            // Custom text is written into both Content and Name of the template record.
            this.LabelTemplateElement.Content = text;
            this.LabelTemplateElement.Name = text;
        }
        /// <summary>
        /// 单独设置二维码或条码高度
        /// </summary>
        /// <param name="heightInMm"></param>
        public void SetBarCodeHeight(int heightInMm, int paperHegihtInMm, double canvasHeight)
        {
            BarCodeHeight = heightInMm;
            LabelTemplateElement.BarCodeHeight = heightInMm;
            // The barcode Image is the first child because AddBarCode adds it before the border.
            Image img = this.Children[0] as Image;
            ResizeBarcode(img, rectBorder, heightInMm, paperHegihtInMm, canvasHeight);
        }
        #endregion

        private static readonly NLog.Logger s_logger = NLog.LogManager.GetCurrentClassLogger();

        void ResizeBarcode(Image img, System.Windows.Shapes.Rectangle rectBorder, int heightInMm, int pagperHeightInMm, double canvasHeightPixel)
        {
            // Both sizes must be positive: the paper height is a divisor, and the canvas height
            // sets the millimetre-to-pixel scale.
            Assert.GreaterThanZero(pagperHeightInMm, "设置条码大小，标签纸宽度必须大于0");
            Assert.GreaterThanZero(canvasHeightPixel.ToInt(), "设置条码大小，画布高度必须大于0");

            // The generated bitmap supplies only its aspect ratio; the displayed size comes from
            // hPixel below.
            int targetWidth = 50;

            using (var bitmap = BarcodeUtil.GeneratePixelBarcode(BarCodeContent, targetWidth, IsShowBarCode, true, 2))
            {
                var ratio = bitmap.Width * 1d / bitmap.Height;

                // heightInMm becomes canvas pixels by the canvas-to-paper height ratio, plus 12
                // scaled units when the barcode text is shown. For example, 10 mm on a 40 mm paper
                // drawn 160 px high is 40 px; at scaling 1.5 with text that gives 58, and a 3:1
                // bitmap then gets width 174.
                int hPixel = (heightInMm * 1.0 / pagperHeightInMm * canvasHeightPixel).ToInt() + (IsShowBarCode ? 12 * _scaling : 0).ToInt();
                int wPixel = (hPixel * ratio).ToInt();
                double w = wPixel, h = hPixel;
                Width = w;
                Height = h;
                img.Width = wPixel;
                img.Height = h;
                img.HorizontalAlignment = HorizontalAlignment.Left;
                // The image source is built before the using block disposes the bitmap.
                var source = ImageHelper.BuildImageSource(bitmap);
                img.Source = source;
                rectBorder.Width = w;
                rectBorder.Height = h;
            }

            // The image and the frame both sit at the element's top-left corner, so the frame
            // outlines the barcode exactly.
            Canvas.SetTop(img, 0);
            Canvas.SetLeft(img, 0);

            Canvas.SetLeft(rectBorder, 0);
            Canvas.SetTop(rectBorder, 0);

        }

    }
}
