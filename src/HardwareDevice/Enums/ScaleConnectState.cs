/*
 * Scale connection states; UnTested is 0 and is therefore the default value.
 */
namespace HardwareDevice.Enums
{
    public enum ScaleConnectState
    {
        UnTested,
        Connected,
        DisConnected
    }
}
