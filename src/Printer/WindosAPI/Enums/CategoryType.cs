/*
 * Categories of device and driver operations, numbered from EnumerateDevices = 0.
 */
namespace Printer.WindosAPI.Enums
{
    public enum CategoryType
    {
        EnumerateDevices,
        RefreshDriver,
        CheckRemoved,
        InstallSetupPackage,
        RemoveDevice,
        DriverResource,
        InfWriter,
        DriverDownloader
    }
}
