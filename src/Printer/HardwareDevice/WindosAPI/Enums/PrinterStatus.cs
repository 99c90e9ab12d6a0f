/*
 * Printer states: NORMAL is 0, followed by specific faults and then UNKNOWN_ERROR.
 */
namespace Printer.HardwareDevice.WindosAPI.Enums
{
    public enum PrinterStatus
    {
        NORMAL,
        OUT_OF_PAPER,
        COVER_OPEN,
        HEAD_OVERHEAT,
        CUTTER_ERROR,
        COMMUNICATION_ERROR,
        UNKNOWN_ERROR
    }
}
