/*
 * Holds the DapperExtensions configuration and applies it at startup. Init must run before any
 * query: it stores the configuration, hands it to DapperExtensions, and registers four numeric
 * type handlers with Dapper's global SqlMapper.
 */
using Product.Data.Config.TypeHandler;
using DapperExtensions;

namespace Product.Data.Config
{
    public class DapperConfig
    {
        private DapperConfig()
        {
        }

        /// <summary>
        /// Stays null until Init runs; Init replaces it on every call.
        /// </summary>
        public static DapperExtensionsConfiguration Configuration { get; private set; }

        /// <summary>
        /// 在程序启动时调用，初始化dapper的ORM工具。
        /// </summary>
        public static void Init(DapperExtensionsConfiguration config)
        {
            Configuration = config;
            //对业务数据库使用特定配置
            DapperExtensions.DapperExtensions.Configure(config);
            Dapper.SqlMapper.AddTypeHandler(new DecimalTypeHandler());
            Dapper.SqlMapper.AddTypeHandler(new IntTypeHandler());
            Dapper.SqlMapper.AddTypeHandler(new DoubleTypeHandler());
            Dapper.SqlMapper.AddTypeHandler(new LongTypeHandler());
        }
    }
}
