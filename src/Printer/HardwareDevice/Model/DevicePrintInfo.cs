/*
 * Carries a printer's reported status code, job count and driver name; Status holds -1 until a
 * value is assigned.
 */
using System.Runtime.InteropServices;
using Printer.HardwareDevice.WindosAPI.USB.SetupApi;

namespace Printer.HardwareDevice.Model
{
    public class DevicePrintInfo
    {
        /// <remarks>
        /// 0 = idle
        /// 1 = printing/busy
        /// 2 = Out of Service
        /// 5 = error 
        /// </remarks>
        public int Status { set; get; } = -1;
        public int Jobs { get; set; }
        public string DriverName { get; set; }
    }
}
