using Cashier.Common.Global;
using Dapper;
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

namespace Order.Data.Helper
{
    /// <summary>
    /// 订单库（data/db/order.db）访问类：每次调用使用自己的连接
    /// </summary>
    public class DBHelper
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private static string ConnectionString => "Data Source=" + Global.LocalAppDataPath.Replace("\\", "/") + "/data/db/order.db;Cache=Shared;";

        /// <summary>
        /// 创建数据库连接（未打开，由调用方释放）
        /// </summary>
        public SqliteConnection CreteConnection()
        {
            return new SqliteConnection(ConnectionString);
        }

        public void ExecuteOptimize()
        {
            ExecuteAction(conn => conn.Execute("PRAGMA optimize;"));
        }

        /// <summary>
        /// Runs the action on a new connection; its exceptions propagate.
        /// </summary>
        public void ExecuteAction(Action<IDbConnection> action)
        {
            using var conn = CreteConnection();
            action(conn);
        }

        /// <summary>
        /// Null on failure (logged), an empty list when no row matches.
        /// </summary>
        public List<T> SelectList<T>(string sql, object param = null)
        {
            try
            {
                using var conn = CreteConnection();
                return conn.Query<T>(sql, param).ToList();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "SelectList执行出错" + sql);
                return null;
            }
        }

        /// <summary>
        /// default(T) when no row matches.
        /// </summary>
        public T SelectOne<T>(string sql, object param = null)
        {
            using var conn = CreteConnection();
            return conn.QueryFirstOrDefault<T>(sql, param);
        }

        /// <summary>
        /// 执行非查询类型的操作，返回影响行数
        /// </summary>
        public int ExecuteNonQuery(string sql, object param = null)
        {
            using var conn = CreteConnection();
            return conn.Execute(sql, param);
        }

        /// <summary>
        /// -1 on failure (logged), else the number of rows changed.
        /// </summary>
        public async Task<int> ExecuteNonQueryAsync(string sql, object param = null)
        {
            try
            {
                await using var conn = CreteConnection();
                return await conn.ExecuteAsync(sql, param);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "ExecuteNonQueryAsync执行出错" + sql);
                return -1;
            }
        }

        /// <summary>
        /// 执行带返回值的SQL，返回首行首列
        /// </summary>
        public object ExecuteScalar(string sql)
        {
            using var conn = CreteConnection();
            return conn.ExecuteScalar(sql);
        }

        /// <summary>
        /// 计算总行数
        /// </summary>
        public int SelectCount(string countSql)
        {
            return ExecuteScalar(countSql).ToInt(0);
        }

        /// <summary>
        /// A [Table] attribute wins; else the DapperExtensions class map names the table.
        /// </summary>
        public string GetTableName<T>() where T : class, new()
        {
            return typeof(T).GetCustomAttribute<TableAttribute>()?.Name ?? DapperExtensions.DapperExtensions.GetMap<T>().TableName;
        }

        public string GetTableName(Type entityType)
        {
            return entityType.GetCustomAttribute<TableAttribute>()?.Name ?? Cashier.Common.Dapper.DapperConfig.Configuration.GetMap(entityType).TableName;
        }

        /// <summary>
        /// 获取插入到数据库中的属性（非集合；string 保留）
        /// </summary>
        public List<PropertyInfo> GetInsertableProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => !typeof(IEnumerable).IsAssignableFrom(p.PropertyType) || p.PropertyType == typeof(string)).ToList();
        }

        /// <summary>
        /// INSERT OR REPLACE of the entity's insertable properties; the entity itself is the parameter.
        /// </summary>
        public (string strSql, object parameter) BuildInsertCommand<T>(T entity) where T : class
        {
            var properties = GetInsertableProperties(typeof(T));
            var columns = string.Join(",", properties.Select(p => p.Name));
            var values = string.Join(",", properties.Select(p => "@" + p.Name));
            return ($"INSERT OR REPLACE INTO {GetTableName(typeof(T))} ({columns}) VALUES ({values})", entity);
        }

        /// <summary>
        /// UPDATE of every insertable, non-class property except id and the condition column, for
        /// the rows whose conditionField equals conditionValue.
        /// </summary>
        public (string strSql, object parameter) BuildUpdateCommand<T>(T entity, string conditionValue, string conditionField) where T : class
        {
            var properties = GetInsertableProperties(typeof(T))
                .Where(p => p.CanWrite && !p.Name.Equals("id", StringComparison.OrdinalIgnoreCase)
                    && !p.Name.Equals(conditionField, StringComparison.OrdinalIgnoreCase)
                    && (!p.PropertyType.IsClass || p.PropertyType == typeof(string))).ToList();
            var parameter = new DynamicParameters();
            foreach (var p in properties)
            {
                parameter.Add(p.Name, p.GetValue(entity));
            }
            parameter.Add("conditionValue", conditionValue);
            var set = string.Join(",", properties.Select(p => $"{p.Name}=@{p.Name}"));
            return ($"UPDATE {GetTableName(typeof(T))} SET {set} WHERE {conditionField}=@conditionValue", parameter);
        }
    }
}
