/*
 * Builds the print layout for an inventory-count slip as an ordered list of rows in
 * RowTemplateDatas. BuildTemplateData lays out the title, store name, labelled header fields, a
 * three-column item table, the totals and the print time, in that order. Header fields are passed
 * to BuildSingleData as a key name plus a caption. The table body and the totals are read here
 * from the inherited values list by key. The item table uses a 45/20/35 percent column split, and
 * the totals use 50/50 left-right rows built through AppendLeftRightRow and GetFormattedValue.
 */
using Cashier.Common.Enums;
using Cashier.Common.Print;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Product.Print;

public class InvCheckTicket : TicketBase
{
    /// <summary>
    /// Printed centred under the title as given, unlike the labelled fields, which are looked up by
    /// key.
    /// </summary>
    public string StoreName { get; set; }
    /// <summary>
    /// Only tested for emptiness to decide whether the reason row appears; the printed reason comes
    /// from the 备注 entry.
    /// </summary>
    public string Reason { get; set; }


    /// <summary>
    /// Column widths in percent (name, quantity change, amount change), summing to 100; shared by
    /// the header and every item row.
    /// </summary>
    private Tuple<int, int, int> percent = Tuple.Create(45, 20, 35);


    public InvCheckTicket()
    {
        TicketType = PrintTicketEnum.InvCheckTicket;
        Title = "盘点单";
    }


    public override void BuildTemplateData()
    {
        // A fresh list on each call, so rebuilding the ticket does not duplicate rows.
        RowTemplateDatas = new List<RowTemplate>();
        RowTemplate rowTemplate = null;

        //标题
        rowTemplate = BuildTitleTemplate();
        // Builders may return null; such rows are left out, and the same check repeats for each
        // row below.
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }
        //空行
        rowTemplate = BuildEmpty1LineTemplate();
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }
        //门店
        rowTemplate = BuildSingleCenter(StoreName, FontStyle.NomalFont);
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }
        //空行
        rowTemplate = BuildEmpty1LineTemplate();
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }
        //分割线
        rowTemplate = BuildLine();
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }
        //盘点单号
        rowTemplate = BuildSingleData(TicketKeyType.汇总流水ID.ToString(), Cashier.Common.Enums.AlignStyle.Left, LineStyle.None,
                    FontStyle.NomalFont, "盘点单号");
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }
        //盘点时间
        rowTemplate = BuildSingleData(TicketKeyType.日期.ToString(), Cashier.Common.Enums.AlignStyle.Left, LineStyle.None,
                    FontStyle.NomalFont, "盘点时间");
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }

        //盘点类型
        rowTemplate = BuildSingleData(TicketKeyType.单号.ToString(), Cashier.Common.Enums.AlignStyle.Left, LineStyle.None,
                    FontStyle.NomalFont, "盘点类型");
        // The type caption is filled from the 单号 key.
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }

        // With Reason empty the row is omitted even if 备注 holds text, so both must be set for a
        // reason to print.
        if(!string.IsNullOrEmpty(Reason)){
            //原因
            rowTemplate = BuildSingleData(TicketKeyType.备注.ToString(), Cashier.Common.Enums.AlignStyle.Left, LineStyle.None,
                        FontStyle.NomalFont, "原因");
            if (rowTemplate != null)
            {
                RowTemplateDatas.Add(rowTemplate);
            }
        }

        //操作人
        rowTemplate = BuildSingleData(TicketKeyType.操作员.ToString(), Cashier.Common.Enums.AlignStyle.Left, LineStyle.None,
                    FontStyle.NomalFont, "操作人");
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }


        //分割线
        rowTemplate = BuildLine();
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }
        //商品明细header
        rowTemplate = BuildPayModeHeader(Tuple.Create("商品名称", "盈亏数", "盈亏额"));
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }

        // Needs exactly a List<Tuple<string, string, string>> under 表格内容; a missing entry or any
        // other type makes the cast yield null, leaving the header with no item rows.
        var source = values.FirstOrDefault((VariableValueTemplate o) => o.Key == TicketKeyType.表格内容.ToString())?.Value as List<Tuple<string, string, string>>;
        if (source != null)
        {
            foreach (Tuple<string, string, string> item in source)
            {
                // Here a null item still yields a table row with no columns, so it is not skipped
                // by the null check.
                rowTemplate = BuildPayModeList(item);
                if (rowTemplate != null)
                {
                    RowTemplateDatas.Add(rowTemplate);
                }
            }
        }

        //分割线
        rowTemplate = BuildLine();

        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }

        // Count and amount totals; a decimal amount such as 3.5m prints as 3.50.
        AppendLeftRightRow(TicketKeyType.合计, "总盈亏数");
        AppendLeftRightRow(TicketKeyType.金额, "总盈亏额");

        // rowTemplate still holds the divider built before the totals, so that same instance is
        // added again and a divider also follows the totals.
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }

        //打印时间
        rowTemplate = BuildSingleData(TicketKeyType._打印时间.ToString(), Cashier.Common.Enums.AlignStyle.Left, LineStyle.None,
                    FontStyle.NomalFont, "打印时间");
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }
        //空行
        rowTemplate = BuildEmpty1LineTemplate();
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }
    }
    /// <summary>
    /// First two columns left-aligned, third right-aligned. A null tuple throws inside the try and
    /// yields null, so the header is dropped.
    /// </summary>
    private RowTemplate BuildPayModeHeader(Tuple<string, string, string> tuple)
    {
        try
        {
            var columns = new List<ColumnTemplate>();

            ColumnTemplate col1 = new ColumnTemplate()
            {
                AlignStyle = Cashier.Common.Enums.AlignStyle.Left,
                Content = tuple.Item1,
                Percent = percent.Item1,
            };
            columns.Add(col1);

            ColumnTemplate col2 = new ColumnTemplate()
            {
                AlignStyle = Cashier.Common.Enums.AlignStyle.Left,
                Content = tuple.Item2,
                Percent = percent.Item2,
            };
            columns.Add(col2);

            ColumnTemplate col3 = new ColumnTemplate()
            {
                AlignStyle = Cashier.Common.Enums.AlignStyle.Right,
                Content = tuple.Item3,
                Percent = percent.Item3,
            };
            columns.Add(col3);

            RowTemplate row = new RowTemplate()
            {
                ControlType = ControlType.Table,
                AlignStyle = Cashier.Common.Enums.AlignStyle.Right,
                FontStyle = FontStyle.NomalFont,
                LineStyle = LineStyle.None,
                Content = columns,
            };
            return row;
        }
        catch (Exception ex)
        {
            return null;
        }
    }
    private RowTemplate BuildPayModeList(Tuple<string, string, string> tuple)
    {
        try
        {

            var columns = new List<ColumnTemplate>();
            // A null tuple leaves the column list empty rather than returning null.
            if (tuple != null)
            {
                ColumnTemplate col1 = new ColumnTemplate()
                {
                    AlignStyle = Cashier.Common.Enums.AlignStyle.Left,
                    Content = tuple.Item1,
                    Percent = percent.Item1,
                };
                columns.Add(col1);

                ColumnTemplate col2 = new ColumnTemplate()
                {
                    AlignStyle = Cashier.Common.Enums.AlignStyle.Left,
                    Content = tuple.Item2,
                    Percent = percent.Item2,
                };
                columns.Add(col2);

                ColumnTemplate col3 = new ColumnTemplate()
                {
                    AlignStyle = Cashier.Common.Enums.AlignStyle.Right,
                    Content = tuple.Item3,
                    Percent = percent.Item3,
                };
                columns.Add(col3);
            }
            // Row alignment and font are not set here, unlike the header; only the columns carry
            // alignment.
            RowTemplate row = new RowTemplate()
            {
                ControlType = ControlType.Table,
                LineStyle = LineStyle.None,
                Content = columns,
            };
            return row;
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    /// <summary>
    /// Puts the caption plus a colon in the left half and the value in the right half; a given
    /// valueProvider replaces the lookup, though no call here passes one.
    /// </summary>
    private void AppendLeftRightRow(TicketKeyType itemKey, string title, Func<string> valueProvider = null)
    {
        // 获取值
        string val = GetFormattedValue(itemKey, valueProvider);

        // 构建行
        RowTemplate row = BuildRowLeftRight(
            new ColumnTemplate { Percent = 50, Content = title + ":" },
            new ColumnTemplate { Percent = 50, Content = val }
        );

        RowTemplateDatas.Add(row);
    }

    /// <summary>
    /// A provider, when present, wins. Otherwise a boxed decimal is formatted to two places (-2m
    /// gives -2.00), other types use ToString, and a missing entry or null Value gives an empty
    /// string.
    /// </summary>
    private string GetFormattedValue(TicketKeyType itemKey, Func<string> valueProvider)
    {
        if (valueProvider != null)
        {
            return valueProvider();
        }

        // Find returns the first match, so later entries with the same key are ignored.
        var value = values.Find(o => o.Key == itemKey.ToString());
        return value != null
            ? (value.Value is decimal ? ((decimal)value.Value).ToString("0.00") : value.Value?.ToString() ?? "")
            : "";
    }
}
