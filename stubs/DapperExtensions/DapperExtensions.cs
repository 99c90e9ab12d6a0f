// Stand-in for DapperExtensions (DapperExtensions): only the members this program calls.
using System.Data;
using System.Reflection;
using Dapper;
using DapperExtensions.Mapper;
using DapperExtensions.Predicate;
using DapperExtensions.Sql;

namespace DapperExtensions
{
    /// <summary>
    /// The configuration in use and the IDbConnection methods the data layer calls: each one
    /// builds a SQLite statement from the class map of T and runs it through Dapper.
    /// </summary>
    public static class DapperExtensions
    {
        private static DapperExtensionsConfiguration _configuration = new DapperExtensionsConfiguration();

        public static void Configure(DapperExtensionsConfiguration configuration)
        {
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        }

        public static IClassMapper GetMap<T>() where T : class
        {
            return _configuration.GetMap<T>();
        }

        /// <summary>
        /// Inserts the entity. An Identity key is left to SQLite and written back to the entity;
        /// a Guid-typed Guid key still empty gets a new Guid. Returns the key value (a dictionary
        /// of them when the key has several columns).
        /// </summary>
        public static dynamic Insert<T>(this IDbConnection connection, T entity, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }
            IClassMapper map = GetMap<T>();
            List<IPropertyMap> keys = map.Properties.Where(p => p.KeyType != KeyType.NotAKey).ToList();

            foreach (IPropertyMap key in keys.Where(k => k.KeyType == KeyType.Guid && k.PropertyInfo.PropertyType == typeof(Guid)))
            {
                if ((Guid)key.PropertyInfo.GetValue(entity, null) == Guid.Empty)
                {
                    key.PropertyInfo.SetValue(entity, Guid.NewGuid(), null);
                }
            }

            var parameters = new Dictionary<string, object>();
            string sql = SqliteSql.Insert(map, entity, parameters);
            IPropertyMap identity = keys.FirstOrDefault(k => k.KeyType == KeyType.Identity);
            if (identity == null)
            {
                connection.Execute(sql, new DynamicParameters(parameters), transaction, commandTimeout, CommandType.Text);
            }
            else
            {
                object id = connection.ExecuteScalar(sql + "; " + SqliteSql.IdentitySql, new DynamicParameters(parameters), transaction, commandTimeout, CommandType.Text);
                Type target = Nullable.GetUnderlyingType(identity.PropertyInfo.PropertyType) ?? identity.PropertyInfo.PropertyType;
                identity.PropertyInfo.SetValue(entity, Convert.ChangeType(id, target), null);
            }

            if (keys.Count == 1)
            {
                return keys[0].PropertyInfo.GetValue(entity, null);
            }
            return keys.ToDictionary(k => k.Name, k => k.PropertyInfo.GetValue(entity, null));
        }

        /// <summary>Inserts each entity in turn, as Insert(entity) does.</summary>
        public static void Insert<T>(this IDbConnection connection, IEnumerable<T> entities, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            if (entities == null)
            {
                throw new ArgumentNullException(nameof(entities));
            }
            foreach (T entity in entities)
            {
                Insert(connection, entity, transaction, commandTimeout);
            }
        }

        /// <summary>Writes every mapped, writable, non-key column of the row with the entity's key; true when a row changed.</summary>
        public static bool Update<T>(this IDbConnection connection, T entity, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }
            IClassMapper map = GetMap<T>();
            var parameters = new Dictionary<string, object>();
            string sql = SqliteSql.Update(map, entity, KeyPredicate<T>(map, entity, fromEntity: true), parameters);
            return connection.Execute(sql, new DynamicParameters(parameters), transaction, commandTimeout, CommandType.Text) > 0;
        }

        /// <summary>Deletes the row with the entity's key; true when a row went.</summary>
        public static bool Delete<T>(this IDbConnection connection, T entity, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }
            IClassMapper map = GetMap<T>();
            var parameters = new Dictionary<string, object>();
            string sql = SqliteSql.Delete(map, KeyPredicate<T>(map, entity, fromEntity: true), parameters);
            return connection.Execute(sql, new DynamicParameters(parameters), transaction, commandTimeout, CommandType.Text) > 0;
        }

        /// <summary>
        /// Deletes the rows matching an IPredicate, or an object whose properties name columns and
        /// values (all must be equal; new { } matches every row). True when any row went.
        /// </summary>
        public static bool Delete<T>(this IDbConnection connection, object predicate, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            IClassMapper map = GetMap<T>();
            var parameters = new Dictionary<string, object>();
            string sql = SqliteSql.Delete(map, ToPredicate<T>(predicate), parameters);
            return connection.Execute(sql, new DynamicParameters(parameters), transaction, commandTimeout, CommandType.Text) > 0;
        }

        /// <summary>
        /// The row whose key equals id (a plain value, or an object carrying the key properties),
        /// or the first row matching an IPredicate; null when there is none.
        /// </summary>
        public static T Get<T>(this IDbConnection connection, object id, IDbTransaction transaction = null, int? commandTimeout = null) where T : class
        {
            if (id == null)
            {
                throw new ArgumentNullException(nameof(id));
            }
            IClassMapper map = GetMap<T>();
            var parameters = new Dictionary<string, object>();
            if (id is IPredicate predicate)
            {
                string byPredicate = SqliteSql.Select(map, predicate, parameters);
                return connection.Query<T>(byPredicate, new DynamicParameters(parameters), transaction, true, commandTimeout, CommandType.Text).FirstOrDefault();
            }
            string sql = SqliteSql.Select(map, KeyPredicate<T>(map, id, fromEntity: false), parameters);
            return connection.Query<T>(sql, new DynamicParameters(parameters), transaction, true, commandTimeout, CommandType.Text).SingleOrDefault();
        }

        /// <summary>
        /// The rows matching an IPredicate, or an object whose properties name columns and values
        /// (all must be equal); every row when predicate is null.
        /// </summary>
        public static IEnumerable<T> GetList<T>(this IDbConnection connection, object predicate = null, IDbTransaction transaction = null, int? commandTimeout = null, bool buffered = true) where T : class
        {
            IClassMapper map = GetMap<T>();
            var parameters = new Dictionary<string, object>();
            string sql = SqliteSql.Select(map, ToPredicate<T>(predicate), parameters);
            return connection.Query<T>(sql, new DynamicParameters(parameters), transaction, buffered, commandTimeout, CommandType.Text);
        }

        private static IPredicate ToPredicate<T>(object predicate) where T : class
        {
            if (predicate == null || predicate is IPredicate)
            {
                return (IPredicate)predicate;
            }
            var group = new PredicateGroup { Operator = GroupOperator.And };
            foreach (PropertyInfo property in predicate.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (property.GetIndexParameters().Length == 0 && property.GetGetMethod() != null)
                {
                    group.Predicates.Add(new FieldPredicate<T> { PropertyName = property.Name, Operator = Operator.Eq, Value = property.GetValue(predicate, null) });
                }
            }
            return group;
        }

        /// <summary>
        /// Key columns equal to their values: read from the entity, from the same-named properties
        /// of an id object, or, for a plain value, that value for every key column.
        /// </summary>
        private static IPredicate KeyPredicate<T>(IClassMapper map, object source, bool fromEntity) where T : class
        {
            List<IPropertyMap> keys = map.Properties.Where(p => p.KeyType != KeyType.NotAKey).ToList();
            if (keys.Count == 0)
            {
                throw new ArgumentException($"{typeof(T).Name} maps no key column.");
            }
            bool simple = !fromEntity && IsSimpleType(source.GetType());
            var group = new PredicateGroup { Operator = GroupOperator.And };
            foreach (IPropertyMap key in keys)
            {
                object value;
                if (fromEntity)
                {
                    value = key.PropertyInfo.GetValue(source, null);
                }
                else if (simple)
                {
                    value = source;
                }
                else
                {
                    PropertyInfo property = source.GetType().GetProperty(key.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase)
                        ?? throw new ArgumentException($"The id object has no property {key.Name}.");
                    value = property.GetValue(source, null);
                }
                group.Predicates.Add(new FieldPredicate<T> { PropertyName = key.Name, Operator = Operator.Eq, Value = value });
            }
            return group;
        }

        private static bool IsSimpleType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(TimeSpan)
                || type == typeof(Guid) || type == typeof(byte[]);
        }
    }
}
