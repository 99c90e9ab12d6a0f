/*
 * Builds receipt row lists for four stock documents: inbound, outbound, stocktake and waste slips.
 * Each method clears the inherited result list and appends rows from the inherited ticket builder
 * in a fixed order: title, store name, header fields, item table, totals and print time. It then
 * returns that same list, so a caller must use or copy it before calling another method on the
 * same instance. Labels go through LocalizationHelper. When the model's HidPurchasePrice flag is
 * set, every money cell prints as "**" instead of the amount.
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

public class StockPrintAssembly : AssemenlyBase
{
    /// <summary>
    /// Produces the inbound stock slip. The reason row and the related-document row appear only
    /// when their source strings are non-empty, while the supplier row always appears.
    /// </summary>
    public List<RowTemplate> GetInStockTemplate(StockPrint stock)
    {
        // The list is inherited and reused, so clearing it first drops rows left by an earlier
        // call; a list returned earlier is this same object and is emptied as well.
        result.Clear();
        result.Add(ticket.BuildSingleCenter(LocalizationHelper.GetStringByValue("入库单"), ToFontStyle(2)));
        // The cast needs Global.UserInfo to be null or a LoginConfirmResultData, or it throws; the
        // null-conditional chain then yields a null store name instead of throwing when user_info
        // is missing.
        result.Add(ticket.BuildSingleCenter(((LoginConfirmResultData)Global.UserInfo)?.user_info?.storeName));
        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("入库单号") + "：" + stock.ReceiptNo));
        result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("入库时间") + "：" + stock.CreateTime));
        // BusinessTypeConvert is itself used as the localization key, so the type text is
        // translated like the fixed labels.
        result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("入库类型") + "：" + LocalizationHelper.GetStringByValue(stock.BusinessTypeConvert)));
        // A null or empty remark drops the reason row entirely rather than printing an empty
        // label.
        if (!string.IsNullOrEmpty(stock.Remark))
        {
            result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("原因") + "：" + stock.Remark));
        }

        result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("供应商") + "：" + stock.SupplierName));
        // TypeName is prepended to the translated number label to title the BusinessNo row; with
        // no TypeName the row is dropped even if BusinessNo has a value.
        if (!string.IsNullOrEmpty(stock.TypeName))
        {
            result.Add(ticket.BuildSingleLeft(stock.TypeName + LocalizationHelper.GetStringByValue("单号") + "：" + stock.BusinessNo));
        }

        result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("操作人") + "：" + stock.CreateUser));
        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        // Only zh_CN and zh_HK keep the purchase-price subtotal header; every other language code
        // gets the shorter subtotal label.
        LanguageCode language = LocalizeUtil.GetLanguageCode();
        string moneyTex = LocalizationHelper.GetStringByValue("进货价小计");
        if (language != LanguageCode.zh_CN && language != LanguageCode.zh_HK)
        {
            moneyTex = LocalizationHelper.GetStringByValue("小计");
        }

        result.Add(ticket.BuildThreeModeList(
            (LocalizationHelper.GetStringByValue("商品名称"), LocalizationHelper.GetStringByValue("数量"), moneyTex)));
        // One three-column row per receipt line; ReceiptList must not be null, since foreach over
        // null throws.
        foreach (PrintInvReceiptDetailInfo item in stock.ReceiptList)
        {
            // With HidPurchasePrice set the money cell is "**"; otherwise "0.##" trims trailing
            // zeros, so 12.50 prints as 12.5 and 12.00 as 12.
            result.Add(ticket.BuildThreeModeList((item.ProductName, item.ActualInvNum,
                stock.HidPurchasePrice ? "**" : item.ProductTotalPrice.ToString("0.##"))));
        }

        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        // Summary rows pair a label with the category count, the quantity total and the overall
        // price, the last masked like the item cells.
        result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("入库种类") + "：", stock.ProductCategoryNum)));
        result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("入库数量") + "：", stock.Total)));
        result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("合计") + "：",
            stock.HidPurchasePrice ? "**" : stock.TotalPrice.ToDecimal().ToString("0.##"))));
        // The print time is the local clock when the rows are built, not the document's
        // CreateTime.
        result.Add(ticket.BuildSingleCenter(
            LocalizationHelper.GetStringByValue("打印时间") + "：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
        return result;
    }

    /// <summary>
    /// Produces the outbound slip with the inbound layout minus the supplier row; its amount header
    /// is the purchase-price subtotal label in every language.
    /// </summary>
    public List<RowTemplate> GetOutStockTemplate(StockPrint stock)
    {
        result.Clear();
        result.Add(ticket.BuildSingleCenter(LocalizationHelper.GetStringByValue("出库单"), ToFontStyle(2)));
        result.Add(ticket.BuildSingleCenter(((LoginConfirmResultData)Global.UserInfo)?.user_info?.storeName));
        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("出库单号") + "：" + stock.ReceiptNo));
        result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("出库时间") + "：" + stock.CreateTime));
        result.Add(ticket.BuildSingleLeft(
            LocalizationHelper.GetStringByValue("出库类型") + "：" + LocalizationHelper.GetString(stock.BusinessTypeConvert)));
        // Reason and related-document rows follow the same non-empty rules as on the inbound slip.
        if (!string.IsNullOrEmpty(stock.Remark))
        {
            result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("原因") + "：" + stock.Remark));
        }

        if (!string.IsNullOrEmpty(stock.TypeName))
        {
            result.Add(ticket.BuildSingleLeft(stock.TypeName + LocalizationHelper.GetStringByValue("单号") + "：" + stock.BusinessNo));
        }

        result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("操作人") + "：" + stock.CreateUser));
        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        result.Add(ticket.BuildThreeModeList(
            (LocalizationHelper.GetStringByValue("商品名称"), LocalizationHelper.GetStringByValue("数量"), LocalizationHelper.GetStringByValue("进货价小计"))));
        foreach (PrintInvReceiptDetailInfo item in stock.ReceiptList)
        {
            result.Add(ticket.BuildThreeModeList((item.ProductName, item.ActualInvNum,
                stock.HidPurchasePrice ? "**" : item.ProductTotalPrice.ToString("0.##"))));
        }

        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("出库种类") + "：", stock.ProductCategoryNum)));
        result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("出库数量") + "：", stock.Total)));
        result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("合计") + "：",
            stock.HidPurchasePrice ? "**" : stock.TotalPrice.ToDecimal().ToString("0.##"))));
        result.Add(ticket.BuildSingleCenter(
            LocalizationHelper.GetStringByValue("打印时间") + "：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
        return result;
    }

    /// <summary>
    /// Produces the stocktake slip, listing each item's gain-or-loss count and amount; unlike the
    /// stock slips, no separator precedes the column header.
    /// </summary>
    public List<RowTemplate> GetCheckTemplate(PrintCheckDeatilModel check)
    {
        result.Clear();
        result.Add(ticket.BuildSingleCenter(LocalizationHelper.GetStringByValue("盘点单"), ToFontStyle(2)));
        result.Add(ticket.BuildSingleCenter(((LoginConfirmResultData)Global.UserInfo)?.user_info?.storeName));
        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("盘点单号") + "：" + check.CheckNo));
        result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("盘点时间") + "：" + check.OperateTime));
        result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("盘点类型") + "：" + LocalizationHelper.GetStringByValue(check.CheckTypeConvert)));
        if (!string.IsNullOrEmpty(check.Reason))
        {
            result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("原因") + "：" + check.Reason));
        }

        result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("操作人") + "：" + check.CreateUser));
        result.Add(ticket.BuildThreeModeList(
            (LocalizationHelper.GetStringByValue("商品名称"), LocalizationHelper.GetStringByValue("盈亏数"), LocalizationHelper.GetStringByValue("盈亏额"))));
        foreach (PrintCheckItem item in check.CheckList)
        {
            // Counts keep up to three decimals and amounts up to two, so a count of -2.500 prints
            // as -2.5 and an amount of 3.10 as 3.1; amounts become "**" when HidPurchasePrice is
            // set.
            result.Add(ticket.BuildThreeModeList((item.ProductName, item.CheckUpNum.ToDecimal().ToString("0.###"),
                check.HidPurchasePrice ? "**" : item.CheckUpAmount.ToDecimal().ToString("0.##"))));
        }

        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        // Totals use the same three- and two-decimal formats as the item rows, and an extra
        // separator goes before the print time.
        result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("总盈亏数") + "：", check.Total.ToDecimal().ToString("0.###"))));
        result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("总盈亏额") + "：",
            check.HidPurchasePrice ? "**" : check.TotalPrice.ToDecimal().ToString("0.##"))));
        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        result.Add(ticket.BuildSingleCenter(
            LocalizationHelper.GetStringByValue("打印时间") + "：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
        return result;
    }

    /// <summary>
    /// Produces the waste slip with the stocktake layout, but with quantity and purchase-price
    /// subtotal columns.
    /// </summary>
    public List<RowTemplate> GetWasteTemplate(PrintWasteDetailModel check)
    {
        result.Clear();
        result.Add(ticket.BuildSingleCenter(LocalizationHelper.GetStringByValue("废弃损耗单"), ToFontStyle(2)));
        result.Add(ticket.BuildSingleCenter(((LoginConfirmResultData)Global.UserInfo)?.user_info?.storeName));
        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("废弃单号") + "：" + check.WasteNo));
        result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("废弃时间") + "：" + check.WasteTime));
        result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("废弃类型") + "：" + LocalizationHelper.GetStringByValue(check.WasteTypeConvert)));
        if (!string.IsNullOrEmpty(check.WasteReason))
        {
            result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("原因") + "：" + check.WasteReason));
        }

        result.Add(ticket.BuildSingleLeft(LocalizationHelper.GetStringByValue("操作人") + "：" + check.CreateUser));
        result.Add(ticket.BuildThreeModeList(
            (LocalizationHelper.GetStringByValue("商品名称"), LocalizationHelper.GetStringByValue("数量"), LocalizationHelper.GetStringByValue("进货价小计"))));
        foreach (WasteDetailInfoItem item in check.WasteList)
        {
            // WasteQuantity is handed to the row builder as is, while the line price is trimmed
            // with "0.##" or masked as "**".
            result.Add(ticket.BuildThreeModeList((item.ProductName, item.WasteQuantity,
                check.HidPurchasePrice ? "**" : item.WasteTotalPrice.ToString("0.##"))));
        }

        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("废弃种类") + "：", check.WasteSpecies)));
        // The total quantity uses "0.###", so 4.000 prints as 4 and 1.250 as 1.25.
        result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("废弃数量") + "：", check.Total.ToString("0.###"))));
        result.Add(ticket.BuildTwoColumnData((LocalizationHelper.GetStringByValue("合计") + "：",
            check.HidPurchasePrice ? "**" : check.TotalPrice.ToString("0.##"))));
        result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        result.Add(ticket.BuildSingleCenter(
            LocalizationHelper.GetStringByValue("打印时间") + "：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
        return result;
    }
}
