using Cashier.Common.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

#pragma warning disable CS8602

namespace Cashier.Common.Print
{
    /// <summary>
    /// Ticket
    /// </summary>
    public class TicketBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts at 1; the setter raises PropertyChanged only when the value actually changes.
        /// </summary>
        private int _flowPlace = 1;

        public int FlowPlace
        {
            get { return _flowPlace; }
            set
            {
                if (_flowPlace == value)
                {
                    return;
                }

                _flowPlace = value;
                // The literal must match the property name, or bindings on FlowPlace stop
                // updating.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("FlowPlace"));
            }
        }
        public PrintTicketEnum TicketType { get; set; }
        public string Title { get; set; }
        public bool IsLoginMember { get; set; }
        /// <summary>
        /// GetTitle appends this to Title with no separator when IsReprinting is true.
        /// </summary>
        private const string ReprintingMark = "(补打)";

        /// <summary>
        /// Card Control
        /// </summary>
        public List<ContentTemplate> Contents
        {
            get { return _contents; }
            set
            {
                // Equals compares list references here. A different list holding the same items
                // still triggers OnContentChanged, but mutating the current list and assigning it
                // again does not.
                if (Equals(_contents, value))
                {
                    return;
                }
                _contents = value;
                // The field is set first, so an override that reads Contents sees the new list.
                OnContentChanged(_contents);
            }
        }

        /// <summary>
        /// Print ticket paging policy
        /// </summary>
        public PagerType pageType { get; set; }
        public bool HeaderLogoChecked { get; set; }
        public bool enderLogoChcked { get; set; }
        public bool IsDefaultTemplate { get; set; }

        /// <summary>
        /// Print Data Dictionary
        /// </summary>
        public List<VariableValueTemplate> values { get; set; }

        /// <summary>
        /// Has printer been printed or not?digital queuing
        /// </summary>
        public bool IsQueueNumber { get; set; }

        /// <summary>
        /// Template method, to be overridden by subclass
        /// generate content
        /// </summary>
        public virtual void BuildTemplateData()
        {
        }

        /// <summary>
        /// Line template
        /// </summary>
        public List<RowTemplate> RowTemplateDatas { get; set; } = new List<RowTemplate>();

        /// <summary>
        /// Order source, only POS orders will be printed with slices
        /// </summary>
        public OrderSource OrderSource { get; set; }

        /// <summary>
        /// Reprinting or not
        /// </summary>
        public bool IsReprinting { get; set; }

        #region Assembly Layout Content Method

        /// <summary>
        /// Build an empty line
        /// </summary>
        /// <returns></returns>
        public RowTemplate BuildEmpty1LineTemplate()
        {
            // Content is whitespace rather than an empty string, mixing full-width and ASCII
            // spaces, and the row is keyed TicketType rather than None.
            return new RowTemplate()
            {
                ControlType = ControlType.Single,
                AlignStyle = AlignStyle.Left,
                FontStyle = FontStyle.NomalFont,
                Key = TicketKeyType.TicketType,
                LineStyle = LineStyle.None,
                Content = "　　　   ",
            };
        }

        /// <summary>
        /// Build a line
        /// </summary>
        /// <param name="alignStyle">align setting</param>
        /// <param name="lineStyle">line style</param>
        /// <param name="content">Delimited text content</param>
        /// <returns></returns>
        public RowTemplate BuildLine(AlignStyle alignStyle = AlignStyle.Center, LineStyle lineStyle = LineStyle.MiddleLine, string content = "")
        {
            return new RowTemplate()
            {
                ControlType = ControlType.Single,
                AlignStyle = alignStyle,
                FontStyle = FontStyle.NomalFont,
                Key = TicketKeyType.None,
                LineStyle = lineStyle,
                Content = content,
            };
        }

        /// <summary>
        /// Generic text line line
        /// </summary>
        /// <param name="alignStyle">alignment</param>
        /// <param name="lineStyle">line</param>
        /// <param name="fontStyle">font</param>
        /// <param name="ticketKey">Printing Ticket Keywords</param>
        /// <param name="text">normal text</param>
        /// <returns>java template sample:DR.BuildGeneralText(AlignStyle.ALIGN_RIGHT, LineStyle.None, FontStyle.BOLD_FONT, TicketKeyType.ShowCustNo, ""));</returns>
        public RowTemplate BuildGeneralText(AlignStyle alignStyle, LineStyle lineStyle, FontStyle fontStyle, TicketKeyType ticketKey, string text = "")
        {
            return new RowTemplate()
            {
                ControlType = ControlType.Single,
                AlignStyle = alignStyle,
                FontStyle = fontStyle,
                Key = ticketKey,
                LineStyle = lineStyle,
                Content = text,
            };
        }

        /// <summary>
        /// Generic text line line
        /// </summary>
        /// <param name="alignStyle">alignment</param>
        /// <param name="lineStyle">line</param>
        /// <param name="fontStyle">font</param>
        /// <param name="ticketKey">Printing Ticket Keywords</param>
        /// <param name="text">normal text</param>
        /// <returns>java template sample:DR.BuildGeneralText(AlignStyle.ALIGN_RIGHT, LineStyle.None, FontStyle.BOLD_FONT, TicketKeyType.ShowCustNo, ""));</returns>
        public RowTemplate BuildGeneralText(string text, FontStyle fontStyle = FontStyle.NomalFont, AlignStyle alignStyle = AlignStyle.Left)
        {
            // A call that passes only a string binds here, giving a GenerialText row with no line
            // style.
            return BuildGeneralText(alignStyle, LineStyle.None, fontStyle, TicketKeyType.GenerialText, text);
        }

        /// <summary>
        /// Build a single column data line
        /// </summary>
        /// <param name="itemKey">data key</param>
        /// <param name="alignStyle"></param>
        /// <param name="lineStyle"></param>
        /// <param name="fontStyle"></param>
        /// <returns></returns>
        public RowTemplate BuildSingleData(string itemKey, AlignStyle alignStyle, LineStyle lineStyle, FontStyle fontStyle)
        {
            // If values was never assigned, FirstOrDefault throws instead of returning null. A
            // missing key returns null, so callers must skip null rows. With duplicate keys the
            // first match wins.
            var dataTemplate = values.FirstOrDefault(o => o.Key == itemKey);
            if (dataTemplate == null)
            {
                return null;
            }

            // Key is not set, so the row keeps the enum's default TicketKeyType.
            return new RowTemplate()
            {
                ControlType = ControlType.Single,
                AlignStyle = alignStyle,
                FontStyle = fontStyle,
                LineStyle = lineStyle,
                Content = dataTemplate.Value
            };
        }

        /// <summary>
        /// Build a single column data line
        /// </summary>
        /// <param name="itemKey"> data key</param>
        /// <param name="alignStyle"></param>
        /// <param name="lineStyle"></param>
        /// <param name="fontStyle"></param>
        /// <param name="prefix">Title text</param>
        /// <returns></returns>
        public RowTemplate BuildSingleData(string itemKey, AlignStyle alignStyle, LineStyle lineStyle, FontStyle fontStyle, string prefix = "")
        {
            // A call with only four arguments binds to the overload above, because C# prefers the
            // candidate with no omitted optional parameters. This one runs only when prefix is
            // passed.
            var dataTemplate = values.FirstOrDefault(o => o.Key == itemKey);
            if (dataTemplate == null)
            {
                return null;
            }

            // The full-width colon is always inserted: prefix "" with Value 12.5 gives "：12.5",
            // and a null Value gives "Total：" for prefix "Total".
            var text = $"{prefix}：{dataTemplate.Value}";

            return new RowTemplate()
            {
                ControlType = ControlType.Single,
                AlignStyle = alignStyle,
                FontStyle = fontStyle,
                LineStyle = lineStyle,
                Content = text
            };
        }

        /// <summary>
        /// Build a single column content at the center, meaning a single column content
        /// </summary>
        /// <param name="content"></param>
        public RowTemplate BuildSingleCenter(string content, FontStyle fontStyle = FontStyle.NomalFont)
        {
            return BuildGeneralText(AlignStyle.Center, LineStyle.None, fontStyle, TicketKeyType.GenerialText, content);
        }

        /// <summary>
        /// Build a single column content on the left, meaning a single column content on the left
        /// </summary>
        /// <param name="content"></param>
        public RowTemplate BuildSingleLeft(string content, FontStyle fontStyle = FontStyle.NomalFont)
        {
            return BuildGeneralText(AlignStyle.Left, LineStyle.None, fontStyle, TicketKeyType.GenerialText, content);
        }

        /// <summary>
        /// Build double data
        /// </summary>
        /// <param name="titles">Title key</param>
        /// <param name="percent">Title percentage</param>
        /// <returns></returns>
        public RowTemplate BuildTwoColumnData(Tuple<string, string> titles, Tuple<int, int> percent)
        {
            // A null titles or percent throws inside the try and is swallowed, so the method
            // returns null and callers must handle a null row.
            try
            {
                List<ColumnTemplate> items = new List<ColumnTemplate>();
                var item1 = new ColumnTemplate()
                {
                    AlignStyle = AlignStyle.Left,
                    LineStyle = LineStyle.None,
                    FontStyle = FontStyle.NomalFont,
                    Content = titles.Item1 ?? "",
                    Prefix = "",
                    Percent = percent.Item1
                };
                items.Add(item1);
                var item2 = new ColumnTemplate()
                {
                    AlignStyle = AlignStyle.Right,
                    LineStyle = LineStyle.None,
                    FontStyle = FontStyle.NomalFont,
                    Content = titles.Item2 ?? "",
                    Percent = percent.Item2,
                    Prefix = "",
                    Suffix = ""
                };
                items.Add(item2);
                // Content is a Tuple of the two columns, not a List as in BuildRowLeftRight, so
                // readers of TwoColums rows must cast it to the Tuple type.
                return new RowTemplate()
                {
                    ControlType = ControlType.TwoColums,
                    AlignStyle = AlignStyle.Right,
                    FontStyle = FontStyle.NomalFont,
                    LineStyle = LineStyle.None,
                    Content = Tuple.Create(item1, item2),
                };
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Build left-right data
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public RowTemplate BuildRowLeftRight(ColumnTemplate left, ColumnTemplate right)
        {
            // The caller's column objects are modified in place and stored in the row as they are.
            // A null argument throws here.
            left.AlignStyle = AlignStyle.Left;
            right.AlignStyle = AlignStyle.Right;
            List<ColumnTemplate> items = new List<ColumnTemplate>
            {
                left,
                right
            };

            return new RowTemplate()
            {
                ControlType = ControlType.MuilColums,
                AlignStyle = AlignStyle.Left,
                FontStyle = FontStyle.NomalFont,
                LineStyle = LineStyle.None,
                Content = items
            };
        }

        public RowTemplate BuildTitleTemplate()
        {
            string title = GetTitle();
            return BuildGeneralText(AlignStyle.Center, LineStyle.None, FontStyle.W_H_Bold, TicketKeyType.GenerialText,
                title);
        }

        /// <summary>
        /// The title is used as given; only the parameterless overload adds ReprintingMark through
        /// GetTitle.
        /// </summary>
        public RowTemplate BuildTitleTemplate(string title)
        {
            return BuildGeneralText(AlignStyle.Center, LineStyle.None, FontStyle.W_H_Bold, TicketKeyType.GenerialText,
                title);
        }

        protected string GetTitle()
        {
            // When IsReprinting is true, a null Title yields just the mark, because string
            // concatenation treats null as empty.
            if (!IsReprinting)
            {
                return Title;
            }

            return Title + ReprintingMark;
        }

        /// <summary>
        /// Building Barcode Content Templates
        /// </summary>
        /// <param name="code"></param>
        public RowTemplate BuildBarcode(string code)
        {
            // Only alignment, control type, content and font are set; Key and LineStyle stay at
            // their enum defaults.
            return new RowTemplate()
            {
                AlignStyle = AlignStyle.Center,
                ControlType = ControlType.BarCode,
                Content = code,
                FontStyle = FontStyle.NomalFont,
            };
        }

        /// <summary>
        /// Building a QR Code Content Template
        /// </summary>
        /// <param name="code"></param>
        public RowTemplate BuildQrCode(string code)
        {
            return new RowTemplate()
            {
                AlignStyle = AlignStyle.Center,
                ControlType = ControlType.QrCode,
                Content = code,
                FontStyle = FontStyle.NomalFont,
            };
        }

        #endregion Assembly Layout Content Method

        #region Property Creation

        private List<ContentTemplate> _contents;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 通知属性已变更
        /// </summary>
        protected void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public string HearderLogoPath
        {
            get { return _hearderLogoPath; }
            set
            {
                // The comparison is ordinal, so a case-only change such as "logo.png" to
                // "Logo.png" still raises PropertyChanged.
                if (string.Equals(_hearderLogoPath, value, StringComparison.Ordinal))
                {
                    return;
                }

                _hearderLogoPath = value;
                // The literal must match the property name, or bindings on HearderLogoPath stop
                // updating.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("HearderLogoPath"));
            }
        }

        public string EnderLogoPath
        {
            get { return _enderLogoPath; }
            set
            {
                if (string.Equals(_enderLogoPath, value, StringComparison.Ordinal))
                {
                    return;
                }

                _enderLogoPath = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("EnderLogoPath"));
            }
        }

        private string _hearderLogoPath;
        private string _enderLogoPath;

        #endregion Property Creation

        /// <summary>
        /// Remove print page alongside split template generation
        /// </summary>
        protected virtual void OnContentChanged(List<ContentTemplate> newContents) { }
    }
}
