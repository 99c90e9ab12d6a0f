// Stand-in for DapperExtensions (DapperExtensions.Sql): only the members this program calls.
using DapperExtensions.Mapper;

namespace DapperExtensions.Sql
{
    /// <summary>
    /// Writes the SQLite statements for a class map. Values never go into the text: each one is a
    /// named parameter (@p0, @p1, ...) in the dictionary handed to Dapper.
    /// </summary>
    internal static class SqliteSql
    {
        internal const string IdentitySql = "SELECT last_insert_rowid()";

        internal static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        internal static string AddParameter(IDictionary<string, object> parameters, object value)
        {
            string name = "p" + parameters.Count;
            parameters.Add(name, value);
            return "@" + name;
        }

        internal static string Select(IClassMapper map, IPredicate predicate, IDictionary<string, object> parameters)
        {
            IEnumerable<string> columns = map.Properties
                .Where(p => !p.Ignored)
                .Select(p => p.ColumnName == p.Name ? Quote(p.ColumnName) : Quote(p.ColumnName) + " AS " + Quote(p.Name));
            return "SELECT " + string.Join(", ", columns) + " FROM " + Quote(map.TableName) + Where(predicate, parameters);
        }

        internal static string Insert(IClassMapper map, object entity, IDictionary<string, object> parameters)
        {
            List<IPropertyMap> columns = map.Properties
                .Where(p => !(p.Ignored || p.IsReadOnly || p.KeyType == KeyType.Identity))
                .ToList();
            if (columns.Count == 0)
            {
                return "INSERT INTO " + Quote(map.TableName) + " DEFAULT VALUES";
            }
            List<string> values = columns.Select(p => AddParameter(parameters, p.PropertyInfo.GetValue(entity, null))).ToList();
            return "INSERT INTO " + Quote(map.TableName)
                + " (" + string.Join(", ", columns.Select(p => Quote(p.ColumnName))) + ")"
                + " VALUES (" + string.Join(", ", values) + ")";
        }

        internal static string Update(IClassMapper map, object entity, IPredicate keyPredicate, IDictionary<string, object> parameters)
        {
            List<IPropertyMap> columns = map.Properties
                .Where(p => !(p.Ignored || p.IsReadOnly || p.KeyType != KeyType.NotAKey))
                .ToList();
            if (columns.Count == 0)
            {
                throw new ArgumentException($"{map.TableName} has no column to update besides its key.");
            }
            IEnumerable<string> sets = columns
                .Select(p => Quote(p.ColumnName) + " = " + AddParameter(parameters, p.PropertyInfo.GetValue(entity, null)))
                .ToList();
            return "UPDATE " + Quote(map.TableName) + " SET " + string.Join(", ", sets) + Where(keyPredicate, parameters);
        }

        internal static string Delete(IClassMapper map, IPredicate predicate, IDictionary<string, object> parameters)
        {
            return "DELETE FROM " + Quote(map.TableName) + Where(predicate, parameters);
        }

        private static string Where(IPredicate predicate, IDictionary<string, object> parameters)
        {
            if (predicate == null)
            {
                return string.Empty;
            }
            string condition = predicate.GetSql(parameters);
            return condition == "(1=1)" ? string.Empty : " WHERE " + condition;
        }
    }
}
