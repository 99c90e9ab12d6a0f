/*
 * Request body that sends label print jobs, each with its content, number of copies and direction,
 * together with the target printer equipment.
 */
using Printer.Model.Http.Printer.Request;
using System.Collections.Generic;

namespace Printer.Main.Models.Http.Printer.Request
{
    public class PrintLabelDataReq
    {
        public List<PrintBroadcastListItem> printBroadcastList { get; set; }
        public PrinterEquipment printerEquipment { get; set; }
    }

    public class PrintBroadcastListItem
    {
        /// <summary>
        /// 打印内容
        /// </summary>
        public string content { get; set; }
        /// <summary>
        /// 打印份数
        /// </summary>
        public int copies { get; set; }

        public int direction { get; set; }
    }

}
