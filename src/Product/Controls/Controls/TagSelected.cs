/*
 * Draws a wrapping set of rounded tag boxes, one per item in TagModels, and turns clicks into
 * selection toggles or, in delete mode, confirmed deletions. Init rebuilds the FormattedText list
 * from TagModels and recomputes Count. It runs when TagModels is replaced or IsDelected changes,
 * so items added to or removed from the same collection instance are not drawn until one of those
 * happens. OnRender lays the texts out, stores each box in pairs under its text, and sets Height
 * to fit. OnMouseUp hit-tests the mouse position against pairs, runs the matching command, flips
 * IsChecked or removes the model, and redraws.
 */
using Cashier.Common.Util;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Product.Controls.Controls
{
    public class TagSelected : UserControl
    {
        /// <summary>
        /// SelectedCommand, RemoveCommand and DeletedCommand each receive the clicked TagModel as
        /// their parameter.
        /// </summary>
        public static readonly DependencyProperty SelectedCommandProperty =
            DependencyProperty.Register("SelectedCommand", typeof(ICommand), typeof(TagSelected), new PropertyMetadata(null)); //选中是触发事件

        public static readonly DependencyProperty RemoveCommandProperty =
            DependencyProperty.Register("RemoveCommand", typeof(ICommand), typeof(TagSelected), new PropertyMetadata(null)); //取消选中是触发事件

        public static readonly DependencyProperty DeletedCommandProperty =
            DependencyProperty.Register("DeletedCommand", typeof(ICommand), typeof(TagSelected), new PropertyMetadata(null)); //删除是触发事件

        /// <summary>
        /// Receives the current Count as an int when a selection is refused because MaxCount is
        /// reached.
        /// </summary>
        public static readonly DependencyProperty ToastCommandProperty =
            DependencyProperty.Register("ToastCommand", typeof(ICommand), typeof(TagSelected), new PropertyMetadata(null)); //Toast触发事件

        public static readonly DependencyProperty MaxCountProperty =
            DependencyProperty.Register("MaxCount", typeof(int), typeof(TagSelected), new PropertyMetadata(5)); //最大选中数量

        /// <summary>
        /// This metadata overload takes only a changed callback, so the default value is null.
        /// </summary>
        public static readonly DependencyProperty TagModelsProperty =
            DependencyProperty.Register("TagModels", typeof(ObservableCollection<TagModel>), typeof(TagSelected), new PropertyMetadata(OnTarSelected)); //选中集合

        public static readonly DependencyProperty IsDelectedProperty =
            DependencyProperty.Register("IsDelected", typeof(bool), typeof(TagSelected), new PropertyMetadata(false, OnIsDelected)); //是删除状态  true时为删除状态

        /// <summary>
        /// Written by the control itself, not bound live: it holds the number of checked models as
        /// of the last Init or click.
        /// </summary>
        public static readonly DependencyProperty CountProperty =
            DependencyProperty.Register("Count", typeof(int), typeof(TagSelected), new PropertyMetadata(0)); //选中数

        /// <summary>
        /// Maps each drawn text, including any delete-mode suffix, to its box from the last render.
        /// It is cleared and refilled on every OnRender, so clicks are tested against the layout as
        /// last drawn.
        /// </summary>
        private Dictionary<string, Rect> pairs = new Dictionary<string, Rect>();
        /// <summary>
        /// One FormattedText per model, in collection order, built by Init.
        /// </summary>
        private List<FormattedText> tags = new List<FormattedText>();
        /// <summary>
        /// A 12-size white glyph drawn in the corner of checked tags. FindResource throws if
        /// "IconFont" is missing when the control is constructed. Init declares a local of the same
        /// name that hides this field.
        /// </summary>
        private FormattedText formatted = new FormattedText("\uE61E", CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
            new Typeface(
                (FontFamily)(Application.Current.FindResource("IconFont")),
                FontStyles.Normal, FontWeights.Normal, FontStretches.Normal), 12, new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFFFFF")));

        /// <summary>
        /// Used both as the horizontal gap between boxes and, added to the 40 box height, as the
        /// step between rows.
        /// </summary>
        private readonly double Spacing = 16;

        public TagSelected()
        {
            RenderOptions.SetEdgeMode(this, EdgeMode.Unspecified);
        }

        public ICommand SelectedCommand
        {
            get { return (ICommand)GetValue(SelectedCommandProperty); }
            set { SetValue(SelectedCommandProperty, value); }
        }

        public ICommand RemoveCommand
        {
            get { return (ICommand)GetValue(RemoveCommandProperty); }
            set { SetValue(RemoveCommandProperty, value); }
        }

        public ICommand DeletedCommand
        {
            get { return (ICommand)GetValue(DeletedCommandProperty); }
            set { SetValue(DeletedCommandProperty, value); }
        }

        public ICommand ToastCommand
        {
            get { return (ICommand)GetValue(ToastCommandProperty); }
            set { SetValue(ToastCommandProperty, value); }
        }

        public int MaxCount
        {
            get { return (int)GetValue(MaxCountProperty); }
            set { SetValue(MaxCountProperty, value); }
        }

        public ObservableCollection<TagModel> TagModels
        {
            get { return (ObservableCollection<TagModel>)GetValue(TagModelsProperty); }
            set { SetValue(TagModelsProperty, value); }
        }

        public bool IsDelected
        {
            get { return (bool)GetValue(IsDelectedProperty); }
            set { SetValue(IsDelectedProperty, value); }
        }

        /// <summary>
        /// The text of every tag depends on this flag because of the delete-mode suffix, so any
        /// change requires a rebuild.
        /// </summary>
        private static void OnIsDelected(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TagSelected).Init();
        }

        public int Count
        {
            get { return (int)GetValue(CountProperty); }
            set { SetValue(CountProperty, value); }
        }

        private static void OnTarSelected(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TagSelected).Init();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Filling the full area with a transparent brush makes gaps between tags hit-testable,
            // so mouse-up events reach the control anywhere inside it.
            drawingContext.DrawRectangle(Brushes.Transparent, null, new System.Windows.Rect(0, 0, ActualWidth, ActualHeight));
            pairs.Clear();
            // Left and Top are the position of the next box. The first row starts 5 units down.
            double Left = 0.0;
            double Top = 5.0;
            foreach (var tag in tags)
            {
                // Must append the same suffix Init adds in delete mode, or no model matches and
                // the tag is skipped.
                var currentModel = TagModels.FirstOrDefault(t => IsDelected ? t.Name + " \u00A0\u00A0" == tag.Text : t.Name == tag.Text);
                if (currentModel == null)
                {
                    continue;
                }
                #region 绘制

                System.Windows.Media.Pen pen = new System.Windows.Media.Pen(Cashier.Common.Util.ResourceUtil.GetMainBrush(), 1);   //描边
                pen.StartLineCap = PenLineCap.Round;     //线的起点样式
                pen.EndLineCap = PenLineCap.Round;       //线的终点样式
                pen.LineJoin = PenLineJoin.Round;       //线的连接点样式
                if (pen.CanFreeze)                      //冻结提升性能
                {
                    pen.Freeze();
                }

                System.Windows.Media.Pen borderPen = new System.Windows.Media.Pen(CovertorBrush("#D0D9E8"), 1);   //描边
                Point location;
                Rect rect;
                // Each box is the text width plus 28 wide and 40 tall. For example, with
                // ActualWidth 300, Left 250 and a text width of 40: 250 + 40 + 28 + 16 = 334 >
                // 300, so the box moves to (0, 61), which is 5 + 40 + 16, and Left becomes 84.
                if (Left + tag.Width + 28 + Spacing > ActualWidth)
                {
                    Left = 0.0;
                    Top += 40 + Spacing;
                    // The text starts 12 units in from the box's left edge.
                    location = new Point(Left + 12, Top + tag.Height / 2 + 1); // let's draw from the middle of the text in the rect
                    rect = new Rect(Left, Top, tag.Width + 28, 40);
                    Left += tag.Width + 28 + Spacing;
                }
                else
                {
                    location = new Point(Left + 12, Top + tag.Height / 2 + 1); // let's draw from the middle of the text in the rect
                    rect = new Rect(Left, Top, tag.Width + 28, 40);
                    Left += tag.Width + 28 + Spacing;
                }
                // When two tags share the same text, only the first box is kept, so clicks on the
                // second resolve to the first entry.
                if (!pairs.ContainsKey(tag.Text))
                {
                    pairs.Add(tag.Text, rect);
                }

                // In delete mode every tag is drawn in the unchecked style, whatever its IsChecked
                // value.
                if (currentModel.IsChecked && !IsDelected)
                {
                    tag.SetForegroundBrush(Cashier.Common.Util.ResourceUtil.GetMainBrush());
                    drawingContext.DrawRoundedRectangle(ResourceUtil.GetSecondBrush(), pen, rect, 4, 4);
                    drawingContext.DrawText(tag, location);
                    // A, B, C and D outline a 20-by-20 triangle in the top-right corner, with its
                    // tip cut 4 units back along both edges. The 4-radius circle centered at
                    // (Right-4, Top+4) fills that corner, and the glyph from formatted is drawn on
                    // top.
                    Point pointA = new Point(rect.Right, rect.Top + 20);    //直角点A
                    Point pointB = new Point(rect.Right - 20, rect.Top);    //直角点B
                    Point pointC = new Point(rect.Right - 4, rect.Top);     //直角点C
                    Point pointD = new Point(rect.Right, rect.Top + 4);     //直角点D

                    PathFigure pathFigure = new PathFigure();
                    pathFigure.StartPoint = pointA; //起始点
                    pathFigure.Segments.Add(new LineSegment(pointD, true));     //A ->D
                    pathFigure.Segments.Add(new LineSegment(pointC, true));     //D->C
                    pathFigure.Segments.Add(new LineSegment(pointB, true));     //C->B
                    pathFigure.Segments.Add(new LineSegment(pointA, true));     //B->A
                    PathGeometry pathGeometry = new PathGeometry();
                    pathGeometry.Figures.Add(pathFigure);
                    drawingContext.DrawGeometry(ResourceUtil.GetMainBrush(), null, pathGeometry);
                    drawingContext.DrawEllipse(Cashier.Common.Util.ResourceUtil.GetMainBrush(), null, new Point(rect.Right - 4, rect.Top + 4), 4, 4);
                    drawingContext.DrawText(formatted, new Point(rect.Right - 12, rect.Top));
                }
                else
                {
                    // Unchecked tags get gray text and a border only, with no fill.
                    tag.SetForegroundBrush(CovertorBrush("#333333"));
                    drawingContext.DrawText(tag, location);
                    drawingContext.DrawRoundedRectangle(null, borderPen, rect, 4, 4);
                }
                if (IsDelected)
                {
                    var src = BuilditmapImage("pack://application:,,,/Cashier;component/Images/Product/Delect.png");
                    // The 25-by-25 icon sits 30 units in from the right edge and is centered
                    // vertically, (40-25)/2 = 7.5 from the top. That area overlaps the extra width
                    // the suffix adds to the text.
                    drawingContext.DrawImage(src, new Rect(rect.X + rect.Width - 30, rect.Y + (rect.Height - 25) / 2, 25, 25));
                }

                #endregion 绘制
            }

            // The last row's top plus the 40 box height plus a 10 margin. With no tags the result
            // is 5 + 50 = 55.
            Height = Top + 50;
        }

        /// <summary>
        /// 通过UUrl构建BitmapImage
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        private static System.Windows.Media.Imaging.BitmapImage BuilditmapImage(string uri)
        {
            // A null or empty input returns null without attempting a load.
            if (string.IsNullOrEmpty(uri))
                return null;
            System.Windows.Media.Imaging.BitmapImage image = null;
            try
            {
                // A rooted path is read fully into memory through ReadFileBytes, whose FileStream
                // is closed before decoding. Any other string is parsed as a URI, such as the pack
                // URI passed from OnRender.
                if (Path.IsPathRooted(uri)) //判断给出的路径是否是绝对路径
                {
                    var bytes = ReadFileBytes(uri);
                    image = new System.Windows.Media.Imaging.BitmapImage();
                    image.BeginInit();
                    image.StreamSource = new MemoryStream(bytes);
                    image.EndInit();
                }
                else
                {
                    image = new System.Windows.Media.Imaging.BitmapImage(new Uri(uri));
                }
            }
            catch (Exception)
            {
                // Any load failure surfaces as a new Exception with a fixed message, without the
                // original attached as an inner exception.
                throw new Exception("Tag 控件异常");
            }
            return image;
        }

        /// <summary>
        /// 读取文件字节
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static byte[] ReadFileBytes(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                int fileLength = (int)fs.Length;
                byte[] bytes = new byte[fileLength];
                fs.Read(bytes, 0, fileLength);
                return bytes;
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            foreach (var pair in pairs)
            {
                // The position is read at the time of the event, relative to this control. The
                // first box that contains it is handled, and the method then returns.
                if (pair.Value.Contains(Mouse.GetPosition(this)))
                {
                    var currentModel = TagModels.FirstOrDefault(t => IsDelected ? t.Name + " \u00A0\u00A0" == pair.Key : t.Name == pair.Key); //选中Model
                    if (IsDelected)
                    {
                        // ShowTip returns true only when the dialog's confirm handler set
                        // DialogResult to true. Escape, the close button and cancel all leave the
                        // tag in place.
                        if (ShowTip(Strings.Common_ConfirmDelete, Strings.确认删除标签, currentModel.Name, Strings.吗, Strings.Common_ConfirmDelete, Strings.Common_Cancel) == true)
                        {
                            // DeletedCommand runs before the removal, so its handler still finds
                            // the model in TagModels. Init then rebuilds the texts and Count for
                            // the shorter collection.
                            DeletedCommand?.Execute(currentModel);
                            TagModels.Remove(currentModel);
                            Init();
                            Count = TagModels.Count(t => t.IsChecked == true);
                            return;
                        }
                        else
                        {
                            return;
                        }
                    }
                    // This amounts to "IsChecked or Count < MaxCount": unchecking is always
                    // allowed. For example, with MaxCount 5 and Count 5, clicking an unchecked tag
                    // sends 5 to ToastCommand.
                    if ((MaxCount > Count && !currentModel.IsChecked) || currentModel.IsChecked)
                    {
                        if (currentModel.IsChecked)
                        {
                            // The command runs before IsChecked flips, so its handler sees the
                            // pre-click state.
                            RemoveCommand?.Execute(currentModel);
                        }
                        else
                        {
                            SelectedCommand?.Execute(currentModel);
                        }

                        currentModel.IsChecked = !currentModel.IsChecked;
                        Count = TagModels.Count(t => t.IsChecked == true);
                        // The texts are unchanged, so a redraw is enough and Init is not needed.
                        InvalidateVisual();
                        return;
                    }
                    else
                    {
                        ToastCommand?.Execute(Count);
                        return;
                    }
                }
            }
        }

        private void Init()
        {
            tags.Clear();
            // A null collection leaves no tags to draw and Count at 0.
            if (TagModels == null)
            {
                Count = 0;
                InvalidateVisual();
                return;
            }
            foreach (var item in TagModels)
            {
                var text = item.Name;
                if (IsDelected)
                {
                    // Two non-breaking spaces after a normal space widen the text, and with it the
                    // box, to make room for the delete icon. OnRender and OnMouseUp append the
                    // same suffix when matching models.
                    text += " \u00A0\u00A0";
                }
                var formatted = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                    new Typeface((FontFamily)(Application.Current.FindResource("IconFont")),
                FontStyles.Normal, FontWeights.Normal, FontStretches.Normal), 18, CovertorBrush("#333333"));
                tags.Add(formatted);
            }
            Count = TagModels.Count(t => t.IsChecked == true);
            InvalidateVisual();
        }

        /// <summary>
        /// ShowDialog blocks until the dialog closes. An empty cancelText keeps the dialog's own
        /// default cancel label.
        /// </summary>
        private bool? ShowTip(string customTitle, string tipText1, string tipText2, string tipText3, string confirmText, string cancelText = "")
        {
            ShowMessageDialog win = new ShowMessageDialog
            {
                CustomTitle = customTitle,
                TipText1 = tipText1,
                TipText2 = tipText2,
                TipText3 = tipText3,
                TipTxt3TextVisVisibility = Visibility.Visible,
                ConfirmText = confirmText,
            };


            if (!string.IsNullOrEmpty(cancelText))
            {
                win.CancelText = cancelText;
            }

            return win.ShowDialog();
        }

        private SolidColorBrush CovertorBrush(string value)
        {
            // ColorConverter parses strings such as "#333333" and throws on an unparseable value.
            // Each call creates a new, unfrozen brush.
            return new SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(value));
        }
    }
}
