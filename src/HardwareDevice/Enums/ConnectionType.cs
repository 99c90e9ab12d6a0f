/*
 * Ways a device can be connected; None is 0 and is the default.
 */
namespace HardwareDevice.Enums
{
    public enum ConnectionType
    {
        None,
        Usb,
        Drive,
        Network,
        Bluetooth,
        SerialPort,
        LPT,
        Cloud,
        Generic
    }
}
