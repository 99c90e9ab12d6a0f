/*
 * Defines the layout of the member recharge receipt as an ordered list of row templates built with
 * TicketBase helpers. The constructor sets the ticket kind and the title. BuildTemplateData then
 * fills RowTemplateDatas in this order: the title, a blank row, the transaction header fields, a
 * dashed separator, the member and amount fields, the print time and a closing blank row. Each
 * data row is keyed by the name of a TicketKeyType member, passed as a string through nameof, and
 * shown with its own label text.
 */
using Cashier.Common.Enums;
using Cashier.Common.Model;
using Cashier.Common.Print;
using System.Collections.Generic;

namespace Member.Main.Services
{
    /// <summary>
    /// 会员充值
    /// </summary>
    public class MemberPrintInTicket : TicketBase
    {
        /// <summary>
        /// base() runs before this body, so the TicketType and Title set here replace any values
        /// the base constructor assigns.
        /// </summary>
        public MemberPrintInTicket() : base()
        {
            TicketType = PrintTicketEnum.RechargeTicket;
            // The title is a fixed literal and is not looked up through LocalizationHelper, unlike
            // the prompts in the view models.
            Title = "会员充值单据";
        }
        /// <summary>
        /// Rebuilds the row list from scratch on every call, replacing any earlier rows. Rows print
        /// in the order they are added, so moving a block moves it on the receipt.
        /// </summary>
        public override void BuildTemplateData()
        {
            RowTemplateDatas = new List<RowTemplate>();
            RowTemplate rowTemplate = null;

            //标题
            rowTemplate = BuildTitleTemplate();
            // A builder can return null. That row is then left out instead of adding a null entry.
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);
            //空1
            rowTemplate = BuildEmpty1LineTemplate();
            // This blank row separates the title from the first data row.
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);
            //流水号
            rowTemplate = BuildSingleData(nameof(TicketKeyType.MemberTradeNo), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "流水号");
            // The label is the last argument and is independent of the key, so the CashierNo key
            // prints under the label 收银员.
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);
            //收银机号
            rowTemplate = BuildSingleData(nameof(TicketKeyType.CashierNo), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "收银员");
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);

            //交易时间
            rowTemplate = BuildSingleData(nameof(TicketKeyType.GenerateTime), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "交易时间");
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);

            //虚线
            rowTemplate = BuildLine(AlignStyle.Center, LineStyle.MiddleLine, "");
            // BuildLine gets empty text, so the row is only a centred MiddleLine rule between the
            // header fields and the member fields.
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);

            //会员姓名
            rowTemplate = BuildSingleData(nameof(TicketKeyType.MemberName), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "会员姓名");
            // Each data row uses left alignment, no line style and the normal font. Only the key
            // and the label change from row to row.
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);
            //会员手机号
            rowTemplate = BuildSingleData(nameof(TicketKeyType.MemberMobile), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "会员手机号");
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);

            // 会员卡号
            rowTemplate = BuildSingleData(nameof(TicketKeyType.MemberCardNo), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "会员卡号");
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);

            //支付方式中文_英文
            rowTemplate = BuildSingleData(nameof(TicketKeyType.PaymentName), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "支付方式");
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);

            // 原总余额
            rowTemplate = BuildSingleData(nameof(TicketKeyType.MemberBalAmt), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "原总余额");
            // Each of these five balance rows reads its own key. The template does no arithmetic,
            // so the current total is printed from MemberCurrBalAmt and is not summed from the
            // rows above it.
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);

            // 充值余额
            rowTemplate = BuildSingleData(nameof(TicketKeyType.MemberTopUpBalAmt), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "充值余额");
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);

            // 实付金额
            rowTemplate = BuildSingleData(nameof(TicketKeyType.MemberSaleBalAmt), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "实付金额");
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);

            // 赠送余额
            rowTemplate = BuildSingleData(nameof(TicketKeyType.MemberGiveBalAmt), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "赠送余额");
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);

            // 当前总余额
            rowTemplate = BuildSingleData(nameof(TicketKeyType.MemberCurrBalAmt), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "当前总余额");
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);

            // 赠送积分
            rowTemplate = BuildSingleData(nameof(TicketKeyType.MemberGivePoint), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "赠送积分");
            // The points rows follow the same pattern: the points given in this recharge, then the
            // current total from a separate key.
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);

            // 当前总积分
            rowTemplate = BuildSingleData(nameof(TicketKeyType.MemberCurrPoint), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "当前总积分");
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);

            // 打印时间
            rowTemplate = BuildSingleData(nameof(TicketKeyType.PrintTime), AlignStyle.Left, LineStyle.None, FontStyle.NomalFont, "打印时间");
            // PrintTime is its own key, separate from the GenerateTime row near the top, so the
            // two times can print different values.
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);

            // 空1
            rowTemplate = BuildEmpty1LineTemplate();
            // Ends the receipt with the same blank row that follows the title.
            if (rowTemplate != null)
                RowTemplateDatas.Add(rowTemplate);

        }
    }
}
