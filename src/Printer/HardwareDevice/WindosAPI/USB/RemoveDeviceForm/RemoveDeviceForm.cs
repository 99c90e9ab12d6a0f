using System.Drawing.Printing;
using Printer.HardwareDevice.Paramter.Connect;

namespace Printer.HardwareDevice.WindosAPI.USB.RemoveDeviceForm
{
}
