/*
 * Each call opens its own SQLite connection to Scale.db under the local app data folder, runs one
 * Dapper command and disposes the connection, so calls share only the connection string. Only the
 * batch method runs its commands inside a transaction.
 */
using Cashier.Common.Global;
using Dapper;
using Microsoft.Data.Sqlite;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Scales.Main.Data
{
    /// <summary>
    /// 电子秤库 data/db/Scale.db 的访问（每次调用使用新的连接）
    /// </summary>
    public class DBHelper
    {
        private static readonly string ConnectionString = "Data Source=" + Global.LocalAppDataPath.Replace("\\", "/") + "/data/db/Scale.db;Cache=Shared;";

        private static SqliteConnection CreateConnection()
        {
            return new SqliteConnection(ConnectionString);
        }

        public int ExecuteNonQuery(string sql, object param = null)
        {
            using var conn = CreateConnection();
            return conn.Execute(sql, param);
        }

        public object ExecuteScalar(string sql)
        {
            using var conn = CreateConnection();
            return conn.ExecuteScalar(sql);
        }

        public T ExecuteScalar<T>(string sql)
        {
            using var conn = CreateConnection();
            return conn.ExecuteScalar<T>(sql);
        }

        public List<T> SelectList<T>(string sql, object param = null)
        {
            using var conn = CreateConnection();
            // ToList reads every row before the connection is disposed at the end of the method.
            return conn.Query<T>(sql, param).ToList();
        }

        /// <summary>
        /// 在一个事务中逐条执行，失败时回滚并抛出
        /// </summary>
        public async Task<int> ExecuteBatchAsync(string sql, IEnumerable<object> parameters)
        {
            using var conn = CreateConnection();
            // The connection is opened explicitly because BeginTransaction needs an open
            // connection.
            await conn.OpenAsync();
            using var transaction = conn.BeginTransaction();
            // Sums the affected-row counts, so three parameter objects that each update one row
            // return 3.
            int total = 0;
            foreach (var obj in parameters)
            {
                total += await conn.ExecuteAsync(sql, obj, transaction);
            }
            // If any command throws, Commit is skipped and disposing the uncommitted transaction
            // rolls back every earlier row.
            transaction.Commit();
            return total;
        }

        /// <summary>
        /// 执行数据库的优化命令
        /// </summary>
        public void ExecuteOptimize()
        {
            using var conn = CreateConnection();
            conn.Execute("PRAGMA optimize;");
        }
    }
}
