/*
 * Creates SQLite connections from ApplicationConfig.ConnectionString; the private constructor
 * means it can be used only through the static method.
 */
using Microsoft.Data.Sqlite;
using NLog;
using Cashier.Common.Config;

namespace Cashier.Data.Provider
{
    public class DbConnectionFactory
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private DbConnectionFactory()
        {
            
        }

        /// <summary>
        /// Each call returns a new connection that is not yet open; the caller must open, close and
        /// dispose it.
        /// </summary>
        public static SqliteConnection GetConnection()
        {
            return new SqliteConnection(ApplicationConfig.ConnectionString);
        }
    }
}
