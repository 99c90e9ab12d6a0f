/*
 * Assembles receipt rows for a checkout or refund slip from a PrintOrderDetail, adding each row to
 * the inherited result list through the inherited ticket builder. GetTemplate is the full receipt.
 * It clears result, then adds the store name, the title, the order header, the item table, the
 * totals and the payments, plus a member block and memo for sales, and ends with the print time.
 * GetOrderTemplate is a shorter header-only path. It stores the order in a field that the private
 * Create* helpers read, so the field must be set before they run. Both methods return the result
 * list itself, not a copy.
 */
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Order.Main.Enums;
using Printer.Core.Enums;
using Printer.Core.Models;
using Printer.Main.Template.Models;
using Printer.Template.Enums;
using Printer.Template.Receipt.Template;
using Shared.Language.Helper;
using Shared.Language.Strings;

namespace Printer.Main.PrintTemplateBusiness
{
    public class PrintAssembly : AssemenlyBase
    {
        /// <summary>
        /// Assigned only by GetOrderTemplate and read by the Create* helpers; GetTemplate works
        /// from its own parameter and leaves this field unchanged.
        /// </summary>
        PrintOrderDetail order;

        /// <summary>
        /// Unlike GetTemplate, this does not clear result, so these header rows are appended after
        /// whatever rows earlier calls left in the list.
        /// </summary>
        public List<RowTemplate> GetOrderTemplate(PrintOrderDetail orderDetail)
        {
            order = orderDetail;
            // Chosen from OrderStatus: a Refunded order gets the Print_Receipt_Refund string, and
            // every other status gets Print_Receipt_Settle.
            string title;
            if (order.OrderStatus != (int)OrderStatus.Refunded)
            {
                title = LocalizationHelper.GetString("Print_Receipt_Settle");
            }
            else
            {
                title = LocalizationHelper.GetString("Print_Receipt_Refund");
            }

            // The call order here is the print order: store, title, separator, order number,
            // cashier, time, separator.
            CreateStore();
            CreateOrderTitle();
            CreateLine();
            CreateOrderNo();
            CreateCashierName();
            CreateOrderTime();
            CreateLine();
            return result;
        }
        private void CreateLine()
        {
            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
        }
        /// <summary>
        /// Only Key is set, so Required and FontStyle keep whatever TemplateData gives them on
        /// construction; the returned object is never null.
        /// </summary>
        private TemplateData CreateTem(PrintKeyType keyType)
        {
            TemplateData tem = new TemplateData
            {
                Key = keyType.ToString()
            };
            return tem;
        }
        private void CreateStore()
        {
            TemplateData tem = CreateTem(PrintKeyType.StoreName);
            RowTemplate rowTemplate = new RowTemplate();
            // The row is added only when Required is true, with its size taken from the template's
            // FontSize through ToFontStyle.
            if (tem != null && tem.Required)
            {
                // Requires Global.UserInfo to be a LoginConfirmResultData with user_info set; any
                // other type fails the cast, and null fails on the member access.
                rowTemplate = ticket.BuildSingleCenter(((LoginConfirmResultData)Global.UserInfo).user_info.storeName, ToFontStyle(tem.FontStyle.FontSize));
                result.Add(rowTemplate);
            }
        }
        private void CreateOrderNo()
        {
            TemplateData tem = CreateTem(PrintKeyType.OrderNo);
            RowTemplate rowTemplate = new RowTemplate();
            if (tem != null && tem.Required)
            {
                rowTemplate = ticket.BuildSingleLeft("单号:" + order.OrderNo, ToFontStyle(tem.FontStyle.FontSize));
                result.Add(rowTemplate);
            }
        }
        private void CreateOrderTime()
        {
            TemplateData tem = CreateTem(PrintKeyType.OrderTime);
            RowTemplate rowTemplate = new RowTemplate();
            if (tem != null && tem.Required)
            {
                rowTemplate = ticket.BuildSingleLeft("销售时间:" + order.OrderTime, ToFontStyle(tem.FontStyle.FontSize));
                result.Add(rowTemplate);
            }
        }

        private void CreateOrderTitle()
        {
            // A fixed literal title in W_H_Bold that is added on every call, with no template
            // lookup or Required check.
            RowTemplate rowTemplate = ticket.BuildSingleCenter("结账单", Printer.Template.Enums.FontStyle.W_H_Bold);
            result.Add(rowTemplate);
        }

        private void CreateCashierName()
        {
            TemplateData tem = CreateTem(PrintKeyType.CashierName);
            RowTemplate rowTemplate = new RowTemplate();
            if (tem != null && tem.Required)
            {
                rowTemplate = ticket.BuildSingleLeft("收银员" + order.CashierName, ToFontStyle(tem.FontStyle.FontSize));
                result.Add(rowTemplate);
            }
        }

        /// <summary>
        /// Rebuilds result from empty on every call; when isReconver is true, the first row is a
        /// separator line carrying the Strings.RePrint label.
        /// </summary>
        public List<RowTemplate> GetTemplate(PrintOrderDetail orderDetail, bool isReconver = false)
        {
            result.Clear();
            if (isReconver)
            {
                result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, Strings.RePrint));
            }
            // The store name is always printed at ToFontStyle(2), regardless of any template
            // settings.
            result.Add(ticket.BuildSingleCenter(((LoginConfirmResultData)Global.UserInfo).user_info.storeName, ToFontStyle(2)));

            //是否是结算单
            if (orderDetail.OrderType == (int)OrderType.Refund)
            {
                // The title here depends on OrderType, whereas GetOrderTemplate chooses by
                // OrderStatus.
                result.Add(ticket.BuildSingleCenter(Strings.Print_Receipt_Refund, ToFontStyle(2)));
            }
            else
            {
                result.Add(ticket.BuildSingleCenter(Strings.Print_Receipt_Settle, ToFontStyle(2)));
            }

            //单据编号
            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
            result.Add(ticket.BuildSingleLeft(Strings.Print_Receipt_OrderNo + orderDetail.OrderNo));
            result.Add(ticket.BuildSingleLeft(Strings.Print_Receipt_CashierPoint + orderDetail.CashierName));
            result.Add(ticket.BuildSingleLeft(Strings.Print_PayTicket_SalesTime + orderDetail.OrderTime));

            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
            // The column headers come from Strings.Common_ShortProductName and from two Chinese
            // literals passed with the zh-CN culture to GetStringByValue.
            result.Add(ticket.BuildThreeModeList((Strings.Common_ShortProductName, LocalizationHelper.GetStringByValue("数量", "zh-CN"), LocalizationHelper.GetStringByValue("小计", "zh-CN"))));
            //产品列表
            if (orderDetail.OrderType == (int)OrderType.Refund)
            {
                foreach (var item in orderDetail.RefundProdDetailList)
                {
                    // "0.###" keeps up to three decimals and drops trailing zeros, so a quantity
                    // of 2 prints "2" and 1.25 prints "1.25"; "0.##" keeps up to two decimals for
                    // the amount.
                    result.Add(ticket.BuildThreeModeList((item.ProductName, item.SaleQuantity.ToString("0.###"), item.ProdPaidAmt.ToString("0.##"))));
                }
            }
            else
            {
                foreach (var item in orderDetail.ProdDetailList)
                {
                    result.Add(ticket.BuildThreeModeList((item.ProductName, item.SaleQuantity.ToString("0.###"), item.ProdPaidAmt.ToString("0.##"))));
                }
            }
            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
            // Math.Abs makes the item count print without a sign, so a ProdNum of -3 shows as 3.
            result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("共", "zh-CN") + Math.Abs(orderDetail.ProdNum) + LocalizationHelper.GetStringByValue("件商品", "zh-CN")));
            result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("原价金额：", "zh-CN"), orderDetail.Amt.ToString("0.00")), (1, 1)));
            // The discount row appears only when DiscAmt is above zero; a zero or negative
            // discount is left off the slip.
            if (orderDetail.DiscAmt > 0)
                result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("优惠金额：", "zh-CN"), orderDetail.DiscAmt.ToString("0.00")), (1, 1)));
            result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("实付金额：", "zh-CN"), orderDetail.PaidAmt.ToString("0.00")), (1, 1)));

            // Only Sale orders get the member block and the memo; every other OrderType, Refund
            // included, takes the else branch with RefundPayFlowList.
            if (orderDetail.OrderType == (int)OrderType.Sale)
            {
                result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
                result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("付款方式", "zh-CN")));
                //支付方式
                foreach (var item in orderDetail.PayFlowList)
                {
                    result.Add(ticket.BuildTwoColumnData((item.PayName, item.PaidAmt.ToString("0.00")), (1, 1)));
                }
                // The member block is added only when MemberNo is non-empty; name and phone go
                // through DesensitizeName and DesensitizePhone before printing.
                if (!string.IsNullOrEmpty(orderDetail.MemberNo))
                {
                    result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
                    result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("会员信息", "zh-CN")));
                    result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("会员名称", "zh-CN"), orderDetail.ConsumerName.DesensitizeName()), (1, 1)));
                    result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("手机号", "zh-CN"), orderDetail.ConsumerPhone.DesensitizePhone()), (1, 1)));
                    if (orderDetail.UesPoints > 0)
                    {
                        result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("核销积分", "zh-CN"), orderDetail.UesPoints.ToString()), (1, 1)));
                        // Sums DiscAmt over discount entries whose ActivityType equals "11"; two
                        // such entries of 2 and 3 print 5, using default ToString with no fixed
                        // format.
                        var ues = orderDetail.DiscDetailList.Where(a => a.ActivityType == "11").Sum(a => a.DiscAmt);
                        result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("抵扣金额", "zh-CN"), ues.ToString()), (1, 1)));
                    }
                    result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("赠送积分", "zh-CN"), orderDetail.GivePoints.ToString()), (1, 1)));
                    result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("剩余积分", "zh-CN"), orderDetail.MemberPoints.ToString()), (1, 1)));
                    result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("剩余余额", "zh-CN"), orderDetail.MemberBalance.ToString()), (1, 1)));
                }
                // The memo line is printed only for Sale orders, and only when Memo is non-empty.
                if (!string.IsNullOrEmpty(orderDetail.Memo))
                {
                    result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("订单备注：", "zh-CN") + orderDetail.Memo));
                }
            }
            else
            {
                result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
                result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("付款方式", "zh-CN")));
                // Refund payment flows are listed for any OrderType other than Sale.
                foreach (var item in orderDetail.RefundPayFlowList)
                {
                    result.Add(ticket.BuildTwoColumnData((item.PayName, item.PaidAmt.ToString("0.00")), (1, 1)));
                }
            }
            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
            // Stamped from the local clock when the rows are built, not when they are printed, for
            // example "打印时间:2020-01-31 09:05:07" in 24-hour format.
            result.Add(ticket.BuildSingleCenter(LocalizationHelper.GetStringByValue("打印时间", "zh-CN") + ":" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            return result;
        }
    }
}
