/*
 * Runs Dapper queries and commands against SQLite, one connection per thread. Outside a
 * transaction, each call opens a new connection through DbConnectionFactory, runs its delegate and
 * then closes and disposes it. ExecuteTransaction sets a thread-static flag so that every helper
 * call made inside its action reuses the same open connection. That connection is closed only when
 * the transaction ends. A single static lock serializes opening and closing across all threads,
 * while the connection itself is kept per thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DapperExtensions;
using DapperExtensions.Mapper;
using Microsoft.Data.Sqlite;
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Infrastructure.ExceptionHandling;
using Dapper;
using NLog;

namespace Cashier.Data.Provider
{
    /// <summary>
    /// 数据库连接
    /// </summary>
    public static class DbHelper
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 线程级的结果对象
        /// </summary>
        [ThreadStatic]
        private static IDbConnection _conn;
        [ThreadStatic]
        private static string _xid;//记录事务Id，便于日志分析
        [ThreadStatic]
        private static bool _useTransaction=false;//用于表示当前事务是否已开启
        /// <summary>
        /// This lock is not thread-static, so opening and closing in any thread waits on the same
        /// object, even though each thread holds its own _conn.
        /// </summary>
        private static readonly object _locker=new object();

        /// <summary>
        /// 打开数据库链接
        /// </summary>
        /// <returns></returns>
        private static IDbConnection OpenConnection()
        {
            lock (_locker)
            {
                // Inside a transaction, the connection stored for this thread is created once,
                // tagged with a new xid, and then returned on every later call. This makes all
                // commands in the action share the connection on which BeginTransaction was
                // called.
                if (_useTransaction)
                {
                    if (_conn == null)
                    {
                        _conn = DbConnectionFactory.GetConnection();
                        _xid = Guid.NewGuid().ToString("N");
                        if (_logger.IsDebugEnabled) _logger.Debug($"开启新事务[xid={_xid}]");
                    }
                }
                else
                {
                    // Outside a transaction, a new connection replaces _conn on every call; the
                    // previous one was already disposed by CloseConnection at the end of its own
                    // call.
                    _conn = DbConnectionFactory.GetConnection();
                }

                //当数据库文件不存在时，Open方法会自动创建数据库文件
                if (_conn.State != ConnectionState.Open)
                {
                    _conn.Open();
                }

                return _conn;
            }
        }

        /// <summary>
        /// Opens a connection and then releases it through CloseConnection, so outside a
        /// transaction the connection is closed and disposed straight away.
        /// </summary>
        public static void SetPwd(string pwd)
        {
            try
            {
                OpenConnection();
            }
            finally
            {
                CloseConnection();
            }
        }

        private static void CloseConnection()
        {
            lock (_locker)
            {
                //当使用事务时，需要先提交并关闭事务，才能关闭连接，否则抛出Database is locked 异常
                //所以此处什么都不做，关闭连接操作由ExecuteTransaction方法中的CloseConnectionInternal方法执行
                if (!_useTransaction)
                {
                    CloseConnectionInternal();
                }
            }
        }

        /// <summary>
        /// Closes, disposes and clears _conn only when it is open; a connection in any other state
        /// stays referenced in _conn.
        /// </summary>
        private static void CloseConnectionInternal()
        {
            if (_conn?.State == ConnectionState.Open)
            {
                _conn.Close();
                _conn.Dispose();
                _conn = null;
            }
        }

        /// <summary>
        /// Adapts a void action to ExecuteFunc by returning null, so it gets the same open and
        /// close handling.
        /// </summary>
        public static void ExecuteAction(Action<IDbConnection> action)
        {
            ExecuteFunc<object>(conn =>
            {
                action.Invoke(conn);
                return null;
            });
        }

        /// <summary>
        /// ToList materializes the rows before ExecuteFunc closes the connection.
        /// </summary>
        public static List<T> SelectList<T>(string sql,object param=null)
        {
            return ExecuteFunc<List<T>>(conn =>
            {
                return conn.Query<T>(sql, param).ToList();
            });
        }

        public static T SelectOne<T>(string sql, object param = null)
        {
            return ExecuteFunc<T>(conn =>
            {
                // When the query returns no row, QueryFirstOrDefault yields default(T), for
                // example null for a class or 0 for an int.
                return conn.QueryFirstOrDefault<T>(sql, param);
            });
        }

        /// <summary>
        /// Opens or reuses this thread's connection, passes it to the delegate and returns the
        /// delegate's result. The finally block closes the connection unless a transaction is
        /// active. An exception thrown while closing goes to Handle, so it does not replace the
        /// delegate's result or exception at this point.
        /// </summary>
        public static R ExecuteFunc<R>(Func<IDbConnection, R> action)
        {
            try
            {
                OpenConnection();
                return action.Invoke(_conn);
            }
            finally
            {
                try
                {
                    CloseConnection();
                }
                catch (Exception e)
                {
                    e.Handle();
                }
                
            }
        }

        /// <summary>
        /// Runs the action inside one SQLite transaction on this thread. The action is expected to
        /// make its database calls through DbHelper methods so that they pick up the shared
        /// connection. Commit follows a normal return; any exception triggers a rollback, if a
        /// transaction was begun, and is then rethrown.
        /// </summary>
        public static void ExecuteTransaction(Action action)
        {
            IDbTransaction tran = null;
            
            try
            {
                // The flag must be set before OpenConnection so the connection is kept in _conn
                // and survives the CloseConnection calls made by helper methods inside the action.
                _useTransaction = true;

                OpenConnection();

                tran = _conn.BeginTransaction();

                action.Invoke();

                tran.Commit();

                if (_logger.IsDebugEnabled)
                    _logger.Debug($"事务[xid={_xid}]已成功提交");
            }
            catch
            {
                if (tran != null)
                {
                    // tran is still null if OpenConnection or BeginTransaction threw, and then
                    // there is nothing to roll back.
                    tran.Rollback();
                }

                if (_logger.IsDebugEnabled)
                    _logger.Debug($"事务[xid={_xid}]执行失败，已回滚");

                throw;
            }
            finally
            {
                //不考虑tran变量是否为null，此处一定需要关闭连接
                //因为OpenConnection方法中使用了同步对象，一旦连接不关闭，则其它所有的DB操作都将阻塞，导致卡死
                try
                {
                    // CloseConnectionInternal is called directly because CloseConnection would do
                    // nothing while _useTransaction is still true; the flag and xid are reset only
                    // afterwards.
                    CloseConnectionInternal();
                    if (_logger.IsDebugEnabled)
                        _logger.Debug($"事务[xid={_xid}]执行完毕，关闭连接");
                }
                catch (Exception e)
                {
                    e.Handle();
                }
                
                _useTransaction = false;
                _xid = null;
            }
        }

        /// <summary>
        /// 执行insert update delete 等SQL语句，返回操作所影响的行数
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string sql,object param=null)
        {
            // The result is assigned inside the delegate; if Execute throws, the exception
            // propagates and this value is never returned.
            int result = -1;
            ExecuteAction((conn) =>
            {
                result = conn.Execute(sql, param);
            });

            return result;
        }

        /// <summary>
        /// 返回SQL语句或存储过程的第一行第一列的值，如果该值为NULL，则返回null
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static object ExecuteScalar(string sql)
        {
            object result = null;
            ExecuteAction(conn =>
            {
                result = conn.ExecuteScalar(sql);
            });

            return result;
        }

        /// <summary>
        /// 返回第一行第一列的值并转换为T，值为NULL时返回default(T)
        /// </summary>
        public static T ExecuteScalar<T>(string sql)
        {
            return ExecuteFunc(conn => conn.ExecuteScalar<T>(sql));
        }

        /// <summary>
        /// 执行SQL检索，返回查询出的结果数量
        /// </summary>
        /// <param name="countSql">返回结果数量的SQL语句</param>
        /// <returns></returns>
        public static int SelectCount(string countSql)
        {
            // Runs the count query through ExecuteScalar and converts the returned object with
            // ToInt.
            return ExecuteScalar(countSql).ToInt();
        }

        public static string GetTableName<T>() where T : class, new()
        {
            // Reads the table name from the DapperExtensions mapper registered for T, that is, the
            // name given to Table(...) in its ClassMapper.
            return DapperExtensions.DapperExtensions.GetMap<T>().TableName;
        }

        public static string GetTableName(Type entityType)
        {
            // Looks up the mapper through Cashier.Common.Dapper.DapperConfig.Configuration instead
            // of the DapperExtensions global used by the generic overload.
            return Cashier.Common.Dapper.DapperConfig.Configuration.GetMap(entityType).TableName;
        }
    }
}
