/*
 * Builds the print layout for a takeout receipt as an ordered list of row templates.
 * BuildTemplateData resets RowTemplateDatas and appends rows from top to bottom. It reads each
 * row's data from the inherited values list by the name of a TicketKeyType. Title picks one of two
 * layouts: the constructor's default title gives the full order layout, and any other title gives
 * the shorter refund layout with refund labels and amounts. The three-column goods header and the
 * item rows share the percent widths, so their columns line up.
 */
using Cashier.Common.Enums;
using Cashier.Common.Print;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Order.Main.OrderPrint
{
    /// <summary>
    /// 订单小票
    /// </summary>
    public class TakeoutOrderPrintInTicket : TicketBase
    {
        /// <summary>
        /// 补打标识
        /// </summary>
        private bool isRecover;

        /// <summary>
        /// Change notification is raised only when the value actually changes.
        /// </summary>
        public bool IsRecover
        {
            get => isRecover;
            set
            {
                if (isRecover == value)
                    return;

                isRecover = value;

                this.OnPropertyChanged(nameof(IsRecover));
            }
        }
        /// <summary>
        /// 订单打印百分比
        /// </summary>
        private Tuple<int, int, int> percent = Tuple.Create<int, int, int>(45, 20, 35);
        /// <summary>
        /// The constructor fixes the ticket type and sets the default title, so a new instance
        /// builds the order layout. Assigning a different Title before BuildTemplateData switches
        /// every title check below to the refund branch.
        /// </summary>
        public TakeoutOrderPrintInTicket()
        {
            base.TicketType = PrintTicketEnum.Ticket_Takeout_OrderPayDetailTicket;
            base.Title = "外卖单";
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public override void BuildTemplateData()
        {
            // Whatever the base call leaves in RowTemplateDatas is dropped by the reset that
            // follows, so rows must be added after this call.
            base.BuildTemplateData();
            // The list is replaced on every build, so calling BuildTemplateData again rebuilds the
            // receipt instead of appending a second copy.
            this.RowTemplateDatas = new List<RowTemplate>();
            if (IsRecover)
            {
                // The list is still empty here, so Insert(0) puts the reprint marker above the
                // title. IsRecover must be set before the build, because it is only read here.
                this.RowTemplateDatas.Insert(0, new RowTemplate { ControlType = ControlType.Single, AlignStyle = AlignStyle.Center, FontStyle = FontStyle.Bold, Key = TicketKeyType.RecoverPrint, LineStyle = LineStyle.MiddleLine, Content = "（补打）" });
            }
            // One variable is reused for every row. Each builder result is checked for null, so a
            // builder that returns null leaves that row out and the rest of the ticket still
            // prints.
            RowTemplate rowTemplate = null;
            //头部
            rowTemplate = BuildTitleTemplate();
            if (rowTemplate != null)
                this.RowTemplateDatas.Add(rowTemplate);

            //店铺名称
            rowTemplate = BuildSingleData(TicketKeyType.StoreName.ToString(), AlignStyle.Center, LineStyle.None, FontStyle.NomalFont);
            if (rowTemplate != null)
                this.RowTemplateDatas.Add(rowTemplate);

            // Divider rows separate the header block, the order details, the goods table, the
            // totals and the footer.
            rowTemplate = BuildLine(AlignStyle.Center, LineStyle.MiddleLine);
            if (rowTemplate != null)
                this.RowTemplateDatas.Add(rowTemplate);


            //门店名称
            rowTemplate = BuildSingleData(TicketKeyType.SName.ToString(), AlignStyle.Center, LineStyle.None, FontStyle.W_H_Bold);
            if (rowTemplate != null)
                this.RowTemplateDatas.Add(rowTemplate);

            //配送方
            rowTemplate = BuildSingleData(TicketKeyType.DispatchingParty.ToString(), AlignStyle.Center, LineStyle.None, FontStyle.W_H_Bold);
            if (rowTemplate != null)
                this.RowTemplateDatas.Add(rowTemplate);

            rowTemplate = BuildLine(AlignStyle.Center, LineStyle.MiddleLine);
            if (rowTemplate != null)
                this.RowTemplateDatas.Add(rowTemplate);

            //下单时间
            rowTemplate = BuildSingleData(TicketKeyType.ReceiptTime.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "下单时间");
            if (rowTemplate != null)
                this.RowTemplateDatas.Add(rowTemplate);

            //退款时间
            if (Title != "外卖单")
            {
                // Refund time appears only when Title differs from the default, so it shows on
                // refund tickets and never on order tickets.
                rowTemplate = BuildSingleData(TicketKeyType.RefundDate.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "退款时间");
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);
            }



            //流水号
            rowTemplate = BuildSingleData(TicketKeyType.ReceiptNo.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "外卖单号");
            if (rowTemplate != null)
                this.RowTemplateDatas.Add(rowTemplate);

            // The extra divider and the bold remark row appear only on the order layout. On a
            // refund ticket the order number runs straight into the divider below.
            if (Title == "外卖单")
            {
                rowTemplate = BuildLine(AlignStyle.Center, LineStyle.MiddleLine);
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);

                rowTemplate = BuildSingleData(TicketKeyType.MarkDown.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.W_H_Bold, "备注");
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);

            }

            rowTemplate = BuildLine(AlignStyle.Center, LineStyle.MiddleLine);
            if (rowTemplate != null)
                this.RowTemplateDatas.Add(rowTemplate);



            // Only the first header label changes between layouts. Quantity and amount keep the
            // same labels, and both headers use the same 45/20/35 column split.
            if (Title == "外卖单")
            {
                // 绑定表头
                rowTemplate = BuildPayModeHeader(Tuple.Create("品名", "数量", "金额"));
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);
            }
            else
            {
                // 绑定表头
                rowTemplate = BuildPayModeHeader(Tuple.Create("退款品名", "数量", "金额"));
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);
            }
            //商品列表
            var goodtemplateData = this.values.FirstOrDefault(o => o.Key == TicketKeyType.GoodsInfoList.ToString())?.Value as List<Tuple<string, string, string>>;

            if (goodtemplateData != null)
            {
                // Each triple becomes one row whose items fill the name, quantity and amount
                // columns in header order, so the list order is the printed order.
                foreach (var good in goodtemplateData)
                {
                    rowTemplate = BuildPayModeList(good);
                    if (rowTemplate != null)
                        this.RowTemplateDatas.Add(rowTemplate);
                }
            }

            rowTemplate = BuildLine(AlignStyle.Center, LineStyle.MiddleLine);
            if (rowTemplate != null)
                this.RowTemplateDatas.Add(rowTemplate);


            // The delivery fee is printed on both the order and the refund layout.
            AppendLeftRightRow(TicketKeyType.DeliveryFeeVal, "配送费");
            // Total and discount rows are order-only. A refund ticket shows the delivery fee and
            // then the divider with no amount rows between them.
            if (Title == "外卖单")
            {
                AppendLeftRightRow(TicketKeyType.PosOrderAmt, "总金额");

                //优惠
                AppendLeftRightRow(TicketKeyType.PosOrderDiscountAmt, "优惠金额");
            }

            rowTemplate = BuildLine(AlignStyle.Center, LineStyle.MiddleLine);
            if (rowTemplate != null)
                this.RowTemplateDatas.Add(rowTemplate);

            //实收金额
            if (Title == "外卖单")
            {
                // The paid-amount row starts the order-only footer. This footer holds the privacy
                // notice, the contact numbers, the barcode and the closing lines.
                AppendLeftRightRow(TicketKeyType.PosOrderRecAmt, "实付金额");

                rowTemplate = BuildLine(AlignStyle.Center, LineStyle.MiddleLine);
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);

                // This fixed notice text is printed as written and is not read from values.
                rowTemplate = BuildGeneralText("为保护隐私，顾客地址已隐藏。您可登录美团商家端或骑手端查看。");
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);

                // OrderTime is added with no label text.
                rowTemplate = BuildSingleData(TicketKeyType.OrderTime.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont);
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);
                // The customer number is bold and the virtual number uses the normal font. Both
                // are looked up by key, like the other labelled rows.
                rowTemplate = BuildSingleData(TicketKeyType.Phone.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.Bold, "顾客号码");
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);
                rowTemplate = BuildSingleData(TicketKeyType.VirtualPhone.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "虚拟号码");
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);
                // The barcode encodes the same ReceiptNo value that is printed as the order number
                // above.
                var receiptNoEntry = values.FirstOrDefault(o => o.Key == TicketKeyType.ReceiptNo.ToString());
                // The entry's Value is turned into text with ToString, so any value type stored
                // under ReceiptNo is accepted for the barcode content.
                rowTemplate = BuildBarcode(receiptNoEntry.Value.ToString());
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);

                // Blank rows frame the centered caption under the barcode and the closing
                // greeting.
                rowTemplate = BuildEmpty1LineTemplate();
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);
                rowTemplate = BuildSingleCenter("扫码备货上报", FontStyle.NomalFont);
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);

                rowTemplate = BuildEmpty1LineTemplate();
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);
                rowTemplate = BuildSingleCenter("欢迎下次光临，祝您购物愉快", FontStyle.NomalFont);
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);
            }
            else
            {
                //退款
                AppendLeftRightRow(TicketKeyType.RefundAmt, "退款金额");

            }

            // From here on, both layouts share the blank row and the print-time row. A refund
            // ticket ends after the print time.
            rowTemplate = BuildEmpty1LineTemplate();
            if (rowTemplate != null)
                this.RowTemplateDatas.Add(rowTemplate);


            // The print time is the local clock when the layout is built, not the order time, so a
            // reprint shows a new time.
            rowTemplate = BuildSingleCenter($"打印时间：{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")}", FontStyle.NomalFont);
            if (rowTemplate != null)
                this.RowTemplateDatas.Add(rowTemplate);

            // Only the order layout gets a trailing blank row and a divider carrying the end
            // marker text.
            if (Title == "外卖单")
            {
                rowTemplate = BuildEmpty1LineTemplate();
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);

                //结束
                rowTemplate = BuildLine(AlignStyle.Center, LineStyle.MiddleLine, "完");
                if (rowTemplate != null)
                    this.RowTemplateDatas.Add(rowTemplate);
            }

        }


        /// <summary>
        /// 收银款项名称列
        /// </summary>
        private RowTemplate BuildPayModeHeader(Tuple<string, string, string> tuple)
        {
            // Any exception while building the header is caught and turned into null. For example,
            // a null tuple fails at tuple.Item1, and the caller then skips the header row.
            try
            {

                // The widths are 45, 20 and 35 percent, which add up to 100. The first two columns
                // are left-aligned and the amount column is right-aligned.
                var lctList = new List<ColumnTemplate>();
                ColumnTemplate lct = new ColumnTemplate()
                {
                    AlignStyle = AlignStyle.Left,
                    Content = tuple.Item1,
                    Percent = percent.Item1
                };
                lctList.Add(lct);

                lct = new ColumnTemplate()
                {
                    AlignStyle = AlignStyle.Left,
                    Content = tuple.Item2,
                    Percent = percent.Item2
                };
                lctList.Add(lct);

                lct = new ColumnTemplate()
                {
                    AlignStyle = AlignStyle.Right,
                    Content = tuple.Item3,
                    Percent = percent.Item3
                };
                lctList.Add(lct);

                // The header row sets right alignment, the normal font and no line style on the
                // row itself. The column templates carry their own alignment.
                var rowTemplate = new RowTemplate()
                {
                    ControlType = ControlType.MuilColums,
                    AlignStyle = AlignStyle.Right,
                    FontStyle = FontStyle.NomalFont,
                    LineStyle = LineStyle.None,
                    Content = lctList
                };
                return rowTemplate;

            }
            catch (Exception)
            {
                return null;
            }
        }



        /// <summary>
        /// 收银款项列
        /// </summary>
        private RowTemplate BuildPayModeList(Tuple<string, string, string> tuple)
        {
            // This method matches the header's column layout but tolerates a null tuple, so the
            // exception path is reached only by failures inside the constructors.
            try
            {
                var lctList = new List<ColumnTemplate>();
                // A null tuple still yields a row, with no columns.
                if (tuple != null)
                {
                    ColumnTemplate lct = new ColumnTemplate()
                    {
                        AlignStyle = AlignStyle.Left,
                        Content = tuple.Item1,
                        Percent = percent.Item1
                    };
                    lctList.Add(lct);

                    lct = new ColumnTemplate()
                    {
                        AlignStyle = AlignStyle.Left,
                        Content = tuple.Item2,
                        Percent = percent.Item2
                    };
                    lctList.Add(lct);

                    lct = new ColumnTemplate()
                    {
                        AlignStyle = AlignStyle.Right,
                        Content = tuple.Item3,
                        Percent = percent.Item3
                    };
                    lctList.Add(lct);
                }

                // Unlike the header, this row leaves AlignStyle and FontStyle unset, so item rows
                // take whatever defaults RowTemplate has.
                var rowTemplate = new RowTemplate()
                {
                    ControlType = ControlType.MuilColums,
                    LineStyle = LineStyle.None,
                    Content = lctList
                };
                return rowTemplate;

            }
            catch (Exception)
            {
                // Returning null makes the goods loop skip just that item and keep printing the
                // rest.
                return null;
            }
        }







        /// <summary>
        /// 添加左右布局行
        /// </summary>
        private void AppendLeftRightRow(TicketKeyType itemKey, string title, Func<string> valueProvider = null)
        {

            // The value comes back as text. Decimal amounts are already fixed to two places, so
            // the right column always shows amounts like "12.00".
            var value = GetFormattedValue(itemKey, valueProvider);

            // Label and value each take half the width. The label gets a colon appended, so "配送费"
            // prints as "配送费:" with its value on the same line.
            var rowTemplate = base.BuildRowLeftRight(
                new ColumnTemplate { Percent = 50, Content = $"{title}:" },
                new ColumnTemplate { Percent = 50, Content = value }
            );
            // The row is appended right away, so the order of the calls to this method is the
            // printed order of the amount rows.
            this.RowTemplateDatas.Add(rowTemplate);

        }

        /// <summary>
        /// 获取格式化值
        /// </summary>
        private string GetFormattedValue(TicketKeyType itemKey, Func<string> valueProvider)
        {
            // A supplied provider wins over the stored value for the key.
            if (valueProvider != null) return valueProvider();

            // Find returns the first entry whose Key matches the enum name.
            var templateData = this.values.Find(o => o.Key == itemKey.ToString());
            // A null result from Find means the key was never set, and the method falls through to
            // the empty string below.
            if (templateData != null)
            {
                // Decimals get two fixed places (for example 3.5 prints as "3.50"). Other types
                // use their own ToString.
                return templateData.Value is decimal ? ((decimal)templateData.Value).ToString("0.00") : templateData.Value.ToString();
            }
            // A missing key prints an empty value next to the label.
            return "";
        }
    }
}
