/*
 * Defines the printer service contract: managing stored print templates by type, printing
 * documents for orders, labels, recharges, refunds, stock movements and shift handovers, and
 * opening the cash drawer through a chosen printer. Each print method takes one of the
 * Printer.Core.Models types, and several take an isRecover flag. The two template methods,
 * ExecutePrintMsg and PrintTemplatesSynchronization, are asynchronous and report success as a
 * bool.
 */
using Printer.Core.Models;
using Printer.Core.Models.PrintTemplate;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Printer.Core.Interface
{
    public interface IPrinterModulsService
    {
        bool ClearPrintTemplateByDB();
        bool IsExitIsUsingPrintTemplate(int type);
        string QueryPrintTemplateContentByIsUsing(int type);

        void PrinterChanged(Action<int, int> action);
        bool ExistsIsUsingrintTemplate(int type);
        bool InitPrint();
        void PrintOrder(PrintOrderDetail detail, bool isRecover);
        /// <summary>
        /// Both flags default to false, so a caller may pass only the items and the type.
        /// </summary>
        void PrintLabel(List<LabelPrintModel> items, int type, bool IsCheckPrePackLabel = false, bool oldPrint = false);
        void PrintRechargePay(RechargePay pay, bool isRecover = false);
        void PrintBalanceManual(RechargeRecordModel pay);
        void PrintRefundRequest(PrintRefundRequestInfo info);
        void PrinteTakeOutOrder(PrintOrderDetail detail, bool isRecover);
        void PrintInOrOutStock(StockPrint stock, bool outStock = false);
        void PrintCheckStock(PrintCheckDeatilModel check);
        void PrintWasteStock(PrintWasteDetailModel check);
        void PrintShift(PrintShiftModel shiftModel, bool isRecover = false);
        /// <summary>
        /// With no argument the id is null.
        /// </summary>
        void OpenCash(long? id = null);
        long? SelectedOpenPrinterId();
        /// <summary>
        /// Each tuple pairs a printer's name with a long id, the same type that UpdateOpenPrinter
        /// and OpenCash take.
        /// </summary>
        List<(string name, long id)> GetOpenCashAllPrinter();
        void UpdateOpenPrinter(long id);

        Task<bool> ExecutePrintMsg(PrintTemplateMsg templateMsgs, bool isRecover = false);
        Task<bool> PrintTemplatesSynchronization();
        void PrintePreOrder(PrintOrderDetail orderdateil,bool isRecover);
    }
}
