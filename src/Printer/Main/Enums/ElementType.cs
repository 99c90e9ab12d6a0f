/*
 * Numbers four element kinds from 1, so a zero value matches none of them.
 */
namespace Printer.Main.Enums
{
    public enum ElementType
    {
        Text=1,
        BarCode=2,
        Image=3,
        Custom=4
    }
}
