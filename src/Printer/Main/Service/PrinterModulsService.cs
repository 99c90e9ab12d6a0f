/*
 * Acts as the printing front end for the cashier. Receipts, stock slips, shift and member slips
 * are each built by a matching assembly class and handed to the visual printer service. Labels are
 * built from the template marked as in use in the local database, and scale-barcode text for them
 * is generated from the rules held by the barcode scale manager. Template storage and
 * synchronization calls are passed on to the template service. Cash-drawer requests go either to
 * the electronic scale or to a printer, depending on a global setting.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using HardwareDevice.BarcodeScale;
using HardwareDevice.Common.Enums;
using HardwareDevice.EleScale;
using HardwareDevice.Helper;
using Mapster;
using Printer.Core.Enums;
using Printer.Core.Interface;
using Printer.Core.Models;
using Printer.Core.Models.PrintTemplate;
using Printer.Main.Models.Printer;
using Printer.Main.Template.Models;
using Printer.Main.PrintTemplateBusiness;
using Printer.Main.Template.Receipt.Template;
using Printer.Service.Abstract;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;

using System.Windows;
using System.Linq;
using System.Threading.Tasks;
using QRCoder;

namespace Printer.Main.Service
{
    /// <summary>
    /// Holds no state of its own beyond the two injected services, so every public method either
    /// delegates or builds print content and sends it to the visual service within one call.
    /// </summary>
    public class PrinterModulsService : AbstractService, IPrinterModulsService
    {
        /// <summary>
        /// Set once in the constructor; all physical printing, printer listing and cash-drawer
        /// printer selection go through this instance.
        /// </summary>
        private readonly PrinterVisualService _printerVisualService;
        /// <summary>
        /// Set once in the constructor; used for template storage, lookup of the in-use template by
        /// type, and synchronization.
        /// </summary>
        private readonly TemplateService _templateService;


        public PrinterModulsService(PrinterVisualService printerVisualService, TemplateService templateService)
        {
            this._printerVisualService = printerVisualService;
            this._templateService = templateService;

        }

        /// <summary>
        /// 清空本地数据库
        /// </summary>
        public bool ClearPrintTemplateByDB() {
          return _templateService.ClearPrintTemplateByDB();
        }

        /// <summary>
        ///  获取本地数据库打印模板 根据类型
        /// </summary>
        public string QueryPrintTemplateContentByIsUsing(int type)
        {
           // The null-conditional yields null when no in-use template of this type is stored, so
           // callers must handle a null content string.
           return _templateService.QueryPrintTemplateByIsUsing(type)?.Content;
        }
        /// <summary>
        /// 判断是否有正在使用的打印模板
        /// </summary>
        public bool IsExitIsUsingPrintTemplate(int type)
        {
            return _templateService.QueryPrintTemplateByIsUsing(type) == null ? false : true;
        }
        /// <summary>
        /// 监听打印机的变化情况
        /// </summary>
        public void PrinterChanged(Action<int, int> action)
        {
            _printerVisualService.PrinterChanged(action);
        }
        public bool InitPrint()
        {
            return _printerVisualService.InitPrinters();
        }

        /// <summary>
        /// Maps the label type 0, 1 or 2 to stored template type 2, 3 or 4; any other value keeps
        /// the default of 2. For example, type 1 queries template type 3. The result is true if
        /// either a stored in-use template exists or the label assembly has a built-in template
        /// whose LabelType equals the original, unmapped type.
        /// </summary>
        public bool ExistsIsUsingrintTemplate(int type)
        {
            int templateType = 2;
            switch (type)
            {
                case 0: templateType = 2; break;
                case 1: templateType = 3; break;
                case 2: templateType = 4; break;
            }
            if (_templateService.QueryPrintTemplateByIsUsing(templateType) == null
                && new LabelPrintAssembly().GetAllLabelTemplates().FirstOrDefault(t => t.LabelType == type) == null)
            {
                return false;
            }
            return true;
        }
        public void PrintOrder(PrintOrderDetail detail, bool isRecover = false)
        {
            PrintAssembly orderPrint = new PrintAssembly();
            var template = orderPrint.GetTemplate(detail, isRecover);
            _printerVisualService.Print(template);
        }

        public void PrintePreOrder(PrintOrderDetail detail, bool isRecover = false)
        {
            PrintePreOrderAssembly orderPrint = new PrintePreOrderAssembly();
            var template = orderPrint.GetTemplate(detail, isRecover);
            _printerVisualService.Print(template);
        }

        /// <summary>
        /// Builds each product's label once and adds that same content PrintCount times, so a count
        /// of zero or less prints nothing for that product. For type 2 the product's PBarCode is
        /// overwritten in the caller's list before the label is built.
        /// </summary>
        public void OldPrintLabel(List<LabelPrintModel> items, int type)
        {
            LabelPrintAssembly labelPrint = new LabelPrintAssembly();
            List<List<LabelPrintContent>> templates = new List<List<LabelPrintContent>>();
            foreach (var product in items)
            {
                if (type == 2)
                {
                    product.PBarCode = this.BuildFullBarcode(product);
                }
                var label = labelPrint.GetProductLabel(product, type);

                for (var i = 0; i < product.PrintCount; i++)
                {
                    templates.Add(label);
                }
            }

            _printerVisualService.Print(templates, true, false);
        }
        /// <summary>
        /// Unlike ExistsIsUsingrintTemplate, this passes type directly to the template lookup with
        /// no mapping. When IsCheckPrePackLabel is set, each product's PBarCode is replaced with a
        /// generated scale barcode.
        /// </summary>
        public void PrintLabel(List<LabelPrintModel> items, int type, bool IsCheckPrePackLabel = false, bool oldPrint = false)//预包装康宝
        {
            if (oldPrint)
            {
                OldPrintLabel(items, type);
                return;
            }
            LabelPrintAssembly labelPrint = new LabelPrintAssembly();
            List<List<LabelPrintContent>> templates = new List<List<LabelPrintContent>>();
            foreach (var product in items)
            {
                if (IsCheckPrePackLabel) //只有预包装&康宝秤
                {
                    product.PBarCode = this.BuildFullBarcode(product);
                }


                // The in-use template is queried again for every product. If it is missing, the
                // method returns before anything is sent to the printer, so labels already
                // collected for earlier products are dropped as well.
                Models.DB.PrintTemplate printTemplate = _templateService.QueryPrintTemplateByIsUsing(type);
                if (printTemplate == null)
                {
                    return;
                }
                int dotWidth = 0, dotHeight = 0;
                // TemplateSize is expected in the form width*height. For example, "40*30" gives
                // dotWidth 40 and dotHeight 30. Any other number of parts leaves both at 0.
                string[] sizeArray = printTemplate.TemplateSize.Split('*');
                if (sizeArray.Length == 2)
                {
                    dotWidth = sizeArray[0].ToInt();
                    dotHeight = sizeArray[1].ToInt();
                }
                // TemplateSize is filled from PaperType, and the size string parsed above goes
                // only into the dot fields. IsUsing is true only for print status 1, IsSystem only
                // for default type 2, and Content is deserialized from JSON into the template
                // layout.
                var printTemplateInfo = new Printer.Template.Models.PrintTemplateInfo
                {
                    Id = printTemplate.Id,
                    TemplateName = printTemplate.TemplateName,
                    TemplateType = printTemplate.TemplateType,
                    TemplateSize = printTemplate.PaperType,
                    DotWidth = dotWidth,
                    DotHeight = dotHeight,
                    IsUsing = printTemplate.TemplatePrintStatus == 1 ? true : false,
                    IsCreate = false,
                    IsSystem = printTemplate.DefaultType == 2 ? true : false,
                    TemplateContent = JsonConvert.DeserializeObject<PrintTemplateContent>(printTemplate.Content)
                };

                var label = labelPrint.BuildPrintContents(printTemplateInfo, product);
                for (var i = 0; i < product.PrintCount; i++)
                {
                    templates.Add(label);
                }
            }

            _printerVisualService.Print(templates, false, false);
        }

        /// <summary>
        /// Returns an empty string when the product has no scale code or the rule's barcode type is
        /// not one of the four handled cases. Otherwise the result is ProductSign, then the
        /// zero-padded product code, then the type-specific digits, then a literal "0". For
        /// example, sign "2", code "123" and ProductCodeLength 5 give the prefix "200123".
        /// </summary>
        private string BuildFullBarcode(LabelPrintModel products)
        {

            if (string.IsNullOrEmpty(products.ScaleBarCode)) return "";

            var customBarcodeRule = BarcodeScaleManager.Instance.ScaleRules;
            var pCode = products.ScaleBarCode.PadLeft(customBarcodeRule.ProductCodeLength, '0');
            var barCode = BarcodeScaleManager.Instance.ScaleRules.ProductSign + pCode;

            string priceCode = string.Empty;
            string totalCode = string.Empty;
            string weightCode = string.Empty;
            string moneyCode = string.Empty;


            decimal price;
            // PriceType 1 encodes Amount and every other value encodes Price. Formatting with
            // "0.##" and parsing back rounds the value to at most two decimals.
            if (customBarcodeRule.PriceType == 1)
            {
                price = products.Amount.ToString("0.##").ToDecimal(decimal.Zero, System.Globalization.NumberStyles.Currency);
            }
            else
            {
                price = products.Price.ToString("0.##").ToDecimal(decimal.Zero, System.Globalization.NumberStyles.Currency);
            }

            switch (customBarcodeRule.BarCodeTypeNew)
            {
                case BarCodeType.EAN13_PRICE:
                    // Digits come from removing the decimal point from the rounded value's text,
                    // so the digit count follows the scale that ToRound returns before padding to
                    // PriceLength.
                    priceCode = ScaleDecimalUtils.ToRound(price, 2).ToString().Replace(".", "").PadLeft(customBarcodeRule.PriceLength, '0');
                    break;
                case BarCodeType.EAN13_WEIGHT:
                    // The weight text is scaled by the unit's ratio to "kg", then converted to a
                    // string and parsed back before being encoded with three decimals into
                    // WeighLength digits.
                    weightCode = (products.WeightText.ToDecimal(decimal.Zero, System.Globalization.NumberStyles.Currency) * products.Unit.GetRatio("kg")).ToString();
                    priceCode = BuildAccuracyString(weightCode.ToDecimal(decimal.Zero, System.Globalization.NumberStyles.Currency), 3, BarCodeType.EAN13_WEIGHT, customBarcodeRule.WeighLength);
                    break;
                case BarCodeType.EAN18_WEIGHT_PRICE:
                    weightCode = (products.WeightText.ToDecimal(decimal.Zero, System.Globalization.NumberStyles.Currency) * products.Unit.GetRatio("kg")).ToString();
                    totalCode = BuildAccuracyString(weightCode.ToDecimal(decimal.Zero, System.Globalization.NumberStyles.Currency), 3, BarCodeType.EAN18_WEIGHT_PRICE, customBarcodeRule.WeighLength);
                    // Only PriceType 2 converts the price to a per-kilogram price with the
                    // product's unit before rounding. Weight digits come first and money digits
                    // second.
                    if (customBarcodeRule.PriceType == 2)
                    {
                        moneyCode = ScaleDecimalUtils.ToRound(price.ToKgPrice(products.Unit), 2).ToString().Replace(".", "").PadLeft(customBarcodeRule.PriceLength, '0');
                    }
                    else
                    {
                        moneyCode = ScaleDecimalUtils.ToRound(price, 2).ToString().Replace(".", "").PadLeft(customBarcodeRule.PriceLength, '0');
                    }

                    priceCode = totalCode + moneyCode;
                    break;
                // Money digits come first and weight digits follow. Both pieces go through
                // BuildAccuracyString with the EAN18_WEIGHT_PRICE type, and here the price gets no
                // per-kilogram conversion for any PriceType.
                case BarCodeType.EAN18_PRICE_WEIGHT:
                    weightCode = (products.WeightText.ToDecimal(decimal.Zero, System.Globalization.NumberStyles.Currency) * products.Unit.GetRatio("kg")).ToString();
                    totalCode = BuildAccuracyString(weightCode.ToDecimal(decimal.Zero, System.Globalization.NumberStyles.Currency), 3, BarCodeType.EAN18_WEIGHT_PRICE, customBarcodeRule.WeighLength);
                    moneyCode = BuildAccuracyString(price, 2, BarCodeType.EAN18_WEIGHT_PRICE, customBarcodeRule.PriceLength);

                    priceCode = moneyCode + totalCode;
                    break;
                default:
                    return string.Empty;
            }

            return barCode + priceCode + "0";
        }
        /// <summary>
        /// 生成电子秤条码字符串
        /// </summary>
        private string BuildAccuracyString(decimal value, int accuracy, BarCodeType barCodeType, int totalLength = 5)
        {
            // The first check counts the digits left after trimming zeros from both ends and
            // removing the point. For example, 1.235 gives "1235", four digits, which passes a
            // limit of 5. Leading and trailing zeros are not counted here; the second check below
            // catches them.
            if (value.ToString().Trim('0').Replace(".", "").Length > totalLength)
            {
                throw new Exception($"金额或重量超出条码范围，最多允许{totalLength}位数字");
            }

            // Scales the rounded value to a whole number. For example, 1.235 with accuracy 3
            // becomes 1235, which is padded to "01235" for length 5.
            int intValue = (int)((Math.Round(value, accuracy)) * (decimal)(Math.Pow(10, accuracy)));

            // For EAN13_PRICE the factor is always 10^3, whatever accuracy is passed.
            if(barCodeType == BarCodeType.EAN13_PRICE)
            {
                intValue = (int)((Math.Round(value, accuracy)) * (decimal)(Math.Pow(10, 3)));
            }

            string result = (intValue).ToString().PadLeft(totalLength, '0');
            // Catches values that pass the first check only because their zeros were trimmed. For
            // example, 10 with accuracy 3 and length 4 trims to "1" but scales to 10000, which is
            // five digits, so an exception is thrown.
            if (result.Length > totalLength)
            {
                throw new Exception($"金额或重量超出范围，最多允许{totalLength}位数字");
            }

            return result;
        }

        /// <summary>
        /// 充值小票
        /// </summary>
        public void PrintRechargePay(RechargePay pay, bool isRecover = false)
        {
            // isRecover is passed through to the template builder unchanged, as in the other
            // receipt methods.
            MemberPrintAssembly orderPrint = new MemberPrintAssembly();
            var template = orderPrint.GetTemplate(pay, isRecover);
            _printerVisualService.Print(template);
        }

        /// <summary>
        /// 余额调整小票
        /// </summary>
        public void PrintBalanceManual(RechargeRecordModel pay)
        {
            MemberPrintAssembly orderPrint = new MemberPrintAssembly();
            var template = orderPrint.GetBalanceManualTemplate(pay);
            _printerVisualService.Print(template);
        }

        /// <summary>
        /// 退款申请 单/会员
        /// </summary>
        public void PrintRefundRequest(PrintRefundRequestInfo info)
        {
            TakeOutPrintAssembly stockPrint = new TakeOutPrintAssembly();
            var template = stockPrint.GetRefundRequestTemplate(info);

            _printerVisualService.Print(template);
        }

        public void PrinteTakeOutOrder(PrintOrderDetail detail, bool isRecover)
        {
            TakeOutPrintAssembly takeOutPrint = new TakeOutPrintAssembly();
            var template = takeOutPrint.GetOrderTemplate(detail, isRecover);
            _printerVisualService.Print(template);
        }


        /// <summary>
        /// 打印出入库
        /// </summary>
        public void PrintInOrOutStock(StockPrint stock, bool outStock = false)
        {

            StockPrintAssembly stockPrint = new StockPrintAssembly();
            List<Printer.Template.Receipt.Template.RowTemplate> rows;
            // outStock picks between the out-of-stock and in-stock row layouts built from the same
            // StockPrint data, and the rows are printed through the row-list overload.
            if (outStock)
            {
                rows = stockPrint.GetOutStockTemplate(stock);
            }
            else
            {
                rows = stockPrint.GetInStockTemplate(stock);
            }

            _printerVisualService.Print(rows);
        }

        /// <summary>
        /// 打印盘点
        /// </summary>
        public void PrintCheckStock(PrintCheckDeatilModel check)
        {
            StockPrintAssembly stockPrint = new StockPrintAssembly();
            var template = stockPrint.GetCheckTemplate(check);
            _printerVisualService.Print(template);
        }

        /// <summary>
        /// 打印报损
        /// </summary>
        public void PrintWasteStock(PrintWasteDetailModel check)
        {
            StockPrintAssembly stockPrint = new StockPrintAssembly();
            var template = stockPrint.GetWasteTemplate(check);
            _printerVisualService.Print(template);
        }

        /// <summary>
        ///打印交班小票
        /// </summary>
        public void PrintShift(PrintShiftModel shiftModel, bool isRecover = false)
        {

            ShiftPrintAssembly shiftPrint = new ShiftPrintAssembly();
            var template = shiftPrint.GetShiftTemplate(shiftModel, isRecover);
            _printerVisualService.Print(template);
        }

        public void OpenCash(long? id = null)
        {
            // Setting 1 opens the drawer through the electronic scale manager and ignores id. Any
            // other value sends the request to the visual service with the given printer id, which
            // may be null.
            if (GlobalData.OpenCashBoxType == 1)
            {
                ScaleManager.Instance.OpenCashBox();
            }
            else
            {
                _printerVisualService.OpenCash(id);
            }
        }

        public long? SelectedOpenPrinterId()
        {
            return _printerVisualService.SelectedOpenPrinterId();
        }

        public void UpdateOpenPrinter(long id)
        {
            _printerVisualService.UpdateOpenPrinter(id);
        }

        public List<(string name, long id)> GetOpenCashAllPrinter()
        {
            return _printerVisualService.GetOpenCashAllPrinter();
        }

        /// <summary>
        /// 打印
        /// </summary>
        public async Task<bool> ExecutePrintMsg(PrintTemplateMsg templateMsg, bool isRecover = false)
        {
            // The whole message is logged as JSON before any printing starts.
            _logger.Info($"【打印】收到商品打印{templateMsg.ToJson()}");
            // Print types are handled in order, one awaited after another. Only CheckOut is printed;
            // other types are skipped, and the result is always true.
            foreach (var item in templateMsg.PrintType)
            {
                switch (item)
                {
                    
                    case TemplatePrintType.CheckOut:
                        {
                            await _printerVisualService.ExecutePaymentReceipt(templateMsg.OrderTemplate, isRecover);
                        }
                        break;
                  
                }
            }


            return true;
        }


        /// <summary>
        /// 同步打印模板信息
        /// </summary>
        public async Task<bool> PrintTemplatesSynchronization()
        {
            // Business type is synchronized first, then system templates, each awaited in turn.
            // True is returned only after both finish, and an exception from either call reaches
            // the caller.
            await _templateService.PrintTemplatesSynchronization(1);//代参传入业务类型 1收银2管理后台
            await _templateService.SystemPrintTemplatesSynchronization();
            return true;
        }
    }
}
