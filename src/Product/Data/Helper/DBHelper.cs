/*
 * Runs SQL against the local SQLite product database through Dapper and hands out connections to
 * it. Outside a transaction, each call builds its own SqliteConnection and releases it when done.
 * The transaction methods keep per-flow state in AsyncLocal slots, and ExecuteFunc, ExecuteAction
 * and the methods built on them read that state. SelectList, SelectListAsync and
 * ExecuteNonQueryAsync always use a fresh connection. They log and swallow their errors, returning
 * null or -1 instead. The other query methods let exceptions propagate.
 */
using Cashier.Common;
using Cashier.Common.Dapper;
using Cashier.Common.Global;
using Cashier.Common.Interface;
using Dapper;
using Infrastructure.Interfaces;
using Microsoft.Data.Sqlite;
using Product.Data.Config;
using Product.Data.Config.TypeHandler;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Reflection;

namespace Product.Data.Helper
{
    /// <summary>
    /// Wraps Dapper over the local product database. Outside a transaction each call uses its own
    /// connection. Inside ExecuteTransaction or ExecuteTransactionAsync, calls made through
    /// ExecuteFunc from the same thread or async flow share _conn so they run in that one transaction.
    /// </summary>
    public class DBHelper
    {
        /// <summary>
        ///     使用连接池，不用每次打开都要关闭连接
        /// </summary>
        private static string ConnectionString =
            $@"Data Source=" + Global.LocalAppDataPath.Replace("\\", "/") + @"/data/db/product.db;"+ "Cache=Shared;";



        private readonly ILsLogger _logger;
        /// <summary>
        /// This lock is shared by the whole instance, so OpenConnection and CloseConnection are
        /// serialised across all callers, even though each flow's connection state is separate.
        /// </summary>
        private readonly object _locker = new object();

        // 这部分是基于Dapper进行封装的，建议参考Dapper项目文档
        // Each thread or async flow sees only its own transaction state, so other callers of this
        // helper never join or close another caller's transaction connection.
        private readonly AsyncLocal<bool> _useTransactionLocal = new AsyncLocal<bool>();
        /// <summary>
        /// True only while ExecuteTransaction or ExecuteTransactionAsync runs in this flow;
        /// ExecuteFunc and CloseConnection decide on it whether to reuse or keep the shared
        /// connection.
        /// </summary>
        private bool _useTransaction { get => _useTransactionLocal.Value; set => _useTransactionLocal.Value = value; }

        private readonly AsyncLocal<IDbConnection> _connLocal = new AsyncLocal<IDbConnection>();
        /// <summary>
        /// Set by OpenConnection and ExecuteTransactionAsync; CloseConnectionInternal sets it back
        /// to null after closing it.
        /// </summary>
        private IDbConnection _conn { get => _connLocal.Value; set => _connLocal.Value = value; }

        private readonly AsyncLocal<string> _xidLocal = new AsyncLocal<string>();
        /// <summary>
        /// A Guid in N format (32 hex digits), used only in debug log lines to tie one
        /// transaction's messages together; it is set when OpenConnection starts a transaction
        /// connection.
        /// </summary>
        private string _xid { get => _xidLocal.Value; set => _xidLocal.Value = value; }

        public DBHelper(ILsLogger logger)
        {
            _logger = logger;
        }

        SqliteConnection GetConnection()
        {
            // Returns an unopened connection. For example, a LocalAppDataPath of C:\App gives Data
            // Source=C:/App/data/db/product.db;Cache=Shared;.
            return new SqliteConnection(ConnectionString);
        }
        /// <summary>
        /// Returns an open connection. Inside a transaction it reuses this flow's _conn, creating
        /// it and a new _xid only on the first call. Outside a transaction it replaces _conn with a
        /// new connection on every call.
        /// </summary>
        IDbConnection OpenConnection()
        {
            lock (_locker)
            {
                if (_useTransaction)
                {
                    if (_conn == null)
                    {
                        _conn = GetConnection();
                        _xid = Guid.NewGuid().ToString("N");
                        if (_logger.IsDebugEnabled)
                        {
                            _logger.Debug($"开启新事务[xid={_xid}]");
                        }
                    }
                    else
                    {
                        if (_logger.IsTraceEnabled)
                        {
                        }
                    }
                }
                else
                {
                    _conn = GetConnection();
                    if (_logger.IsTraceEnabled)
                    {
                    }
                }

                // A reused transaction connection is already open, so only a new connection is
                // opened here.
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }

                return _conn;
            }
        }

        /// <summary>
        ///  执行数据库的优化命令
        /// </summary>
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
                // Inside a transaction, the connection opened here stays open, because
                // CloseConnection returns early.
                OpenConnection();
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        ///     关闭活动连接
        /// </summary>
        void CloseConnection()
        {
            lock (_locker)
            {
                // The shared transaction connection is closed only by the finally blocks of the
                // transaction methods.
                if (_useTransaction)
                {
                    return;
                }

                CloseConnectionInternal();
                if (_logger.IsTraceEnabled)
                {
                }
            }
        }

        /// <summary>
        /// Closes and disposes a connection that this helper handed out. Null is ignored, and an
        /// ObjectDisposedException from Close is swallowed; Dispose still runs after it.
        /// </summary>
        void CloseConnection(IDbConnection conn)
        {
            if (conn == null)
            {
                return;
            }

            try
            {
                conn.Close();
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                conn.Dispose();
            }
        }

        /// <summary>
        /// Acts only when _conn is open; a null or closed _conn is left as it is.
        /// </summary>
        void CloseConnectionInternal()
        {
            if (_conn?.State == ConnectionState.Open)
            {
                _conn.Close();
                _conn.Dispose();
                _conn = null;
            }
        }

        /// <summary>
        /// Goes through ExecuteFunc, so the action gets the open transaction's connection when
        /// there is one.
        /// </summary>
        public void ExecuteAction(Action<IDbConnection> action)
        {
            ExecuteFunc<object>(conn =>
            {
                action.Invoke(conn);
                return null;
            });
        }


        /// <summary>
        /// 查询数据常规情况下建议统一使用这个方法，或对应异步方法
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public List<T> SelectList<T>(string sql, object param = null)
        {
            IDbConnection conn = null;
            try
            {
                // The connection is left unopened: Dapper opens it for the query and closes it
                // again, and the finally block disposes it. This connection is never the
                // transaction's.
                conn = GetConnection();
                return conn.Query<T>(sql, param).ToList();

            }
            catch (Exception e)
            {
                _logger.Error(e, "SelectList执行出错");

                //  通常查询失败对System而言没有影响，因此所有的异常都应该被截断
                // 方便日后处理异常日志
                return null;
            }

            finally
            {
                try
                {
                    CloseConnection(conn);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "SelectList关闭连接出错");
                }
            }
        }

        /// <summary>
        /// Runs an async action inside one transaction on a new connection stored in this flow's
        /// _conn. Commit happens only after the action completes; any exception causes a rollback
        /// and is rethrown.
        /// </summary>
        public async Task ExecuteTransactionAsync(Func<Task> action)
        {
            IDbTransaction transaction = null;
            try
            {
                _useTransaction = true;
                // This path does not go through OpenConnection, so no _xid is created for this
                // transaction.
                _conn = GetConnection();
                await ((SqliteConnection)_conn).OpenAsync();
                transaction = _conn.BeginTransaction();
                await action.Invoke();
                transaction.Commit();
            }
            catch
            {
                // transaction is null if opening the connection or BeginTransaction failed, so
                // there is then nothing to roll back.
                transaction?.Rollback();
                throw;
            }
            finally
            {
                // Runs after both commit and rollback; clearing the flag sends later calls in this
                // flow back to per-call connections.
                CloseConnectionInternal();
                _useTransaction = false;
                _xid = null;
            }
        }
        /// <summary>
        ///   批量执行
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public async Task<int> ExecuteBatchAsync(string sql, IEnumerable<object> parameters)
        {
            // Runs sql once per parameter object inside one transaction and sums the affected
            // rows. For example, three objects that each update one row give 3. If any row fails,
            // all rows are rolled back and the exception propagates.
            int total = 0;
            await ExecuteTransactionAsync(async () =>
            {
                foreach (var rowParameters in parameters)
                {
                    // _conn here is the transaction connection that ExecuteTransactionAsync set
                    // before invoking this lambda.
                    total += await _conn.ExecuteAsync(sql, rowParameters);
                }
            });

            return total;
        }

        /// <summary>
        /// Async form of SelectList: it uses a fresh connection that Dapper opens and closes, and
        /// turns any error into a logged null.
        /// </summary>
        public async Task<List<T>> SelectListAsync<T>(string sql, object param = null)
        {
            IDbConnection conn = null;
            try
            {
                conn = GetConnection();
                return (await conn.QueryAsync<T>(sql, param)).AsList();
            }
            catch (Exception e)
            {
                _logger.Error(e, "SelectListAsync 执行出错");

                //  通常查询失败对System而言没有影响，因此所有的异常都应该被截断
                // 方便日后处理异常日志
                return null;
            }

            finally
            {
                try
                {
                    CloseConnection(conn);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "SelectListAsync 关闭连接出错");
                }
            }
        }








        /// <summary>
        ///  查询数据常规情况下建议统一使用这个方法
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T SelectOne<T>(string sql, object param = null)
        {
            // Returns the first row mapped to T, or default(T) when there are no rows. Unlike
            // SelectList, errors propagate, and the query joins an open transaction.
            return ExecuteFunc<T>(conn => conn.QueryFirstOrDefault<T>(sql, param));
        }

        /// <summary>
        /// Inside a transaction, the action receives this flow's open _conn. Otherwise it receives
        /// a new unopened connection. The action's result is returned as is, and its exceptions
        /// propagate.
        /// </summary>
        public R ExecuteFunc<R>(Func<IDbConnection, R> action)
        {
            IDbConnection conn = null;
            try
            {
                if (_useTransaction)
                {
                    conn = this._conn;
                }
                else
                {
                    conn = GetConnection();
                }

                return action.Invoke(conn);
            }
            finally
            {
                try
                {
                    // The transaction connection is never closed here. A per-call connection is
                    // closed only if it is still open, as after GetDataTable opens it itself.
                    if (!_useTransaction && conn != null && conn.State == ConnectionState.Open)
                    {
                        CloseConnection(conn);
                    }
                }
                catch (ObjectDisposedException)
                {
                }
                catch (Exception e)
                {
                    _logger.Error(e, "ExecuteFunc关闭连接出错");
                }
            }
        }










        /// <summary>
        /// Synchronous transaction. It first closes any connection left in this flow's _conn, then
        /// OpenConnection creates a new one with a new _xid. The action runs between
        /// BeginTransaction and Commit. Work inside the action joins the transaction only through
        /// ExecuteFunc-based methods or ExecuteNonQueryTransaction.
        /// </summary>
        public void ExecuteTransaction(Action action)
        {
            IDbTransaction transaction = null;
            try
            {
                _useTransaction = true;
                try
                {
                    if (_conn != null)
                    {
                        if (_conn.State == ConnectionState.Open)
                        {
                            _conn.Close();
                            _conn.Dispose();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure closing the old connection is only logged, so the transaction
                    // still starts.
                    _logger.Error("尝试关闭连接异常", ex);
                }
         

                // Clearing _conn makes OpenConnection create a new transaction connection and _xid
                // instead of reusing the old one.
                _conn = null;
                OpenConnection();
                transaction = _conn.BeginTransaction();
                action.Invoke();
                transaction.Commit();
                if (_logger.IsDebugEnabled)
                {
                    _logger.Debug($"事务[xid={_xid}]已成功提交");
                }
            }
            catch
            {
                // Reached when the action or Commit throws; the exception is rethrown after the
                // rollback.
                transaction?.Rollback();
                if (_logger.IsDebugEnabled)
                {
                    _logger.Debug($"事务[xid={_xid}]执行失败，已回滚");
                }

                throw;
            }
            finally
            {
                try
                {
                    CloseConnectionInternal();
                    if (_logger.IsDebugEnabled)
                    {
                        _logger.Debug($"事务[xid={_xid}]执行完毕，关闭连接");
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e, "关闭事务连接出错");
                }

                // Reset after closing, so the next call in this flow uses its own connection.
                _useTransaction = false;
                _xid = null;
            }
        }

        #region 非查询

        /// <summary>
        /// 返回受影响的行数，常规情况下建议统一使用这个方法
        /// </summary>
        public int ExecuteNonQuery(string sql, object param = null)
        {
            int result = -1;
            // Errors from Execute propagate here, unlike in ExecuteNonQueryAsync.
            ExecuteAction(conn => { result = conn.Execute(sql, param); });

            return result;
        }


 
        /// <summary>
        ///     返回受影响的行数
        ///     <para>事务内执行</para>
        /// </summary>
        public int ExecuteNonQueryTransaction(string sql, object param = null)
        {
            int result = -1;
            // Uses this flow's _conn directly, so it must be called from inside the action of
            // ExecuteTransaction or ExecuteTransactionAsync.
            result = _conn.Execute(sql, param);
            return result;
        }

        public async Task<int> ExecuteNonQueryAsync(string sql, object param = null)
        {
            // Returned, after logging, when the statement throws; this method always uses a fresh
            // connection, never the transaction's.
            int result = -1;
            IDbConnection conn = null;
            try
            {
                conn = GetConnection();
                return await conn.ExecuteAsync(sql, param);
            }
            catch (Exception e)
            {
                _logger.Error(e, "SelectList执行出错");

                //  通常查询失败对System而言没有影响，因此所有的异常都应该被截断
                // 方便日后处理异常日志
                return result;
            }

            finally
            {
                try
                {
                    CloseConnection(conn);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "关闭连接出错");
                }
            }
        }

        #endregion

        /// <summary>
        ///     返回首行首列的值并转换为指定类型
        /// </summary>
        public T ExecuteScalar<T>(string sql)
        {
            object result = null;
            ExecuteAction(conn =>
            {
                result = conn.ExecuteScalar(sql);
            });
            // No row or a SQL NULL gives default(T), for example 0 for int.
            if (result == null || result == DBNull.Value)
            {
                return default(T);
            }

            // For example, SQLite returns a COUNT as long 5, which becomes int 5 when T is int; a
            // T that Convert.ChangeType cannot reach throws.
            return (T)Convert.ChangeType(result, typeof(T));
        }
        public object ExecuteScalar(string sql)
        {
            object result = null;
            // Returns the first column of the first row as the provider gives it, with no
            // conversion.
            ExecuteAction(conn =>
            {
                result = conn.ExecuteScalar(sql);
            });
            return result;
        }

  

        #region 降级方案

        /// <summary>
        ///     使用该方法进行简易查询，结果以DataTable返回
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string sql)

        {
            
            // Reads every row and column of sql into a DataTable through a SqliteDataReader; the
            // table is fully filled before the reader and command are disposed.
            return ExecuteFunc<DataTable>(conn =>
            {
                var table = new DataTable();
                // Outside a transaction ExecuteFunc hands over an unopened connection.
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
                // CreateCommand gives the command the connection's pending transaction, if any.
                using (SqliteCommand cmd = ((SqliteConnection)conn).CreateCommand())
                {
                    cmd.CommandText = sql;
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        table.Load(reader);
                        return table;
                    }
                }
    
            });
        }

        #endregion


        /// <summary>
        ///     查询数量统计
        /// </summary>
        /// <param name="countSql">统计SQL</param>
        /// <returns></returns>
        public int SelectCount(string countSql)
        {
            // Converts the raw scalar with the ToInt extension; errors from the query propagate.
            return ExecuteScalar(countSql).ToInt();
        }
        /// <summary>
        /// 获取泛型类表名
        /// </summary>
        /// <typeparam name="T">泛型类</typeparam>
        /// <returns></returns>
        public string GetTableName<T>()
            where T : class, new()
        {
            // A [Table] attribute on the class takes priority; otherwise the name comes from the
            // DapperExtensions class map.
            var tableAttribute = typeof(T).GetCustomAttribute<TableAttribute>();
            if (tableAttribute != null)
            {
                return tableAttribute.Name;
            }
            var map = DapperExtensions.DapperExtensions.GetMap<T>();
            return map.TableName;
        }
        public string GetTableName(Type entityType)
        {
            var tableAttribute = entityType.GetCustomAttribute<TableAttribute>();
            if (tableAttribute != null)
            {
                return tableAttribute.Name;
            }

            // Unlike the generic overload, this reads the map from
            // Cashier.Common.Dapper.DapperConfig.Configuration.
            var map = Cashier.Common.Dapper.DapperConfig.Configuration.GetMap(entityType);
            return map.TableName;
        }
        /// <summary>
        /// 单独新建连接
        /// </summary>
        /// <returns></returns>
        public SqliteConnection CreteConnection()
        {
            // Returns a new, unopened connection that the caller owns and must dispose; it is
            // never tied to a transaction.
            return new SqliteConnection(ConnectionString);
        }
    }
}
