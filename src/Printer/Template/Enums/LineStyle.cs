/*
 * Seven members numbered 0 to 6, with None as the zero default.
 */
namespace Printer.Template.Enums
{
    public enum LineStyle
    {
        None,
        MiddleLine,
        DoubleLine,
        StarLine,
        WellLine,
        PlusLine,
        UnderLine
    }
}
