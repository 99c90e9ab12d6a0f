/*
 * Wraps a receipt printer that counts as online from construction on; status polling never queries
 * a device, so Online stays true and FollowStatus always returns true.
 */
using Printer.Model;
using System.Threading.Tasks;

namespace Printer.Template.Receipt.Instance
{
    public class BluePrinterInstance : PrinterInstanceBase
    {
        public BluePrinterInstance(PrinterBaseModel printer):base(printer)
        {
            printer.Online=true;
        }
        /// <summary>
        /// 检查状态
        /// </summary>
        /// <returns></returns>
        public override async Task<bool> FollowStatus()
        {
            Printer.Online = true;
            return await Task.FromResult(true);
        }
    }
}
