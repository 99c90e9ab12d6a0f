/*
 * Two ways of obtaining data: Timer (0) and CallBack (1).
 */
namespace HardwareDevice.Common.Enums
{
    public enum GetDataType
    {
        Timer,
        CallBack
    }
}
