/*
 * Holds a single Windows error value, named Stop, at 1722.
 */
namespace Printer.HardwareDevice.WindosAPI.Enums
{
    public enum WinErrorEnum
    {
        Stop = 1722
    }
}
