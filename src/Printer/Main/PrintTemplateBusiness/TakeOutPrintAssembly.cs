/*
 * Builds receipt row lists for self-run takeout: a refund-request notice and an order or refund
 * slip. Both methods clear and refill the inherited result list with rows from the inherited
 * ticket builder and return that same list, so the next call on the instance replaces its
 * contents. Labels are literal Chinese strings rather than LocalizationHelper lookups. Item
 * quantities keep up to three decimals, item amounts up to two, and order totals a fixed two.
 */
using System;
using System.Collections.Generic;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Util;
using Printer.Core.Models;
using Printer.Template.Enums;
using Printer.Template.Receipt.Template;
using Shared.Language.Helper;

namespace Printer.Main.PrintTemplateBusiness;

public class TakeOutPrintAssembly : AssemenlyBase
{
    /// <summary>
    /// Builds the refund-request notice, headed either as a new refund request or as a revoked one
    /// depending on IsRevoke, followed by store, order and customer details.
    /// </summary>
    public List<RowTemplate> GetRefundRequestTemplate(PrintRefundRequestInfo notice)
    {
        result.Clear();
        result.Add(ticket.BuildSingleCenter("流水号：" + notice.TakeNo + "自营外卖", ToFontStyle(2)));
        if (!notice.IsRevoke)
        {
            result.Add(ticket.BuildSingleCenter("申请退款", ToFontStyle(2)));
        }
        else
        {
            result.Add(ticket.BuildSingleCenter("退款申请已撤销", ToFontStyle(2)));
        }

        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        result.Add(ticket.BuildSingleCenter(((LoginConfirmResultData)Global.UserInfo)?.user_info?.storeName));
        result.Add(ticket.BuildSingleLeft("外卖单号：" + notice.OrderNo));
        result.Add(ticket.BuildSingleLeft("顾客：" + notice.RecipientName));
        result.Add(ticket.BuildSingleLeft("顾客电话：" + notice.RecipientPhone));
        if (!string.IsNullOrEmpty(notice.Reason))
        {
            result.Add(ticket.BuildSingleLeft("理由：" + notice.Reason));
        }

        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        result.Add(ticket.BuildSingleCenter("打印时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
        return result;
    }

    /// <summary>
    /// Builds the takeout order slip, or the refund slip when OrderType is 2; isRecover puts a
    /// reprint marker line above the title.
    /// </summary>
    public List<RowTemplate> GetOrderTemplate(PrintOrderDetail orderDetail, bool isRecover)
    {
        result.Clear();
        if (isRecover)
        {
            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, "补打"));
        }
        // OrderType 2 selects the refund title; any other value gets the takeout title.
        if (orderDetail.OrderType == 2)
        {
            result.Add(ticket.BuildSingleCenter("退款单", ToFontStyle(2)));
        }
        else
        {
            result.Add(ticket.BuildSingleCenter("外卖单", ToFontStyle(2)));
        }

        // This store-name line casts and dereferences UserInfo without null checks, so it needs a
        // logged-in user whose user_info is set, or it throws.
        result.Add(ticket.BuildSingleCenter(((LoginConfirmResultData)Global.UserInfo).user_info.storeName));
        result.Add(ticket.BuildSingleCenter(orderDetail.TakeNo + orderDetail.OrderChannelName, ToFontStyle(2)));
        DateTime dateTime =
            ToDateTime(orderDetail.EstimateArrivalTime);
        // FoodType 4 prints self-pickup with the take number. Otherwise ReservationType 2 prints a
        // reservation tag with month, day and time, and anything else prints only the expected
        // hour and minute. Both of those end with the delivery suffix, e.g. 18:30 becomes
        // 期望18:30送达.
        string arrivalText = ((orderDetail.FoodType == 4)
            ? ("到店自提" + orderDetail.TakeNo)
            : (((orderDetail.ReservationType == 2) ? ("[预订单]" + dateTime.ToString("MM月dd日 HH:mm")) : ("期望" + dateTime.ToString("HH:mm"))) + "送达"));
        result.Add(ticket.BuildSingleCenter(arrivalText, ToFontStyle(2)));
        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        result.Add(ticket.BuildSingleLeft("下单时间：" + orderDetail.OrderTime));
        // Refund slips show the refund order number and never the memo; other slips show OrderNo
        // and the memo only when it is non-empty.
        if (orderDetail.OrderType == 2)
        {
            result.Add(ticket.BuildSingleLeft("外卖单号：" + orderDetail.RefundOrderNo));
        }
        else
        {
            result.Add(ticket.BuildSingleLeft("外卖单号：" + orderDetail.OrderNo));
            if (!string.IsNullOrEmpty(orderDetail.Memo))
            {
                result.Add(ticket.BuildSingleLeft("备注：" + orderDetail.Memo));
            }
        }
        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        result.Add(ticket.BuildThreeModeList(("商品名称", "数量", "金额")));
        // The item list tests OrderType == 1 while the title tested == 2, so a value other than 1
        // or 2 gets the takeout title with refund lines and the refund-amount footer.
        if (orderDetail.OrderType == 1)
        {
            foreach (PrintProdDetail item in orderDetail.ProdDetailList)
            {
                result.Add(ticket.BuildThreeModeList((item.ProductName, item.SaleQuantity.ToString("0.###"), item.ProdPaidAmt.ToString("0.##"))));
            }
        }
        else
        {
            foreach (PrintProdDetail refundItem in orderDetail.RefundProdDetailList)
            {
                result.Add(ticket.BuildThreeModeList((refundItem.ProductName, refundItem.SaleQuantity.ToString("0.###"), refundItem.ProdPaidAmt.ToString("0.##"))));
            }
        }
        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        // The delivery fee row appears on every slip with a fixed two decimals, so 5 prints as
        // 5.00.
        result.Add(ticket.BuildTwoColumnData(("配送费：", orderDetail.DeliveryPaidAmt.ToString("0.00")), (1, 1)));
        if (orderDetail.OrderType == 1)
        {
            result.Add(ticket.BuildSingleLeft("共" + orderDetail.ProdNum + "件商品"));
            result.Add(ticket.BuildTwoColumnData(("原价金额：", orderDetail.Amt.ToString("0.00")), (1, 1)));
            // The discount row is shown only for a positive DiscAmt, so zero or negative discounts
            // are left out.
            if (orderDetail.DiscAmt > 0.0)
            {
                result.Add(ticket.BuildTwoColumnData(("优惠金额：", orderDetail.DiscAmt.ToString("0.00")), (1, 1)));
            }
            result.Add(ticket.BuildTwoColumnData(("实付金额：", orderDetail.PaidAmt.ToString("0.00")), (1, 1)));
            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
            // Member name, points and balance print only when MemberNo is non-empty; points and
            // balance use default ToString formatting.
            if (!string.IsNullOrEmpty(orderDetail.MemberNo))
            {
                result.Add(ticket.BuildTwoColumnData(("会员信息", orderDetail.ConsumerName), (1, 1)));
                result.Add(ticket.BuildTwoColumnData(("剩余积分", orderDetail.MemberPoints.ToString()), (1, 1)));
                result.Add(ticket.BuildTwoColumnData(("会员余额", orderDetail.MemberBalance.ToString()), (1, 1)));
                result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
            }
            if (!string.IsNullOrEmpty(orderDetail.RecipientName))
            {
                result.Add(ticket.BuildSingleLeft(orderDetail.RecipientName.ToString()));
            }
            // The phone row is always printed for OrderType 1, while the name and address rows
            // depend on non-empty values.
            result.Add(ticket.BuildSingleLeft("手机号码：" + orderDetail.RecipientPhone.ToString()));
            if (!string.IsNullOrEmpty(orderDetail.RecipientAddress))
            {
                result.Add(ticket.BuildSingleLeft("地址：" + orderDetail.RecipientAddress.ToString()));
            }
        }
        else
        {
            result.Add(ticket.BuildTwoColumnData(("退款金额：", orderDetail.PaidAmt.ToString("0.00")), (1, 1)));
        }
        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        result.Add(ticket.BuildSingleCenter("打印时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
        return result;
    }
}
