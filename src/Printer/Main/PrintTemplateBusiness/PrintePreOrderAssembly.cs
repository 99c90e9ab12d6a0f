/*
 * Assembles the rows for a pre-checkout slip titled "预结单" from a PrintOrderDetail into the
 * inherited result list. GetTemplate clears result and lays out the slip from top to bottom: store
 * name, title, time/order/cashier lines, and a four-column item table in which each product's name
 * takes its own row. After the table come the totals and each payment, a member block when a
 * member number is present, the store address and phone from Global, and a scan-to-pay prompt with
 * an optional QR code. It ends with the print time. GetOrderTemplate and the private Create*
 * helpers build a header from the order field instead of a parameter.
 */
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Printer.Core.Enums;
using Printer.Core.Models;
using Printer.Main.Template.Models;
using Printer.Template.Enums;
using Printer.Template.Receipt.Template;
using Shared.Language.Helper;
using Shared.Language.Strings;

namespace Printer.Main.PrintTemplateBusiness
{
    public class PrintePreOrderAssembly : AssemenlyBase
    {
        /// <summary>
        /// Read by GetOrderTemplate and the Create* helpers; GetTemplate does not use it.
        /// </summary>
        PrintOrderDetail order;
        /// <summary>
        /// Reads order.OrderStatus first, so order must already hold a PrintOrderDetail; rows are
        /// appended without clearing result.
        /// </summary>
        public List<RowTemplate> GetOrderTemplate()
        {
            string title;
            if (order.OrderStatus != (int)OrderStatus.Refunded)
            {
                title = LocalizationHelper.GetString("Print_Receipt_Settle");
            }
            else
            {
                title = LocalizationHelper.GetString("Print_Receipt_Refund");
            }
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
        /// Only Key is set, so Required and FontStyle keep TemplateData's construction values; the
        /// result is never null.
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
            if (tem != null && tem.Required)
            {
                // Requires Global.UserInfo to be a LoginConfirmResultData with user_info set, or
                // the cast or member access throws.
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
            // The fixed title in W_H_Bold is added on every call, with no Required check.
            RowTemplate rowTemplate = ticket.BuildSingleCenter("结账单", FontStyle.W_H_Bold);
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
        /// Starts from an empty result each time; isReconver puts a separator labelled
        /// Strings.RePrint at the very top.
        /// </summary>
        public List<RowTemplate> GetTemplate(PrintOrderDetail orderDetail, bool isReconver = false)
        {
            result.Clear();
            if (isReconver)
            {
                result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, Strings.RePrint));
            }
            result.Add(ticket.BuildSingleCenter(((LoginConfirmResultData)Global.UserInfo).user_info.storeName, ToFontStyle(2)));
            // The title is always the pre-checkout literal; no branch here depends on the order's
            // type or status.
            result.Add(ticket.BuildSingleCenter("预结单", ToFontStyle(2)));
            //单据编号
            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
            result.Add(ticket.BuildSingleLeft("结账时间：" + orderDetail.OrderTime));
            result.Add(ticket.BuildSingleLeft("订单号：" + orderDetail.OrderNo));
            result.Add(ticket.BuildSingleLeft("收银员：" + orderDetail.CashierName));
            CreateLine();
            var headerTitle = ("商品名称/原价", "售价", "数量", "小计");
            result.Add(ticket.BuildFourModeList(headerTitle));
            foreach (var item in orderDetail.ProdDetailList)
            {
                // Each product takes two rows: its name alone, then the four values aligned under
                // the header, so original price sits under the name/original-price column.
                result.Add(ticket.BuildSingleLeft(item.ProductName));
                // Quantity gets UnitName appended with no space, so 2 with unit "kg" prints "2kg";
                // "0.###" drops trailing zeros, as in 1.50 becoming "1.5".
                result.Add(ticket.BuildFourModeList((item.ProdUnitAmt.ToString("0.###"), item.ProdPrice.ToString("0.###"), item.SaleQuantity.ToString("0.###") + item.UnitName, item.prodSalesAmt.ToString("0.##"))));
            }
            CreateLine();
            // The totals use default ToString with no format string, so their digits follow the
            // value's own type and the current culture.
            result.Add(ticket.BuildTwoColumnData(("商品总数：", orderDetail.ProdNum.ToString()), (1, 1)));
            result.Add(ticket.BuildTwoColumnData(("原价金额：", orderDetail.Amt.ToString()), (1, 1)));
            // The discount row is always printed here, even when DiscAmt is zero.
            result.Add(ticket.BuildTwoColumnData(("优惠金额：", orderDetail.DiscAmt.ToString()), (1, 1)));
            result.Add(ticket.BuildTwoColumnData(("应收金额：", orderDetail.PaidAmt.ToString()), (1, 1)));
            // Each payment prints as "--" + PayName + "：" against its amount, listed under the
            // receivable total.
            foreach (var item in orderDetail.PayFlowList)
            {
                result.Add(ticket.BuildTwoColumnData(("--" + item.PayName + "：", item.PaidAmt.ToString()), (1, 1)));
            }
            CreateLine();
            // When MemberNo is non-empty, this block follows the CreateLine separator just above
            // and draws one more separator line of its own.
            if (!string.IsNullOrEmpty(orderDetail.MemberNo))
            {
                result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
                result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("会员信息", "zh-CN")));
                result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("会员名称", "zh-CN"), orderDetail.ConsumerName.DesensitizeName()), (1, 1)));
                result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("手机号", "zh-CN"), orderDetail.ConsumerPhone.DesensitizePhone()), (1, 1)));
                if (orderDetail.UesPoints > 0)
                {
                    result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("核销积分", "zh-CN"), orderDetail.UesPoints.ToString()), (1, 1)));
                    // Adds DiscAmt over discount entries whose ActivityType equals "11"; entries
                    // of 2 and 3 give 5.
                    var ues = orderDetail.DiscDetailList.Where(a => a.ActivityType == "11").Sum(a => a.DiscAmt);
                    result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("抵扣金额", "zh-CN"), ues.ToString()), (1, 1)));
                }
                result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("赠送积分", "zh-CN"), orderDetail.GivePoints.ToString()), (1, 1)));
                result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("剩余积分", "zh-CN"), orderDetail.MemberPoints.ToString()), (1, 1)));
                result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("剩余余额", "zh-CN"), orderDetail.MemberBalance.ToString()), (1, 1)));
            }
            // The address and phone lines are printed only when the matching Global value is
            // non-empty.
            if (!string.IsNullOrEmpty(Global.StoreAddress))
            {
                result.Add(ticket.BuildSingleCenter("地址：" + Global.StoreAddress));
            }
            if (!string.IsNullOrEmpty(Global.StoreMobile))
            {
                result.Add(ticket.BuildSingleCenter("电话：" + Global.StoreMobile));
            }
            result.Add(ticket.BuildSingleCenter("微信/支付宝扫码付款", ToFontStyle(1)));
            // The scan prompt above is always printed, but the QR code appears only when
            // SharePayCodeUrl is non-empty.
            if (!string.IsNullOrEmpty(orderDetail.SharePayCodeUrl))
            {
                result.Add(ticket.BuildQrCode(orderDetail.SharePayCodeUrl));
            }
            result.Add(ticket.BuildSingleCenter("多谢惠顾，欢迎下次光临！", ToFontStyle(1)));
            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine));
            // Uses the local clock at build time in yyyy-MM-dd HH:mm:ss, so a reprint shows a new
            // time.
            result.Add(ticket.BuildSingleCenter(LocalizationHelper.GetStringByValue("打印时间", "zh-CN") + ":" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
            return result;
        }
    }
}
