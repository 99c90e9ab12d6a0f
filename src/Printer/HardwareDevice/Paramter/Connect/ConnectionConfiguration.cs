/*
 * Base settings shared by each connection type: device name and type, retry count and delay, and
 * the label layout.
 */
using HardwareDevice.Enums;
 
namespace Printer.HardwareDevice.Paramter.Connect;

public class ConnectionConfiguration
{
    public string DeviceName { set; get; }
    public HardwareType DeviceType { set; get; }

    public int RetryCount { set; get; } = 3;

    public int RetryDelay { set; get; } = 500;

    public LabelInfo LabelInfo { get; set; } = new();
}
