/*
 * Builds the print layout for an inbound stock slip as an ordered list of rows in
 * RowTemplateDatas. BuildTemplateData emits the title, store name, then labelled fields for
 * number, time, type, optional reason, supplier, optional supplier order number and operator. A
 * three-column item table follows, then category, quantity and total rows, then the print time.
 * Captions come from the Strings resources, while values are looked up by key in the inherited
 * values list. Remark and Name only switch their rows on; they must be set before
 * BuildTemplateData runs.
 */
using Cashier.Common.Enums;
using Cashier.Common.Print;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Product.Print;

public class InvInTicket : TicketBase
{
    /// <summary>
    /// Printed centred below the title exactly as set.
    /// </summary>
    public string StoreName { get; set; }
    /// <summary>
    /// Only decides whether the reason row is built; the reason text itself is read from the 备注
    /// entry.
    /// </summary>
    public string Remark { get; set; }
    /// <summary>
    /// When non-empty, enables the supplier order number row and forms the start of its caption.
    /// </summary>
    public string Name { get; set; }



    /// <summary>
    /// Percent widths of name, quantity and amount columns, 45 + 20 + 35 = 100, used by header and
    /// item rows alike.
    /// </summary>
    private Tuple<int, int, int> percent = Tuple.Create(45, 20, 35);


    /// <summary>
    /// With name "X" the supplier order number caption becomes "X" followed by the
    /// Print_PayTicket_TicketNum text; with no name that row is not printed.
    /// </summary>
    public InvInTicket(string name = null)
    {
        TicketType = PrintTicketEnum.InvInTicket;
        Title = Strings.入库单;
        Name = name;
    }


    public override void BuildTemplateData()
    {
        // Replaced on every call so repeated builds start from an empty layout.
        RowTemplateDatas = new List<RowTemplate>();
        RowTemplate rowTemplate = null;

        //标题
        rowTemplate = BuildTitleTemplate();
        // Any builder returning null is skipped; each row below repeats this pattern.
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
        //入库单号
        rowTemplate = BuildSingleData(TicketKeyType.汇总流水ID.ToString(), Cashier.Common.Enums.AlignStyle.Left, LineStyle.None,
                    FontStyle.NomalFont, Strings.RecordTip1);
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }
        //入库时间
        rowTemplate = BuildSingleData(TicketKeyType.日期.ToString(), Cashier.Common.Enums.AlignStyle.Left, LineStyle.None,
                    FontStyle.NomalFont, Strings.BatchSelected1);
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }

        // 入库类型
        rowTemplate = BuildSingleData(TicketKeyType.单号.ToString(), Cashier.Common.Enums.AlignStyle.Left, LineStyle.None,
                    FontStyle.NomalFont, Strings.InboundType);

        // The type caption takes its value from the 单号 key.
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }

        // A 备注 value prints only if Remark is also non-empty.
        if (!string.IsNullOrEmpty(Remark))
        {
            //原因
            rowTemplate = BuildSingleData(TicketKeyType.备注.ToString(), Cashier.Common.Enums.AlignStyle.Left, LineStyle.None,
                        FontStyle.NomalFont, Strings.Reason);
            if (rowTemplate != null)
            {
                RowTemplateDatas.Add(rowTemplate);
            }
        }

        //供应商
        rowTemplate = BuildSingleData(TicketKeyType.供应商.ToString(), Cashier.Common.Enums.AlignStyle.Left, LineStyle.None,
                    FontStyle.NomalFont, Strings.Supplier);
        // Unlike the supplier order number, the supplier row is always attempted.
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }

        // The value comes from the 供应商单号 key, but the gate is the Name property.
        if (!string.IsNullOrEmpty(Name))
        {
            //供应商单号
            rowTemplate = BuildSingleData(TicketKeyType.供应商单号.ToString(), Cashier.Common.Enums.AlignStyle.Left, LineStyle.None,
                        FontStyle.NomalFont, Name + Strings.Print_PayTicket_TicketNum);
            if (rowTemplate != null)
            {
                RowTemplateDatas.Add(rowTemplate);
            }
        }

        //操作人
        rowTemplate = BuildSingleData(TicketKeyType.操作员.ToString(), Cashier.Common.Enums.AlignStyle.Left, LineStyle.None,
                    FontStyle.NomalFont, Strings.Operator);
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
        rowTemplate = BuildPayModeHeader(Tuple.Create(Strings.Product_name, Strings.Quantity, Strings.StockDetail3));
        if (rowTemplate != null)
        {
            RowTemplateDatas.Add(rowTemplate);
        }

        // The 表格内容 entry must be a List<Tuple<string, string, string>> of name, quantity and
        // amount. If it is absent or of another type, as gives null and only the header prints.
        var source = values.FirstOrDefault((VariableValueTemplate o) => o.Key == TicketKeyType.表格内容.ToString())?.Value as List<Tuple<string, string, string>>;
        if (source != null)
        {
            foreach (Tuple<string, string, string> item in source)
            {
                // Null items come back as null from BuildPayModeList and are therefore left out.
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

        // Three summary rows through GetFormattedValue; decimal values get two decimal places,
        // e.g. 10m prints as 10.00.
        AppendLeftRightRow(TicketKeyType.入库种类, Strings.InboundCategories);
        AppendLeftRightRow(TicketKeyType.合计, Strings.InboundQuantity);
        AppendLeftRightRow(TicketKeyType.金额, Strings.Total);

        //打印时间
        rowTemplate = BuildSingleData(TicketKeyType._打印时间.ToString(), Cashier.Common.Enums.AlignStyle.Left, LineStyle.None,
                    FontStyle.NomalFont, Strings.打印时间);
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
    /// A null tuple raises an exception that is caught and turned into null, so no header row is
    /// added. The last column is right-aligned and the row is set to normal font.
    /// </summary>
    private RowTemplate BuildPayModeHeader(Tuple<string, string, string> tuple)
    {
        try
        {
            var columns = new List<ColumnTemplate>
            {
                new()
                {
                    AlignStyle = Cashier.Common.Enums.AlignStyle.Left,
                    Content = tuple.Item1,
                    Percent = percent.Item1,
                },
                new()
                {
                    AlignStyle = Cashier.Common.Enums.AlignStyle.Left,
                    Content = tuple.Item2,
                    Percent = percent.Item2,
                },
                new()
                {
                    AlignStyle = Cashier.Common.Enums.AlignStyle.Right,
                    Content = tuple.Item3,
                    Percent = percent.Item3,
                },
            };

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
        catch (Exception)
        {
            return null;
        }
    }
    private RowTemplate BuildPayModeList(Tuple<string, string, string> tuple)
    {
        try
        {
            // Returning null here makes BuildTemplateData drop the item instead of printing an
            // empty row.
            if (tuple == null)
            {
                return null;
            }

            var columns = new List<ColumnTemplate>
            {
                new()
                {
                    AlignStyle = Cashier.Common.Enums.AlignStyle.Left,
                    Content = tuple.Item1,
                    Percent = percent.Item1,
                },
                new()
                {
                    AlignStyle =Cashier.Common.Enums.AlignStyle.Left,
                    Content = tuple.Item2,
                    Percent = percent.Item2,
                },
                new()
                {
                    AlignStyle = Cashier.Common.Enums.AlignStyle.Right,
                    Content = tuple.Item3,
                    Percent = percent.Item3,
                },
            };

            // Only the columns carry alignment; row-level alignment and font keep their
            // RowTemplate defaults.
            RowTemplate row = new RowTemplate()
            {
                ControlType = ControlType.Table,
                LineStyle = LineStyle.None,
                Content = columns,
            };
            return row;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Left half holds the caption plus a colon, right half the value. Passing valueProvider
    /// bypasses the values lookup; the calls in this class never pass it.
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
    /// Returns the provider's result when one is given. Otherwise the first entry whose Key equals
    /// the enum name is used: decimal as 0.00, any other value through ToString, and a missing
    /// entry or null Value as an empty string.
    /// </summary>
    private string GetFormattedValue(TicketKeyType itemKey, Func<string> valueProvider)
    {
        if (valueProvider != null)
        {
            return valueProvider();
        }

        // On duplicate keys only the first entry counts.
        var value = values.Find(o => o.Key == itemKey.ToString());
        // Only decimal gets fixed places; a double 2.5 would print as 2.5.
        return value != null
            ? (value.Value is decimal ? ((decimal)value.Value).ToString("0.00") : value.Value?.ToString() ?? "")
            : "";
    }
}
