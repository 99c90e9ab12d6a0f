/*
 * Builds the printable rows of a sales receipt, or the contents of label prints, from a print
 * template and order data. GetContent and GetLabelPrintContents each clear their output list and
 * run CreateModelTest, which branches on the template type. Type 1 appends receipt sections in a
 * fixed print order to the shared result list through the TicketBase row builders. Types 2, 3 and
 * 4 hand the template and label model to LabelPrintAssembly instead. Most receipt sections look up
 * their template entry through CreateTem and print only the parts the template has checked.
 */
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Printer.Core.Enums;
using Printer.Core.Models;
using Printer.Core.Models.PrintTemplate;
using Printer.Main.Extensions;
using Printer.Main.PrintTemplateBusiness;
using Printer.Main.Template.Models;
using Printer.Main.Template.Receipt.Template;
using Printer.Template.Business;
using Printer.Template.Enums;
using AlignStyle = Printer.Template.Enums.AlignStyle;
using LineStyle = Printer.Template.Enums.LineStyle;
using Printer.Template.Models;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Printer.Template.Receipt.Template
{
    /// <summary>
    /// One instance serves one template; the output lists are fields that are refilled on each
    /// call, so a list returned earlier changes when the content is built again.
    /// </summary>
    public class TemplatePrintContent
    {
        /// <summary>
        /// TemplateType picks the receipt or label path, and TemplateContent.Data holds the section
        /// entries that CreateTem searches.
        /// </summary>
        private PrintTemplateInfo _receiptTemplateInfos;
        /// <summary>
        /// Row builder shared by every receipt section; each Build call returns one row that is
        /// appended to result.
        /// </summary>
        TicketBase ticket = new TicketBase();
        /// <summary>
        /// The receipt sections read this order without null checks, so a type 1 template needs a
        /// non-null order.
        /// </summary>
        public OrderTemplate _orderTemplate;
        public LabelPrintModel _labelPrintModel;
        /// <summary>
        /// When true, the document title gets the reprint suffix.
        /// </summary>
        private bool IsAgainPrint = false;

        /// <summary>
        /// Receipt rows in print order; sections only append, so the order of the calls in
        /// CreateModelTest is the order on paper.
        /// </summary>
        List<RowTemplate> result = new List<RowTemplate>();

        /// <summary>
        /// Cleared by GetLabelPrintContents, but the label branch replaces it with the list built
        /// by LabelPrintAssembly.
        /// </summary>
        List<LabelPrintContent> labelPrintContents = new List<LabelPrintContent>();

        /// <summary>
        /// The order is only read on the receipt path and the label model only on the label path,
        /// so each caller passes the one its template type needs.
        /// </summary>
        public TemplatePrintContent(PrintTemplateInfo receiptTemplateInfos, OrderTemplate order = null, LabelPrintModel labelPrintModel = null, bool isAgainPrint = false)
        {
            _receiptTemplateInfos = receiptTemplateInfos;
            _orderTemplate = order;
            IsAgainPrint = isAgainPrint;
            _labelPrintModel = labelPrintModel;
            IsAgainPrint = isAgainPrint;
        }

        /// <summary>
        /// For a label template, nothing is added to result, so this returns an empty list.
        /// </summary>
        public List<RowTemplate> GetContent()
        {
            // Without this clear, a second call would print every receipt row twice, because the
            // sections only append.
            result.Clear();
            CreateModelTest();
            return result;
        }


        /// <summary>
        /// 获取多个打印内容
        /// </summary>
        /// <returns>标签打印内容-复数</returns>
        public List<LabelPrintContent> GetLabelPrintContents()
        {
            // For a type 1 template this stays empty, because the receipt branch never touches the
            // label list.
            labelPrintContents.Clear();
            CreateModelTest();
            return labelPrintContents;
        }

        /// <summary>
        /// Template types other than 1 to 4 produce no content at all.
        /// </summary>
        private void CreateModelTest()
        {
            if (_receiptTemplateInfos.TemplateType == 1) //销售
            {
                // Separators are added between groups by CreateLine, so moving a section also
                // means checking which separator sits around it.
                CreateTicketHeaderImage();//小票头图片
                CreateStore();  // 门店
                // The title text is the localized checkout-bill string; CreateDocumentType adds
                // the refund and reprint suffixes and takes its font from the template entry.
                CreateDocumentType(LocalizationHelper.GetStringByValue("结账单", "zh-CN"), IsAgainPrint, Printer.Template.Enums.FontStyle.HeightBold);
                CreateLine();
                CreateTicketHeaderInfo();// 小票头信息
                CreateLine();
                CreateProductList();
                CreateCheckoutInfo();
                CreateActualPrice();
                CreatePaymentMethod();
                CreateLine();
                CreateMemberInfo();
                CreateReceiptFooterInfo();
                CreateQrCode();
                CreateReceiptFooterImage();
                CreatePrintTime();
            }
            else if (_receiptTemplateInfos.TemplateType == 2 || _receiptTemplateInfos.TemplateType == 3 || _receiptTemplateInfos.TemplateType == 4)
            {
                LabelPrintAssembly printAssembly = new LabelPrintAssembly();
                // Replaces the field with a new list, so any list that an earlier call returned is
                // no longer the one being filled.
                labelPrintContents = printAssembly.BuildPrintContents(_receiptTemplateInfos, _labelPrintModel);
            }
        }

        private void CreateTicketHeaderImage()
        {
            // The image content is passed unchanged to BuildBitMap; an empty content skips the
            // image even when the entry is checked.
            var imgInfo = CreateTem(PrintKeyType.TicketHeaderImage);
            if (imgInfo != null && imgInfo.Checked && !string.IsNullOrEmpty(imgInfo.Content))
            {
                var row = ticket.BuildBitMap(imgInfo.Content);
                result.Add(row);
            }
        }

        private void CreateQrCode()
        {
            var receiptQrCode = CreateTem(PrintKeyType.ReceiptQrCode);
            // The QR code needs both a checked entry and a non-empty global shuffle code; without
            // the code, neither the separator nor the caption is printed.
            if (receiptQrCode != null && receiptQrCode.Checked && !string.IsNullOrEmpty(Global.ShuffleCode))
            {
                CreateLine();
                // The QR payload is the configured store URL with the shuffle code appended
                // directly, e.g. base "S" and code "C" give "SC".
                var row = ticket.BuildQrCode(ApplicationConfig.Store_Url + Global.ShuffleCode);
                result.Add(row);
                // The entry's own content becomes the caption line centred under the QR code.
                if (!string.IsNullOrEmpty(receiptQrCode.Content))
                {
                    var row2 = ticket.BuildSingleCenter(receiptQrCode.Content, Printer.Template.Enums.FontStyle.NomalFont);
                    result.Add(row2);
                }
            }
        }

        private void CreateReceiptFooterImage()
        {
            var receiptFooterImage = CreateTem(PrintKeyType.ReceiptFooterImage);
            if (receiptFooterImage != null && receiptFooterImage.Checked && !string.IsNullOrEmpty(receiptFooterImage.Content))
            {
                var row = ticket.BuildBitMap(receiptFooterImage.Content);
                result.Add(row);
            }
        }

        private void CreateStore()
        {
            var store = CreateTem(PrintKeyType.Store);
            if (store != null && store.Checked)
            {
                // The store name comes from the global user info, which must be a
                // LoginConfirmResultData or the cast throws InvalidCastException.
                var row = ticket.BuildSingleCenter(((LoginConfirmResultData)Global.UserInfo).user_info.storeName, store.FontStyle.FontSize.ToFontStyle());
                result.Add(row);
            }
        }

        private void CreateDocumentType(string content, bool isAgain, Printer.Template.Enums.FontStyle fontStyle)
        {
            var documentType = CreateTem(PrintKeyType.DocumentType);
            if (documentType != null && documentType.Checked)
            {
                // The suffix depends on RefundStatus: 1 adds the partial-refund text, 2 adds the
                // full-refund text, and any other value adds nothing.
                var title = "";
                if (_orderTemplate.RefundStatus == 1)//部分退款
                {
                    title = "(" + Strings.部分退款 + ")";
                }
                else if (_orderTemplate.RefundStatus == 2)//全额退款
                {
                    title = "(" + LocalizationHelper.GetStringByValue("全额退款", "zh-CN") + ")";
                }
                // The reprint suffix goes after the refund suffix, e.g. title T, status 2 and a
                // reprint give "T(full refund)(reprint)" in the current language.
                var againTitle = isAgain ? "(" + Strings.重打印 + ")" : "";
                var row = ticket.BuildSingleCenter(content + title + againTitle, documentType.FontStyle.FontSize.ToFontStyle());
                result.Add(row);
            }
        }

        private void CreateTicketHeaderInfo()
        {
            var ticketHeaderInfo = CreateTem(PrintKeyType.TicketHeaderInfo);
            if (ticketHeaderInfo != null && ticketHeaderInfo.Checked)
            {
                // Rows follow the block order in the template; unchecked blocks and keys other
                // than date, number and cashier are skipped.
                foreach (var block in ticketHeaderInfo.Blocks)
                {
                    if (!block.Checked)
                        continue;
                    if (block.Key.ToPrintKeyType() == PrintKeyType.OrderDate)
                    {
                        // Each header line is the block's display name, a full-width colon and the
                        // order value, printed left-aligned.
                        result.Add(ticket.BuildSingleLeft(block.Name + "：" + _orderTemplate.OrderTime,
                            ticketHeaderInfo.FontStyle.FontSize.ToFontStyle()));
                    }
                    else if (block.Key.ToPrintKeyType() == PrintKeyType.OrderNumber)
                    {
                        result.Add(ticket.BuildSingleLeft(block.Name + "：" + _orderTemplate.OrderNo, ticketHeaderInfo.FontStyle.FontSize.ToFontStyle()));
                    }
                    else if (block.Key.ToPrintKeyType() == PrintKeyType.Cashier)
                    {
                        result.Add(ticket.BuildSingleLeft(block.Name + "：" + _orderTemplate.CashierName,
                            ticketHeaderInfo.FontStyle.FontSize.ToFontStyle()));
                    }
                }
            }
        }

        private void CreateProductList()
        {
            var productList = CreateTem(PrintKeyType.ProductList);
            // With no entry or no blocks, the whole list is left out, including its header and
            // closing separator.
            if (productList?.Blocks == null)
            {
                return;
            }
            var fontStyle = productList.FontStyle.FontSize.ToFontStyle();
            // A missing detail list also skips the header, so the header never prints without
            // products.
            if(_orderTemplate.ProdDetailList == null)
            {
                return;
            }

            // Each header name comes from the first checked block with that key and is null when
            // no such block is checked.
            var productContentHeader = productList.Blocks.FirstOrDefault(b => b.Checked && b.Key.ToPrintKeyType() == PrintKeyType.ContentHeader)?.Name;
            var quantityHeader = productList.Blocks.FirstOrDefault(b => b.Checked && b.Key.ToPrintKeyType() == PrintKeyType.NumberHeader)?.Name;
            var priceHeader = productList.Blocks.FirstOrDefault(b => b.Checked && b.Key.ToPrintKeyType() == PrintKeyType.PriceHeader)?.Name;
            var numberHeaderDesc = Strings.Print_Receipt_Quanity;
            var showSaleQuantity = productList.Blocks.FirstOrDefault(b => b.Checked && b.Key.ToPrintKeyType() == PrintKeyType.ShowSaleQuantity)?.Name;
            // These flags decide the layout below; the header names above only supply the text.
            bool showSale = productList.Blocks.Any(b => b.Checked && b.Key.ToPrintKeyType() == PrintKeyType.NumberHeader);
            bool showSalePrice = productList.Blocks.Any(b => b.Checked && b.Key.ToPrintKeyType() == PrintKeyType.PriceHeader);
            // When this unit block is checked, each quantity is printed with its unit name
            // appended.
            bool isListHasUnit = productList.Blocks.Any(b => b.Checked && b.Key.ToPrintKeyType() == PrintKeyType.NumberHasUnitHeader);

            // Neither quantity nor price selected gives one three-column row per product.
            // Otherwise each product gets its name on a line of its own, followed by a row of
            // three columns, or of four when both are selected.
            var isFour = showSale || showSalePrice;
            if (!isFour)
            {
                var firstHeaderContent = productContentHeader;
                result.Add(ticket.BuildThreeModeList((firstHeaderContent, numberHeaderDesc, showSaleQuantity),
                    fontStyle));
            }
            else
            {
                if (showSale && showSalePrice)
                {
                    // A null header name becomes empty in concatenation, so a block with no name
                    // leaves text like "Name/".
                    var firstHeaderContent = productContentHeader + "/" + quantityHeader;
                    result.Add(ticket.BuildFourModeList((firstHeaderContent, priceHeader, numberHeaderDesc, showSaleQuantity),
                        fontStyle));
                }
                else
                {
                    var firstHeaderContent = showSale
                        ? productContentHeader + "/" + quantityHeader
                        : productContentHeader + "/" + priceHeader;
                    result.Add(ticket.BuildThreeModeList((firstHeaderContent, numberHeaderDesc, showSaleQuantity),
                        fontStyle));
                }
            }
            // The value rows must match the header layout chosen above, so both branches test the
            // same isFour and showSale flags.
            foreach (var product in _orderTemplate.ProdDetailList)
            {
                var ProductContent = product.ProductName;
                // Up to three decimals with trailing zeros dropped, e.g. 2.500 gives "2.5" and 3
                // gives "3".
                var quantity = product.SaleQuantity.ToDecimal().ToString("0.###");
                var showSaleNumber = product.ProdUnitAmt.ToDecimal().ToString("0.00");
                // Average price is subtotal over quantity, e.g. 10 over 4 gives "2.50"; a zero
                // quantity prints 0.00 rather than dividing by zero.
                var showSalePriceValue = (product.SaleQuantity.ToDecimal() == 0 ? 0m : product.ProdSubtotalAmt.ToDecimal() / product.SaleQuantity.ToDecimal()).ToString("0.00");
                var showTotal = product.ProdSubtotalAmt.ToDecimal().ToString("0.00");
                if (isListHasUnit)
                    quantity += product.UnitName;
                if (!isFour)
                {
                    var configContent3 = ticket.BuildThreeModeList((ProductContent, quantity, showTotal),
                        fontStyle);
                    result.Add(configContent3);
                }
                else
                {
                    result.Add(ticket.BuildSingleLeft(ProductContent, fontStyle));

                    // In the three-column case, the first column holds the unit amount when the
                    // quantity block is selected and the average price otherwise.
                    var firstBlockInfor = showSale ? showSaleNumber : showSalePriceValue;
                    if (showSale && showSalePrice)
                    {
                        result.Add(ticket.BuildFourModeList((showSaleNumber, showSalePriceValue, quantity, showTotal), fontStyle));
                    }
                    else
                    {
                        result.Add(ticket.BuildThreeModeList((firstBlockInfor, quantity, showTotal), fontStyle));
                    }
                }
            }
            // The closing separator is added here rather than in CreateModelTest, so it is skipped
            // together with the list when the list returns early.
            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        }

        private void CreateCheckoutInfo()
        {
            var checkoutInfo = CreateTem(PrintKeyType.CheckoutInfo);
            // Unlike the other sections, only the entry's blocks are checked here, not the entry's
            // own Checked flag.
            if (checkoutInfo == null)
            {
                return;
            }
            foreach (var block in checkoutInfo.Blocks)
            {
                if (!block.Checked)
                    continue;
                if (block.Key.ToPrintKeyType() == PrintKeyType.QuantityCount)
                {
                    result.Add(ticket.BuildTwoColumnData((block.Name + "：", _orderTemplate.ProdNum.ToString("0.00")), (1, 1),
                        checkoutInfo.FontStyle.FontSize.ToFontStyle()));
                }
                else if (block.Key.ToPrintKeyType() == PrintKeyType.OrderTotal)
                {
                    result.Add(ticket.BuildTwoColumnData((block.Name + "：", _orderTemplate.Amt.ToString("0.00")), (1, 1),
                        checkoutInfo.FontStyle.FontSize.ToFontStyle()));
                }
                else if (block.Key.ToPrintKeyType() == PrintKeyType.DiscountActivities && _orderTemplate.DiscAmt != 0)
                {
                    result.Add(ticket.BuildTwoColumnData((block.Name + "：", _orderTemplate.DiscAmt.ToString("0.00")), (1, 1),
                        checkoutInfo.FontStyle.FontSize.ToFontStyle()));
                }
            }
        }

        private void CreateActualPrice()
        {
            var actualPrice = CreateTem(PrintKeyType.ActualPrice);
            if (actualPrice != null && actualPrice.Checked)
            {
                // The label is the entry's own name rather than a block name, and the value is the
                // amount the order says was paid.
                result.Add(ticket.BuildTwoColumnData((actualPrice.Name + "：", _orderTemplate.PaidAmt.ToString("0.00")), (1, 1),
                    actualPrice.FontStyle.FontSize.ToFontStyle()));
            }
        }

        private void CreatePaymentMethod()
        {
            var paymentMethod = CreateTem(PrintKeyType.PaymentMethod);
            if (paymentMethod != null && paymentMethod.Checked)
            {
                // One row per payment flow, in list order.
                foreach (var pay in _orderTemplate.PayFlowList)
                {
                    // A cash payment with change prints the amount handed over and then an
                    // indented change line, e.g. 100.00 and 18.00. Other payments, and any flow
                    // without a PmSign, print only the amount paid.
                    if (pay.PmSign != null && pay.PmSign.PmsignToPaymentType() == PmSignType.Cash && pay.ChangeAmt > 0)
                    {
                        result.Add(ticket.BuildTwoColumnData(("--" + pay.PayName + "：", pay.PaymentAmt.ToString("0.00")), (1, 1),
                       paymentMethod.FontStyle.FontSize.ToFontStyle()));
                        result.Add(ticket.BuildTwoColumnData(("  " + Strings.找零金额 + "：", pay.ChangeAmt.ToString("0.00")), (1, 1),
                       paymentMethod.FontStyle.FontSize.ToFontStyle()));
                    }
                    else
                    {
                        result.Add(ticket.BuildTwoColumnData(("--" + pay.PayName + "：", pay.PaidAmt.ToString("0.00")), (1, 1),
                           paymentMethod.FontStyle.FontSize.ToFontStyle()));
                    }
                }
            }
        }

        private void CreateMemberInfo()
        {
            var memberInfo = CreateTem(PrintKeyType.MemberInfo);
            if (memberInfo != null && memberInfo.Checked)
            {
                // Member details print only for orders with a member number, and the separator
                // after them is added only in that case.
                if (!string.IsNullOrEmpty(_orderTemplate.MemberNo))
                {
                    foreach (var block in memberInfo.Blocks)
                    {
                        if (!block.Checked)
                            continue;
                        if (block.Key.ToPrintKeyType() == PrintKeyType.CustomerName)
                        {
                            // The name and phone number are masked by DesensitizationHelper before
                            // printing.
                            result.Add(ticket.BuildTwoColumnData((block.Name + "：", DesensitizationHelper.DesensitizeName(_orderTemplate.ConsumerName)), (1, 1),
                                memberInfo.FontStyle.FontSize.ToFontStyle()));
                        }
                        else if (block.Key.ToPrintKeyType() == PrintKeyType.CustomerPhoneNumber)
                        {
                            result.Add(ticket.BuildTwoColumnData((block.Name + "：", DesensitizationHelper.DesensitizePhone(_orderTemplate.ConsumerPhone)), (1, 1),
                                memberInfo.FontStyle.FontSize.ToFontStyle()));
                        }
                        else if (block.Key.ToPrintKeyType() == PrintKeyType.AvailablePoints && _orderTemplate.UesPoints > 0)
                        {
                            result.Add(ticket.BuildTwoColumnData((block.Name + "：", _orderTemplate.UesPoints.ToString()),
                                (1, 1),
                                memberInfo.FontStyle.FontSize.ToFontStyle()));
                        }
                        else if (block.Key.ToPrintKeyType() == PrintKeyType.MemberDiscountAmount && _orderTemplate.UesPoints > 0)
                        {
                            // Sums the discounts of detail entries whose activity type is "11";
                            // with no matching entries the sum is 0.
                            var res = _orderTemplate.DiscDetailList.Where(a => a.ActivityType == "11").Sum(a => a.DiscAmt);
                            result.Add(ticket.BuildTwoColumnData((block.Name + "：", res.ToString()),
                                (1, 1),
                                memberInfo.FontStyle.FontSize.ToFontStyle()));
                        }
                        else if (block.Key.ToPrintKeyType() == PrintKeyType.PointsEarned)
                        {
                            result.Add(
                                ticket.BuildTwoColumnData((block.Name + "：", _orderTemplate.GivePoints.ToString()), (1, 1),
                                    memberInfo.FontStyle.FontSize.ToFontStyle()));
                        }
                        else if (block.Key.ToPrintKeyType() == PrintKeyType.PointsBalance)
                        {
                            result.Add(
                                ticket.BuildTwoColumnData((block.Name + "：", _orderTemplate.MemberPoints.ToString()), (1, 1),
                                    memberInfo.FontStyle.FontSize.ToFontStyle()));
                        }
                        else if (block.Key.ToPrintKeyType() == PrintKeyType.AccountBalance)
                        {
                            result.Add(
                                ticket.BuildTwoColumnData((block.Name + "：", _orderTemplate.MemberBalance.ToString("0.00")), (1, 1),
                                    memberInfo.FontStyle.FontSize.ToFontStyle()));
                        }
                    }
                    CreateLine();
                }
            }
        }

        private void CreateReceiptFooterInfo()
        {
            var receiptFooterInfo = CreateTem(PrintKeyType.ReceiptFooterInfo);
            if (receiptFooterInfo != null && receiptFooterInfo.Checked)
            {
                // Footer rows follow block order and are centred. Only the barcode row ignores the
                // template font.
                foreach (var block in receiptFooterInfo.Blocks)
                {
                    if (!block.Checked)
                        continue;
                    if (block.Key.ToPrintKeyType() == PrintKeyType.ReceiptFooterAddress)
                    {
                        // The address comes from the global store address, not from the block
                        // content.
                        result.Add(ticket.BuildSingleCenter(Strings.Print_Receipt_Address + "：" + Global.StoreAddress,
                            receiptFooterInfo.FontStyle.FontSize.ToFontStyle()));
                    }
                    else if (block.Key.ToPrintKeyType() == PrintKeyType.ReceiptFooterPhoneNumber)
                    {
                        result.Add(ticket.BuildSingleCenter(Strings.Print_Receipt_PhoneNum + "：" + block.Content,
                            receiptFooterInfo.FontStyle.FontSize.ToFontStyle()));
                    }
                    else if (block.Key.ToPrintKeyType() == PrintKeyType.OrderNumberBarcode)
                    {
                        // The barcode encodes the order number.
                        result.Add(ticket.BuildBarcode(_orderTemplate.OrderNo));
                    }
                    else if (block.Key.ToPrintKeyType() == PrintKeyType.CustomFooter)
                    {
                        result.Add(ticket.BuildSingleCenter(block.Content, receiptFooterInfo.FontStyle.FontSize.ToFontStyle()));
                    }
                }
            }
        }
        private void CreatePrintTime()
        {
            // The time is taken from the local clock when the row is built, not when the order was
            // placed.
            var row = ticket.BuildSingleCenter(Strings.打印时间 + " ：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Printer.Template.Enums.FontStyle.NomalFont);
            result.Add(row);
        }

        private void CreateLine()
        {
            // Every separator on the receipt is this centred middle-line row with empty text.
            result.Add(ticket.BuildLine(AlignStyle.Center, LineStyle.MiddleLine, ""));
        }

        private TemplateData CreateTem(PrintKeyType keyType)
        {
            // Uses the last entry that matches, so when a template has duplicate entries for a
            // key, the later one wins; returns null when none match.
            return _receiptTemplateInfos.TemplateContent.Data
                .LastOrDefault(t => t.Key.ToPrintKeyType() == keyType);
        }

        /// <summary>
        /// Offsets a flow number by a start index and zero-pads it, e.g. value "5", start 100 and
        /// width 4 give 5 + 100 - 1 = 104 and then "0104".
        /// </summary>
        string BuildFlowNo(string value, int StartIndex,int FlowPlace)
        {
            var res = value;
            if (StartIndex > 1)
            {
                // A converted value below 1 is raised to 1 before the offset, so the first number
                // printed is never below the start index.
                var no = value.ToInt(0);
                if (no < 1)
                {
                    no = 1;
                }
                res = (no + StartIndex - 1).ToString();
            }
            if (FlowPlace > 1)
            {
                // PadLeft only widens the text; a number longer than FlowPlace is left as it is.
                res=res.PadLeft(FlowPlace,'0');
            }
            return res;
        }
    }
}
