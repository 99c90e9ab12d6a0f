/*
 * Generic Dapper data access for one entity type T in the local product database. Each public
 * method either builds SQL from the table-name templates or passes an entity, condition or
 * predicate to Dapper Extensions. It then runs the work through the private ExecuteFunc, which
 * hands it to DBHelper.ExecuteAction, so a call made inside a DBHelper transaction on the same
 * thread or async flow uses that transaction's connection. Insert and BatchInsert first fill a
 * missing long or string key from IdWorker. Many methods reject null arguments or empty where
 * strings with ArgumentNullException before any SQL runs.
 */
using Cashier.Common.Share;
using Dapper;
using DapperExtensions;
using DapperExtensions.Mapper;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using NLog;
using Product.Data.Helper;
using Product.Data.Sql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Product.Data.DAL
{
    public class EntityBaseDAL<T> where T : class, new()
    {
        /// <summary>
        /// Used here to log insert failures together with the serialized entity data.
        /// </summary>
        private static readonly NLog.Logger _logger = LogManager.GetLogger("sqlPerf");

        /// <summary>
        /// The delete lambdas return this on success, but callers read the captured bool, not this
        /// value.
        /// </summary>
        private const int NoneInt = -1;


        readonly DBHelper _db;

        public string DeleteTemplate { get { return "delete from " + GetTableName() + " /**where**/"; } }
        public string SelectTemplate { get { return "select * from " + GetTableName() + " /**where**/"; } }
        public string CountTemplate { get { return "select count(*) from " + GetTableName() + " /**where**/"; } }

        public string ExistsTemplate { get { return "select 1 from " + GetTableName() + " /**where**/"; } }
        #region construct

        public EntityBaseDAL(DBHelper db)
        {
            _db = db;
        }

        #endregion

        #region insert&delete&update

        /// <summary>
        /// 新增
        /// </summary>
        public bool Insert(T entity)
        {
            try
            {
                // A zero long key or an empty string key is filled before the insert, and a key
                // the caller set is kept. For example, an entity with Id 0 leaves this method
                // carrying IdWorker's next id.
                var keyProperty = GetKeyProperty();
                GenerateIdWhenMissing(entity, keyProperty);
                ExecuteFunc(SqlOperation.Insert, conn =>
                {
                    conn.Insert(entity);
                    return 1;
                });
                return true;
            }
            catch
            {
                // Any exception is logged with the table name and the serialized entity, then
                // rethrown unchanged.
                var logMessage = $"数据库Insert发生错误，表名：{GetTableName()}，写入的数据为：{JsonConvert.SerializeObject(entity)}";
                _logger.Error(logMessage);
                throw;
            }
        }

        public void BatchInsert(IEnumerable<T> entities)
        {
            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }
            try
            {
                var keyProperty = GetKeyProperty();
                // Keys are filled for every entity before the batch insert runs.
                foreach (var entity in entities)
                {
                    GenerateIdWhenMissing(entity, keyProperty);
                }
                ExecuteFunc(SqlOperation.Insert, conn =>
                {
                    conn.Insert(entities);
                    return true;
                });
            }
            catch (SqliteException)
            {
                // Only SqliteException is logged here; other exceptions pass up without a log
                // entry.
                _logger.Error($"批量写入数据库发生错误，写入的数据为：{JsonConvert.SerializeObject(entities)}");
                throw;
            }
        }

        public void UpdateById(T entity)
        {
            // Update's bool is mapped to 1 or 0 but not returned, so the caller cannot tell
            // whether a row matched.
            ExecuteFunc(SqlOperation.Update, conn => conn.Update(entity) ? 1 : 0);
        }

        public bool DeleteById(T entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }
            ExecuteFunc(SqlOperation.Delete, conn => conn.Delete(entity) ? 1 : 0);
            // Returns true whenever Delete does not throw, even if no row matched.
            return true;
        }

        public bool DeleteByCondition(object condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException(nameof(condition));
            }

            var result = false;
            ExecuteFunc(SqlOperation.Delete, conn =>
            {
                // result carries Delete's outcome out of the closure, and the lambda's own int is
                // discarded.
                result = conn.Delete<T>(condition);
                if (!result)
                {
                    return 0;
                }
                else
                {
                    return NoneInt;
                }
            });
            return result;
        }

        public bool DeleteByPredicate(IPredicate predicate)
        {
            if (predicate == null)
            {
                throw new ArgumentNullException(nameof(predicate));
            }

            var result = false;
            ExecuteFunc(SqlOperation.Delete, conn =>
            {
                result = conn.Delete<T>(predicate);
                if (!result)
                {
                    return 0;
                }
                else
                {
                    return NoneInt;
                }
            });
            return result;
        }

        public bool DeleteByWhere(string where)
        {
            if (string.IsNullOrEmpty(where))
            {
                throw new ArgumentNullException(nameof(where));
            }

            // The where text goes verbatim into DeleteTemplate, and rejecting an empty string
            // above means this method always carries a condition. It returns true only when at
            // least one row was affected.
            var fullSql = SqlClause.New().And(where).BuildFromTemplate(DeleteTemplate);
            var result = ExecuteFunc(SqlOperation.Delete, conn => conn.Execute(fullSql));
            return result > 0;
        }

        public bool DeleteAll()
        {
            return ExecuteFunc(SqlOperation.Delete, conn => conn.Delete<T>(new { }));
        }

        #endregion

        #region select

        public T GetById(long id)
        {
            // The id is boxed so that it binds to Dapper Extensions' Get<T>(object) overload,
            // which looks the row up by its mapped key.
            return ExecuteFunc(SqlOperation.Select, conn => conn.Get<T>((object)id));
        }

        public T GetByWhere(string where, params string[] columns)
        {
            if (string.IsNullOrEmpty(where))
            {
                throw new ArgumentNullException(nameof(where));
            }

            // columns narrows the select list; only the first matching row comes back, or
            // default(T) when none matches.
            var fullsql = SqlClause.New().And(where).Columns(columns).BuildFromTemplate(SelectTemplate);

            return ExecuteFunc(SqlOperation.Select, conn => conn.QueryFirstOrDefault<T>(fullsql));
        }

        public T GetByCondition(object condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException(nameof(condition));
            }

            // All matching rows are loaded and the first is kept. No order is applied, so with
            // several matches the chosen row is not fixed.
            return ExecuteFunc(SqlOperation.Select, conn => conn.GetList<T>(condition).FirstOrDefault());
        }

        public T GetBySql(string sql, object param = null)
        {
            var rightSql = TemplatedSqlBuilder.BuildSelectSql(sql, SelectTemplate);
            return ExecuteFunc(SqlOperation.Select, conn => conn.QueryFirstOrDefault<T>(rightSql, param), rightSql);
        }

        public T GetByPredicate(IPredicate predicate)
        {
            if (predicate == null)
            {
                throw new ArgumentNullException(nameof(predicate));
            }
            return ExecuteFunc(SqlOperation.Select, connection => connection.GetList<T>(predicate).FirstOrDefault());
        }

        public List<T> GetAll()
        {
            // A null predicate asks Dapper Extensions for every row in the table.
            return ExecuteFunc(SqlOperation.Select, conn => conn.GetList<T>(null).AsList());
        }

        public List<T> GetListByWhere(string where)
        {
            var fullSql = TemplatedSqlBuilder.BuildSelectSql(where, SelectTemplate);
            return ExecuteFunc(SqlOperation.Select, conn => conn.Query<T>(fullSql).AsList(), fullSql);
        }

        public List<T> GetList(string sql)
        {
            var fullSql = TemplatedSqlBuilder.BuildSelectSql(sql, SelectTemplate);
            return ExecuteFunc(SqlOperation.Select, conn => conn.Query<T>(fullSql).AsList(), fullSql);
        }

        public List<T> GetListBySql(string sql, object param = null)
        {
            // Unlike GetList, the sql runs exactly as given, without a template, and may bind
            // parameters.
            return ExecuteFunc(SqlOperation.Select, conn => conn.Query<T>(sql, param).ToList());
        }

        public List<T> GetListByCondition(object condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException(nameof(condition));
            }

            return ExecuteFunc(SqlOperation.Select, conn => conn.GetList<T>(condition).ToList());
        }

        public List<T> GetListByIds(IEnumerable<long> ids)
        {
            // The ids are joined with commas into an id in-list and sent through GetList.
            return InvocationHelper.GetListWithEmptyDefault(ids, idList => GetList($"id in ({idList.ToCommaSeparatedString()})"));
        }

        public List<T> GetPagedList(int pageSize, int pageIndex, string where, string orderBy, out int count, bool onlyCountWhenFirstPage = true)
        {
            var clause = SqlClause.New().And(where); // 默认先选择出所有的数据，然后在程序中使用LimitOffset进行分页 为了兼容SQL SERVER 2005
            if ((onlyCountWhenFirstPage && pageIndex == 1) || !onlyCountWhenFirstPage) // 如果是first page，或者调用方要求一直执行count
            {
                var countSql = clause.BuildFromTemplate(CountTemplate);
                count = ExecuteFunc(SqlOperation.Count, conn => conn.ExecuteScalar<int>(countSql), countSql);
            }
            else
            {
                // -1 marks that no count ran. For example, pageIndex 3 with the default flag
                // leaves count at -1, so callers keep the total from page 1.
                count = -1;
            }

            // The count SQL was built before OrderBy and Limit were added to the clause; the page
            // query adds both.
            var listSql = clause.OrderBy(orderBy).Limit(pageSize, pageIndex).BuildFromTemplate(SelectTemplate);
            return ExecuteFunc(SqlOperation.Select, conn => conn.Query<T>(listSql).AsList(), listSql);
        }

        public List<T> GetTopList(int topN, string where, string orderBy)
        {
            // Reuses the paging builder as page 1 with a page size of topN.
            var listSql = SqlClause.New().And(where).OrderBy(orderBy).Limit(topN, 1).BuildFromTemplate(SelectTemplate);
            return ExecuteFunc(SqlOperation.Select, conn => conn.Query<T>(listSql).AsList(), listSql);
        }

        public List<T> GetListByPredicate(IPredicate predicate)
        {
            if (predicate == null)
            {
                throw new ArgumentNullException(nameof(predicate));
            }
            return ExecuteFunc(SqlOperation.Select, connection => connection.GetList<T>(predicate).ToList());
        }

        #endregion

        #region count&exists

        public int GetCount(string where)
        {
            var fullsql = TemplatedSqlBuilder.Build(CountTemplate, where);
            return ExecuteFunc(SqlOperation.Count, conn => conn.ExecuteScalar<int>(fullsql), fullsql);
        }

        public bool ExistsAny()
        {
            var fullsql = TemplatedSqlBuilder.Build(ExistsTemplate, "");
            // Selects 1 from the table and maps the first row into T; any row gives a non-null
            // object, and an empty table gives null and so false.
            return ExecuteFunc(SqlOperation.Select, conn => conn.QueryFirstOrDefault<T>(fullsql), fullsql) != null;
        }

        #endregion

        #region custom

        public int ExecuteNonQuery(string sql)
        {
            return ExecuteNonQuery(sql, null);
        }

        public int ExecuteNonQuery(string sql, object param)
        {
            // A null or empty sql throws before any connection is used.
            if (sql.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(sql));
            }
            return ExecuteFunc(SqlOperation.Unspecified, conn => conn.Execute(sql, param), sql);
        }

        #endregion

        #region private

        private string GetTableName()
        {
            return _db.GetTableName<T>();
        }

        private R ExecuteFunc<R>(SqlOperation operation, Func<IDbConnection, R> func, string sql = null)
        {
            // ExecuteAction returns nothing, so the result is captured from inside its closure.
            // DBHelper decides whether the connection is the active transaction's or a new one.
            Stopwatch? stopWatch = _logger.IsDebugEnabled ? Stopwatch.StartNew() : null;
            var result = default(R);
            _db.ExecuteAction(conn =>
            {
                result = func.Invoke(conn);
            });
            return result;
        }

        private void GenerateIdWhenMissing(T entity, PropertyInfo keyProperty)
        {
            // Only long and string keys are generated; keys of any other type are left unchanged.
            if (keyProperty.PropertyType == typeof(long))
            {
                var currentValue = (long)keyProperty.GetValue(entity, null);
                if (currentValue == 0)
                {
                    keyProperty.SetValue(entity, IdWorker.Instance.nextId(), null);
                }
            }
            else if (keyProperty.PropertyType == typeof(string))
            {
                var currentValue = (string)keyProperty.GetValue(entity, null);
                if (currentValue.IsNullOrEmpty())
                {
                    // The same kind of numeric id is stored as its decimal string.
                    keyProperty.SetValue(entity, IdWorker.Instance.nextId().ToString(), null);
                }
            }
        }

        private PropertyInfo GetKeyProperty()
        {
            // Takes the first property in T's DapperExtensions class map whose KeyType is not
            // NotAKey.
            return DapperExtensions.DapperExtensions.GetMap<T>().Properties.FirstOrDefault(p => p.KeyType != KeyType.NotAKey).PropertyInfo;
        }

        #endregion
    }
}
