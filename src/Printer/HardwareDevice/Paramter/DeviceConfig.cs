/*
 * Pairs a hardware type and a connection type with the connection settings object used for that
 * device.
 */
using HardwareDevice.Enums;
using Printer.HardwareDevice.Paramter.Connect;

namespace Printer.HardwareDevice.Paramter;

public class DeviceConfig
{
    public HardwareType DeviceType { set; get; }

    public ConnectionType ConnectionType { set; get; }

    public ConnectionConfiguration ConnectionConfig { set; get; }
}
