/*
 * Internal contract with one method that prepares a database from its path and an initial SQL
 * path.
 */
using Cashier.Infrastructure.ExceptionHandling;

namespace Cashier.Infrastructure.Business
{
    interface IDatabaseVersionService
    {
        void PrepareDb(string databasePath, string InitSqlPath);
    }
}
