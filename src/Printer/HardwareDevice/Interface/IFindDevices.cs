/*
 * Finds devices of type T asynchronously, taking an isAll flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Interface
{
    public interface IFindDevices<T>
    {
        Task<IEnumerable<T>> FindDevicesAsync(bool isAll);
    }
}
