/*
 * Chooses and builds the objects used to print on a configured printer, and builds the rows of its
 * test page. PrinterBusiness.CreateInstance maps a printer model's concrete type, plus its
 * IsLabelPrinter flag, to a printer instance object. TemplateBusiness.CreateTest assembles
 * RowTemplate rows through one shared TicketBase. It calls private helpers to turn the printer's
 * type code, label size and paper width into display text. ToFontStyle and TransPaperWidth are
 * also public for use by other callers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Cashier.Common.Util;
using NLog;
using Printer.Core.Enums;
using Printer.Model;
using Printer.Template.Command;
using Printer.Template.Helper;
using Printer.Template.Receipt.Template;
using Printer.Template.Receipt;
using Printer.Template.Receipt.Instance;
using Newtonsoft.Json;
using Printer.Model.Enums;
using Printer.Main.Template.Receipt.Instance;
using Shared.Language.Helper;

namespace Printer.Template.Business
{
    /// <summary>
    /// 打印机方法的扩展
    /// </summary>
    public static class PrinterBusiness
    {
        /// <summary>
        /// 创建instance对象，包含打印功能
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public static PrinterInstanceBase CreateInstance(this PrinterBaseModel printer)
        {
            // The type tests run in order and the first match decides; a null printer fails every
            // is test, as does any model type not listed here.
            if (printer is USBReceiptPrinter)
            {
                // USB, built-in and generic printers choose a label or receipt instance from
                // IsLabelPrinter, while COM, LPT and cloud printers ignore the flag.
                if (printer.IsLabelPrinter)
                {
                    //创建标签模板
                    return new USBLabelPrinterInstance(printer);
                }
                else
                {
                    //创建小票模板
                    return new USBPrinterInstance(printer);
                }
            }
            else if (printer is BuiltReceiptPrinter)
            {
                if (printer.IsLabelPrinter)
                {
                    return new BuiltLabelPrinterInstance(printer);
                }
                else
                {
                    return new BuiltPrinterInstance(printer);
                }
            }
            else if (printer is GenericReceiptPrinter)
            {
                if (printer.IsLabelPrinter)
                {
                    return new GenericLabelPrinterInstance(printer);
                }
                else
                {
                    return new GenericPrinterInstance(printer);
                }
            }
            else if (printer is COMReceiptPrinter)
            {
                return new COMPrinterInstance(printer);
            }
            else if (printer is LPTReceiptPrinter)
            {
                return new LPTPrinterInstance(printer);
            }
            else if (printer is NetWorkReceiptPrinter)
            {
                // Both branches construct NetWordPrinterInstance, so for network printers
                // IsLabelPrinter makes no difference.
                if (printer.IsLabelPrinter)
                {
                    return new NetWordPrinterInstance(printer);
                }
                else
                {
                    return new NetWordPrinterInstance(printer);
                }
            }
            else if (printer is CloudReceiptPrinter)
            {
                // The cloud instance is the only one built with a second constructor argument,
                // passed as null here.
                return new CloudPrinterInstance(printer, null);
            }
            // Reached only when no branch matched, including a null printer; callers must check
            // for null before printing.
            return null;

        }

    }
    /// <summary>
    /// 打印
    /// </summary>
    public static class TemplateBusiness
    {
        /// <summary>
        /// One TicketBase is shared by every CreateTest call and is only used to build single-line
        /// rows.
        /// </summary>
        private static TicketBase ticket = new TicketBase();
        /// <summary>
        /// Row order: centred title, a blank line for receipt printers only, connection type,
        /// display name, then either the label size or the receipt kind, brand and paper width, and
        /// finally three sample lines in normal, double-height and double-width-height styles.
        /// </summary>
        public static List<RowTemplate> CreateTest(PrinterBaseModel printerBase)
        {
            var data = new List<RowTemplate>();
            data.Add(ticket.BuildSingleCenter(LocalizationHelper.GetString("TestData1"), Printer.Template.Enums.FontStyle.NomalFont));
            if (!printerBase.IsLabelPrinter)
            {
                data.Add(ticket.BuildSingleLeft("", Printer.Template.Enums.FontStyle.NomalFont));
            }
            data.Add(ticket.BuildSingleLeft(LocalizationHelper.GetString("TestData2") + CreateType(printerBase.Type), Printer.Template.Enums.FontStyle.NomalFont));
            data.Add(ticket.BuildSingleLeft(LocalizationHelper.GetString("TestData3") + printerBase.ShowName, Printer.Template.Enums.FontStyle.NomalFont));
            if (printerBase.IsLabelPrinter)
            {
                data.Add(ticket.BuildSingleLeft(LocalizationHelper.GetString("TestData4") + GetLableWidthStr(printerBase.LabelWidth), Printer.Template.Enums.FontStyle.NomalFont));
            }
            else
            {
                // Inside this else branch IsLabelPrinter is false, so the conditional always
                // appends the TestData7 text.
                data.Add(ticket.BuildSingleLeft(LocalizationHelper.GetString("TestData5") + (printerBase.IsLabelPrinter ? LocalizationHelper.GetString("TestData6") : LocalizationHelper.GetString("TestData7")), Printer.Template.Enums.FontStyle.NomalFont));
                data.Add(ticket.BuildSingleLeft(LocalizationHelper.GetString("TestData8") + printerBase.BrandName, Printer.Template.Enums.FontStyle.NomalFont));
                // The paper-width line is added only when the model is a ReceiptPrinterBase,
                // because PaperWidth is read from that type; other receipt models get no width
                // line.
                if (printerBase is ReceiptPrinterBase receiptPrinter)
                {
                    data.Add(ticket.BuildSingleLeft(LocalizationHelper.GetString("TestData4") + $"{TransPaperWidth(receiptPrinter.PaperWidth)}mm", Printer.Template.Enums.FontStyle.NomalFont));

                }
            }
            data.Add(ticket.BuildSingleLeft(LocalizationHelper.GetString("TestData10"), Printer.Template.Enums.FontStyle.NomalFont));
            data.Add(ticket.BuildSingleLeft(LocalizationHelper.GetString("TestData11"), Printer.Template.Enums.FontStyle.HeightBold));
            data.Add(ticket.BuildSingleLeft(LocalizationHelper.GetString("TestData12"), Printer.Template.Enums.FontStyle.W_H_Bold));
            return data;
        }
        /// <summary>
        /// Maps each label size to its width*height text; any value not listed falls back to
        /// 40mm*30mm, the same text as Paper40_30.
        /// </summary>
        private static string GetLableWidthStr(LabelWidth label)
        {
            string result = "40mm*30mm";
            switch (label)
            {
                case LabelWidth.Paper40_30:
                    result = "40mm*30mm";
                    break;
                case LabelWidth.Paper50_30:
                    result = "50mm*30mm";
                    break;
                case LabelWidth.Paper50_40:
                    result = "50mm*40mm";
                    break;
                case LabelWidth.Paper40_50:
                    result = "40mm*50mm";
                    break;
                case LabelWidth.Paper40_60:
                    result = "40mm*60mm";
                    break;
                case LabelWidth.Paper30_50:
                    result = "30mm*50mm";
                    break;
                case LabelWidth.Paper40_40:
                    result = "40mm*40mm";
                    break;
                case LabelWidth.Paper30_40:
                    result = "30mm*40mm";
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Maps a size code to a font style: 0 is normal, 1 is double height, and every other
        /// value, such as 2, -1 or 99, becomes double width and height.
        /// </summary>
        public static Printer.Template.Enums.FontStyle ToFontStyle(this int fontsize)
        {
            switch (fontsize)
            {
                case 0:
                    return Printer.Template.Enums.FontStyle.NomalFont;
                case 1:
                    return Printer.Template.Enums.FontStyle.HeightBold;
                default:
                    return Printer.Template.Enums.FontStyle.W_H_Bold;
            }
        }
        /// <summary>
        /// 转换纸宽枚举为毫米数
        /// </summary>
        /// <param name="paperWidth"></param>
        /// <returns></returns>
        public static int TransPaperWidth(PaperWidth paperWidth)
        {
            // Starts at 58 so that any PaperWidth value other than the three handled ones is
            // reported as 58 mm.
            int num = 58;
            if (paperWidth == PaperWidth.Width58mm)
            {
                num = 58;
            }
            else if (paperWidth == PaperWidth.Width80mm)
            {
                num = 80;
            }
            else if (paperWidth == PaperWidth.Width76mm)
            {
                num = 76;
            }
            return num;
        }
        /// <summary>
        /// Type codes 1 to 4 give USB, network, cloud print and Bluetooth; unknown codes, including
        /// 0, display as USB. These are fixed Chinese strings rather than LocalizationHelper
        /// lookups like the rest of the test page.
        /// </summary>
        private static string CreateType(int type)
        {
            switch (type)
            {
                case 1: return "USB";
                case 2: return "网络";
                case 3: return "云打印";
                case 4: return "蓝牙";
                default: return "USB";

            }
        }

    }
}
