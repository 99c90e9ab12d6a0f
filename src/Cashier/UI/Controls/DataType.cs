/*
 * Declares three value kinds, LONG, DEC and STRING, as a plain enum.
 */
namespace Cashier.UI.Controls
{
    public enum DataType
    {
        LONG,
        DEC,
        STRING
    }
}
