/*
 * LPT connection settings that add nothing to the shared base configuration.
 */
namespace Printer.HardwareDevice.Paramter.Connect;

public class LptConnect : ConnectionConfiguration
{
    public LptConnect() : base()
    {
    }
}
