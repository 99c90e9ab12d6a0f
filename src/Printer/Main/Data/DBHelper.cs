/*
 * Wraps SQLite access through Dapper. One static connection string is shared by every instance and
 * thread, and InitDbHelper retargets it. Outside a transaction, each call builds its own
 * connection and disposes it afterwards. ExecuteTransaction marks the current thread as
 * transactional and opens one per-thread connection with a transaction. ExecuteFunc, ExecuteAction
 * and the helpers built on them reuse that connection until the transaction's finally block closes
 * it and resets the per-thread state. SelectList, ExecuteNonQueryAsync and CreteConnection always
 * use fresh connections, so they never join a running transaction.
 */
using Cashier.Common.Global;
using Dapper;
using DapperExtensions;
using Microsoft.Data.Sqlite;
using NLog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Printer.Main.Data
{
    /// <summary>
    /// 数据库访问基类
    /// </summary>
    public class DBHelper
    {

        /// <summary>
        /// One static logger is shared by all instances. Debug messages carry the per-thread
        /// transaction id so a transaction can be followed through the log.
        /// </summary>
        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// SQLITE数据连接字符串
        /// </summary>
        private static string ConnectionString = "Data Source=" + Global.LocalAppDataPath.Replace("\\", "/") + "/data/db/printer.db;Cache=Shared;";

        /// <summary>
        /// 是否使用事务，每个线程保存一份
        /// </summary>
        [ThreadStatic]
        private static bool _useTransaction = false;

        /// <summary>
        /// 共享连接，每个线程保存一份
        /// </summary>
        [ThreadStatic]
        private static IDbConnection _conn = null;

        /// <summary>
        /// 事务ID，调试跟踪用
        /// </summary>
        [ThreadStatic]
        private static string _xid = null;

        /// <summary>
        /// 当前事务，每个线程保存一份；Dapper 经 CreateCommand 自动带上，直接 new 的 SqliteCommand 须显式传入
        /// </summary>
        [ThreadStatic]
        private static IDbTransaction _transaction = null;

        /// <summary>
        /// This lock is per instance. It only serializes OpenConnection and CloseConnection among
        /// callers of the same object. The connection fields it guards are per thread, and the
        /// connection string is static.
        /// </summary>
        private readonly object _locker = new object();


        /// <summary>
        /// 初始化
        /// </summary>
        public void InitDbHelper(DBType dBType)
        {
            // Backslashes in the data path become forward slashes in each case. For example, Order
            // yields ".../data/db/order.db;Cache=Shared;". A value outside these three cases
            // leaves the string unchanged.
            switch (dBType)
            {
                case DBType.Print:
                    ConnectionString = "Data Source=" + Global.LocalAppDataPath.Replace("\\", "/") + "/data/db/printer.db;Cache=Shared;";
                    break;
                case DBType.Order:
                    ConnectionString = "Data Source=" + Global.LocalAppDataPath.Replace("\\", "/") + "/data/db/order.db;Cache=Shared;";
                    break;
                case DBType.Main:
                    ConnectionString = "Data Source=" + Global.LocalAppDataPath.Replace("\\", "/") + "/data/db/pos.db;Cache=Shared;";
                    break;
            }
        }

        /// <summary>
        /// 从连接池中获取连接，用完了需要自行关闭
        /// </summary>
        /// <returns></returns>
        private SqliteConnection GetConnection()
        {
            // The connection is returned unopened. Dapper opens a closed connection itself for the
            // call and closes it afterwards, but raw commands must call Open first.
            return new SqliteConnection(ConnectionString);
        }




        /// <summary>
        /// 从连接池中获取连接，支持事务调用方式
        /// </summary>
        /// <returns></returns>
        private IDbConnection OpenConnection()
        {

            lock (_locker)
            {
                // In a transaction, the thread's existing connection is reused and only created,
                // with a fresh debug id, when none exists yet. Outside a transaction, every call
                // replaces the per-thread connection with a new one.
                if (_useTransaction)
                {
                    if (_conn == null)
                    {
                        _conn = GetConnection();
                        _xid = Guid.NewGuid().ToString("N");
                        if (_logger.IsDebugEnabled)
                            _logger.Debug("开启新事务[xid=" + _xid + "]");

                    }
                }
                else
                {
                    _conn = GetConnection();
                }




                // An open per-thread connection is returned as is, so repeated calls inside a
                // transaction do not reopen it.
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }
                return _conn;

            }
        }

        public void ExecuteOptimize()
        {
            IDbConnection conn = null;
            try
            {
                conn = OpenConnection();
                conn.Execute("PRAGMA optimize;");
            }
            finally
            {
                try
                {
                    CloseConnection(conn);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "ExecuteOptimize关闭连接出错");
                }
            }
        }

        public void SetPwd(string pwd)
        {
            try
            {
                // The connection is released through CloseConnection(), which leaves it open when
                // this thread is inside a transaction.
                OpenConnection();
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// 关闭数据库连接，如果不是事务，直接把连接断开，否则什么都不做。
        /// </summary>
        private void CloseConnection()
        {
            lock (_locker)
            {
                // Inside a transaction the connection belongs to ExecuteTransaction, which closes
                // it in its own finally block.
                if (!_useTransaction)
                {
                    CloseConnectionInternal();
                }
            }
        }


        private void CloseConnection(IDbConnection conn)
        {
            // A null connection, for example when opening failed, is ignored.
            if(conn == null) return;
            try
            {
                conn.Close();
            }
            catch (ObjectDisposedException)
            {
                // Dispose in the finally block still runs after this early return.
                return;
            }
            finally
            {
                conn.Dispose();
            }
        }


        /// <summary>
        /// 直接关闭的，供事务结束使用
        /// </summary>
        private void CloseConnectionInternal()
        {
            // Only an open connection is closed and cleared. A closed but non-null connection
            // stays referenced until OpenConnection replaces it.
            if (_conn?.State == ConnectionState.Open)
            {
                _conn.Close();
                _conn.Dispose();
                _conn = null;
            }
        }

        /// <summary>
        /// 执行数据库操作，连接的自动打开关闭，不需要手动控制。中间有出现异常则整个操作回滚。
        /// </summary>
        /// <param name="action"></param>
        public void ExecuteAction(Action<IDbConnection> action)
        {
            // The action is adapted to ExecuteFunc with a null result, so it gets the same
            // transaction-aware connection handling.
            ExecuteFunc<object>(conn =>
            {
                action(conn);
                return null;
            });
        }

        public List<T> SelectList<T>(string sql, object param = null)
        {
            IDbConnection conn = null;
            try
            {
                // This always uses a new connection, even inside a transaction, so it cannot see
                // that transaction's uncommitted writes.
                conn = GetConnection();
                return conn.Query<T>(sql, param).ToList();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "SelectList执行出错" + sql);
                // On any error the SQL is logged and null is returned rather than an empty list,
                // so callers must check for null.
                return null;
            }
            finally
            {
                try
                {
                    CloseConnection(conn);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "SelectList关闭连接出错");
                }
            }
        }

        /// <summary>
        /// 调用QueryFirstOrDefault方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public T SelectOne<T>(string sql, object param = null)
        {
            return ExecuteFunc(conn =>
            {               
                // QueryFirstOrDefault yields default(T) when the query returns no rows.
                return conn.QueryFirstOrDefault<T>(sql, param);
             
            });
        }

        public R ExecuteFunc<R>(Func<IDbConnection, R> action)
        {
            IDbConnection conn = null;
            try
            {
                // Inside a transaction the thread's open connection is used. Otherwise a new,
                // unopened connection is created for Dapper to open. Exceptions from the action
                // propagate, because there is no catch.
                if (_useTransaction)
                {
                    conn = _conn;
                }
                else
                {
                    conn = GetConnection();
                }
                
                var result = action(conn);
                
                return result;

            }
            finally
            {
                try
                {
                    // The connection is only closed outside a transaction and only while still
                    // open. Inside a transaction it must stay open for later statements and the
                    // commit. An ObjectDisposedException is ignored, and other close errors are
                    // logged.
                    if (!_useTransaction && conn is { State: ConnectionState.Open })
                    {
                        CloseConnection(conn);
                    }
                }
                catch (ObjectDisposedException)
                {
                   
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "ExecuteFunc关闭连接出错");
                }
            }
        }

        /// <summary>
        /// 启用一个事务处理，在该作用域范围内执行的所有数据库操作，要么一起成功，要么一起失败。
        /// </summary>
        /// <param name="action"></param>
        public void ExecuteTransaction(Action action)
        {
            IDbTransaction transaction = null;
            try
            {
                // The flag is set first so that OpenConnection takes the reuse branch and keeps
                // the connection for the whole scope.
                _useTransaction = true;
                
                try
                {
                    // Any connection left on this thread by an earlier non-transactional
                    // OpenConnection is closed, so the transaction starts on a new connection.
                    if (_conn is { State: ConnectionState.Open })
                    {
                        _conn.Close();
                        _conn.Dispose();
                    }
                }
               catch (Exception ex)
                {
                    _logger.Error<Exception>("尝试关闭连接异常", ex);
                }

                _conn = null;
                OpenConnection();
                // The transaction is also kept per thread so that GetDataTable can attach it to a
                // raw SqliteCommand.
                transaction = _transaction = _conn.BeginTransaction();
                // The action must do its database work on this same thread. Per-thread state is
                // invisible elsewhere, so work on another thread runs outside the transaction.
                action();
                transaction.Commit();
                if (_logger.IsDebugEnabled)
                    _logger.Debug("事务[xid=" + _xid + "]已成功提交");
            }
            catch
            {
                // A rollback happens only if BeginTransaction succeeded. The original exception is
                // then rethrown unchanged.
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                if (_logger.IsDebugEnabled)
                    _logger.Debug("事务[xid=" + _xid + "]执行失败，已回滚");
                throw;
            }
            finally
            {
                try
                {
                    this.CloseConnectionInternal();
                    if (_logger.IsDebugEnabled)
                        _logger.Debug("事务[xid=" + _xid + "]执行完毕，关闭连接");
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "关闭事务连接出错");
                }
                // Resetting the per-thread state means the next call on this thread runs without a
                // transaction again.
                _useTransaction = false;
                _transaction = null;
                _xid = null;
            }

        }

        /// <summary>
        /// 执行非查询类型的操作，返回影响行数
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        public int ExecuteNonQuery(string sql, object param = null)
        {
            // Exceptions from ExecuteAction propagate, so this -1 is never returned on failure.
            // Callers receive the exception instead.
            int affectRows = -1;
            ExecuteAction(conn =>
            {
                affectRows = conn.Execute(sql, param);
            });
            return affectRows;
        }
        
        /// <summary>
        /// 执行非查询类型的操作，返回影响行数
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        public int ExecuteNonQueryTransaction(string sql, object param = null)
        {
            int affectRows = -1;
            // Precondition: call this only from inside an ExecuteTransaction action on the same
            // thread. Otherwise the per-thread connection may be null or left over from an earlier
            // call.
            affectRows = _conn.Execute(sql, param);
            return affectRows;        
        }

        /// <summary>
        /// 异步执行非查询类型的操作，返回影响行数
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public async Task<int> ExecuteNonQueryAsync(string sql, object param = null)
        {
            int affectRows = -1;
            IDbConnection conn = null;
            try
            {
                conn = GetConnection();
                // This uses its own connection, so it never joins a running transaction.
                return await conn.ExecuteAsync(sql, param);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "SelectList执行出错");
                // Unlike ExecuteNonQuery, failures here are logged and reported as -1 instead of
                // being thrown.
                return affectRows;
            }
            finally
            {
                try
                {
                    CloseConnection(conn);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "关闭连接出错");
                }
            }

        }

        /// <summary>
        /// 执行带返回值的SQL，返回首行首列
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public object ExecuteScalar(string sql)
        {
            object result = null;
            ExecuteAction(conn =>
            {
                // Returns the first column of the first row, or null when the query yields no
                // rows.
                result = conn.ExecuteScalar(sql);
            });
            return result;
        }

        public T ExecuteScalar<T>(string sql)
        {
            object result = null;
            ExecuteAction(conn =>
            {
                result = conn.ExecuteScalar(sql);
            });
            // Both null and DBNull map to default(T). For example, a NULL SUM becomes 0 for int.
            if (result == null || result == DBNull.Value)
                return default;
            // SQLite integers arrive as Int64, so a COUNT result converts to int here.
            // Incompatible types throw.
            return (T)Convert.ChangeType(result, typeof(T));
        }

        /// <summary>
        /// 查询返回 DataTable
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string sql)
        {
            return ExecuteFunc(conn =>
            {
                var dt = new DataTable();
                // The raw command below bypasses Dapper, so the connection has to be opened here.
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                // Outside a transaction the per-thread transaction is null, so the command runs
                // without one.
                using (var reader = new SqliteCommand(sql, (SqliteConnection)conn, (SqliteTransaction)_transaction).ExecuteReader())
                {
                    dt.Load(reader);
                    return dt;
                }
            });
        }

        /// <summary>
        /// 计算总行数
        /// </summary>
        /// <param name="countSql"></param>
        /// <returns></returns>
        public int SelectCount(string countSql)
        {
            return ExecuteScalar(countSql).ToInt(0);
        }

        /// <summary>
        /// 获取指定表对应的实体类名，与数据库的设计有关，Sqlite用的Dapper，名称结合特性
        /// </summary>
        ///  <typeparam name="T"></typeparam>
        /// <returns></returns>
        public  string GetTableName<T>() where T : class, new()
        {
            // An explicit [Table] attribute wins. Otherwise the table name comes from the
            // DapperExtensions class map for T.
            var attr = typeof(T).GetCustomAttribute<TableAttribute>();
            if (attr != null)
                return attr.Name;

            return DapperExtensions.DapperExtensions.GetMap<T>().TableName;
        }

        public string GetTableName(Type entityType)
        {
            var attr = entityType.GetCustomAttribute<TableAttribute>();
            if (attr != null)
                return attr.Name;

            // The non-generic overload falls back to the map from DapperConfig.Configuration
            // instead.
            return Cashier.Common.Dapper.DapperConfig
                .Configuration.GetMap(entityType).TableName;
        }

        /// <summary>
        /// 创建数据库连接
        /// </summary>
        /// <returns></returns>
        public SqliteConnection CreteConnection()
        {
            // This reads the connection string current at call time. The caller owns the unopened
            // connection and must open and dispose it, and it is not tied to this thread's
            // transaction.
            var connString = ConnectionString;
            var connection = new SqliteConnection(connString);
            
            return connection;
        }

        /// <summary>
        /// 获取插入到数据库中的属性（可写并且非集合）
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<PropertyInfo> GetInsertableProperties(Type type)
        {
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            // Every public instance property is kept unless its type is a collection, with string
            // as the one exception. For example, int and string are kept, while List<int> and
            // byte[] are dropped.
            var insertableProperties = properties.Where(p => !typeof(IEnumerable).IsAssignableFrom(p.PropertyType) || p.PropertyType == typeof(string)).ToList();
            return insertableProperties;
        }
    }


    /// <summary>
    /// Selects the database file that InitDbHelper points at: Main is pos.db, Print is printer.db,
    /// and Order is order.db.
    /// </summary>
    public enum DBType
    {
        /// <summary>
        /// 主库
        /// </summary>
        Main,
        /// <summary>
        /// 打印设备相关库
        /// </summary>
        Print,
        /// <summary>
        /// 订单库
        /// </summary>
        Order,
    }
}
