/*
 * Holds an internal class whose only member is an empty parameterless constructor.
 */
using Dapper;
using DapperExtensions;
using NLog;
using Scales.Main.Data;
using Scales.Share.Interface;

namespace Scales.Main.Services
{
    class ScaleSqlMigrationService
    {
        public ScaleSqlMigrationService()
        {
        }
    }
}
