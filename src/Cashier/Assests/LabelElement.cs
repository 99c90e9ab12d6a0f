/*
 * A WPF canvas that draws one label-template element (an image, a barcode, plain text or custom
 * text) and keeps the template data in step with edits. The constructor picks a builder by element
 * type. Each builder adds child controls, and images and barcodes also get a dashed selection
 * rectangle that IsChecked shows or hides. Custom text switches between a read-only TextBlock and
 * an editable TextBox: a second click within 500 ms opens editing, and Enter or losing focus
 * returns to view. Emptying the box and leaving it removes the element through RemoveThisAction.
 * The font, weight, angle and barcode-height setters change both the visuals and
 * LabelTemplateElement.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Cashier.Common.Enums;
using Cashier.Common.Helper;
using Cashier.Common.Util;
using Cashier.Common.Validation;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.Helper.Graphic;
using Cashier.Model;
using NLog;
using Printer.Main.Utils;
using Canvas = System.Windows.Controls.Canvas;
using ImageSource = System.Windows.Media.ImageSource;
using RotateTransform = System.Windows.Media.RotateTransform;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;

namespace Cashier.Assests
{
    
    public partial class LabelElement : System.Windows.Controls.Canvas
    {
        private static readonly Logger s_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Shared by every instance. It is invoked when a custom text box loses focus while empty,
        /// so the owner can take this element off its canvas. If it is null, the element stays in
        /// place with no children.
        /// </summary>
        public static Action<LabelElement> RemoveThisAction;

        /// <summary>
        /// Set by LabelPreviewHelper.AddLabelElementToCanvas to the canvas that holds this element.
        /// </summary>
        public Canvas parent { get; set; }

        private bool isChecked;

        /// <summary>
        /// 文本
        /// </summary>
        private System.Windows.Controls.TextBlock _textBlock { get; set; }

        /// <summary>
        /// 矩形边框
        /// </summary>
        public System.Windows.Shapes.Rectangle rectBorder;

        /// <summary>
        /// 上次鼠标单击时间
        /// </summary>
        private DateTime _lastClickTime;

        /// <summary>
        /// 是否处于自定义编辑模式
        /// </summary>
        private bool _isCustomInEditMode;

        /// <summary>
        /// 标签尺寸高度（毫米）
        /// </summary>
        private readonly int _paperHegihtInMm;

        /// <summary>
        /// 画布高度 
        /// </summary>
        private readonly double _canvasHeight;

        /// <summary>
        /// Read only in the constructor, where it decides whether a text element shows its title
        /// and content on two lines.
        /// </summary>
        private readonly LabelType _labelType;
        /// <summary>
        /// Factor from template dots to canvas pixels, used to size images and barcodes. With 0,
        /// GetScaledValue returns 0, so an image keeps the pixel size of its file.
        /// </summary>
        private double _scaling;
        /// <summary>
        /// One brush shared by the text, the edit-box border and the selection rectangle.
        /// </summary>
        private System.Windows.Media.Brush brush = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#434343"));

        /// <summary>
        /// 标签文本内容
        /// </summary>
        public string Text
        {
            get
            {
                // Every mode switch clears Children first, so child 0 is a TextBox only while
                // custom text is being edited. Otherwise the getter falls back to the TextBlock
                // text, or to an empty string when there is no block.
                var boxOnEdit = this.Children[0] as System.Windows.Controls.TextBox;
                return boxOnEdit != null
                    ? boxOnEdit.Text
                    : _textBlock?.Text ?? "";
            }
        }

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                // The rectangle is Collapsed rather than Hidden when unchecked, so it also gives
                // up its layout space.
                if (value)
                {
                    rectBorder.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    rectBorder.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// 标签模板元素数据
        /// </summary>
        public LabelTemplateElement LabelTemplateElement { get; set; }
        
        /// <summary>
        /// 字体名称
        /// </summary>
        public string FontName { get; set; }

        /// <summary>
        /// 字体大小
        /// </summary>
        public double FontSize { get; set; }
        
        /// <summary>
        /// 字体粗细
        /// </summary>
        public string strFontWeight { get; set; }

        /// <summary>
        /// 旋转角度
        /// </summary>
        public RotateTransform rotateTransform { get; set; }
        /// <summary>
        /// 条码高度，单位mm
        /// </summary>
        public int BarCodeHeight { get; set; }
        /// <summary>
        /// 条码的原始内容
        /// </summary>
        public string BarCodeContent { get; set; }
        
        public LabelElement()
        {
        }

        public LabelElement(LabelType labelType, LabelTemplateElement templateElement, bool isLoad, int paperHegihtInMm, double canvasHeight, double scaling)
        {
            // A null or empty template font falls back to 宋体.
            FontName = templateElement.FontName.IsNotNullAndEmpty() ? templateElement.FontName : "宋体";
            FontSize = templateElement.Fontsize;
            LabelTemplateElement = templateElement;
            strFontWeight = templateElement.FontWeight;

            this._paperHegihtInMm = paperHegihtInMm;
            this._canvasHeight = canvasHeight;
            this._labelType = labelType;
            // _scaling is set before the switch below because AddImage and ResizeBarcode read it
            // while building.
            this._scaling = scaling;

            // An element type not handled here leaves the canvas with no children, and only the
            // rotation is set.
            switch (templateElement.type)
            {
                case ElementType.Image:
                    AddImage(templateElement);
                    break;
                case ElementType.BarCode:
                    AddBarCode(templateElement, paperHegihtInMm, canvasHeight);
                    break;
                case ElementType.Text:
                    string text;
                    if (templateElement.Text.IsNotNullAndEmpty())
                    {
                        text = templateElement.Text;
                    }
                    else
                    {
                        text = templateElement.Content;
                    }
                    // A Pname element shows only its Text, even when that Text is empty.
                    if (EnumLabelTemplateElement.Pname == templateElement.Key)
                    {
                        text = templateElement.Text;
                        AddTextBox(text);
                    }
                    else
                    {
                        // For ZenraRel and Group labels the title and content are joined with
                        // CRLF; for example, Text "Price" and Content "9.90" show as two lines.
                        // Other label types show only Text.
                        if (IsTitleContentLineSeparate(_labelType, templateElement.Key))
                        {
                            text = templateElement.Text + "\r\n" + templateElement.Content;
                        }
                        else if (_labelType == LabelType.Group)
                        {
                            //根据打印图片的要求, 店铺编号/地址 时间  的content如果跟text分开, 会导致跟打印机器宽度有关的编辑问题, 所以设计为两者都显示
                            text = templateElement.Text + "\r\n" + templateElement.Content;
                        }
                        else
                        {
                            text = templateElement.Text;
                        }

                        AddTextBox(text);
                    }
                    break;
                case ElementType.Custom:
                    AddCustom(templateElement, isLoad);
                    break;
            }
            // The transform is kept in a property so that RoateTransform can later change the
            // angle in place.
            rotateTransform = new RotateTransform()
            {
                Angle = templateElement.Angle
            };
            // RenderTransform rotates only the drawing. The position and size used by the parent
            // canvas stay unrotated.
            base.RenderTransform = rotateTransform;
        }

        /// <summary>
        /// Returns true for ZenraRel and Group label types and false for all others.
        /// </summary>
        public bool IsTitleContentLineSeparate(LabelType labelType, EnumLabelTemplateElement elementType)
        {
            return labelType == LabelType.ZenraRel || labelType == LabelType.Group;
        }
        private void AddImage(LabelTemplateElement labelTemplate)
        {
            // A missing image file leaves the element with no background and no border.
            if (!System.IO.File.Exists(labelTemplate.Content))
            {
                return;
            }

            // Example: a template width of 200 with scaling 0.5 gives 100 px. If either scaled
            // size comes out as 0 (no template size, or scaling 0), the bitmap keeps its own pixel
            // size.
            int newWidth = GetScaledValue(labelTemplate.Width);
            int newHeight = GetScaledValue(labelTemplate.Height);
            bool needResize = newWidth > 0 && newHeight > 0;
            // The GDI+ bitmap is disposed at the end of this block, so it is turned into a WPF
            // image source inside the block.
            using (var bitmap = new Bitmap(labelTemplate.Content))
            {
                if (needResize)
                {
                    var resizedBitmap = ImageUtil.ResizeBitmap(bitmap, newWidth, newHeight);
                    this.Background = new System.Windows.Media.ImageBrush(CommonHelper.BitmapToBitmapSource(resizedBitmap));
                    this.Width = newWidth;
                    this.Height = newHeight;
                }
                else
                {
                    this.Background = new System.Windows.Media.ImageBrush(CommonHelper.BitmapToBitmapSource(bitmap));
                    //图片大小未经缩放
                    this.Width = bitmap.Width;
                    this.Height = bitmap.Height;
                }
            }

            // The border is added after Width and Height are set, because AddBorder copies those
            // values.
            AddBorder();
        }

        /// <summary>
        /// Multiplies by the canvas scaling, then converts with ToInt.
        /// </summary>
        private int GetScaledValue(int originalValue)
        {
            return (originalValue * _scaling).ToInt();
        }

        private void AddBarCode(LabelTemplateElement labelTemplate, int paperHeightInMm, double canvasHeight)
        {
            this.BarCodeHeight = labelTemplate.BarCodeHeight;
            this.BarCodeContent = labelTemplate.Content;
            //默认大小是一个点，条码太大了一直打印空白，设置目标大小无效
            System.Windows.Controls.Image newImage = new System.Windows.Controls.Image()
            {
                Height = 0,
                Width = 0,
            };
            // The image becomes child 0. SetBarCodeHeight depends on that position when it looks
            // the image up later.
            this.Children.Add(newImage);
            AddBorder();
            // Here the barcode gets its real size. ResizeBarcode sizes the image, this element and
            // the border together.
            ResizeBarcode(newImage, rectBorder, labelTemplate.BarCodeHeight, paperHeightInMm, canvasHeight);
        }

        /// <summary>
        /// 文本大小变化时，元素和边框跟随文本大小（文本在(1,1)处，四周各留1）
        /// </summary>
        private void TextBlock_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e) => FitToText(e.NewSize);

        /// <summary>
        /// The edit box uses the same resize rule as the text block, so the element follows the
        /// typed text.
        /// </summary>
        private void CustomTextBox_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e) => FitToText(e.NewSize);

        /// <summary>
        /// Example: text measuring 80×20 gives an element of 82×22. The border is resized only if
        /// one has been created.
        /// </summary>
        private void FitToText(System.Windows.Size size)
        {
            this.Width = size.Width + 2;
            this.Height = size.Height + 2;
            if (rectBorder != null)
            {
                rectBorder.Width = this.Width;
                rectBorder.Height = this.Height;
            }
        }

        private void AddTextBox(string text)
        {
            // The weight is applied after _textBlock is assigned, because SetFontWeight does
            // nothing while _textBlock is null.
            _textBlock = AddTextBlock(text, 1, 1);
            SetFontWeight(strFontWeight);
        }

        private System.Windows.Controls.TextBlock AddTextBlock(string text, double left, double top)
        {
            System.Windows.Controls.TextBlock newText = new System.Windows.Controls.TextBlock()
            {
                Text = text ?? "",
                FontSize = GetShowFontSize(FontSize),
                Foreground = brush,
                TextWrapping = System.Windows.TextWrapping.Wrap,
            };

            // The family is set only when FontName is non-empty; otherwise WPF's default font
            // stays.
            SetFontName(newText);
           
            // Size changes of the block resize this element through FitToText.
            newText.SizeChanged += TextBlock_SizeChanged;
            this.Children.Add(newText);

            Canvas.SetLeft(newText, left);
            Canvas.SetTop(newText, top);

            return newText;
        }

        /// <summary>
        /// There are two overloads because TextBox derives from Control but TextBlock does not, so
        /// one overload cannot cover both.
        /// </summary>
        private void SetFontName(System.Windows.Controls.Control control)
        {
            if (FontName.IsNotNullAndEmpty())
            {
                control.FontFamily = new System.Windows.Media.FontFamily(FontName);
            }
        }

        private void SetFontName(System.Windows.Controls.TextBlock control)
        {
            if (FontName.IsNotNullAndEmpty())
            {
                control.FontFamily = new System.Windows.Media.FontFamily(FontName);
            }
        }
        


        /// <summary>
        /// Public way to end editing from outside. It does nothing unless child 0 is an edit
        /// TextBox.
        /// </summary>
        public void EnterViewMode()
        {
            var boxOnEdit = this.Children[0] as System.Windows.Controls.TextBox;
            if (boxOnEdit == null)
            {
                return;
            }
            
            SwitchCustomToViewMode(boxOnEdit);
        }
        private void AddCustom(LabelTemplateElement labelTemplate, bool isLoad)
        {
            // Custom text loaded from a template starts as read-only text. A newly added custom
            // element starts as an empty edit box.
            if (isLoad)
            {
                AddCustomInViewMode(labelTemplate?.Content ?? "");
            }
            else
            {
                AddCustomInEditMode();
            }

            // The click handler is attached once, to the element itself. Mode switches only
            // rebuild the children, so the handler survives them.
            this.MouseLeftButtonDown += Element_MouseLeftButtonDown;
        }


        private void SwitchCustomToEditMode()
        {
            // Keeps the shown text and then drops every child. It also clears _textBlock, so Text
            // and the font setters stop using a detached block until view mode returns.
            string originalText = _textBlock?.Text ?? "";
            this.Children.Clear();
            _textBlock = null;
            AddCustomInEditMode(originalText);
        }

        private void AddCustomInEditMode(string text = "")
        {
            System.Windows.Controls.TextBox textBoxOnEditing = new System.Windows.Controls.TextBox
            {
                BorderThickness = new System.Windows.Thickness(1),
                BorderBrush = brush,
                Focusable = true,
                Text = text,
                FontSize = GetShowFontSize(FontSize),
            };

            // The font family comes from FontName, like the view-mode block, so the text keeps its
            // font while being edited.
            SetFontName(textBoxOnEditing);
            textBoxOnEditing.MinWidth = 40;     //编辑框的一最小宽度
            textBoxOnEditing.MinHeight = 10;    //编辑框的一最小高度

            // Resizing the box resizes the element, and Enter ends editing through
            // CustomTextBox_KeyDown.
            textBoxOnEditing.SizeChanged += CustomTextBox_SizeChanged;
            textBoxOnEditing.KeyDown += CustomTextBox_KeyDown;
            this.Children.Add(textBoxOnEditing);
            textBoxOnEditing.Focus();
            textBoxOnEditing.LostFocus += CustomTextBox_LostFocus;

            //让光标移到文字的末尾处
            if ((textBoxOnEditing.Text).IsNotNullAndEmpty())
            {
                textBoxOnEditing.Select(textBoxOnEditing.Text.Length, 0);
            }
            
            // The flag is set last. The LostFocus handler, the KeyDown handler and
            // SwitchCustomToViewMode all check it before switching back.
            _isCustomInEditMode = true;
        }

        /// <summary>
        /// 自定义文本由于点击而失去焦点时事件
        /// 功能：并且保存修改
        /// </summary>
        private void CustomTextBox_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            //点击标签元素边框会导致边框的LostFocus不成立，加上这一段可以去掉这个无效的LostFocus。根因没分析
            if (this.IsKeyboardFocusWithin)
            {
                return;
            }

            if (s_logger.IsDebugEnabled)
            {
                s_logger.Debug("CustomTextBox_LostFocus");
            }

            var textBox = sender as System.Windows.Controls.TextBox;
            // If Enter has already switched to view mode, the flag is false by now, so a later
            // focus loss stops here.
            if (!_isCustomInEditMode || textBox == null)
            {
                return;
            }
            
            if (string.IsNullOrEmpty(textBox.Text))
            {
                //当编辑状态时，删掉所有的字符后就会触发删掉这个节点
                this.Children.Remove(textBox);
                // The owner is expected to take the element off its canvas. The element already
                // has no children at this point.
                RemoveThisAction?.Invoke(this);
                return;
            }

            // Non-empty text is kept and shown as a read-only block.
            SwitchCustomToViewMode(textBox);
        }


        private void AddCustomInViewMode(string text)
        {
            _textBlock = new System.Windows.Controls.TextBlock
            {
                Text = text ?? "",
                FontSize = GetShowFontSize(FontSize),
                Foreground = brush
            };

            // Only non-empty font names are applied, as in the other overload.
            SetFontName(_textBlock);

            _textBlock.SizeChanged += TextBlock_SizeChanged;
            this.Children.Add(_textBlock);
            Canvas.SetLeft(_textBlock, 1);
            Canvas.SetTop(_textBlock, 1);
            // Restores bold or normal weight, because the block is new after every switch.
            SetFontWeight(strFontWeight);
            _isCustomInEditMode = false;
        }

        /// <summary>
        /// 标签元素被鼠标单击事件
        /// </summary>
        private void Element_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // While editing, clicks belong to the TextBox and never count toward a double click.
            if (_isCustomInEditMode)
            {
                if (s_logger.IsDebugEnabled)
                {
                    s_logger.Debug("自定义标签当前处于编辑模式，不响应双击事件");
                }
                return;
            }

            DateTime now = DateTime.Now;
            // The first click is measured from DateTime.MinValue, so it can never count as a
            // double click. Example: clicks at 0 ms and 300 ms give an interval of 300, which is
            // at most 500, so editing opens.
            double interval = (now - _lastClickTime).TotalMilliseconds;
            if (s_logger.IsDebugEnabled)
            {
                s_logger.Debug($"鼠标单击间隔{interval}ms");
            }
            if (interval <= 500) //双击动作间隔
            {
                SwitchCustomToEditMode();
            }
            // Recorded after every click handled in view mode, so the interval always runs from
            // the previous click.
            _lastClickTime = now;

        }

        /// <summary>
        /// 编辑时的自定义文本，键盘按下事件
        /// </summary>
        private void CustomTextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only Enter ends editing. Unlike losing focus, Enter with empty text keeps the
            // element and shows an empty block.
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                SwitchCustomToViewMode(sender as System.Windows.Controls.TextBox);
                return;
            }
        }

        /// <summary>
        /// Public, and a no-op outside edit mode. It rebuilds the element as a TextBlock that holds
        /// the box text, and AddCustomInViewMode resets the edit flag.
        /// </summary>
        public void SwitchCustomToViewMode(System.Windows.Controls.TextBox textBox)
        {
            if (!_isCustomInEditMode)
            {
                return;
            }

            string originalText = textBox.Text;
            this.Children.Clear();
            AddCustomInViewMode(originalText);
        }

            /// <summary>
            /// 添加装饰边框
            /// </summary>
            private void AddBorder()
        {

            // Dash pattern of 2 units drawn and 2 units skipped, with units scaled by the 1 px
            // stroke thickness.
            var doubles = new List<double>() { 2, 2 };

            // The Width and Height current at call time are copied. Later sizing code updates the
            // rectangle directly. The fill #01000000 is almost invisible but not null, so the
            // whole rectangle still takes mouse hits.
            rectBorder = new System.Windows.Shapes.Rectangle()
            {
                Width = this.Width,
                Height = this.Height,
                StrokeDashArray = new System.Windows.Media.DoubleCollection(doubles as IEnumerable<double>),
                StrokeThickness = 1,
                Stroke = brush,
                RadiusX = 2,
                RadiusY = 2,
                Visibility = System.Windows.Visibility.Collapsed,
                Fill = new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#01000000")),
                Cursor = System.Windows.Input.Cursors.SizeAll
            };

            // It is Collapsed until IsChecked is set to true.
            this.Children.Add(rectBorder);
        }

        /// <summary>
        /// 设置标签元素的字体名称
        /// </summary>
        /// <remarks>
        /// 传参次要原因：1，便于上层做缓存 
        /// </remarks>
        public void SetFontName(string fontName)
        {
            // Only elements that currently show a TextBlock change. Images, barcodes and custom
            // text being edited return here before FontName is updated.
            if (_textBlock is null)
            {
                return;
            }
            FontName = fontName;  //文件本身字体不会出现空字体的情况，为了健壮性，再做一次判断
            if (fontName.IsNotNullAndEmpty())
            {
                _textBlock.FontFamily = new System.Windows.Media.FontFamily(fontName);
            }
        }

        /// <summary>
        /// 设置标签元素的字体大小
        /// </summary>
        public void SetFontSize(int fontSize)
        {
            if (_textBlock is null)
            {
                return;
            }

            // The size is written to the property, the template record and the visible block,
            // keeping all three in step.
            FontSize = fontSize;
            this.LabelTemplateElement.Fontsize = fontSize;
            _textBlock.FontSize = GetShowFontSize(fontSize);
        }

        /// <summary>
        /// 打印机器打印文字基于mm为单位的，设置的字体，点击打印时会扩大了ratio(水平分辨率 / 打印纸张宽度(mm))倍
        /// </summary>
        private double GetShowFontSize(double fontSize)
        {
            // The displayed size is the template size unchanged.
            return fontSize;
        }

        /// <summary>
        /// 设置标签元素的字体粗细
        /// </summary>
        public void SetFontWeight(string fontWeight)
        {
            if (_textBlock is null)
            {
                return;
            }

            // Only the exact string 加粗 gives bold. Any other value, null included, gives normal
            // weight.
            if (fontWeight == "加粗")
            {
                _textBlock.FontWeight = System.Windows.FontWeights.Bold;
            }
            else
            {
                _textBlock.FontWeight = System.Windows.FontWeights.Normal;
            }

            this.strFontWeight = fontWeight;
            // Stored back into the template as well, so the template holds the string that was
            // applied.
            LabelTemplateElement.FontWeight = fontWeight;
        }
        
        /// <summary>
        /// 旋转标签元素
        /// </summary>
        public void RoateTransform(int angle)
        {
            // Changes the transform that was created in the constructor, so the element rotates at
            // once, and records the angle in the template.
            rotateTransform.Angle = angle;
            this.LabelTemplateElement.Angle = angle;
        }
        /// <summary>
        /// 设置条码高度
        /// </summary>
        public void SetBarCodeHeight(int heightInMm,int paperHegihtInMm,double canvasHeight)
        {
            BarCodeHeight =heightInMm;
            this.LabelTemplateElement.BarCodeHeight = heightInMm;
            // Relies on AddBarCode having put the barcode image at child 0.
            System.Windows.Controls.Image image = this.Children[0] as System.Windows.Controls.Image;

            ResizeBarcode(image, rectBorder, heightInMm, paperHegihtInMm, canvasHeight);
        }

        private void ResizeBarcode(System.Windows.Controls.Image img, System.Windows.Shapes.Rectangle rectBorder, int heightInMm, int pagperHeightInMm, double canvasHeightPixel)
        {
            // Paper height and canvas height are checked to be positive before the paper height is
            // used as a divisor.
            Assert.GreaterThanZero(pagperHeightInMm, "设置条码大小，标签纸宽度必须大于0");
            Assert.GreaterThanZero(canvasHeightPixel.ToInt(), "设置条码大小，画布高度必须大于0");

            //根据传进来的条码高度，不用缩放已经是最小高度，条码不会模糊了
            int heightInPixel = (heightInMm * 1.0 / pagperHeightInMm * canvasHeightPixel).ToInt();
            // Example: 10 mm on 40 mm paper with a 300 px canvas gives a barcode height of 75 px.
            using (var barcodeImg = BarcodeUtil.GeneratePixelBarcode(this.BarCodeContent, heightInPixel, true))
            {
                // The generated bitmap is then scaled to the canvas; for example, 200×75 at
                // scaling 0.4 becomes 80×30.
                int canvasWidth = (barcodeImg.Width * _scaling).ToInt();
                int canvasHeight = (barcodeImg.Height * _scaling).ToInt();
                
                Bitmap nImg = ImageUtil.ResizeBitmap(barcodeImg, canvasWidth, canvasHeight);
                ImageSource bmp = ImageHelper.BuildImageSource(nImg);
                double nImgWidth = nImg.Width;
                double nImgHeight = nImg.Height;
                // The element, the image and the border all take the final bitmap size, so the
                // selection rectangle matches the barcode exactly.
                this.Width = nImgWidth;
                this.Height = nImgHeight;
                img.Width = nImgWidth;
                img.Height = nImgHeight;
                img.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                img.Source = bmp;
                rectBorder.Width = nImgWidth;
                rectBorder.Height = nImgHeight;
            }
            // The image and the border are pinned to the element's top-left corner so that they
            // overlap.
            Canvas.SetTop(img, 0);
            Canvas.SetLeft(img, 0);
            Canvas.SetLeft(rectBorder, 0);
            Canvas.SetTop(rectBorder, 0);
        }
    }
}
