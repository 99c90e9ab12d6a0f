/*
 * Builds the printable row layout for an after-sales refund ticket. BuildTemplateData runs the
 * base build, swaps in a new RowTemplateDatas list, then appends rows in print order: an optional
 * reprint marker, the order code, the title, an optional note for a revoked request, the order
 * heading, the takeout number, the customer name and phone, an optional reason, a separator, a
 * blank line and the print time. Each row comes from a base-class builder and is added only when
 * that builder returns non-null. IsRecover and Title are both read during the build, so they must
 * be set before BuildTemplateData is called.
 */
using Cashier.Common.Enums;
using Cashier.Common.Print;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Order.Main.OrderPrint
{
    public class AfterSalesTaskOrderPrintInTicket : TicketBase
    {
        /// <summary>
        /// Backing field for IsRecover; the setter returns early on an unchanged value, so a change
        /// notification fires only when the flag actually flips.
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
        public AfterSalesTaskOrderPrintInTicket()
        {
            TicketType = PrintTicketEnum.售后任务;
            // Default title; callers may replace it before building, and BuildTemplateData
            // compares Title against an exact string to decide whether to add an optional row.
            Title = "申请退款";
        }
        private Tuple<int, int, int, int> percent = Tuple.Create(45, 35, 20, 35);
        public override void BuildTemplateData()
        {
            base.BuildTemplateData();
            // The list is recreated on every build, so calling BuildTemplateData twice does not
            // duplicate rows, and anything the base call left in RowTemplateDatas is replaced.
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
                // The list is empty at this point, so inserting at index 0 makes the reprint
                // marker the first printed row.
                RowTemplateDatas.Insert(0, rowTemplate7);
            }

            RowTemplate rowTemplate;
            //本店商品  订单id
            rowTemplate = BuildSingleData(TicketKeyType.longCode.ToString(), AlignStyle.Center, LineStyle.None, FontStyle.W_H_Bold);
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            //订单标题
            rowTemplate = BuildTitleTemplate();
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            // Exact string match: with the constructor's default title this note is never printed,
            // and it appears only when the caller has set Title to exactly this text.
            if (this.Title == "退款申请已撤销")
            {
                rowTemplate = BuildSingleCenter("若还未出餐履行请继续履约，订单已履约请忽略");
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

            //打印标题
            rowTemplate = BuildSingleData(TicketKeyType.ticketHeading.ToString(), AlignStyle.Center, LineStyle.None, FontStyle.NomalFont);
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            //外卖单号
            rowTemplate = BuildSingleData(TicketKeyType.tratSno.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "外卖单号");
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            rowTemplate = BuildSingleData(TicketKeyType.customer.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "顾客");
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            rowTemplate = BuildSingleData(TicketKeyType.customerPhone.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "顾客电话");
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            // The null-conditional chain turns a missing key or a null value into null, so the
            // reason row is printed only when a non-empty reason exists.
            var reason = values.FirstOrDefault(o => o.Key == TicketKeyType.reason.ToString())?.Value?.ToString();
            if (!string.IsNullOrEmpty(reason))
            {
                rowTemplate = BuildSingleData(TicketKeyType.reason.ToString(), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "理由");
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

            rowTemplate = BuildEmpty1LineTemplate();
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }

            //打印时间
            rowTemplate = BuildSingleCenter("打印时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            if (rowTemplate != null)
            {
                this.RowTemplateDatas.Add(rowTemplate);
            }
        }
    }
}
