/*
 * Holds the settings of one printable ticket template and builds the RowTemplate rows that make up
 * its body. Row builders fill ControlType, alignment, line style and font. Single rows, codes and
 * bitmaps put a string in Content, while multi-column rows put in a list of ColumnTemplate with
 * width percentages. Derived templates fill their data through the BuildTemplateData hook and
 * react to a new content list through OnContentChanged, which the Contents setter calls on every
 * assignment. FlowPlace and the two logo paths raise PropertyChanged when set; the other
 * properties are plain auto-properties.
 */
using Printer.Template.Enums;
using Printer.Template.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace Printer.Template.Receipt.Template
{
    /// <summary>
    /// 打印模板基类
    /// </summary>
    public class TicketBase
    {
        public TicketBase()
        { }

        /// <summary>
        /// Defaults to 1; every assignment raises PropertyChanged, even when the value is
        /// unchanged.
        /// </summary>
        private int _flowPlace = 1;
        /// <summary>
        /// 流水号
        /// </summary>
        public int FlowPlace
        {
            get => _flowPlace;
            set
            {
                _flowPlace = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FlowPlace"));
            }
        }

        /// <summary>
        /// 打印类型
        /// </summary>
        public PrintTicketEnum TicketType { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 是否提示会员登录
        /// </summary>
        public bool IsLoginMember { get; set; }

        /// <summary>
        /// 是否测试打印
        /// </summary>
        public bool IsTest { get; set; }

        /// <summary>
        /// Backing field for Contents. The setter passes every new list, null included, to
        /// OnContentChanged, so an override can rebuild from it.
        /// </summary>
        private List<ContentTemplate> _contents;
        /// <summary>
        /// 模板内容
        /// </summary>
        public List<ContentTemplate> Contents
        {
            get => _contents;
            set
            {
                _contents = value;
                OnContentChanged(_contents);
            }
        }

        /// <summary>
        /// 打印纸纸张类型
        /// </summary>
        public Model.Enums.PaperWidth pageType { get; set; }
        /// <summary>
        /// Starts as an empty list, so rows can be added without a null check unless the property
        /// is reassigned to null.
        /// </summary>
        public List<RowTemplate> RowTemplateDatas { get; set; } = new List<RowTemplate>();

        #region LOGO数据 预留

        public bool HeaderLogoChecked { get; set; }
        public bool enderLogoChcked { get; set; }
        /// <summary>
        /// Raised by the FlowPlace, HearderLogoPath and EnderLogoPath setters with the property
        /// name as text. Each setter checks for subscribers, so with no listener setting a value
        /// only stores it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private string _hearderLogoPath;//头部logO
        private string _enderLogoPath;//底部logo
        public string HearderLogoPath
        {
            get => _hearderLogoPath;
            set
            {
                _hearderLogoPath = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("HearderLogoPath"));
            }
        }
        public string EnderLogoPath
        {
            get => _enderLogoPath;
            set
            {
                _enderLogoPath = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("EnderLogoPath"));
            }
        }
        #endregion


        public bool IsDefaultTemplate { get; set; } = false;

        public List<VariableValueTemplate> values { get; set; }
        /// <summary>
        /// 队列号是否领取
        /// </summary>
        public bool IsQueueNumber { get; set; }

        /// <summary>
        /// 构建模板常用数据
        /// </summary>
        public virtual void BuildTemplateData()
        {
        }

        #region RowTemplate方法

        /// <summary>
        /// 模板是否是补打印
        /// </summary>
        public bool IsReprinting { get; set; } = false;

        /// <summary>
        /// 加空一行（默认四个输入框填充）
        /// </summary>
        /// <returns></returns>
        public RowTemplate BuildEmpty1LineTemplate()
        {

            // Content holds only full-width and ordinary spaces, so the row carries no visible
            // text.
            RowTemplate emptyRowTemplate = new RowTemplate();
            emptyRowTemplate.ControlType = ControlType.Single;
            emptyRowTemplate.AlignStyle = AlignStyle.Left;
            emptyRowTemplate.LineStyle = LineStyle.None;
            emptyRowTemplate.FontStyle = FontStyle.NomalFont;
            emptyRowTemplate.Content = "　　　   ";
            return emptyRowTemplate;
        }


        /// <summary>
        /// 加隔行
        /// </summary>
        /// <returns></returns>
        public RowTemplate BuildLine(AlignStyle alignStyle = AlignStyle.Center, LineStyle lineStyle = LineStyle.MiddleLine, string content = "")
        {

            // With the defaults this yields a centered row set to LineStyle.MiddleLine; Content
            // stays empty unless a value is given.
            RowTemplate row1 = new RowTemplate();
            row1.ControlType = ControlType.Single;
            row1.AlignStyle = alignStyle;
            row1.FontStyle = FontStyle.NomalFont;
            row1.LineStyle = lineStyle;
            row1.Content = content;
            return row1;
        }
        /// <summary>
        /// BuildSingleCenter, BuildSingleLeft, both BuildTitleTemplate overloads and the shorter
        /// overload below all delegate to this builder.
        /// </summary>
        public RowTemplate BuildGeneralText(AlignStyle alignStyle, LineStyle lineStyle, FontStyle fontStyle, string text = "")
        {
            RowTemplate row1 = new RowTemplate();
            row1.ControlType = ControlType.Single;
            row1.AlignStyle = alignStyle;
            row1.FontStyle = fontStyle;
            row1.LineStyle = lineStyle;
            row1.Content = text;
            return row1;
        }

        public RowTemplate BuildGeneralText(string text, FontStyle fontStyle = FontStyle.NomalFont, AlignStyle alignStyle = AlignStyle.Left)
        {
            // Takes the text first and fixes LineStyle.None, so a row that needs a line style must
            // use the longer overload.
            return BuildGeneralText(alignStyle, LineStyle.None, fontStyle, text);
        }

        public RowTemplate BuildSingleData(string itemKey, AlignStyle alignStyle, LineStyle lineStyle, FontStyle fontStyle, string prefix = "", string Value = "")
        {
            // An empty or null Value returns null instead of a row, so the caller receives no row
            // for a missing value.
            if (string.IsNullOrEmpty(Value))
            {
                return null;
            }
            RowTemplate row1 = new RowTemplate();
            row1.ControlType = ControlType.Single;
            row1.AlignStyle = alignStyle;
            row1.FontStyle = fontStyle;
            row1.LineStyle = lineStyle;
            // Prefix and value are joined with a full-width colon: prefix A and value 12 give
            // A：12. An empty prefix still leaves the colon in front.
            row1.Content = prefix + "：" + Value;

            return row1;
        }

        public RowTemplate BuildSingleCenter(string content, FontStyle fontStyle = FontStyle.NomalFont)
        {
            return BuildGeneralText(AlignStyle.Center, LineStyle.None, fontStyle, content);
        }
        public RowTemplate BuildSingleLeft(string content, FontStyle fontStyle = FontStyle.NomalFont)
        {
            return BuildGeneralText(AlignStyle.Left, LineStyle.None, fontStyle, content);
        }

        /// <summary>
        /// Column widths in percent shared by the three-column builders (50 + 25 + 25 = 100).
        /// Inside BuildTwoColumnData, its percent parameter hides this field.
        /// </summary>
        Tuple<int, int, int> percent = Tuple.Create(50, 25, 25);
        /// <summary>
        /// Widths used by BuildFourModeList, also totalling 100 (35 + 20 + 20 + 25).
        /// </summary>
        Tuple<int, int, int, int> fourPercent = Tuple.Create(35, 20, 20, 25);


        /// <summary>
        /// 构建两列搭配的模板数据
        /// </summary>
        /// <param name="titles">标题列表</param>
        /// <param name="percent">左右两边显示的宽度(1:1表示一半一半)</param>
        /// <param name="FontStyle">字体大小</param>
        /// <returns></returns>
        public RowTemplate BuildTwoColumnData((string title_left, string title_right) titles, (int left, int right)? percent = null, FontStyle FontStyle = FontStyle.NomalFont)
        {
            try
            {
                // A null ratio means equal halves.
                if (!percent.HasValue)
                {//两个一样
                    percent = (1, 1);
                }
                int left = percent.Value.left;
                int right = percent.Value.right;

                List<ColumnTemplate> columns2 = new List<ColumnTemplate>();
                ColumnTemplate columnsTicket201_4 = new ColumnTemplate();
                columnsTicket201_4.AlignStyle = AlignStyle.Left;
                columnsTicket201_4.LineStyle = LineStyle.None;
                columnsTicket201_4.FontStyle = FontStyle;
                // Null titles become empty strings, so each column always has text content.
                columnsTicket201_4.Content = titles.title_left ?? "";
                columnsTicket201_4.Prefix = "";
                // The ratio becomes integer percentages that may not sum to 100: (1,1) gives 50
                // and 50, while (2,1) gives 66 and 33. A (0,0) ratio divides by zero, which the
                // catch turns into a null row.
                columnsTicket201_4.Percent = left * 100 / (left + right);

                columns2.Add(columnsTicket201_4);
                ColumnTemplate columnsTicket201_5 = new ColumnTemplate();
                columnsTicket201_5.AlignStyle = AlignStyle.Right;
                columnsTicket201_5.LineStyle = LineStyle.None;
                columnsTicket201_5.FontStyle = FontStyle;
                columnsTicket201_5.Content = titles.title_right ?? "";
                columnsTicket201_5.Percent = right * 100 / (left + right);
                columnsTicket201_5.Prefix = "";
                columnsTicket201_5.Suffix = "";
                columns2.Add(columnsTicket201_5);
                RowTemplate row3 = new RowTemplate();
                row3.ControlType = ControlType.MuilColums;
                row3.AlignStyle = AlignStyle.Right;
                row3.FontStyle = FontStyle;
                row3.LineStyle = LineStyle.None;
                // For multi-column rows, Content holds the column list rather than a string.
                row3.Content = columns2;
                return row3;
            }
            catch (System.Exception)
            {
                return null;
            }



        }

        public RowTemplate BuildRowLeftRight(ColumnTemplate left, ColumnTemplate right)
        {
            // The passed columns are changed in place, so their AlignStyle is overwritten with
            // Left and Right. This method has no try block, so a null column throws to the caller.
            left.AlignStyle = AlignStyle.Left;
            right.AlignStyle = AlignStyle.Right;


            List<ColumnTemplate> columns = new List<ColumnTemplate>();
            columns.Add(left);
            columns.Add(right);
            RowTemplate rowTemplate = new RowTemplate();
            rowTemplate.ControlType = ControlType.MuilColums;
            rowTemplate.AlignStyle = AlignStyle.Left;
            rowTemplate.FontStyle = FontStyle.NomalFont;
            rowTemplate.LineStyle = LineStyle.None;
            rowTemplate.Content = columns;
            return rowTemplate;
        }

        /// <summary>
        /// Builds a three-column header using the shared 50/25/25 widths, aligned left, left and
        /// right. Font is set only on the row, not on the columns. A null tuple throws inside the
        /// try and yields null.
        /// </summary>
        public RowTemplate BuildPayModeHeader(Tuple<string, string, string> tuple)
        {
            try
            {
                List<ColumnTemplate> columns3 = new List<ColumnTemplate>();
                ColumnTemplate columnsTicket301_1 = new ColumnTemplate();
                columnsTicket301_1.AlignStyle = AlignStyle.Left;
                columnsTicket301_1.Content = tuple.Item1;
                columnsTicket301_1.Percent = percent.Item1;

                columns3.Add(columnsTicket301_1);
                ColumnTemplate columnsTicket301_2 = new ColumnTemplate();
                columnsTicket301_2.AlignStyle = AlignStyle.Left;
                columnsTicket301_2.Content = tuple.Item2;
                columnsTicket301_2.Percent = percent.Item2;

                columns3.Add(columnsTicket301_2);
                ColumnTemplate columnsTicket301_3 = new ColumnTemplate();
                columnsTicket301_3.AlignStyle = AlignStyle.Right;
                columnsTicket301_3.Content = tuple.Item3;
                columnsTicket301_3.Percent = percent.Item3;

                columns3.Add(columnsTicket301_3);
                RowTemplate row7 = new RowTemplate();
                row7.ControlType = ControlType.MuilColums;
                row7.AlignStyle = AlignStyle.Right;
                row7.FontStyle = FontStyle.NomalFont;
                row7.LineStyle = LineStyle.None;
                row7.Content = columns3;
                return row7;
            }
            catch (System.Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Uses the same widths as the header but aligns left, center and right, with the given
        /// font on every column and on the row. The row's AlignStyle is not set here.
        /// </summary>
        public RowTemplate BuildThreeModeList((string column1, string column2, string column3) tuple, FontStyle font = FontStyle.NomalFont)
        {
            try
            {
                List<ColumnTemplate> columns3 = new List<ColumnTemplate>();
                ColumnTemplate columnsTicket301_1 = new ColumnTemplate();
                columnsTicket301_1.AlignStyle = AlignStyle.Left;
                columnsTicket301_1.Content = tuple.column1;
                columnsTicket301_1.Percent = percent.Item1;
                columnsTicket301_1.FontStyle = font;
                columns3.Add(columnsTicket301_1);
                ColumnTemplate columnsTicket301_2 = new ColumnTemplate();
                columnsTicket301_2.AlignStyle = AlignStyle.Center;
                columnsTicket301_2.Content = tuple.column2;
                columnsTicket301_2.Percent = percent.Item2;
                columnsTicket301_2.FontStyle = font;

                columns3.Add(columnsTicket301_2);
                ColumnTemplate columnsTicket301_3 = new ColumnTemplate();
                columnsTicket301_3.AlignStyle = AlignStyle.Right;
                columnsTicket301_3.Content = tuple.column3;
                columnsTicket301_3.Percent = percent.Item3;
                columnsTicket301_3.FontStyle = font;
                columns3.Add(columnsTicket301_3);
                RowTemplate row7 = new RowTemplate();
                row7.ControlType = ControlType.MuilColums;
                row7.LineStyle = LineStyle.None;
                row7.Content = columns3;
                row7.FontStyle = font;
                return row7;
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Four columns at 35/20/20/25 percent, aligned left, left, center and right, each with the
        /// given font.
        /// </summary>
        public RowTemplate BuildFourModeList((string column1, string column2, string column3, string column4) tuple, FontStyle font = FontStyle.NomalFont)
        {
            try
            {
                List<ColumnTemplate> columns3 = new List<ColumnTemplate>();
                ColumnTemplate columnsTicket301_1 = new ColumnTemplate();
                columnsTicket301_1.AlignStyle = AlignStyle.Left;
                columnsTicket301_1.Content = tuple.column1;
                columnsTicket301_1.Percent = fourPercent.Item1;
                columnsTicket301_1.FontStyle = font;
                columns3.Add(columnsTicket301_1);

                ColumnTemplate columnsTicket301_2 = new ColumnTemplate();
                columnsTicket301_2.AlignStyle = AlignStyle.Left;
                columnsTicket301_2.Content = tuple.column2;
                columnsTicket301_2.Percent = fourPercent.Item2;
                columnsTicket301_2.FontStyle = font;
                columns3.Add(columnsTicket301_2);


                ColumnTemplate columnsTicket301_3 = new ColumnTemplate();
                columnsTicket301_3.AlignStyle = AlignStyle.Center;
                columnsTicket301_3.Content = tuple.column3;
                columnsTicket301_3.Percent = fourPercent.Item3;
                columnsTicket301_3.FontStyle = font;
                columns3.Add(columnsTicket301_3);


                ColumnTemplate columnsTicket301_4 = new ColumnTemplate();
                columnsTicket301_4.AlignStyle = AlignStyle.Right;
                columnsTicket301_4.Content = tuple.column4;
                columnsTicket301_4.Percent = fourPercent.Item4;
                columnsTicket301_4.FontStyle = font;
                columns3.Add(columnsTicket301_4);

                RowTemplate row7 = new RowTemplate();
                row7.ControlType = ControlType.MuilColums;
                row7.LineStyle = LineStyle.None;
                row7.Content = columns3;
                row7.FontStyle = font;
                return row7;
            }
            catch (System.Exception)
            {
                return null;
            }

        }


        /// <summary>
        /// Uses GetTitle, so a reprint shows Title followed by ReprintingMark. The overload below
        /// prints the given title without the mark.
        /// </summary>
        public RowTemplate BuildTitleTemplate()
        {
            var title = GetTitle();
            return BuildGeneralText(AlignStyle.Center, LineStyle.None, FontStyle.W_H_Bold, title);
        }

        public RowTemplate BuildTitleTemplate(string title)
        {
            return BuildGeneralText(AlignStyle.Center, LineStyle.None, FontStyle.W_H_Bold, title);
        }

        const string ReprintingMark = "(补打)";

        /// <summary>
        /// Example: Title "Sales" with IsReprinting true returns "Sales" followed by
        /// ReprintingMark. A null Title with reprinting on returns the mark alone, since string
        /// concatenation treats null as empty.
        /// </summary>
        protected string GetTitle()
        {
            if (IsReprinting == false)
            {
                return Title;
            }
            else
            {
                return Title + ReprintingMark;
            }
        }

        /// <summary>
        /// Barcode, QR code and bitmap rows share this shape: centered, normal font, and the given
        /// string as raw Content. Only ControlType tells them apart.
        /// </summary>
        public RowTemplate BuildBarcode(string code)
        {
            return new RowTemplate
            {
                AlignStyle = AlignStyle.Center,
                ControlType = ControlType.BarCode,
                Content = code,
                FontStyle = FontStyle.NomalFont
            };
        }

        public RowTemplate BuildQrCode(string code)
        {
            return new RowTemplate
            {
                AlignStyle = AlignStyle.Center,
                ControlType = ControlType.QrCode,
                Content = code,
                FontStyle = FontStyle.NomalFont
            };
        }

        /// <summary>
        /// Content here is the url string passed in, not image data.
        /// </summary>
        public RowTemplate BuildBitMap(string url)
        {
            return new RowTemplate
            {
                AlignStyle = AlignStyle.Center,
                ControlType = ControlType.BitMap,
                Content = url,
                FontStyle = FontStyle.NomalFont
            };
        }

        #endregion RowTemplate方法

        /// <summary>
        /// Empty hook called from the Contents setter after the field is updated. Override it to
        /// react to the new list, which may be null.
        /// </summary>
        protected virtual void OnContentChanged(List<ContentTemplate> newContents)
        {
        }
    }
}
