/*
 * Declares an empty class with no members in the Printer.Template.Models namespace.
 */
namespace Printer.Template.Models
{
    public class EmptyTemplateManager
    {
    }
}
