/*
 * Opens a cash box asynchronously.
 */
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Interface
{
    public interface ICashBox
    {
        Task OpenCashBoxAsync();
    }
}
