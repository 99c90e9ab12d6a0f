/*
 * A label printing job run asynchronously through ExecuteAsync.
 */
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Interface
{
    public interface ILabelPrintProcess
    {
        Task ExecuteAsync();
    }
}
