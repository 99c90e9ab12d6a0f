/*
 * Lays out a waste/loss ticket as an ordered list of row templates for printing. BuildTemplateData
 * clears RowTemplateDatas and appends rows from top to bottom: a header block, the document
 * fields, an item table, totals and the print time. Most row contents are looked up by key in the
 * values collection, so those entries must be filled before the build runs. The item table's
 * header and item rows share the percent column split. The totals rows go through
 * AppendLeftRightRow and GetFormattedValue.
 */
using Cashier.Common.Enums;
using Cashier.Common.Print;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Product.Print;

public class InvWasteTicket : TicketBase
{
	public string WasteReason { get; set; }
	public string StoreName { get; set; }
	/// <summary>
	/// Column widths in percent for the three item-table columns: 45 + 20 + 35 = 100. The header
	/// and the item rows both use this split, so their columns line up.
	/// </summary>
	private Tuple<int, int, int> percent = Tuple.Create<int, int, int>(45, 20, 35);

	public InvWasteTicket()
	{
		base.TicketType = PrintTicketEnum.InvWasteTicket;
		base.Title = Strings.废弃损耗单;
	}

	public override void BuildTemplateData()
	{
		// Starting from a new list means repeated builds don't stack rows. Any Build* call below
		// may return null, which is why every add is guarded.
		base.RowTemplateDatas = [];
		RowTemplate rowTemplate = null;
		rowTemplate = BuildTitleTemplate();
		if (rowTemplate != null)
		{
			RowTemplateDatas.Add(rowTemplate);
		}

		rowTemplate = BuildEmpty1LineTemplate();
		if (rowTemplate != null)
		{
			RowTemplateDatas.Add(rowTemplate);
		}

		rowTemplate = BuildSingleCenter(StoreName, FontStyle.NomalFont);
		if (rowTemplate != null)
		{
			RowTemplateDatas.Add(rowTemplate);
		}

		rowTemplate = BuildEmpty1LineTemplate();
		if (rowTemplate != null)
		{
			RowTemplateDatas.Add(rowTemplate);
		}

		rowTemplate = BuildLine(AlignStyle.Center, LineStyle.DoubleLine);
		if (rowTemplate != null)
		{
			RowTemplateDatas.Add(rowTemplate);
		}

		rowTemplate = BuildSingleData(TicketKeyType.InvWasteNo.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, Strings.InvWasteDetail2);
		if (rowTemplate != null)
		{
			RowTemplateDatas.Add(rowTemplate);
		}

		rowTemplate = BuildSingleData(TicketKeyType.InvWasteDate.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, Strings.InvWasteDetail1);
		if (rowTemplate != null)
		{
			RowTemplateDatas.Add(rowTemplate);
		}

		rowTemplate = BuildSingleData(TicketKeyType.InvWasteReason.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, Strings.ObsoleteReason);
		if (rowTemplate != null)
		{
			RowTemplateDatas.Add(rowTemplate);
		}

		// The property only decides whether the note row appears. The row itself is built from the
		// WasteReasonNote key, like the other single-data rows.
		if (!string.IsNullOrEmpty(WasteReason))
		{
			rowTemplate = BuildSingleData(TicketKeyType.WasteReasonNote.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, Strings.Reason);
			if (rowTemplate != null)
			{
				RowTemplateDatas.Add(rowTemplate);
			}
		}

		rowTemplate = BuildSingleData(TicketKeyType.Operator.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, Strings.Operator);
		if (rowTemplate != null)
		{
			RowTemplateDatas.Add(rowTemplate);
		}

		rowTemplate = BuildLine(AlignStyle.Center, LineStyle.DoubleLine);
		if (rowTemplate != null)
		{
			RowTemplateDatas.Add(rowTemplate);
		}

		// This is null when there is no ItemList entry or its value is not a List of string
		// triples. In that case the header row is still added, with no item rows under it.
		var firstOrDefault = values.FirstOrDefault((VariableValueTemplate o) => o.Key == TicketKeyType.ItemList.ToString())?.Value as List<Tuple<string, string, string>>;
		rowTemplate = BuildPayModeHeader(Tuple.Create(Strings.Product_name, Strings.Print_Receipt_Quanity, Strings.StockDetail3));
		if (rowTemplate != null)
		{
			RowTemplateDatas.Add(rowTemplate);
		}

		if (firstOrDefault != null)
		{
			// Each triple becomes one three-column row, in the same order as the header captions.
			foreach (var item in firstOrDefault)
			{
				rowTemplate = BuildPayModeList(item);
				if (rowTemplate != null)
				{
					RowTemplateDatas.Add(rowTemplate);
				}
			}
		}

		rowTemplate = BuildLine(AlignStyle.Center, LineStyle.DoubleLine);
		if (rowTemplate != null)
		{
			RowTemplateDatas.Add(rowTemplate);
		}

		// These rows are added directly, without a null check. Each one has the caption on the
		// left half and the formatted value on the right half.
		AppendLeftRightRow(TicketKeyType.ItemTotal, Strings.InvWasteDetail5);
		AppendLeftRightRow(TicketKeyType.DocQty, Strings.InvWasteDetail4);
		AppendLeftRightRow(TicketKeyType.Amount, Strings.Total);
		if (rowTemplate != null)
		{
			RowTemplateDatas.Add(rowTemplate);
		}

		rowTemplate = BuildSingleData(TicketKeyType.PrintTime.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, Strings.打印时间);
		if (rowTemplate != null)
		{
			RowTemplateDatas.Add(rowTemplate);
		}

		rowTemplate = BuildEmpty1LineTemplate();
		if (rowTemplate != null)
		{
			RowTemplateDatas.Add(rowTemplate);
		}
	}

	/// <summary>
	/// A null tuple throws on Item1, and the catch turns that into null, which the caller skips.
	/// </summary>
	private RowTemplate BuildPayModeHeader(Tuple<string, string, string> tuple)
	{
		try
		{
			List<ColumnTemplate> list = [];
			ColumnTemplate item = new()
			{
				AlignStyle = AlignStyle.Left,
				Content = tuple.Item1,
				Percent = percent.Item1
			};
			list.Add(item);
			item = new ColumnTemplate
			{
				AlignStyle = AlignStyle.Left,
				Content = tuple.Item2,
				Percent = percent.Item2
			};
			list.Add(item);
			item = new ColumnTemplate
			{
				AlignStyle = AlignStyle.Right,
				Content = tuple.Item3,
				Percent = percent.Item3
			};
			list.Add(item);
			return new RowTemplate
			{
				ControlType = ControlType.MuilColums,
				AlignStyle = AlignStyle.Right,
				FontStyle = FontStyle.NomalFont,
				LineStyle = LineStyle.None,
				Content = list
			};
		}
		catch (Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Unlike the header, a null tuple here gives a row with no columns rather than null, so a row
	/// is still added for it.
	/// </summary>
	private RowTemplate BuildPayModeList(Tuple<string, string, string> tuple)
	{
		try
		{
			List<ColumnTemplate> list = [];
			if (tuple != null)
			{
				var item = new ColumnTemplate
				{
					AlignStyle = AlignStyle.Left,
					Content = tuple.Item1,
					Percent = percent.Item1
				};
				list.Add(item);
				item = new ColumnTemplate
				{
					AlignStyle = AlignStyle.Left,
					Content = tuple.Item2,
					Percent = percent.Item2
				};
				list.Add(item);
				item = new ColumnTemplate
				{
					AlignStyle = AlignStyle.Right,
					Content = tuple.Item3,
					Percent = percent.Item3
				};
				list.Add(item);
			}

			return new RowTemplate
			{
				ControlType = ControlType.MuilColums,
				LineStyle = LineStyle.None,
				Content = list
			};
		}
		catch (Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// 添加左右对齐的行（标准方法）
	/// </summary>
	/// <param name="itemKey">数据键名</param>
	/// <param name="title">显示标题</param>
	/// <param name="valueProvider">自定义值提供者（可选）</param>
	private void AppendLeftRightRow(TicketKeyType itemKey, string title, Func<string> valueProvider = null)
	{
		// For example, the title Total becomes "Total:" on the left, and a decimal 3 becomes
		// "3.00" on the right.
		string formattedValue = GetFormattedValue(itemKey, valueProvider);
		var row = BuildRowLeftRight(
			new ColumnTemplate { Percent = 50, Content = $"{title}:" },
			new ColumnTemplate { Percent = 50, Content = formattedValue }
		);
		RowTemplateDatas.Add(row);
	}

	private string GetFormattedValue(TicketKeyType itemKey, Func<string> valueProvider)
	{
		// A provider replaces the keyed lookup entirely. None of the calls in BuildTemplateData
		// pass one.
		if (valueProvider != null)
		{
			// 使用自定义值提供者
			return valueProvider();
		}

		// Takes the first entry whose Key equals the enum name, such as "ItemTotal".
		var item = values.Find((VariableValueTemplate o) => o.Key == itemKey.ToString());
		if (item != null)
		{
			if (item.Value is decimal num)
			{
				// Decimals always print with two places, so 12.5 gives "12.50".
				return num.ToString("0.00");
			}
			else
			{
				return item.Value.ToString();
			}
		}

		// A missing key prints as an empty value after the caption instead of failing.
		return "";
	}
}
