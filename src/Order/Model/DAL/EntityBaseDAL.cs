using Cashier.Common.Share;
using Dapper;
using DapperExtensions;
using DapperExtensions.Mapper;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using NLog;
using DBHelper = Order.Data.Helper.DBHelper;
using Cashier.Data.Sql;
using Cashier.Infrastructure.Invocation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Order.Model.DAL
{
    /// <summary>
    /// T must be a reference type with a parameterless constructor, as Dapper needs to build result
    /// rows and DapperExtensions needs to resolve a class map for T.
    /// </summary>
    public class EntityBaseDAL<T> where T : class, new()
    {
        /// <summary>
        /// Sentinel placed in the out count of GetPagedList when the count query is skipped, so
        /// callers can tell "not counted" apart from a real count of zero.
        /// </summary>
        private const int NoneInt = -1;

        /// <summary>
        /// The logger is static and so shared by every EntityBaseDAL&lt;T&gt;; it receives insert
        /// failures and its debug level decides whether ExecuteFunc creates a stopwatch.
        /// </summary>
        private static readonly NLog.Logger _logger = NLog.LogManager.GetLogger("sqlPerf");

        /// <summary>
        /// Supplies both the table name for T and the connection each query runs on.
        /// </summary>
        private readonly DBHelper _db;

        /// <summary>
        /// 删除语句模板（用于查询where）
        /// </summary>
        public string DeleteTemplate => "delete from " + GetTableName() + " /**where**/";

        /// <summary>
        /// 查询语句模板（用于查询where）
        /// </summary>
		public string SelectTemplate => "select * from " + GetTableName() + " /**where**/";

        /// <summary>
        /// 查询记录总数语句模板
        /// </summary>
		public string CountTemplate => "select count(*) from " + GetTableName() + " /**where**/";

        /// <summary>
        /// 判断是否存在某些记录的语句模板
        /// </summary>
		public string ExistsTemplate => "select 1 from " + GetTableName() + " /**where**/";

        public EntityBaseDAL(DBHelper db)
        {
            _db = db;
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="entity">要写入的实体对象</param>
        /// <returns>成功返回true，失败时抛出异常</returns>
        public bool Insert(T entity)
        {
            // Any exception is caught here so the table name and the entity as JSON can be logged;
            // the bare throw then rethrows it with its stack trace unchanged.
            try
            {
                // The key is resolved and filled before the connection is used, so the entity
                // already holds its id when the insert runs and keeps it after the call.
                var keyProperty = GetKeyProperty();
                GenerateIdWhenMissing(entity, keyProperty);

                ExecuteFunc<int>(SqlOperation.Insert,
                   conn =>
                   {
                       // The value from DapperExtensions Insert is dropped; success is signalled
                       // only by reaching return true, and failure only by an exception.
                       conn.Insert(entity);
                       return 1;
                   }
               );
                return true;
            }
            catch
            {
                var logstr = $"数据库Insert发生错误，表名：{GetTableName()}，写入的数据为：{JsonConvert.SerializeObject(entity)}";
                _logger.Error(logstr);
                throw;
            }
        }

        /// <summary>
        /// 批量写入
        /// </summary>
        /// <param name="entities">写入的实体对象列表</param>
        public void BatchInsert(IEnumerable<T> entities)
        {
            // A null list is rejected up front; an empty list passes on to the insert.
            if (entities == null)
            {
                throw new ArgumentNullException("entities");
            }
            try
            {
                // The key property is looked up once and reused for every entity in the batch.
                var keyProperty = GetKeyProperty();
                foreach (var entity in entities)
                {
                    GenerateIdWhenMissing(entity, keyProperty);
                }

                ExecuteFunc(SqlOperation.Insert,
                    conn =>
                    {
                        conn.Insert(entities);
                        return true;
                    }
                );
            }

            catch (SqliteException)
            {
                // Only a SqliteException is logged here; any other exception type leaves the
                // method without a log entry.
                _logger.Error($"批量写入数据库发生错误，写入的数据为：{JsonConvert.SerializeObject(entities)}");
                throw;
            }
        }

        /// <summary>
        /// 根据Id更新实体
        /// </summary>
        /// <param name="entity">要更新的实体对象</param>
        public void UpdateById(T entity)
        {
            // Whether the update matched a row is turned into 1 or 0, but the method returns
            // nothing, so callers cannot see a miss.
            ExecuteFunc(SqlOperation.Update, conn => conn.Update(entity) ? 1 : 0);
        }

        /// <summary>
        /// 根据Id删除实体
        /// </summary>
        /// <param name="entity">要删除的实体对象</param>
        /// <returns></returns>
        public bool DeleteById(T entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // The bool from Delete is mapped to 1 or 0 and then dropped, so this returns true even
            // when no row matched.
            ExecuteFunc(SqlOperation.Delete, conn => conn.Delete(entity) ? 1 : 0);
            return true;
        }

        /// <summary>
        /// 根据Ids删除多条实体
        /// </summary>
        /// <param name="ids">Id集合</param>
        public void DeleteByIds(IEnumerable<long> ids)
        {
            // A null or empty id set returns without touching the database, which also keeps an
            // empty "id in ()" clause from being built.
            if (ids.IsNullOrEmpty())
            {
                return;
            }

            // The ids are joined straight into the SQL text, e.g. { 3, 7 } becomes "id in (3,7)",
            // which DeleteByWhere then puts into DeleteTemplate.
            DeleteByWhere("id in (" + ids.ToCommaSeparatedString() + ")");
        }

        /// <summary>
        /// 根据特定条件删除
        /// </summary>
        /// <param name="condition">要删除的条件对象实体</param>
        public bool DeleteByCondition(object condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }

            var isDeleted = false;
            // The delegate's 0/-1 value is not used; the result reaches the caller through the
            // captured isDeleted variable.
            ExecuteFunc(SqlOperation.Delete,
                conn =>
                {
                    isDeleted = conn.Delete<T>(condition);
                    return isDeleted == false ? 0 : -1;
                });

            return isDeleted;
        }

        /// <summary>
        /// 根据特定条件删除
        /// </summary>
        /// <param name="predicate">要删除的条件对象实体</param>
        public bool DeleteByPredicate(IPredicate predicate)
        {
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }

            var isDeleted = false;
            // Same pattern as DeleteByCondition: the outcome is read from the captured flag, not
            // from what ExecuteFunc returns.
            ExecuteFunc(SqlOperation.Delete,
                conn =>
                {
                    isDeleted = conn.Delete<T>(predicate);
                    return isDeleted == false ? 0 : -1;
                });

            return isDeleted;
        }

        /// <summary>
        /// 根据where语句模板删除
        /// </summary>
        /// <param name="where">where字句，如：name like 'xiaoming%'</param>
        public bool DeleteByWhere(string where)
        {
            // A null or empty clause throws, so this method cannot be used to delete every row;
            // DeleteAll serves that case.
            if (where.IsNullOrEmpty())
            {
                throw new ArgumentNullException("where");
            }

            // The caller's text is added as a raw where condition and the result of building it
            // into DeleteTemplate is run as a plain statement.
            var sql = SqlClause.New().And(where).BuildFromTemplate(DeleteTemplate);
            var affectedRows = ExecuteFunc(SqlOperation.Delete, conn => conn.Execute(sql));
            return affectedRows > 0;
        }

        /// <summary>
        /// 清空所有对象
        /// </summary>
        public bool DeleteAll()
        {
            // An anonymous object with no properties is passed to DapperExtensions as the delete
            // condition, and its bool is returned.
            return ExecuteFunc(SqlOperation.Delete, conn => conn.Delete<T>(new { }));
        }

        /// <summary>
        /// 根据Id获取实体
        /// </summary>
        /// <param name="id">对象Id</param>
        /// <returns>与Id对应的对象实体，不存在则返回null</returns>
        public T GetById(long id)
        {
            // The id is given to DapperExtensions Get, which matches it against T's mapped key.
            return ExecuteFunc(SqlOperation.Select, conn => conn.Get<T>(id));
        }

        /// <summary>
        /// 根据where条件查询列表
        /// </summary>
        /// <param name="where">where字句，如：name like 'xiaoming%'</param>
        /// <param name="columns">查询返回结果集中包含的字段，不传或为空时返回所有字段</param>
        /// <returns></returns>
        public T GetByWhere(string where, params string[] columns)
        {
            if (where.IsNullOrEmpty())
            {
                throw new ArgumentNullException("where");
            }

            // Columns limits the selected fields; QueryFirstOrDefault then yields the first
            // matching row or null.
            var sql = SqlClause.New().And(where).Columns(columns).BuildFromTemplate(SelectTemplate);
            return ExecuteFunc(SqlOperation.Select, conn => conn.QueryFirstOrDefault<T>(sql));
        }

        /// <summary>
        /// 根据特定条件查询
        /// </summary>
        /// <param name="condition">查询的条件对象实体</param>
        /// <returns></returns>
        public T GetByCondition(object condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }

            return ExecuteFunc(SqlOperation.Select,
                conn =>
                {
                    // The whole matching list is fetched and only its first element kept, so an
                    // empty result gives null.
                    var result = conn.GetList<T>(condition);
                    return result.FirstOrDefault();
                });
        }

        /// <summary>
        /// 根据sql语句直接查询一条记录
        /// </summary>
        /// <param name="sql">完整的sql查询语句</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public T GetBySql(string sql, object param = null)
        {
            //符合select 模式的直接查。否则模板化sql后查询。

            var rightSql = TemplatedSqlBuilder.BuildSelectSql(sql, SelectTemplate);
            // The built SQL is also passed to ExecuteFunc as its sql argument, as the other
            // template-based queries do.
            return ExecuteFunc(SqlOperation.Select, conn => conn.QueryFirstOrDefault<T>(rightSql, param), rightSql);
        }

        /// <summary>
        /// 根据条件搜索实体
        /// </summary>
        /// <param name="predicate">条件</param>
        /// <returns>与条件匹配的实体</returns>
        public T GetByPredicate(IPredicate predicate)
        {
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }

            // Like GetByCondition, this reads the full list for the predicate and returns the
            // first entity or null.
            return ExecuteFunc(SqlOperation.Select, connection => connection.GetList<T>(predicate).FirstOrDefault());
        }

        /// <summary>
        /// 获取全部列表
        /// </summary>
        /// <returns></returns>
		public List<T> GetAll()
        {
            // AsList turns Dapper's result into a List<T> for the return type.
            return ExecuteFunc(SqlOperation.Select, conn => conn.GetList<T>().AsList());
        }

        /// <summary>
        /// 查询符合条件的列表
        /// </summary>
        /// <param name="where">where条件语句</param>
		public List<T> GetListByWhere(string where)
        {
            // The where text is run through BuildSelectSql with SelectTemplate, as in GetBySql and
            // GetList, instead of being put straight into the template.
            var sql = TemplatedSqlBuilder.BuildSelectSql(where, SelectTemplate);

            return ExecuteFunc(SqlOperation.Select,
                conn => conn.Query<T>(sql, param: null, transaction: null, buffered: true).AsList(), sql);
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sql">完整的sql查询语句</param>
        /// <returns></returns>
        public List<T> GetList(string sql)
        {
            var fullSql = TemplatedSqlBuilder.BuildSelectSql(sql, SelectTemplate);

            return ExecuteFunc(SqlOperation.Select,
                conn => conn.Query<T>(fullSql, param: null, transaction: null, buffered: true).AsList(), fullSql);
        }

        /// <summary>
        /// 根据sql语句直接查询列表
        /// </summary>
        /// <param name="sql">完整的sql查询语句</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public List<T> GetListBySql(string sql, object param = null)
        {
            // Unlike GetList, the SQL is sent exactly as given with its parameters; no template is
            // applied.
            return ExecuteFunc(SqlOperation.Select,
                conn => conn.Query<T>(sql, param).ToList());
        }

        /// <summary>
        /// 根据特定条件查询
        /// </summary>
        /// <param name="condition">查询的条件对象实体</param>
        /// <returns></returns>
        public List<T> GetListByCondition(object condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }

            // The condition object is handed to DapperExtensions, which builds the filter from it.
            return ExecuteFunc(SqlOperation.Select, conn => conn.GetList<T>(condition).ToList());
        }

        /// <summary>
        /// 根据id集合查询列表
        /// </summary>
        /// <param name="ids">id集合</param>
        /// <returns></returns>
        public List<T> GetListByIds(IEnumerable<long> ids)
        {
            // The ids and a delegate are passed to InvocationHelper; the delegate joins the ids
            // into "id in (...)" and runs it through GetList.
            return InvocationHelper.GetListWithEmptyDefault(ids,
                idList => GetList("id in (" + idList.ToCommaSeparatedString() + ")"));
        }

        /// <summary>
        /// 根据页号、每页条数查询列表
        /// </summary>
        /// <param name="pageSize">页记录数</param>
        /// <param name="pageIndex">页号，从1开始计算</param>
        /// <param name="where">Where 查询条件</param>
        /// <param name="orderBy">排序，如(Name ASC,Age Desc)</param>
        /// <param name="count">当前查询条件下的总记录数</param>
        /// <param name="onlyCountWhenFirstPage">是否仅第一页返回总数（第一页之后的查询不返回总数以提升查询性能）</param>
        /// <returns>符合查询条件的分页列表</returns>
        public List<T> GetPagedList(int pageSize, int pageIndex, string where, string orderBy, out int count, bool onlyCountWhenFirstPage = true)
        {
            // One builder is shared by both queries; the count SQL is built from it before OrderBy
            // and Limit are applied.
            var clauseBuilder = SqlClause.New().And(where);
            // The count runs on the first page or whenever onlyCountWhenFirstPage is false; e.g.
            // pageIndex 2 with the default true skips it and count becomes -1.
            if ((onlyCountWhenFirstPage && pageIndex == 1) || !onlyCountWhenFirstPage)
            {
                var countSql = clauseBuilder.BuildFromTemplate(CountTemplate);
                count = ExecuteFunc(SqlOperation.Count, conn => conn.ExecuteScalar<int>(countSql), countSql);
            }
            else
            {
                count = NoneInt;
            }

            // Limit gets the page size and 1-based page number, e.g. size 20 and page 3 for the
            // third block of 20 rows in orderBy order.
            var listSql = clauseBuilder.OrderBy(orderBy)
                .Limit(pageSize, pageIndex)
                .BuildFromTemplate(SelectTemplate);
            return ExecuteFunc(SqlOperation.Select,
                conn => conn.Query<T>(listSql).AsList(), listSql);
        }

        /// <summary>
        /// 按条件查询实体列表并返回排序后的topN条记录
        /// </summary>
        /// <param name="topN">要返回的记录条数</param>
        /// <param name="where">前置where条件，若要按全部记录排序可传null或空字符串</param>
        /// <param name="orderBy">排序，如(Name ASC,Age Desc)</param>
        /// <returns>符合查询条件的列表</returns>
        public List<T> GetTopList(int topN, string where, string orderBy)
        {
            // A top-N query is built as page 1 of size topN, reusing the paging clause.
            var listSql = SqlClause.New()
                .And(where)
                .OrderBy(orderBy)
                .Limit(topN, 1)
                .BuildFromTemplate(SelectTemplate);
            return ExecuteFunc(SqlOperation.Select,
                conn => conn.Query<T>(listSql).AsList(), listSql);
        }

        /// <summary>
        /// 根据条件查询列表
        /// </summary>
        /// <param name="predicate">查询的条件谓词</param>
        /// <returns></returns>
        public List<T> GetListByPredicate(IPredicate predicate)
        {
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }

            return ExecuteFunc(SqlOperation.Select, connection => connection.GetList<T>(predicate).ToList());
        }

        /// <summary>
        /// 获取符合条件的记录数
        /// </summary>
        /// <param name="where">where条件语句</param>
        public int GetCount(string where)
        {
            // Unlike GetPagedList, this builds the count from TemplatedSqlBuilder.Build with
            // CountTemplate and the raw where text.
            var sql = TemplatedSqlBuilder.Build(CountTemplate, where);
            return ExecuteFunc(SqlOperation.Count,
                conn => conn.ExecuteScalar<int>(sql), sql);
        }

        /// <summary>
        /// 判断当前模型对应的表中是否存在至少一行数据
        /// </summary>
        public bool ExistsAny()
        {
            var sql = TemplatedSqlBuilder.Build(ExistsTemplate, string.Empty);
            // The "select 1" row is read as T only to test for a row: a non-null result means at
            // least one row exists.
            return ExecuteFunc(SqlOperation.Select, conn => conn.QueryFirstOrDefault<T>(sql), sql) != null;
        }

        /// <summary>
        /// 执行SQL语句（适用于Insert、Update、Delete操作）
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <returns>受影响的行数</returns>
        public int ExecuteNonQuery(string sql)
        {
            // The one-argument overload forwards with a null parameter object.
            return ExecuteNonQuery(sql, null);
        }
        public int ExecuteNonQuery(string sql, object param)
        {
            if (sql.IsNullOrEmpty())
            {
                throw new ArgumentNullException("sql");
            }

            // Runs any statement with optional Dapper parameters and returns what Dapper Execute
            // reports as affected rows.
            return ExecuteFunc(SqlOperation.Unspecified, conn => conn.Execute(sql, param), sql);
        }

        /// <summary>
        /// 获取所在后台表名
        /// </summary>
        /// <returns>表名</returns>
        private string GetTableName()
        {
            // Delegates to DBHelper on every call, so all templates use whatever name DBHelper
            // maps T to.
            return _db.GetTableName<T>();
        }

        /// <summary>
        /// Runs a delegate on a connection from DBHelper and returns its value; every data method
        /// in this class goes through here.
        /// </summary>
        private R ExecuteFunc<R>(SqlOperation operation, Func<IDbConnection, R> func, string sql = null)
		{
            Stopwatch stopwatch = null;
			// The stopwatch is created and started only when debug logging is on, so no timer is
			// made otherwise.
			if (_logger.IsDebugEnabled)
			{
				stopwatch = new Stopwatch();
				stopwatch.Start();
			}
			// ExecuteAction takes a delegate that returns nothing, so the result is caught in this
			// local through the closure and returned after the call.
			R result = default(R);
			_db.ExecuteAction(delegate(IDbConnection conn)
			{
				result = func.Invoke(conn);
			});
			return result;
		}
        /// <summary>
        /// Fills a missing key: a long key equal to 0 gets IdWorker.Instance.nextId(), a null or
        /// empty string key gets that id as text; keys of other types, or keys already set, stay
        /// unchanged.
        /// </summary>
        private void GenerateIdWhenMissing(T entity, PropertyInfo keyProperty)
        {
            if (keyProperty.PropertyType == typeof(long))
            {
                // Zero counts as "no id", so an entity built with new T() and no Id set gets a
                // fresh id here.
                if ((long)keyProperty.GetValue(entity, null) == 0)
                {
                    keyProperty.SetValue(entity, IdWorker.Instance.nextId(), null);
                }
            }
            else if (keyProperty.PropertyType == typeof(string))
            {
                if (((string)keyProperty.GetValue(entity, null)).IsNullOrEmpty())
                {
                    keyProperty.SetValue(entity, IdWorker.Instance.nextId().ToString(), null);
                }
            }
        }
        /// <summary>
        /// Picks the first property of T's DapperExtensions class map whose KeyType is not NotAKey;
        /// if the map has no key, FirstOrDefault yields null and reading PropertyInfo throws a
        /// NullReferenceException.
        /// </summary>
        private PropertyInfo GetKeyProperty()
        {
            return (from o in DapperExtensions.DapperExtensions.GetMap<T>().Properties
             where o.KeyType != KeyType.NotAKey
             select o).FirstOrDefault().PropertyInfo;
            
        }
    }
}
