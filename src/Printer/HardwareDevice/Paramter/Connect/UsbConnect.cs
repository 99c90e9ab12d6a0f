/*
 * USB connection settings that add a device ID, a description, and Vid, Pid and Sno strings to the
 * shared base.
 */
namespace Printer.HardwareDevice.Paramter.Connect;

public class UsbConnect : ConnectionConfiguration
{
    public string DeviceId { set; get; }
    public string Description { get; set; }

    public string Vid { set; get; }
    public string Pid { set; get; }
    public string Sno { set; get; }
}
