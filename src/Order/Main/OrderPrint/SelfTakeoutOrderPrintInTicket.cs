/*
 * Builds the printable row layout for a self-run takeout ticket and picks one of two layouts by an
 * exact comparison of Title. The constructor default "外卖单" prints the status, remark, totals,
 * amount paid and a delivery customer block, while any other title prints a refund time and a
 * refund amount instead. Both layouts print the takeout number, order time, takeout order number,
 * a three-column goods table and the delivery fee. Rows come from base-class builders and are
 * added only when non-null, except rows from AppendLeftRightRow, which are always added. Values
 * are looked up in the inherited values collection by the string form of a TicketKeyType, and
 * Title and IsRecover must be set before BuildTemplateData runs.
 */
using Cashier.Common.Enums;
using Cashier.Common.Print;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Order.Main.OrderPrint
{
    public class SelfTakeoutOrderPrintInTicket : TicketBase
    {
        /// <summary>
        /// Backing field for IsRecover; the setter raises a change notification only when the value
        /// actually changes.
        /// </summary>
        private bool _IsRecover;
        /// <summary>
        /// 是否是补打  重打
        /// </summary>
        public bool IsRecover
        {
            get
            {
                return _IsRecover;
            }
            set
            {
                if (_IsRecover == value)
                {
                    return;
                }
                _IsRecover = value;
                OnPropertyChanged(nameof(IsRecover));
            }
        }
        public SelfTakeoutOrderPrintInTicket()
        {
            TicketType = PrintTicketEnum.售后任务;
            // Default title, which selects the full takeout layout; setting any other title before
            // building switches BuildTemplateData to the refund layout.
            Title = "外卖单";
        }
        /// <summary>
        /// Column widths for the goods table: name 45, quantity 20, amount 35, which add up to 100.
        /// BuildPayModeHeader and BuildPayModeList both read these widths, which keeps header and
        /// item columns aligned.
        /// </summary>
        private Tuple<int, int, int> percent = Tuple.Create(45, 20, 35);
        public override void BuildTemplateData()
        {
            base.BuildTemplateData();
            // Recreated on each build so repeated calls do not pile up rows.
            this.RowTemplateDatas = new List<RowTemplate>();
            if (IsRecover)
            {
                var rowTemplate7 = new RowTemplate()
                {
                    ControlType = ControlType.Single,
                    AlignStyle = AlignStyle.Center,
                    FontStyle = FontStyle.HeightBold,
                    Key = TicketKeyType.recover,
                    LineStyle = LineStyle.ThreeLine,
                    Content = "（补打）",
                };
                // The list was just emptied, so index 0 puts the reprint marker at the top of the
                // ticket.
                RowTemplateDatas.Insert(0, rowTemplate7);
            }

            RowTemplate rowTemplate;

            //订单标题
            rowTemplate = BuildTitleTemplate();
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            //打印标题
            rowTemplate = BuildSingleData(TicketKeyType.ticketHeading.ToString(), AlignStyle.Center, LineStyle.None, FontStyle.NomalFont);
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            rowTemplate = BuildLine(AlignStyle.Center, LineStyle.MiddleLine, "");
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            rowTemplate = BuildSingleData(TicketKeyType.takeOutSno.ToString(), AlignStyle.Center, LineStyle.None,FontStyle.W_H_Bold);
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            // The status is printed only in the takeout layout, directly under the large takeout
            // number.
            if (this.Title == "外卖单")
            {
                rowTemplate = BuildSingleData(TicketKeyType.takeoutStatus.ToString(), AlignStyle.Center, LineStyle.None, FontStyle.W_H_Bold);
                if (rowTemplate != null)
                {
                    this.RowTemplateDatas.Add(rowTemplate);
                }
            }

            rowTemplate = BuildLine(AlignStyle.Center, LineStyle.MiddleLine, "");
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            rowTemplate = BuildSingleData(TicketKeyType.orderTime.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "下单时间");
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            // The inverse of the takeout checks: the refund time appears only when Title is
            // anything other than the default.
            if (this.Title != "外卖单")
            {
                rowTemplate = BuildSingleData(TicketKeyType.returnOrderTime.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "退款时间");
                if (rowTemplate != null)
                {
                    this.RowTemplateDatas.Add(rowTemplate);
                }
            }

            rowTemplate = BuildSingleData(TicketKeyType.tratSno.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "外卖单号");
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            if (this.Title == "外卖单")
            {
                // The separator and the remark are printed together and only for a non-empty
                // remark, so an order without a remark gets no extra divider.
                var remark = values.FirstOrDefault(o => o.Key == TicketKeyType.remark.ToString()).Value?.ToString();
                if (!string.IsNullOrEmpty(remark))
                {
                    rowTemplate = BuildLine(AlignStyle.Center, LineStyle.MiddleLine, "");
                    if (rowTemplate != null)
                    {
                        this.RowTemplateDatas.Add(rowTemplate);
                    }
                    rowTemplate = BuildSingleData(TicketKeyType.remark.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.W_H_Bold, "备注");
                    if (rowTemplate != null)
                    {
                        this.RowTemplateDatas.Add(rowTemplate);
                    }
                }
            }

            rowTemplate = BuildLine(AlignStyle.Center, LineStyle.MiddleLine, "");
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }
            // Header labels for the goods table; each label goes into the matching column of the
            // percent widths.
            rowTemplate = BuildPayModeHeader(Tuple.Create("商品名称", "数量", "金额"));
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            //最终的数据  以数组形式的存放数据  key data 对应 orderinfo data  
            var goodListArr = values.FirstOrDefault(o => o.Key == TicketKeyType.goodInfo.ToString()).Value as List<Tuple<string, string, string>>;
            if (goodListArr != null)
            {
                foreach (var item in goodListArr)
                {
                    // Each goods tuple becomes one three-column row using the same widths as the
                    // header.
                    rowTemplate = BuildPayModeList(Tuple.Create(item.Item1, item.Item2, item.Item3));
                    if (rowTemplate != null)
                    {
                        this.RowTemplateDatas.Add(rowTemplate);
                    }
                }
            }

            rowTemplate = BuildLine(AlignStyle.Center, LineStyle.MiddleLine, "");
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            // The delivery fee is printed in both layouts and uses the same formatting rule as the
            // other amount rows.
            AppendLeftRightRow(TicketKeyType.freight, "配送费");

            if (this.Title == "外卖单")
            {
                AppendLeftRightRow(TicketKeyType.totalPrice, "总金额");
                AppendLeftRightRow(TicketKeyType.discountTotalPrice, "优惠金额");
            }

            rowTemplate = BuildLine(AlignStyle.Center, LineStyle.MiddleLine, "");
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            // The takeout layout ends with the amount paid and the customer block; the refund
            // layout prints only the refund amount.
            if (this.Title == "外卖单")
            {
                AppendLeftRightRow(TicketKeyType.actualPayment, "实付金额");
                //配送到家 需要 客户信息
                var customer = values.FirstOrDefault(o => o.Key == TicketKeyType.customer.ToString()).Value?.ToString();
                // The customer block, with its own separator, is printed only when a customer name
                // is present; the name row has no label, while the phone and address rows do.
                if (!string.IsNullOrEmpty(customer))
                {
                    rowTemplate = BuildLine(AlignStyle.Center, LineStyle.MiddleLine, "");
                    if (rowTemplate != null)
                    {
                        this.RowTemplateDatas.Add(rowTemplate);
                    }
                    rowTemplate = BuildSingleData(TicketKeyType.customer.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont);
                    if (rowTemplate != null)
                    {
                        this.RowTemplateDatas.Add(rowTemplate);
                    }
                    rowTemplate = BuildSingleData(TicketKeyType.customerPhone.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "手机号码");
                    if (rowTemplate != null)
                    {
                        this.RowTemplateDatas.Add(rowTemplate);
                    }
                    rowTemplate = BuildSingleData(TicketKeyType.customerAddress.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "地址");
                    if (rowTemplate != null)
                    {
                        this.RowTemplateDatas.Add(rowTemplate);
                    }

                }
            }
            else
            {
                AppendLeftRightRow(TicketKeyType.refundPrice, "退款金额");
            }
            rowTemplate = BuildEmpty1LineTemplate();
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }
            // Taken from the local clock at build time, so a reprint shows the reprint time.
            rowTemplate = BuildSingleCenter("打印时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

        }
        /// <summary>
        /// Header row: the first two columns are left-aligned and the amount column is
        /// right-aligned, matching BuildPayModeList. Any exception returns null, and the caller
        /// then skips the row.
        /// </summary>
        private RowTemplate BuildPayModeHeader(Tuple<string, string, string> tuple)
        {
            try
            {
                var list = new List<ColumnTemplate>();
                ColumnTemplate columnTemplate = new ColumnTemplate()
                {
                    AlignStyle = AlignStyle.Left,
                    Content = tuple.Item1,
                    Percent = percent.Item1,
                };
                list.Add(columnTemplate);
                columnTemplate = new ColumnTemplate()
                {
                    AlignStyle = AlignStyle.Left,
                    Content = tuple.Item2,
                    Percent = percent.Item2,
                };
                list.Add(columnTemplate);
                columnTemplate = new ColumnTemplate()
                {
                    AlignStyle = AlignStyle.Right,
                    Content = tuple.Item3,
                    Percent = percent.Item3,
                };
                list.Add(columnTemplate);
                RowTemplate rowTemplate = new RowTemplate()
                {
                    ControlType = ControlType.MuilColums,
                    AlignStyle = AlignStyle.Right,
                    FontStyle = FontStyle.NomalFont,
                    LineStyle = LineStyle.None,
                    Content = list,
                };
                return rowTemplate;
            }
            catch (Exception)
            {

                return null;
            }
        }
        /// <summary>
        /// 支付方式列表
        /// </summary>
        /// <param name="tuple"></param>
        /// <returns></returns>
        private RowTemplate BuildPayModeList(Tuple<string, string, string> tuple)
        {
            // A null tuple still yields a row, but with an empty column list; unlike the header
            // row, its alignment and font are left at the RowTemplate defaults. Any exception
            // returns null.
            try
            {
                var list = new List<ColumnTemplate>();
                if (tuple != null)
                {
                    ColumnTemplate columnTemplate = new ColumnTemplate()
                    {
                        AlignStyle = AlignStyle.Left,
                        Content = tuple.Item1,
                        Percent = percent.Item1,
                    };
                    list.Add(columnTemplate);
                    columnTemplate = new ColumnTemplate()
                    {
                        AlignStyle = AlignStyle.Left,
                        Content = tuple.Item2,
                        Percent = percent.Item2,
                    };
                    list.Add(columnTemplate);
                    columnTemplate = new ColumnTemplate()
                    {
                        AlignStyle = AlignStyle.Right,
                        Content = tuple.Item3,
                        Percent = percent.Item3,
                    };
                    list.Add(columnTemplate);
                }

                RowTemplate rowTemplate = new RowTemplate()
                {
                    ControlType = ControlType.MuilColums,
                    LineStyle = LineStyle.None,
                    Content = list,
                };
                return rowTemplate;
            }
            catch (Exception)
            {

                return null;
            }
        }

        /// <summary>
        /// Appends a label/value row split 50/50, with the label followed by a colon; for example
        /// freight stored as decimal 5 prints "配送费:" and "5.00". The row is added without a null
        /// check, and every call in this class passes only a key and a title, so the default font
        /// and the values lookup always apply.
        /// </summary>
        private void AppendLeftRightRow(TicketKeyType itemKey,
    string title,
    FontStyle fontStyle = FontStyle.NomalFont,
    Func<string> valueProvider = null)
        {
            string formattedValue = GetFormattedValue(itemKey, valueProvider);
            RowTemplate rowTemplate = BuildRowLeftRight(
                new ColumnTemplate
                {
                    Percent = 50,
                    Content = title + ":",
                    FontStyle = fontStyle
                },
                new ColumnTemplate
                {
                    Percent = 50,
                    Content = formattedValue,
                    FontStyle = fontStyle
                }
            );
            RowTemplateDatas.Add(rowTemplate);
        }



        /// <summary>
        /// 获取格式化后的值
        /// </summary>
        private string GetFormattedValue(TicketKeyType itemKey, Func<string> valueProvider)
        {
            // A supplied provider bypasses both the lookup and the decimal formatting.
            if (valueProvider != null)
            {
                return valueProvider();
            }

            // Find returns the first entry whose key equals the enum name; a missing entry or a
            // null value gives an empty string. Decimals get exactly two places, e.g. 12.5 becomes
            // "12.50" and 3 becomes "3.00", while other types use plain ToString, so a double 12.5
            // prints as "12.5".
            var valueTemplate = values.Find(o => o.Key == itemKey.ToString());
            return valueTemplate?.Value is decimal decimalValue
                ? decimalValue.ToString("0.00")
                : valueTemplate?.Value?.ToString() ?? "";
        }
    }

}
