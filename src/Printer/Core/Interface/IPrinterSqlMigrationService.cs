/*
 * Declares one parameterless step that prepares the printer module's database.
 */
namespace Printer.Core.Interface
{
    public interface IPrinterSqlMigrationService
    {
        void PrepareDb();
    }
}
