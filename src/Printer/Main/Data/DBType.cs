/*
 * Declares three enum values, Print, Order and Main, numbered 0 to 2 in that order.
 */
namespace Printer.Main.Data;

public enum DBType
{
    Print,
    Order,
    Main
}
