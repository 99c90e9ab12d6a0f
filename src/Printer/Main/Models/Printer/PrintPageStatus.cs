/*
 * Two states; Add holds zero, so it is the default value.
 */
namespace Printer.Main.Models.Printer;

public enum PrintPageStatus
{
    Add,
    Edit
}
