/*
 * Serial baud rates from 1200 to 921600. Each member's numeric value equals its rate, so casting
 * to int gives the bits-per-second figure directly, and each Description repeats the same number
 * as text.
 */
using System.ComponentModel;

namespace HardwareDevice.Common.Enums
{
    public enum BaudRate
    {
        [Description("1200")]
        Baud1200 = 1200,
        [Description("2400")]
        Baud2400 = 2400,
        [Description("4800")]
        Baud4800 = 4800,
        [Description("9600")]
        Baud9600 = 9600,
        [Description("19200")]
        Baud19200 = 19200,
        [Description("38400")]
        Baud38400 = 38400,
        [Description("57600")]
        Baud57600 = 57600,
        [Description("115200")]
        Baud115200 = 115200,
        [Description("230400")]
        Baud230400 = 230400,
        [Description("460800")]
        Baud460800 = 460800,
        [Description("921600")]
        Baud921600 = 921600
    }
}
