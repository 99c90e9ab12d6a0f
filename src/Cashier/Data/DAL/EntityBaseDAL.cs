using Cashier.Data.Sql;
using DapperExtensions;
using DapperExtensions.Mapper;
using NLog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using System.Linq;
using System.Data;
using System.Reflection;
using System.Text;
using Cashier.Common.Share;
using Cashier.Infrastructure.Invocation;
using Cashier.Data.Provider;
using Cashier.Common.Config;
using Microsoft.Data.Sqlite;
using Dapper;

namespace Cashier.Data.DAL
{
    /// <summary>
    /// T must be a reference type with a parameterless constructor. Its table name comes from
    /// DbHelper.GetTableName&lt;T&gt; and its key from the DapperExtensions class map. An instance
    /// keeps no state of its own; the only field is the static logger.
    /// </summary>
    public class EntityBaseDAL<T> where T : class, new()
    {
        /// <summary>
        /// The "sqlPerf" logger is shared by all closed generic types. Its debug level decides
        /// whether ExecuteFunc starts a stopwatch and writes a timing line. Its error level
        /// receives insert failures.
        /// </summary>
        private static readonly NLog.Logger _logger = LogManager.GetLogger("sqlPerf");

        public string DeleteTemplate
        {
            get { return "delete from " + GetTableName() + " /**where**/"; }
        }

        public string SelectTemplate
        {
            get { return "select * from " + GetTableName() + " /**where**/"; }
        }

        public string CountTemplate
        {
            get { return "select count(*) from " + GetTableName() + " /**where**/"; }
        }

        public string ExistsTemplate
        {
            // The select returns a constant column, so the query only tests whether a row exists;
            // ExistsAny checks just that the result is non-null.
            get { return "select 1 from " + GetTableName() + " /**where**/"; }
        }

        #region 写数据库

        /// <summary>
        /// 添加数据到数据库，写入成功返回true
        /// </summary>
        /// <param name="entity">要写入数据的实体，若id列为自增列，则实体属性Id将被赋值或覆盖</param>
        public bool Insert(T entity)
        {
            // Insert returns true only when no exception occurs. Every failure is logged and
            // rethrown, so a caller never receives false.
            try
            {
                // If the class map has no key property, Find returns null and reading PropertyInfo
                // throws. That exception is logged and rethrown by the catch below.
                var keyProperty = GetKeyProperty();

                // The id is assigned before the connection is used. The entity therefore keeps its
                // new id even if the insert later fails.
                GenerateIdWhenMissing(entity, keyProperty);

                ExecuteFunc(SqlOperation.Insert, conn =>
                {
                    conn.Insert(entity);
                    // The 1 is a constant and not a count reported by the database; ExecuteFunc
                    // only passes it to the performance log as affected rows.
                    return 1; //影响行数
                });
                return true;
            }
            catch (Exception e)
            {

                // The serialized entity already contains any id generated above, so the log shows
                // the key that the insert tried to write.
                string msg = "数据库Insert发生错误，表名：" + GetTableName() + "，写入的数据为：" + Newtonsoft.Json.JsonConvert.SerializeObject(entity);
                _logger.Error(e, msg);
                throw;
            }
        }

        /// <summary>
        /// 手动构建INSERT语句以处理NULL值
        /// </summary>
        /// <param name="conn">数据库连接</param>
        /// <param name="entity">要插入的实体</param>
        private void InsertWithNullHandling(IDbConnection conn, T entity)
        {
            // 获取类映射
            var map = DapperExtensions.DapperExtensions.GetMap<T>();
            // Columns that the map marks Ignored or ReadOnly are excluded, so they never appear in
            // the INSERT column list.
            string tableName = map.TableName;
            var properties = map.Properties
                .Where(p => !p.Ignored && !p.IsReadOnly)
                .ToList();

            // 构建列名和参数名
            var columns = properties.Select(pm => pm.ColumnName).ToList();
            // Each parameter is named "@" plus the column name. The names created in the loop
            // below must match these placeholders exactly.
            var paramNames = columns.Select(c => "@" + c).ToList();

            // 构建INSERT语句
            string sql = $"INSERT INTO {tableName} ({string.Join(",", columns)}) VALUES ({string.Join(",", paramNames)})";

            // 确保使用SQLite连接
            var sqliteConn = conn as SqliteConnection;
            // The check runs before any command is created, so a non-SQLite connection throws
            // InvalidOperationException without touching the database.
            if (sqliteConn == null)
            {
                throw new InvalidOperationException("此方法仅支持 SQLite 连接");
            }

            // 创建命令并添加参数
            using (var command = new SqliteCommand(sql, sqliteConn))
            {
                // Each mapped property is matched to a public instance property by name;
                // FlattenHierarchy also covers static members declared on base types.
                foreach (var pm in properties)
                {
                    // 使用PropertyInfo查找属性
                    var prop = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy)
                        .FirstOrDefault(p => p.Name == pm.Name);

                    // 获取属性值
                    var value = prop?.GetValue(entity) ?? DBNull.Value;

                    // 创建参数
                    var param = command.CreateParameter();
                    // A property value of null, or a mapped name with no matching property, is
                    // bound as DBNull.Value and written as SQL NULL. Without DBNull the parameter
                    // would carry no value at all.
                    param.ParameterName = "@" + pm.ColumnName;
                    param.Value = value;

                    // 设置参数类型
                    if (prop != null)
                    {
                        // The DbType comes from GetDbType. For example, an int property is bound
                        // as Int64, and a nullable int falls through to Object.
                        param.DbType = GetDbType(prop.PropertyType);
                    }

                    command.Parameters.Add(param);
                }

                command.ExecuteNonQuery();
            }
        }

        public void BatchInsert(IEnumerable<T> entities)
        {
            // A null sequence throws, while an empty one returns before any id is generated or a
            // connection is opened.
            if (entities == null)
            {
                throw new ArgumentNullException("entities");
            }

            // The sequence is enumerated here, again in the id loop and again by conn.Insert. It
            // must therefore be a materialized collection, so that the ids assigned in the loop
            // are on the same objects that get inserted.
            if (entities.ToList().Count == 0)
            {
                return;
            }

            try
            {
                PropertyInfo keyProperty = GetKeyProperty();

                foreach (T entity in entities)
                {
                    GenerateIdWhenMissing(entity, keyProperty);
                }

                // conn.Insert receives the whole sequence. The true returned here is neither an
                // IList<T> nor an int, so the performance log records timing only.
                ExecuteFunc(SqlOperation.Insert, conn =>
                {
                    conn.Insert(entities);

                    return true;
                });
            }
            catch (Exception e)
            {
                // The whole batch is serialized into the error message, so a large batch produces
                // a large log entry.
                _logger.Error(e, "批量写入数据库发生错误，写入的数据为：" + Newtonsoft.Json.JsonConvert.SerializeObject(entities));
                throw;
            }
        }

        /// <summary>
        /// 批量插入实体Save指定的操作。
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="datas"></param>
        /// <param name="transaction"></param>
        private void BatchInsertWithNullHandling(IDbConnection conn, IList<T> datas, IDbTransaction transaction)
        {
            // A null or empty list returns before the class map is read and before the SQLite
            // connection check, so it never throws for these inputs.
            if (datas == null || datas.Count == 0)
            {
                return;
            }

            // 获取类映射
            var map = DapperExtensions.DapperExtensions.GetMap<T>();
            string tableName = map.TableName;
            var properties = map.Properties
                .Where(p => !p.Ignored && !p.IsReadOnly)
                .ToList();

            // 构建列名和参数名
            var columns = properties.Select(pm => pm.ColumnName).ToList();
            var paramNames = columns.Select(c => "@" + c).ToList();

            // 构建INSERT语句模板
            string sql = $"INSERT INTO {tableName} ({string.Join(",", columns)}) VALUES ({string.Join(",", paramNames)})";

            // The method needs both a SqliteConnection and a SqliteTransaction; if either cast
            // fails it throws. The transaction belongs to the caller and is not committed here.
            var sqliteConn = conn as SqliteConnection;
            var sqliteTran = transaction as SqliteTransaction;

            if (sqliteConn == null || sqliteTran == null)
            {
                throw new InvalidOperationException("此方法仅支持 SQLite 连接和事务");
            }

            // 创建命令
            using (var command = new SqliteCommand(sql, sqliteConn, sqliteTran))
            {
                // One command is prepared once and reused for every row. Only the parameter values
                // change per entity, so the SQL text is compiled a single time.
                command.Prepare(); // 预编译SQL语句
                // 添加参数
                foreach (var pm in properties)
                {
                    // Parameters are created once, with DBNull defaults and types taken from
                    // GetDbType. The row loop below then looks them up by name.
                    var param = command.CreateParameter();
                    param.ParameterName = "@" + pm.ColumnName;
                    // 设置默认值为DBNull
                    param.Value = DBNull.Value;

                    // 查找对应属性并设置类型
                    var prop = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy)
                        .FirstOrDefault(prop => prop.Name == pm.Name);

                    if (prop != null)
                    {
                        param.DbType = GetDbType(prop.PropertyType);
                    }

                    command.Parameters.Add(param);
                }

                // 执行批量插入
                foreach (var entity in datas)
                {
                    // For each entity, every mapped column's value is copied into its parameter,
                    // with null mapped to DBNull. The command then runs once per entity inside the
                    // caller's transaction.
                    foreach (var pm in properties)
                    {
                        var prop = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy)
                            .FirstOrDefault(prop => prop.Name == pm.Name);

                        var value = prop?.GetValue(entity) ?? DBNull.Value;

                        // 更新参数值
                        command.Parameters["@" + pm.ColumnName].Value = value;
                    }

                    command.ExecuteNonQuery();
                }
            }
        }

        private System.Reflection.PropertyInfo[] GetInsertableProperties(Type type)
        {
            // Keeps public instance properties that can be both read and written, and drops those
            // marked [Key] or [NotMapped]. Key columns therefore never appear in a column list
            // built from this result.
            return type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.CanRead && p.CanWrite)
                .Where(p => !p.GetCustomAttributes(true).Any(a =>
                    a is KeyAttribute || a is NotMappedAttribute))
                .ToArray();
        }

        private string BuildInsertCommand(string tableName, IEnumerable<PropertyInfo> properties)
        {
            // Property names are used directly as column names. For properties Name and Age and
            // table T, the result is "INSERT INTO T (Name,Age) VALUES (@Name,@Age)".
            var columns = properties.Select(p => p.Name).ToList();
            var parameters = columns.Select(c => "@" + c).ToList();

            return $"INSERT INTO {tableName} ({string.Join(",", columns)}) VALUES ({string.Join(",", parameters)})";
        }

        // 辅助方法：根据Type映射DbType
        private DbType GetDbType(Type type)
        {
            // Matching is by exact type. Both int and long map to Int64, while nullable types,
            // enums, float, Guid and others fall through to DbType.Object.
            if (type == typeof(string)) return DbType.String;
            if (type == typeof(int) || type == typeof(long)) return DbType.Int64;
            if (type == typeof(DateTime)) return DbType.DateTime;
            if (type == typeof(bool)) return DbType.Boolean;
            if (type == typeof(decimal)) return DbType.Decimal;
            if (type == typeof(double)) return DbType.Double;
            if (type == typeof(byte[])) return DbType.Binary;

            return DbType.Object;
        }

        /// <summary>
        /// 更新实体到数据库，指定的Id必须有值，操作方式为根据给定的Id更新
        /// </summary>
        /// <param name="entity">要更新的实体</param>
        public void UpdateById(T entity)
        {
            ExecuteFunc(SqlOperation.Update, conn =>
            {
                // The bool from Update becomes 1 or 0 for the performance log only. The method
                // returns nothing, so an update that matches no row passes silently.
                return conn.Update(entity) ? 1 : 0;
            });
        }
        #endregion

        #region 删除

        /// <summary>
        /// 根据实体删除数据库中与实体Id相关的记录，实体Id必须有值
        /// </summary>
        /// <param name="entity">要删除的实体</param>
        public bool DeleteById(T entity)
        {
            // A null entity throws before a connection is used. After that the method returns true
            // whether or not a row was actually deleted.
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            ExecuteFunc(SqlOperation.Delete, conn =>
            {
                return conn.Delete(entity) ? 1 : 0;
            });

            return true;
        }

        /// <summary>
        /// 根据指定的条件删除数据
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public bool DeleteByCondition(object condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }
            // The Delete result is captured through the closure because ExecuteFunc returns the
            // log value. That value is -1 on success, which signals an unknown row count.
            bool result = false;
            ExecuteFunc(SqlOperation.Delete, conn =>
            {
                result = conn.Delete<T>(condition);
                if (result)
                {
                    // 受影响行数为-1时指定批处理操作执行成功，但受影响行数未知
                    return -1;
                }
                return 0;
            });
            return result;
        }

        /// <summary>
        /// 根据指定的Predicate删除数据
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public bool DeleteByPredicate(IPredicate predicate)
        {
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }
            bool result = false;
            ExecuteFunc(SqlOperation.Delete, conn =>
            {
                result = conn.Delete<T>(predicate);
                if (result)
                {
                    // 受影响行数为-1时指定批处理操作执行成功，但受影响行数未知
                    return -1;
                }
                return 0;
            });
            return result;
        }

        /// <summary>
        /// 根据指定的自定义SQL条件删除数据
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public bool DeleteByWhere(string where)
        {
            // An empty condition throws. Without this check the template would be built with no
            // filter and could delete every row.
            if (where.IsNullOrEmpty())
            {
                throw new ArgumentNullException("where");
            }
            // The raw where text is added through SqlClause.And and substituted into the delete
            // template. The returned row count decides the result, so zero deleted rows yields
            // false.
            string sql = SqlClause.New().And(where).BuildFromTemplate(DeleteTemplate);

            int rows = ExecuteFunc(SqlOperation.Delete, conn =>
            {
                return conn.Execute(sql);
            });

            return rows > 0;
        }

        /// <summary>
        /// 删除本表的所有数据
        /// </summary>
        /// <returns></returns>
        public bool DeleteAll()
        {
            return ExecuteFunc(SqlOperation.Delete, conn =>
            {
                // An empty anonymous object gives DapperExtensions no filter, so every row of the
                // table is removed. The bool result is returned directly and is not logged as a
                // row count.
                return conn.Delete<T>(new { });
            });
        }
        #endregion

        #region GetById
        /// <summary>
        /// 根据主键Id查询数据的方式读取T类型的数据
        /// </summary>
        /// <param name="id">实体Id</param>
        /// <returns></returns>
        public T GetById(long id)
        {
            return ExecuteFunc(SqlOperation.Select, (conn) =>
            {
                // The lookup uses the key mapped by DapperExtensions, with a long id value.
                return conn.Get<T>(id);
            });
        }

        /// <summary>
        /// 根据指定的SQL条件读取对象，返回符合条件的第1个对象
        /// </summary>
        /// <param name="where">查询条件，如"id=10 and age > 20"</param>
        /// <param name="columns">要读取的列名，如"Name", "Age"；空表示所有列</param>
        /// <returns></returns>
        public T GetByWhere(string where, params string[] columns)
        {
            if (where.IsNullOrEmpty())
            {
                throw new ArgumentNullException("where");
            }
            // The columns are passed to SqlClause.Columns; an empty array means all columns.
            // QueryFirstOrDefault returns null when no row matches, and this SQL is not passed to
            // the performance log.
            string sql = SqlClause.New().And(where).Columns(columns).BuildFromTemplate(SelectTemplate);
            
            return ExecuteFunc(SqlOperation.Select, (conn) =>
            {
                return conn.QueryFirstOrDefault<T>(sql);
            });
        }

        /// <summary>
        /// 根据指定的条件对象查询数据，若未查到数据则返回null
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <returns></returns>
        public T GetByCondition(object condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }
            return ExecuteFunc(SqlOperation.Select, (conn) =>
            {
                // All rows that match are loaded, and only the first one is kept in memory.
                return conn.GetList<T>(condition).FirstOrDefault();
            });
        }

        /// <summary>
        /// 根据指定的SQL语句读取单个对象实体
        /// </summary>
        /// <param name="sql">sql语句</param>
        /// <returns></returns>
        public T GetBySql(string sql, object param = null)
        {
            // TemplatedSqlBuilder.BuildSelectSql combines the given text with SelectTemplate. The
            // result is both run with the Dapper parameters and passed to the log.
            string rightSql = TemplatedSqlBuilder.BuildSelectSql(sql, this.SelectTemplate);

            return ExecuteFunc(SqlOperation.Select, (conn) =>
            {
                return conn.QueryFirstOrDefault<T>(rightSql,param);
            }, rightSql);
        }

        /// <summary>
        /// 根据指定的Predicate查询对象
        /// </summary>
        /// <param name="predicate">条件表达式</param>
        /// <returns></returns>
        public T GetByPredicate(IPredicate predicate)
        {
            // A null predicate skips the query and throws ArgumentNullException below.
            if (predicate != null)
            {
                return ExecuteFunc(SqlOperation.Select, connection =>
                {
                    return connection.GetList<T>(predicate).FirstOrDefault();
                });
            }

            throw new ArgumentNullException("predicate");
        }
        #endregion

        #region GetList
        /// <summary>
        /// 获取本表的所有数据
        /// </summary>
        /// <returns></returns>
        public List<T> GetAll()
        {
            return ExecuteFunc(SqlOperation.Select, (conn) =>
            {
                // Because the result is a List<T>, the performance log records the number of rows
                // returned.
                return conn.GetList<T>().AsList();
            });
        }

        /// <summary>
        /// 获取符合指定条件的数据，若指定的条件为空，则查询到的数据量会非常庞大，此时强烈建议您自行封装分页查询
        /// </summary>
        /// <param name="where">查询条件，如"Name ='33' and Age = 10 order by Id Desc"</param>
        /// <returns></returns>
        public List<T> GetListByWhere(string where)
        {
            // The same template building is used here and in GetList, so a bare condition or order
            // clause is completed with the select template.
            string sql = TemplatedSqlBuilder.BuildSelectSql(where, this.SelectTemplate);
            return ExecuteFunc(SqlOperation.Select, conn =>
            {
                return conn.Query<T>(sql).AsList();
            }, sql);

        }

        /// <summary>
        /// 根据指定的SQL条件把符合条件的数据以List[T]的形式返回，希望您能慎用全部查询，而改用分页查询
        /// </summary>
        /// <param name="sql">sql语句，如"Select * From User where Name ='33' and Age = 10 order by Id Desc"</param>
        /// <returns></returns>
        public List<T> GetList(string sql)
        {
            string fullSql = TemplatedSqlBuilder.BuildSelectSql(sql, this.SelectTemplate);
            return ExecuteFunc(SqlOperation.Select, conn =>
            {
                return conn.Query<T>(fullSql).AsList();
            }, fullSql);
        }

        /// <summary>
        /// 根据指定的SQL语句和参数把符合条件的数据以List[T]的形式返回
        /// </summary>
        /// <param name="sql">sql语句，如"Select * From User where Name = @Name order by Id Desc"</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public List<T> GetListBySql(string sql, object param = null)
        {
            return ExecuteFunc(SqlOperation.Select, conn =>
            {
                // The SQL runs exactly as given, with no template and no table name added. It is
                // not passed to the log, so only timing and the row count are recorded.
                return conn.Query<T>(sql,param).ToList();
            });
        }

        /// <summary>
        /// 根据指定的条件对象查询集合数据，若未查到数据则返回空的List[T]
        /// </summary>
        /// <param name="condition">查询条件</param>
        /// <returns></returns>
        public List<T> GetListByCondition(object condition)
        {
            if (condition == null)
            {
                throw new ArgumentNullException("condition");
            }

            return ExecuteFunc(SqlOperation.Select, (conn) =>
            {
                // DapperExtensions builds the filter from the condition object. No match yields an
                // empty list rather than null.
                return conn.GetList<T>(condition).ToList();
            });
        }

        /// <summary>
        /// 根据ids查询
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public List<T> GetListByIds(IEnumerable<long> ids)
        {
            // GetListWithEmptyDefault decides what happens for an empty id sequence. The query
            // compares a column named "id" against the joined id list.
            return ids.GetListWithEmptyDefault<T, long>((idList) =>
            {
                return GetList($"id in ({idList.ToCommaSeparatedString()})");
            });
        }

        /// <summary>
        /// 根据指定的条件查询数据集合，并输出查询结果的条数
        /// </summary>
        /// <param name="pageSize"></param>
        /// <param name="pageIndex"></param>
        /// <param name="where"></param>
        /// <param name="orderBy"></param>
        /// <param name="count"></param>
        /// <param name="onlyCountWhenFirstPage">只在第一页查询数量，可以提高第二页开始的查询效率</param>
        /// <returns></returns>
        public List<T> GetPagedList(int pageSize, int pageIndex, string where, string orderBy, out int count, bool onlyCountWhenFirstPage = true)
        {
            // The count query is built before OrderBy and Limit are applied, so it carries only
            // the condition.
            SqlClause sqlClause = SqlClause.New().And(where);

            // Counting happens when the flag is off or the request is for page 1. For example,
            // pageIndex 2 with the default flag skips the count query and sets count to -1.
            if ((onlyCountWhenFirstPage && pageIndex == 1) || !onlyCountWhenFirstPage)
            {
                string countSql = sqlClause.BuildFromTemplate(CountTemplate);
                count = ExecuteFunc(SqlOperation.Count, conn =>
                 {
                     return conn.ExecuteScalar<int>(countSql);
                 }, countSql);
            }
            else
            {
                count = -1;
            }

            // Paging goes through SqlClause.Limit(pageSize, pageIndex). GetTopList passes 1 here
            // to get the first topN rows, so page numbers start at 1.
            string listSql = sqlClause
                .OrderBy(orderBy)
                .Limit(pageSize, pageIndex)
                .BuildFromTemplate(SelectTemplate);

            return ExecuteFunc(SqlOperation.Select, conn =>
            {
                return conn.Query<T>(listSql).AsList();
            }, listSql);
        }

        /// <summary>
        /// 返回Top N的记录
        /// </summary>
        /// <param name="topN"></param>
        /// <param name="where"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        public List<T> GetTopList(int topN, string where, string orderBy)
        {
            // This asks for page 1 with a page size of topN, so the SQL limits the result to the
            // first topN rows after ordering.
            string listSql = SqlClause.New()
                .And(where)
                .OrderBy(orderBy)
                .Limit(topN, 1)
                .BuildFromTemplate(SelectTemplate);

            return ExecuteFunc(SqlOperation.Select, conn =>
            {
                return conn.Query<T>(listSql).AsList();
            }, listSql);
        }

        /// <summary>
        /// 根据指定的Predicate查询对象集合
        /// </summary>
        /// <param name="predicate">条件表达式</param>
        /// <returns></returns>
        public List<T> GetListByPredicate(IPredicate predicate)
        {
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }
            return ExecuteFunc(SqlOperation.Select, connection =>
            {
                // The predicate is turned into SQL by DapperExtensions; no match yields an empty
                // list.
                return connection.GetList<T>(predicate).ToList();
            });
        }
        #endregion   

        #region DbExists

        /// <summary>
        /// 获取指定条件的数据量，若无指定条件(where参数为空)则获取全部数据
        /// </summary>
        /// <param name="where">查询条件，如"Name ='33' and Age = 10"</param>
        /// <returns></returns>
        public int GetCount(string where)
        {
            // TemplatedSqlBuilder.Build fills CountTemplate with the condition. Because the scalar
            // is an int, the log reports it as affected rows.
            string sql = TemplatedSqlBuilder.Build(CountTemplate, where);

            return ExecuteFunc(SqlOperation.Count, (conn) =>
            {
                return conn.ExecuteScalar<int>(sql);
            }, sql);
        }

        /// <summary>
        /// 是否存在数据
        /// </summary>
        /// <returns></returns>
        public bool ExistsAny()
        {
            // The template is built with an empty condition, so the query looks at the whole
            // table.
            string sql = TemplatedSqlBuilder.Build(ExistsTemplate, "");

            return ExecuteFunc(SqlOperation.Select, (conn) =>
            {
                // The constant column does not map to any property of T. Any returned row
                // therefore becomes a mostly default T, and only its non-null status is used.
                return conn.QueryFirstOrDefault<T>(sql);
            }, sql) != null;
        }

        /// <summary>
        /// 执行指定的SQL操作，且不返回任何结果
        /// </summary>
        /// <param name="sql">指定的SQL语句</param>
        /// <returns>受影响的行数</returns>
        public int ExecuteNonQuery(string sql)
        {
            // Delegates with null parameters, so the SQL must not contain placeholders.
            return ExecuteNonQuery(sql, null);
        }

        /// <summary>
        ///  执行指定的SQL操作，且不返回任何结果
        /// </summary>
        /// <param name="sql">指定的SQL语句</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        public int ExecuteNonQuery(string sql, object param)
        {
            // Empty SQL throws before a connection is used.
            if (sql.IsNullOrEmpty())
            {
                throw new ArgumentNullException("sql");
            }
            return ExecuteFunc(SqlOperation.Unspecified, (conn) =>
            {
                // Dapper's Execute returns the affected row count, which is both returned to the
                // caller and logged.
                return conn.Execute(sql,param);
            }, sql);
        }

        #endregion

        private string GetTableName()
        {
            // This is called on every template access and every log line, so the table name is
            // looked up again each time.
            return DbHelper.GetTableName<T>();
        }

        #region 统一执行与性能分析

        /// <summary>
        /// The func is run inside DbHelper.ExecuteAction, which supplies the connection. Its result
        /// is captured through the closure because ExecuteAction takes an action and returns
        /// nothing. An exception from func propagates before any timing is logged.
        /// </summary>
        private R ExecuteFunc<R>(SqlOperation operation, Func<IDbConnection, R> func, string sql = null)
        {
            Stopwatch watch = null;
            // The stopwatch exists only when debug logging is enabled, so timing costs nothing
            // otherwise.
            if (_logger.IsDebugEnabled)
            {
                watch = new Stopwatch();
                watch.Start();
            }

            R result = default(R);
            DbHelper.ExecuteAction((conn) =>
            {
                result = func.Invoke(conn);
            }
            );
            if (_logger.IsDebugEnabled)
            {
                // The result's runtime type decides what is logged. A List<T> logs the record
                // count, an int logs affected rows, and a bool or a single T logs neither.
                StopPerformanceMonitorAndLog(watch, operation, sql, result as IList<T>, result as int?);
            }
            return result;
        }

        private void StopPerformanceMonitorAndLog(Stopwatch stopwatch, SqlOperation operation, string sql = null, IList<T> resultList = null, int? affectedRows = null)
        {
            stopwatch.Stop();

            // Even with debug enabled, nothing is written unless ApplicationConfig.LogSql is also
            // set. The stopwatch is still stopped.
            if (_logger.IsDebugEnabled && ApplicationConfig.LogSql)
            {
                StringBuilder buider = new StringBuilder();
                buider.Append("SQL性能分析--耗时：").Append(stopwatch.ElapsedMilliseconds).Append("ms");
                buider.Append("，").Append(operation).Append(" ").Append(GetTableName());
                if (resultList != null)
                {
                    buider.Append("，返回记录数：").Append(resultList.Count);
                }
                if (affectedRows.HasValue)
                {
                    buider.Append("，受影响行数：").Append(affectedRows);
                }
                // SQL text appears only when the caller passed it to ExecuteFunc; several methods
                // pass none.
                if (sql.IsNotNullAndEmpty())
                {
                    buider.Append("，sql: ").Append(sql);
                }
                _logger.Debug(buider.ToString());
            }
        }
        #endregion

        #region Id生成

        /// <summary>
        /// 处理Id
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="keyProperty"></param>
        private void GenerateIdWhenMissing(T entity, PropertyInfo keyProperty)
        {
            //id
            if (keyProperty.PropertyType == typeof(long))
            {
                // Only a long key of exactly 0, or a null or empty string key, gets a new id. Keys
                // of any other type, such as int or Guid, are left unchanged.
                long keyValue = (long)keyProperty.GetValue(entity, null);
                if (keyValue == 0)
                {
                    keyProperty.SetValue(entity, IdWorker.Instance.nextId(), null);
                }
            }
            else if (keyProperty.PropertyType == typeof(string))
            {
                string keyValue = (string)keyProperty.GetValue(entity, null);
                if (keyValue.IsNullOrEmpty())
                {
                    // A string key receives the same numeric id from IdWorker, formatted as text.
                    keyProperty.SetValue(entity, IdWorker.Instance.nextId().ToString(), null);
                }
            }
        }

        /// <summary>
        /// 获取主键
        /// </summary>
        /// <returns></returns>
        private PropertyInfo GetKeyProperty()
        {
            // Returns the first property the class map marks as any kind of key. With several key
            // properties, only that first one is used for id generation.
            return DapperExtensions.DapperExtensions.GetMap<T>().Properties.Find(o => o.KeyType != KeyType.NotAKey).PropertyInfo;
        }
        #endregion
    }
}
