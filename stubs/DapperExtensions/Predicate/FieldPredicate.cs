// Stand-in for DapperExtensions (DapperExtensions.Predicate): only the members this program calls.
using System.Collections;
using DapperExtensions.Mapper;

namespace DapperExtensions.Predicate
{
    /// <summary>
    /// Compares the column of one property of T with a value for equality; the value goes in as a
    /// parameter. A null value gives IS NULL, a list gives IN (...).
    /// </summary>
    public class FieldPredicate<T> : IPredicate where T : class
    {
        public string PropertyName { get; set; }

        public Operator Operator { get; set; }

        public object Value { get; set; }

        public string GetSql(IDictionary<string, object> parameters)
        {
            IClassMapper map = DapperExtensions.GetMap<T>();
            IPropertyMap property = map.Properties.FirstOrDefault(p => p.Name == PropertyName)
                ?? map.Properties.FirstOrDefault(p => string.Equals(p.Name, PropertyName, StringComparison.OrdinalIgnoreCase));
            if (property == null || property.Ignored)
            {
                throw new NullReferenceException($"{PropertyName} is not a mapped property of {typeof(T).Name}.");
            }
            string column = Sql.SqliteSql.Quote(property.ColumnName);

            if (Value == null || Value is DBNull)
            {
                return $"({column} IS NULL)";
            }

            if (Value is IEnumerable values && Value is not string && Value is not byte[])
            {
                var names = new List<string>();
                foreach (object item in values)
                {
                    names.Add(Sql.SqliteSql.AddParameter(parameters, item));
                }
                if (names.Count == 0)
                {
                    // IN () is not valid SQL: an empty list matches no row.
                    return "(1=0)";
                }
                return $"({column} IN ({string.Join(", ", names)}))";
            }

            string parameter = Sql.SqliteSql.AddParameter(parameters, Value);
            return $"({column} = {parameter})";
        }
    }
}
