/*
 * Windows versions; WINDOWS_UNDEFINED is 0 and is the default.
 */
namespace Printer.WindosAPI.Enums
{
    public enum WindowsVersionType
    {
        WINDOWS_UNDEFINED,
        WINDOWS_UNSUPPORTED,
        WINDOWS_2K,
        WINDOWS_XP,
        WINDOWS_VISTA,
        WINDOWS_7
    }
}
