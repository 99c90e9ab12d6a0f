/*
 * Printer command languages; None is 0 and is the default.
 */
namespace HardwareDevice.Enums
{
    public enum LanguageType
    {
        None,
        EscPos,
        Tspl,
        Cpcl,
        Zpl,
        Pple
    }
}
