/*
 * Sets up the DapperExtensions configuration, keeps it in a static property, and registers custom
 * Dapper type handlers for decimal, int, double and nullable long. Call Init before running
 * queries that rely on those handlers.
 */
using Cashier.Common.TypeHandler;
using DapperExtensions;

namespace Cashier.Common.Dapper
{
    public class DapperConfig
    {
        /// <summary>
        /// Only Init can set this property, so it stays null until Init has been called.
        /// </summary>
        public static DapperExtensionsConfiguration Configuration { get; private set; }
        public static void Init(DapperExtensionsConfiguration config)
        {
            Configuration = config;
            DapperExtensions.DapperExtensions.Configure(config);
            // These handlers are registered in Dapper's process-wide SqlMapper. They apply to
            // every query in the app, not only to those that use the DapperExtensions
            // configuration.
            global::Dapper.SqlMapper.AddTypeHandler<decimal>(new DecimalTypeHandler());
            global::Dapper.SqlMapper.AddTypeHandler<int>(new IntTypeHandler());
            global::Dapper.SqlMapper.AddTypeHandler<double>(new DoubleTypeHandler());
            // The handler is registered for long? only, so plain long columns mapped to
            // non-nullable properties do not use it.
            global::Dapper.SqlMapper.AddTypeHandler<long?>(new LongTypeHandler());
        }
    }
}
