/*
 * Builds the shift-handover reconciliation slip as an ordered list of printable rows, from a
 * PrintShiftModel plus the logged-in user held in Global.UserInfo. Rows are appended top to bottom
 * through the inherited ticket row builders into the inherited result list: header and terminal
 * details, a transaction summary, per-payment detail, then optional recharge, product and category
 * sections, the cash list, the remark and the print time. Optional sections and lines appear only
 * when their data is present or non-zero, so the slip's length varies with the shift.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cashier.Common.Global;
using Printer.Core.Models;
using Printer.Template.Enums;
using Printer.Template.Receipt.Template;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Shared.Util.Helper;
namespace Printer.Main.PrintTemplateBusiness
{
    public class ShiftPrintAssembly: AssemenlyBase
    {
        /// <summary>
        /// Returns the inherited result list itself, not a copy, so a later call on the same
        /// instance clears and refills the list a caller may still hold; isRecover only adds the
        /// reprint suffix to the title.
        /// </summary>
        public List<RowTemplate> GetShiftTemplate(PrintShiftModel shiftModel, bool isRecover = false)
        {
            // Clearing first stops rows from an earlier slip built on this instance from leaking
            // into this one.
            result.Clear();
            if (isRecover)
            {
                result.Add(ticket.BuildSingleCenter(LocalizationHelper.GetStringByValue("交班对账单") + "(" + Strings.RePrint + ")", ToFontStyle(FontSizeStyle.Large2)));
            }
            else
            {
                result.Add(ticket.BuildSingleCenter(LocalizationHelper.GetStringByValue("交班对账单"), ToFontStyle(FontSizeStyle.Large2)));
            }
            result.Add(ticket.BuildEmpty1LineTemplate());
            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
            result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("收银终端") + "：" + shiftModel.PosNo, FontStyle.NomalFont));
            // The cashier shown comes from the current session user, not from shiftModel, so a
            // reprint shows whoever is logged in at print time.
            result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("收银员") +"："+"["+ Global.UserInfo.userId+ "]" + Global.UserInfo.accountName, FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("交班日期") + "：" + shiftModel.ShiftDate, FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("首笔") + "：" + shiftModel.FirstOrderTime, FontStyle.NomalFont));
            result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("末笔") + "：" + shiftModel.LastOrderTime, FontStyle.NomalFont));
            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
            result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("交易汇总") + "：", FontStyle.NomalFont));
            // The total transaction count adds sales and refunds, for example 40 sales and 2
            // refunds print 42, while the next line shows the 40 sales alone.
            result.Add(ticket.BuildTwoColumnData(((LocalizationHelper.GetStringByValue("交易笔数") + "：", (shiftModel.Quantity + shiftModel.BackQuantity).ToString())), null, FontStyle.NomalFont));
            result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("收款笔数") + "：", (shiftModel.Quantity).ToString()), null, FontStyle.NomalFont));
            // Refund count and amount are printed only when at least one refund exists; amounts
            // use two decimals, so 5 prints as 5.00.
            if (shiftModel.BackQuantity > 0)
            {
                result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("退款笔数") + "：", (shiftModel.BackQuantity).ToString()), null, FontStyle.NomalFont));
                result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("退款金额") + "：", (shiftModel.BackAmount).ToString("0.00")), null, FontStyle.NomalFont));
            }
            if (shiftModel.DiscTotalAmt > 0)
            {
                result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("优惠金额") + "：", (shiftModel.DiscTotalAmt).ToString("0.00")), null, FontStyle.NomalFont));
            }
            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
            result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("交易明细"),FontStyle.NomalFont));
            result.Add(ticket.BuildThreeModeList((LocalizationHelper.GetStringByValue("收款方式"), LocalizationHelper.GetStringByValue("笔数"), LocalizationHelper.GetStringByValue("金额")), FontStyle.NomalFont));
            // Each payment-way tuple fills the three columns in order, name then count then
            // amount, and is printed as given without reformatting.
            foreach (var payway in shiftModel.PayWays)
            {
                result.Add(ticket.BuildThreeModeList((payway.Item1, payway.Item2, payway.Item3), FontStyle.NomalFont));
            }
            // The recharge block, including its separator and heading, is skipped entirely when
            // the list is null or empty.
            if (shiftModel.RechageList != null && shiftModel.RechageList.Count>0)
            {
                result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
                result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("充值明细"), FontStyle.NomalFont));
                result.Add(ticket.BuildThreeModeList((LocalizationHelper.GetStringByValue("充值交易"), LocalizationHelper.GetStringByValue("笔数"), LocalizationHelper.GetStringByValue("金额")), FontStyle.NomalFont));
                foreach (var payway in shiftModel.RechageList)
                {
                    result.Add(ticket.BuildThreeModeList((payway.Item1, payway.Item2, payway.Item3), FontStyle.NomalFont));
                }
            }
            // This counter marks the position in the product loop and is reset for the category
            // loop below.
            var total = 0;
            if (shiftModel.ProductList.IsNotNullAndEmpty())
            {
                result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
                result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("商品对账"), FontStyle.NomalFont));
                result.Add(ticket.BuildThreeModeList((LocalizationHelper.GetStringByValue("商品名称"), LocalizationHelper.GetStringByValue("销售数量"), LocalizationHelper.GetStringByValue("金额")), FontStyle.NomalFont));
                var length = shiftModel.ProductList.Count;
                foreach (var product in shiftModel.ProductList)
                {
                    total++;
                    // When the counter reaches the list count, a separator goes above the final
                    // entry, setting the last row apart; with 3 products the line appears between
                    // rows 2 and 3, and with a single product it appears right below the column
                    // headings.
                    if (length == total)
                    {
                        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
                    }
                    result.Add(ticket.BuildThreeModeList((product.Item1, product.Item2, product.Item3), FontStyle.NomalFont));
                }
            }
            // Order and payment discount lines print whenever their value is non-zero, negatives
            // included, and appear even when there is no product section.
            if (shiftModel.DiscOrderAmt != 0)
            {
                result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("订单优惠"), shiftModel.DiscOrderAmt.ToString("0.00")),null, FontStyle.NomalFont));
            }
            if (shiftModel.DiscPayAmt != 0)
            {
                result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("支付优惠"), shiftModel.DiscPayAmt.ToString("0.00")),null, FontStyle.NomalFont));
            }
            if (shiftModel.DiscOrderAmt != 0 || shiftModel.DiscPayAmt != 0)
            {
               
                // The received amount is taken from the third field of the last payment-way entry,
                // parsed as a decimal and shown with two decimals, so "12.5" prints as 12.50; with
                // no payment ways it prints 0.00.
                result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("实收金额"), (shiftModel.PayWays.IsNullOrEmpty() ? "0.00":((shiftModel.PayWays.Last().Item3).ToDecimal()).ToString("0.00"))), null, FontStyle.NomalFont));

            }
            if (shiftModel.CategoryList.IsNotNullAndEmpty())
            {
                result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
                result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("分类对账"), FontStyle.NomalFont));
                result.Add(ticket.BuildThreeModeList((LocalizationHelper.GetStringByValue("分类名称"), LocalizationHelper.GetStringByValue("销售数量"), LocalizationHelper.GetStringByValue("金额")), FontStyle.NomalFont));
                // Resetting the counter is required so that the separator logic counts categories
                // from one instead of continuing from the product count.
                total = 0;
                var length = shiftModel.CategoryList.Count;
                foreach (var product in shiftModel.CategoryList)
                {
                    total++;
                    if (length == total)
                    {
                        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
                    }
                    result.Add(ticket.BuildThreeModeList((product.Item1, product.Item2, product.Item3), FontStyle.NomalFont));
                }
                // Inside the category block the same discount and received-amount lines are
                // printed again, so with both lists present and a non-zero discount they appear
                // twice on the slip.
                if (shiftModel.DiscOrderAmt != 0)
                {
                    result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("订单优惠"), shiftModel.DiscOrderAmt.ToString("0.00")), null, FontStyle.NomalFont));
                }
                if (shiftModel.DiscPayAmt != 0)
                {
                    result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("支付优惠"), shiftModel.DiscPayAmt.ToString("0.00")), null, FontStyle.NomalFont));
                }
                if (shiftModel.DiscOrderAmt != 0 || shiftModel.DiscPayAmt != 0)
                {
                    result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("实收金额"),
                        (shiftModel.PayWays.IsNullOrEmpty()
                            ? "0.00"
                            : ((shiftModel.PayWays.Last().Item3).ToDecimal()).ToString("0.00"))), null,
                        FontStyle.NomalFont));

                }
            }
            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
            // An ActualAmount of -1 leaves the heading bare; any other value is appended right
            // after the heading text using default number formatting.
            result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("现金收支明细")+(shiftModel.ActualAmount == -1?"":shiftModel.ActualAmount.ToString()), FontStyle.NomalFont));
            foreach (var payway in shiftModel.CashList)
            {
                // Cash entries use the three-column layout with an empty middle column, so the
                // description and amount line up with the other tables.
                result.Add(ticket.BuildThreeModeList((payway.Item1, "", payway.Item2), FontStyle.NomalFont));
            }
            // The remark is joined straight onto its label with no separator, and a null remark
            // prints as the label alone.
            result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("交班备注") + shiftModel.ShiftRemak, FontStyle.NomalFont));
            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
            // The print time is the local clock at build time, so a reprint shows when it was
            // reprinted, not when the shift was closed.
            result.Add(ticket.BuildSingleCenter(LocalizationHelper.GetStringByValue("打印时间") + "：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), FontStyle.NomalFont));
            return result;

        }
    }
}
