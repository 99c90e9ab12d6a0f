/*
 * Port kinds numbered by position, None at 0 through Mock at 6.
 */
namespace Cashier.Common.Enums;

public enum PortType
{
    None,
    SerialPort,
    ParallelPort,
    /// <summary>
    /// 以太网
    /// </summary>
    WlanPort,
    USB,
    Dll,
    Mock
}
